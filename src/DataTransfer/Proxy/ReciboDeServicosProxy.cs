using System;

namespace DataTransfer.Proxy {
  /// <summary>Um recibo de serviços na lista da tela de recibos; Id 0 é a linha de total.</summary>
  public class ReciboDeServicosProxy {
    public int Id { get; set; }
    public DateTime DataDeEmissao { get; set; }
    public string NomeDoCliente { get; set; }
    public int? IdFatura { get; set; }
    public DateTime? DataDaFatura { get; set; }
    public decimal ValorTotal { get; set; }
    public decimal ValorDoDesconto { get; set; }
    public decimal ValorTotalLiquido { get; set; }
  }
}
