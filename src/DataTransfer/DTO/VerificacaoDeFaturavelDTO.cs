/*
 * Pairs what a billing item holds with what its customer requires: the item's parts and services
 * values, three requirement flags, and the incoming invoices with their attached files. Nothing is
 * computed in this class.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO {
  /// <summary>O que um faturável tem e o que o cliente exige para faturá-lo: valores e notas fiscais de entrada.</summary>
  public class VerificacaoDeFaturavelDTO {
    /// <summary>
    /// Nullable, so an absent value stays distinct from zero.
    /// </summary>
    public decimal? ValorPecas { get; set; }
    public decimal? ValorServicos { get; set; }
    public bool ExigeNotaFiscalEmPdf { get; set; }
    public bool ExigeNotaFiscalEmXml { get; set; }
    public bool ExigeRequisicaoDeServicoExterno { get; set; }
    public string TextoJustificativas { get; set; }
    public List<NotaFiscal> NotasFiscais { get; set; } = new List<NotaFiscal>();

    public class NotaFiscal {
      public int IdNota { get; set; }
      public int NumeroDaNota { get; set; }
      public DateTime? DataDeEntrada { get; set; }
      public string NomeDoFornecedor { get; set; }
      public string CnpjDoFornecedor { get; set; }
      public decimal ValorPecas { get; set; }
      public decimal ValorServicos { get; set; }
      /// <summary>
      /// The three nullable file ids pair with the three Justificativas counts below, one for each
      /// kind of file.
      /// </summary>
      public int? IdArquivoPdf { get; set; }
      public int? IdArquivoXml { get; set; }
      public int? IdArquivoRSE { get; set; }
      public int JustificativasPdf { get; set; }
      public int JustificativasXml { get; set; }
      public int JustificativasRse { get; set; }
    }
  }
}
