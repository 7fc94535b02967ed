namespace DataTransfer.DTO {
  /// <summary>As preferências do usuário para faturar serviços da fila (gravadas como JSON na preferência
  /// "PreferenciasDeServicosAFaturar").</summary>
  public class PreferenciasDeServicosAFaturarDTO {
    public int NumeroDeMesesParaFaturamento { get; set; }
    /// <summary>Uma nota por sacado; sem ela, uma nota por serviço a faturar.</summary>
    public bool IsConsolidarNotasDoMesmoSacado { get; set; }
    /// <summary>Abre cada nota gerada no editor; sem ela, as notas são incluídas de uma vez.</summary>
    public bool IsEditarNotas { get; set; }
  }
}
