namespace DataTransfer.DTO {
  /// <summary>O que um cliente exige para que os seus serviços sejam faturados.</summary>
  public class RequisitosParaFaturamentoDTO {
    public int IdCliente { get; set; }
    public string NomeDoCliente { get; set; }
    public bool NotaFiscalEmPdf { get; set; }
    public bool NotaFiscalEmXml { get; set; }
    public bool RequisicaoDeServicoExterno { get; set; }
    public bool AutorizacaoDeServico { get; set; }
  }
}
