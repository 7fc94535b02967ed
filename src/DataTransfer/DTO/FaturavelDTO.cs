using System;

namespace DataTransfer.DTO {
  /// <summary>Um serviço a faturar (faturável) como o servidor o devolve.</summary>
  public class FaturavelDTO {
    public int Id { get; set; }
    public int IdEmpresa { get; set; }
    public int IdCliente { get; set; }
    public int IdSacado { get; set; }
    public string Origem { get; set; }
    public int IdOrigem { get; set; }
    public string NumeroDoContrato { get; set; }
    public string NumeroOuIdDoContrato { get; set; }
    public string Descricao { get; set; }
    public DateTime? DataDeCriacao { get; set; }
    public DateTime? DataDeVencimento { get; set; }
    public string Situacao { get; set; }
    public decimal Quantidade { get; set; }
    public string UnidadeDeMedida { get; set; }
    public decimal ValorUnitario { get; set; }
    public decimal? ValorMateriais { get; set; }
    public decimal? ValorServicos { get; set; }
    public decimal ValorTotal { get; set; }
    public decimal ValorAjuste { get; set; }
    public int? NumeroDaOS { get; set; }
    public string NomeDoDepartamento { get; set; }
    public string NomeDaUnidade { get; set; }
    public string NomeDoCentroDeCustos { get; set; }
    public string NumeroDaNotaDeEmpenho { get; set; }
    public string NumeroDaDotacao { get; set; }
    public string PlacaOuIdentificacao { get; set; }
    public string NumeroDaNotaFiscal { get; set; }
    public DateTime? DataDeEmissaoNFSe { get; set; }
    public int? IdItemDeNotaFiscal { get; set; }
    public int? IdItemDeRecibo { get; set; }
    public int? NumeroDoRecibo { get; set; }
    public decimal SaldoFaturamentoAntecipado { get; set; }
    public byte[] TimeStamp { get; set; }
    /// <summary>O total das notas fiscais de entrada (fornecedores) válidas da ordem de serviço.</summary>
    public decimal ValorNFsFornecedores { get; set; }
    public decimal ValorRetencoes { get; set; }
    public decimal ValorTotalAjustado => ValorTotal + ValorAjuste;
    /// <summary>Os dados da nota fiscal do fornecedor (compra) por trás do serviço, para o item de uma nota de débito;
    /// null quando o serviço não tem nota fiscal de fornecedor.</summary>
    public DadosParaNotaDeDebito DadosParaND { get; set; }

    public class DadosParaNotaDeDebito {
      public DateTime? DataDeEmissao { get; set; }
      public int NumeroNotaFiscal { get; set; }
      public int? IdFornecedor { get; set; }
      public string NomeDoFornecedor { get; set; }
      public decimal Valor { get; set; }
    }
  }
}
