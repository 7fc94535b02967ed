namespace DataTransfer.DTO {
  /// <summary>O modelo de e-mail de um tipo de documento ("Nota fiscal de serviços") de uma empresa e a conta que o envia.</summary>
  public class ModeloDeEmailDTO {
    public int Id { get; set; }
    public int IdEmpresa { get; set; }
    public string Tipo { get; set; }
    public int IdConta { get; set; }
    public string Assunto { get; set; }
    public string Texto { get; set; }
  }
}
