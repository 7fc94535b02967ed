namespace DataTransfer.DTO {
  /// <summary>Um registro e a versão dele que o cliente leu.</summary>
  public class IdentificadorDTO {
    public int Id { get; set; }
    public byte[] TimeStamp { get; set; }

    public IdentificadorDTO() { }

    public IdentificadorDTO(int id, byte[] timeStamp) {
      Id = id;
      TimeStamp = timeStamp;
    }
  }
}
