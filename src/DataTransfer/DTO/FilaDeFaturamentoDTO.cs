/*
 * Carries the billing queue, each Item being one billable entry with its origin, contract,
 * amounts, supplier invoice totals for parts and services, withholdings and flags on required
 * attachments. Invoice totals are derived on read, and AptoParaFaturamento checks service-order
 * items against their supplier invoices and the external service request.
 */
using System;
using System.Collections.Generic;
using Constants.VO;

namespace DataTransfer.DTO {
  /// <summary>A fila de faturamento como chega do servidor: os itens trazem só os ids de empresa, cliente e sacado,
  /// cujos nomes vêm uma vez nas tabelas Empresas e ClientesFornecedores (ver FilaDeFaturamentoNormalizer).</summary>
  public class FilaDeFaturamentoDTO {
    public List<Item> Itens { get; set; } = new List<Item>();
    public List<GenericoVO> Empresas { get; set; } = new List<GenericoVO>();
    /// <summary>
    /// One shared lookup for both IdCliente and IdSacado.
    /// </summary>
    public List<GenericoVO> ClientesFornecedores { get; set; } = new List<GenericoVO>();

    public class Item {
      public int Id { get; set; }
      public int IdEmpresa { get; set; }
      public string NomeDaEmpresa { get; set; }
      public int IdCliente { get; set; }
      public string NomeDoCliente { get; set; }
      public int IdSacado { get; set; }
      public string NomeDoSacado { get; set; }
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
      public int? NumeroDaNotaFiscalDeEntrada { get; set; }
      public string NomeDoFornecedor { get; set; }
      public string CnpjDoFornecedor { get; set; }
      public string NumeroNFPecas { get; set; }
      public string NumeroNFServicos { get; set; }
      public decimal ValorNFPecas { get; set; }
      public decimal ValorNFServicos { get; set; }
      public decimal ValorRetencoes { get; set; }
      public string NumerosNFsCanceladas { get; set; }
      public string Observacoes { get; set; }
      public bool PossuiObservacoes { get; set; }
      public bool PossuiRSE { get; set; }
      public bool ExigeNotaFiscalEmPdf { get; set; }
      public bool ExigeNotaFiscalEmXml { get; set; }
      public bool ExigeRequisicaoDeServicoExterno { get; set; }
      public decimal SaldoFaturamentoAntecipado { get; set; }
      public byte[] TimeStamp { get; set; }

      /// <summary>
      /// Parts plus services invoices: 300 + 200 gives 500.
      /// </summary>
      public decimal ValorTotalBrutoNFs => ValorNFPecas + ValorNFServicos;

      /// <summary>
      /// Gross less withholdings: with ValorRetencoes 50 the example gives 450; retentions above
      /// the gross make it negative.
      /// </summary>
      public decimal ValorTotalLiquidoNFs => ValorTotalBrutoNFs - ValorRetencoes;

      /// <summary>Numa ordem de serviço, os valores de peças e de serviços estão cobertos pelas notas fiscais de entrada
      /// (a menos da tolerância) e a requisição de serviço externo, quando o cliente a exige, foi anexada.</summary>
      public bool AptoParaFaturamento(decimal tolerancia) {
        // Any origin other than the exact text "Ordem de serviço" is apt; the comparison is case
        // and accent sensitive.
        if (Origem != "Ordem de serviço") return true;
        // A null ValorMateriais counts as 0. With materials 1000 and tolerance 1, parts invoices
        // of 999.50 leave a 0.50 gap and pass, 998 leave 2 and fail; invoices above the value give
        // a negative gap and pass.
        if ((ValorMateriais ?? 0m) - ValorNFPecas > tolerancia) return false;
        // The same rule for services against the service invoices.
        if ((ValorServicos ?? 0m) - ValorNFServicos > tolerancia) return false;
        // Passes when the client does not demand the external service request, or when one is
        // attached.
        return !ExigeRequisicaoDeServicoExterno || PossuiRSE;
      }
    }
  }
}
