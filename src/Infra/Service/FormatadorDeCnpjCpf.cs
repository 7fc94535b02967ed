/*
 * Formats a CNPJ or CPF from its digits alone. 14 digits give 00.000.000/0000-00, 11 give
 * 000.000.000-00, and any other count returns the input unchanged.
 */
using System.Linq;

namespace Infra.Service {
  public class FormatadorDeCnpjCpf {
    public string Formata(string cnpjCpf) {
      if (string.IsNullOrEmpty(cnpjCpf)) return cnpjCpf;
      var d = new string(cnpjCpf.Where(char.IsDigit).ToArray());
      if (d.Length == 14) return $"{d.Substring(0, 2)}.{d.Substring(2, 3)}.{d.Substring(5, 3)}/{d.Substring(8, 4)}-{d.Substring(12, 2)}";
      if (d.Length == 11) return $"{d.Substring(0, 3)}.{d.Substring(3, 3)}.{d.Substring(6, 3)}-{d.Substring(9, 2)}";
      return cnpjCpf;
    }
  }
}
