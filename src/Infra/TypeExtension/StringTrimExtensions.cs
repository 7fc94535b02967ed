namespace Infra.TypeExtension {
  /// <summary>Cortes de texto: limite de tamanho e zeros à esquerda.</summary>
  public static class StringTrimExtensions {
    /// <summary>Os primeiros <paramref name="tamanhoMaximo"/> caracteres do texto (o texto inteiro quando é menor; null fica null).</summary>
    public static string Truncate(this string texto, int tamanhoMaximo) {
      if (texto == null) return null;
      if (tamanhoMaximo <= 0) return string.Empty;
      return texto.Length <= tamanhoMaximo ? texto : texto.Substring(0, tamanhoMaximo);
    }

    /// <summary>O texto limitado a <paramref name="tamanhoMaximo"/> caracteres (para caber num campo do cadastro).</summary>
    public static string LimitLength(this string texto, int tamanhoMaximo) => texto.Truncate(tamanhoMaximo);

    /// <summary>O texto sem os zeros à esquerda ("007" dá "7"); só zeros dá "0".</summary>
    public static string RemoveZerosAEsquerda(this string texto) {
      if (string.IsNullOrEmpty(texto)) return texto;
      var semZeros = texto.TrimStart('0');
      return semZeros.Length == 0 ? "0" : semZeros;
    }
  }
}
