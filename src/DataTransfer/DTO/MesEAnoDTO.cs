namespace DataTransfer.DTO {
  /// <summary>Um mês de um ano, como texto ("03", "2026").</summary>
  public class MesEAnoDTO {
    public string MesAsString { get; set; }
    public string AnoAsString { get; set; }
  }
}
