// Stand-in for the GR application server: a billable (faturável) as the store keeps it, with the supplier
// invoices (NF de entrada) of its service order. The routes and Servicos2 turn it into the DTOs.
using System;
using System.Collections.Generic;

namespace WebserviceClients.Servidor {
  public class FaturavelGravado {
    public int Id { get; set; }
    public int IdEmpresa { get; set; }
    public int IdCliente { get; set; }
    public int IdSacado { get; set; }
    public string Origem { get; set; }
    /// <summary>O registro de origem: a parcela do contrato, a ordem de serviço, o rebate...</summary>
    public int IdOrigem { get; set; }
    public int? IdContrato { get; set; }
    public string NumeroDoContrato { get; set; }
    public string Descricao { get; set; }
    public DateTime DataDeCriacao { get; set; }
    public DateTime DataDeVencimento { get; set; }
    public string Situacao { get; set; }
    public decimal Quantidade { get; set; }
    public string UnidadeDeMedida { get; set; }
    public decimal ValorUnitario { get; set; }
    public decimal? ValorMateriais { get; set; }
    public decimal? ValorServicos { get; set; }
    public decimal ValorTotal { get; set; }
    public decimal ValorAjuste { get; set; }
    public int? NumeroDaOS { get; set; }
    public int? Medicao { get; set; }
    public int? NumeroDoOrcamento { get; set; }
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
    /// <summary>O item da nota de débito em que o serviço entrou (criação da nota a partir da fila).</summary>
    public int? IdItemDeNotaDeDebito { get; set; }
    public string Observacoes { get; set; }
    public List<NotaFiscalDeEntrada> NotasFiscaisDeEntrada { get; set; } = new List<NotaFiscalDeEntrada>();
    public byte[] TimeStamp { get; set; }

    /// <summary>Já está numa NFS-e, num recibo ou numa nota de débito: só o faturamento o altera.</summary>
    public bool IsFaturado => IdItemDeNotaFiscal.HasValue || IdItemDeRecibo.HasValue || IdItemDeNotaDeDebito.HasValue ||
                              (Situacao == "Faturado" && !string.IsNullOrEmpty(NumeroDaNotaFiscal));

    /// <summary>O valor que o faturável representa: o total mais o ajuste.</summary>
    public decimal ValorTotalAjustado => ValorTotal + ValorAjuste;

    public class NotaFiscalDeEntrada {
      public int IdNota { get; set; }
      public int NumeroDaNota { get; set; }
      public DateTime? DataDeEntrada { get; set; }
      public string NomeDoFornecedor { get; set; }
      public string CnpjDoFornecedor { get; set; }
      public decimal ValorPecas { get; set; }
      public decimal ValorServicos { get; set; }
      public decimal ValorRetencoes { get; set; }
      public bool Cancelada { get; set; }
      public int? IdArquivoPdf { get; set; }
      public int? IdArquivoXml { get; set; }
      public int? IdArquivoRSE { get; set; }
    }
  }
}
