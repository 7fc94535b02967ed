namespace DataTransfer.DTO {
  /// <summary>O pedido da carta de custas: o modelo de documento e as despesas do cliente na empresa (as da fatura, ou as
  /// ainda não faturadas quando IdFatura é null).</summary>
  public class ParametrosParaEmissaoCartaDeCustasDTO {
    public int IdCliente { get; set; }
    public int IdEmpresa { get; set; }
    public int? IdFatura { get; set; }
    public int idModeloDeDocumento { get; set; }
  }
}
