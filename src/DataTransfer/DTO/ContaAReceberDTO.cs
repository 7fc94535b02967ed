using System;

namespace DataTransfer.DTO {
  /// <summary>Uma conta a receber (parcela) de uma fatura.</summary>
  public class ContaAReceberDTO {
    public int Id { get; set; }
    public int IdFatura { get; set; }
    public int IdCliente { get; set; }
    /// <summary>"NFS-e 123 - 1/1".</summary>
    public string Documento { get; set; }
    public DateTime DataVencimento { get; set; }
    public decimal Valor { get; set; }
    public decimal SaldoAReceber { get; set; }
    public string NossoNumero { get; set; }
  }
}
