using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Infra.TypeExtension {
  public static class StringExtensions {
    private static readonly string[] formatos = { "dd/MM/yyyy", "d/M/yyyy", "ddMMyyyy", "dd/MM/yy", "d/M/yy", "ddMMyy", "dd/MM", "d/M" };

    /// <summary>Completa e interpreta uma data digitada (dd/MM/yyyy, ddMMyyyy, dd/MM...). Texto vazio ou inválido dá DateTime.MinValue.</summary>
    public static DateTime FormatAndParse(this string texto) {
      if (string.IsNullOrWhiteSpace(texto)) return DateTime.MinValue;
      return DateTime.TryParseExact(texto.Trim(), formatos, CultureInfo.GetCultureInfo("pt-BR"), DateTimeStyles.None, out var data)
               ? data
               : DateTime.MinValue;
    }

    public static string FromList(this IEnumerable<string> itens, string separador) => string.Join(separador, itens);

    public static string ToSeparatedString(this IEnumerable<string> itens) => string.Join(", ", itens);

    public static string ToSeparatedString(this IEnumerable<string> itens, string separador) => string.Join(separador, itens);

    /// <summary>Interpreta uma data digitada como FormatAndParse; texto vazio ou inválido dá null.</summary>
    public static DateTime? ParseNull(this string texto) {
      var data = texto.FormatAndParse();
      return data == DateTime.MinValue ? (DateTime?)null : data;
    }

    /// <summary>Aplica a máscara ("##.###.###/####-##") aos dígitos do texto: cada # recebe um dígito (completados com zeros
    /// à esquerda), os demais caracteres são copiados. Sem dígitos ou com dígitos demais, devolve o texto como está.</summary>
    public static string Formatted(this string texto, string mascara) {
      if (string.IsNullOrWhiteSpace(texto) || string.IsNullOrEmpty(mascara)) return texto;
      var digitos = new string(texto.Where(char.IsDigit).ToArray());
      if (digitos.Length == 0) return texto;
      var posicoes = mascara.Count(c => c == '#');
      if (digitos.Length < posicoes) digitos = digitos.PadLeft(posicoes, '0');
      if (digitos.Length > posicoes) return texto;
      var resultado = new StringBuilder();
      var i = 0;
      foreach (var c in mascara) resultado.Append(c == '#' ? digitos[i++] : c);
      return resultado.ToString();
    }
  }
}
