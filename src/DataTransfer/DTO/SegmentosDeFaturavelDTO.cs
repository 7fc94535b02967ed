/*
 * Holds a billing item's original values next to the segments it will be split into, so the two
 * can be compared. The totals are recomputed from Segmentos on every read. Nothing here enforces
 * that they match the originals.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO {
  /// <summary>Um faturável e as partes em que ele será dividido.</summary>
  public class SegmentosDeFaturavelDTO {
    public int IdFaturavel { get; set; }
    public byte[] TimeStamp { get; set; }
    public string SituacaoOriginal { get; set; }
    public DateTime DataDeVencimentoOriginal { get; set; }
    public decimal ValorMateriaisOriginal { get; set; }
    public decimal ValorServicosOriginal { get; set; }
    public List<Segmento> Segmentos { get; set; } = new List<Segmento>();

    public decimal ValorTotalOriginal => ValorMateriaisOriginal + ValorServicosOriginal;

    public decimal ValorTotalMateriais => Segmentos.Sum(s => s.ValorMateriais);

    public decimal ValorTotalServicos => Segmentos.Sum(s => s.ValorServicos);

    /// <summary>
    /// Equals ValorTotalMateriais plus ValorTotalServicos. For example, segments of 100+50 and
    /// 30+20 give 200, and an empty list gives 0.
    /// </summary>
    public decimal ValorTotal => Segmentos.Sum(s => s.ValorTotal);

    public class Segmento {
      public DateTime DataDeVencimento { get; set; }
      public string Situacao { get; set; }
      public decimal ValorMateriais { get; set; }
      public decimal ValorServicos { get; set; }

      public decimal ValorTotal => ValorMateriais + ValorServicos;
    }
  }
}
