namespace DataTransfer.DTO {
  /// <summary>Um sistema de origem integrado (gestão de frotas): o cliente que ele representa e a conta debitada pelos
  /// seus reembolsos.</summary>
  public class OrigemDeIntegracaoDTO {
    public int Id { get; set; }
    public string Nome { get; set; }
    public int IdCliente { get; set; }
    public int IdContaDebito { get; set; }
  }
}
