using System.Collections.Generic;

namespace Infra.Email {
  /// <summary>O que o EmailSender precisa para mandar uma mensagem: servidor SMTP da conta, remetente, destinatários e conteúdo.</summary>
  public class ParametrosParaEMail {
    /// <summary>Servidor SMTP da conta de e-mail.</summary>
    public string Host { get; set; }

    /// <summary>Porta do servidor SMTP (como está no cadastro da conta; vazia usa 25).</summary>
    public string Porta { get; set; }

    /// <summary>Usuário da conta; também é o endereço do remetente quando é um e-mail.</summary>
    public string NomeDoUsuario { get; set; }

    public string Senha { get; set; }

    /// <summary>Token de acesso da conta (OAuth); o SmtpClient não o usa: com ele e sem senha, a conexão segue sem autenticação.</summary>
    public string Token { get; set; }

    public bool IsSolicitarConfirmacaoDeLeitura { get; set; }

    public bool IsSslHabilitado { get; set; }

    /// <summary>Nome que aparece como remetente (o da empresa).</summary>
    public string Remetente { get; set; }

    /// <summary>Corpo da mensagem, em HTML.</summary>
    public string Texto { get; set; }

    public string Assunto { get; set; }

    public List<string> Destinatarios { get; set; } = new List<string>();

    /// <summary>Endereços de resposta (Reply-To), separados por ";" quando mais de um.</summary>
    public string EmailsParaResposta { get; set; }
  }
}
