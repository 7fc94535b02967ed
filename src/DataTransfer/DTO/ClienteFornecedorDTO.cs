namespace DataTransfer.DTO {
  public class ClienteFornecedorDTO {
    public int Id { get; set; }
    public string Nome { get; set; }
    public string CpfCnpj { get; set; }
    public bool Ativo { get; set; }
  }
}
