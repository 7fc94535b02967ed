namespace DataTransfer.DTO {
  /// <summary>Uma mensagem de retorno da prefeitura sobre um lote de RPS.</summary>
  public class MensagemDeRetornoNfeDTO {
    public string Codigo { get; set; }
    public string Mensagem { get; set; }
    public string Correcao { get; set; }
  }
}
