/*
 * Holds a service record with its unit of measure and unit price, plus a caption that joins name
 * and unit.
 */
namespace Domain.entity {
  public class Servico {
    public int Id { get; set; }
    public string Nome { get; set; }
    public int IdUnidadeDeMedida { get; set; }
    public string AbreviaturaDaUnidadeDeMedida { get; set; }
    public decimal ValorUnitario { get; set; }
    public bool Ativo { get; set; }

    /// <summary>
    /// A name "Consulta" with abbreviation "h" gives "Consulta (h)". A null or empty abbreviation
    /// gives just the name.
    /// </summary>
    public string NomeEUnidade => string.IsNullOrEmpty(AbreviaturaDaUnidadeDeMedida) ? Nome : $"{Nome} ({AbreviaturaDaUnidadeDeMedida})";
  }
}
