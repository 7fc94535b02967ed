namespace DataTransfer.DTO {
  /// <summary>Um parâmetro do sistema: nome e valor em texto.</summary>
  public class ParametroDeSistemaDTO {
    public string Nome { get; set; }
    public string Valor { get; set; }
  }
}
