namespace DataTransfer.DTO {
  /// <summary>Os valores de um faturável (rebate) a alterar.</summary>
  public class ValoresDeFaturavelDTO {
    public int IdFaturavel { get; set; }
    public byte[] TimeStamp { get; set; }
    public decimal ValorMateriais { get; set; }
    public decimal ValorServicos { get; set; }
    public decimal ValorTotal { get; set; }
  }
}
