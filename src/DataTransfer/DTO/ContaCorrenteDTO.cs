/*
 * Plain holder for a bank account; bank code, branch and account number are strings, which keep
 * any leading zeros.
 */
namespace DataTransfer.DTO {
  /// <summary>Uma conta corrente bancária da empresa.</summary>
  public class ContaCorrenteDTO {
    public int Id { get; set; }
    public string Descricao { get; set; }
    public string CodigoDoBanco { get; set; }
    public string Agencia { get; set; }
    public string NumeroDaConta { get; set; }
  }
}
