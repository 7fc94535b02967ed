using System;

namespace DataTransfer.DTO {
  /// <summary>Um serviço de recibo faturado, com o valor total e o recebido da sua fatura.</summary>
  public class ServicoFaturadoDTO {
    public int IdRecibo { get; set; }
    public int IdFatura { get; set; }
    public DateTime? DataDeFaturamento { get; set; }
    public DateTime? DataDeVencimento { get; set; }
    public string NomeDoCliente { get; set; }
    public string DescricaoDoServico { get; set; }
    public decimal ValorDoServico { get; set; }
    public decimal ValorTotalDaFatura { get; set; }
    public decimal ValorRecebido { get; set; }
  }
}
