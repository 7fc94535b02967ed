/*
 * Holds the settings of one SMTP sending account: server, port as text, user and password or
 * token, whether SSL is on, and the reply-to address.
 */
namespace DataTransfer.DTO {
  /// <summary>Uma conta de envio de e-mail (servidor SMTP).</summary>
  public class ContaDeEmailDTO {
    public int Id { get; set; }
    public string Descricao { get; set; }
    public string ServidorSMTP { get; set; }
    public string Porta { get; set; }
    public string Usuario { get; set; }
    public string Senha { get; set; }
    public string Token { get; set; }
    public bool IsSslHabilitado { get; set; }
    public string EmailParaResposta { get; set; }
  }
}
