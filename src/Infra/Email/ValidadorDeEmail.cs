using System.Linq;
using System.Text.RegularExpressions;

namespace Infra.Email {
  /// <summary>Confere endereços de e-mail digitados.</summary>
  public static class ValidadorDeEmail {
    private static readonly Regex endereco = new Regex(@"^[^@\s;,<>()""]+@[^@\s;,<>()""]+\.[^@\s;,<>()""]+$", RegexOptions.Compiled);

    /// <summary>Separa os endereços de um texto ("a@x.com; b@y.com", também com vírgulas), sem os vazios.</summary>
    public static string[] Separa(string enderecos) =>
      string.IsNullOrWhiteSpace(enderecos)
        ? new string[0]
        : enderecos.Split(';', ',').Select(e => e.Trim()).Where(e => e.Length > 0).ToArray();

    /// <summary>Verdadeiro quando o texto tem ao menos um endereço e todos os endereços (separados por ";" ou ",") são válidos.</summary>
    public static bool Valida(string enderecos) {
      var lista = Separa(enderecos);
      return lista.Length > 0 && lista.All(e => endereco.IsMatch(e));
    }
  }
}
