namespace DataTransfer.DTO {
  /// <summary>Um modelo de texto de documento ("NOTA FISCAL DE SERVIÇOS", "NOTA DE DÉBITO"...) com variáveis entre colchetes.</summary>
  public class ModeloDeDocumentoDTO {
    public int Id { get; set; }
    public string TipoDeDocumento { get; set; }
    public string Nome { get; set; }
    public string Texto { get; set; }
  }
}
