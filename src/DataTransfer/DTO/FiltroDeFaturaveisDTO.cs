/*
 * Filters the billing queue by companies, clients, origins, creation and due periods, and one flag
 * per situação; the lists start empty and both periods start null until set.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO {
  /// <summary>O filtro da fila de faturamento; sem nenhuma situação marcada, qualquer situação.</summary>
  public class FiltroDeFaturaveisDTO {
    public List<int> IdsEmpresas { get; set; } = new List<int>();
    public List<int> IdsClientes { get; set; } = new List<int>();
    public List<string> Origens { get; set; } = new List<string>();
    public BasicPeriodoDTO PeriodoDeCriacao { get; set; }
    public BasicPeriodoDTO PeriodoDeVencimento { get; set; }
    public bool ConsiderarAguardandoEncaminhamento { get; set; }
    public bool ConsiderarAguardandoAutorizacao { get; set; }
    public bool ConsiderarFaturamentoAutorizado { get; set; }
    public bool ConsiderarFaturado { get; set; }
    public bool ConsiderarRecebidoPorAdiantamento { get; set; }
    public bool ConsiderarCancelado { get; set; }
    public bool ConsiderarCompensado { get; set; }
  }
}
