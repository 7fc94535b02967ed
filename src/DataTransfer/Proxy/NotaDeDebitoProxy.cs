using System;

namespace DataTransfer.Proxy {
  /// <summary>Uma nota de débito numa lista: a linha da tela de notas de débito e a opção das seleções de nota.</summary>
  public class NotaDeDebitoProxy {
    public int Id { get; set; }
    public DateTime DataDeEmissao { get; set; }
    public int IdEmpresa { get; set; }
    public int IdCliente { get; set; }
    public string NomeDoCliente { get; set; }
    public int? IdFatura { get; set; }
    public DateTime? DataDaFatura { get; set; }
    /// <summary>A soma dos itens da nota.</summary>
    public decimal ValorTotal { get; set; }
    /// <summary>O saldo de faturamento antecipado do cliente na empresa; null quando não há.</summary>
    public decimal? SaldoDeAdiantamentos { get; set; }

    public override string ToString() => $"Nº {Id} - {DataDeEmissao:dd/MM/yyyy} - {NomeDoCliente} - {ValorTotal:N2}";
  }
}
