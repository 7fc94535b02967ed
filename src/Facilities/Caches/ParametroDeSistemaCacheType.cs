using System.Globalization;
using System.Linq;
using DataTransfer.DTO;

namespace Facilities.Caches {
  /// <summary>Os parâmetros do sistema. Os valores são texto: lógicos "true"/"false", números com ponto decimal.</summary>
  public class ParametroDeSistemaCacheType : CacheDeLista<ParametroDeSistemaDTO> {
    public ParametroDeSistemaCacheType() : base("CadastrosAPI/ParametrosDeSistema") { }

    /// <summary>O valor do parâmetro, ou null quando ele não existe.</summary>
    public string ValorDeParametro(string nome) => Itens.FirstOrDefault(p => p.Nome == nome)?.Valor;

    /// <summary>
    /// Missing, blank or non-boolean values read as false. bool.TryParse ignores case, so "True"
    /// counts.
    /// </summary>
    public bool ValorDeParametroAsBool(string nome) =>
      bool.TryParse(ValorDeParametro(nome)?.Trim(), out var valor) && valor;

    /// <summary>
    /// Missing or unparsable values read as 0. The decimal point is always ".", whatever the user's
    /// culture.
    /// </summary>
    public decimal ValorDeParametroAsDecimal(string nome) =>
      decimal.TryParse(ValorDeParametro(nome), NumberStyles.Number, CultureInfo.InvariantCulture, out var valor) ? valor : 0m;
  }
}
