namespace DataTransfer.DTO {
  /// <summary>Um ano agrícola (safra), como "2025/2026".</summary>
  public class AnoAgricolaDTO {
    public int Id { get; set; }
    public string Descricao { get; set; }
    public bool Ativo { get; set; }
  }
}
