namespace DataTransfer.DTO {
  /// <summary>As observações de um faturável e a versão dele lida com elas.</summary>
  public class ObservacoesDeFaturavelDTO {
    public int IdFaturavel { get; set; }
    public string Texto { get; set; }
    public byte[] TimeStamp { get; set; }
  }
}
