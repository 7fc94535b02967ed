/*
 * Sends one HTML e-mail through the account's SMTP server. Send checks the host, expands and
 * de-duplicates the recipients, and picks a sender address with enderecoDoRemetenteDe. It then
 * fills a MailMessage with a UTF-8 subject and body, reply-to addresses, an optional read-receipt
 * header and the attachments, and sends it with an SmtpClient whose port comes from porta and
 * whose timeout is TempoLimite. An SmtpException is rethrown as a plain Exception naming the
 * recipients and each distinct message in its inner-exception chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace Infra.Email {
  /// <summary>Manda e-mails pelo servidor SMTP da conta indicada nos parâmetros (System.Net.Mail).</summary>
  public class EmailSender {
    /// <summary>Tempo máximo de cada envio, em milissegundos.</summary>
    public int TempoLimite { get; set; } = 60000;

    /// <summary>
    /// UTF-8 without a byte-order mark, shared by the sender name, the subject and the body.
    /// </summary>
    private static readonly Encoding utf8 = new UTF8Encoding(false);

    /// <summary>Monta a mensagem (HTML, com os anexos) e a manda; uma falha do servidor vira uma exceção com mensagem para o usuário.</summary>
    public void Send(ParametrosParaEMail parametros, List<Attachment> anexos) {
      if (parametros == null) throw new ArgumentNullException(nameof(parametros));
      if (string.IsNullOrWhiteSpace(parametros.Host))
        throw new Exception("Servidor SMTP da conta de e-mail não informado!");

      var destinatarios = (parametros.Destinatarios ?? new List<string>())
        .SelectMany(ValidadorDeEmail.Separa).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
      if (!destinatarios.Any())
        throw new Exception("Nenhum destinatário informado para o e-mail!");

      // Resolved before the message is built, so an account with no valid sender fails without
      // contacting the server.
      var enderecoDoRemetente = enderecoDoRemetenteDe(parametros);

      using (var mensagem = new MailMessage()) {
        mensagem.From = new MailAddress(enderecoDoRemetente, string.IsNullOrWhiteSpace(parametros.Remetente) ? null : parametros.Remetente, utf8);
        foreach (var d in destinatarios)
          mensagem.To.Add(new MailAddress(d));
        foreach (var r in ValidadorDeEmail.Separa(parametros.EmailsParaResposta))
          mensagem.ReplyToList.Add(new MailAddress(r));
        if (parametros.IsSolicitarConfirmacaoDeLeitura) {
          // The read receipt goes to the first reply-to address, or to the sender when there is
          // none.
          var confirmarPara = mensagem.ReplyToList.Count > 0 ? mensagem.ReplyToList[0].Address : enderecoDoRemetente;
          mensagem.Headers.Add("Disposition-Notification-To", confirmarPara);
          mensagem.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;
        }
        mensagem.Subject = parametros.Assunto ?? string.Empty;
        mensagem.SubjectEncoding = utf8;
        mensagem.Body = parametros.Texto ?? string.Empty;
        mensagem.BodyEncoding = utf8;
        mensagem.IsBodyHtml = true;
        // Null entries are skipped. The added attachments are disposed with the message when its
        // using block ends.
        if (anexos != null)
          foreach (var anexo in anexos.Where(a => a != null))
            mensagem.Attachments.Add(anexo);

        using (var cliente = new SmtpClient(parametros.Host.Trim(), porta(parametros.Porta))) {
          cliente.DeliveryMethod = SmtpDeliveryMethod.Network;
          cliente.EnableSsl = parametros.IsSslHabilitado;
          cliente.Timeout = TempoLimite;
          cliente.UseDefaultCredentials = false;
          // Credentials are set only when both the user and the password are present; otherwise
          // the connection is made without authentication.
          if (!string.IsNullOrWhiteSpace(parametros.NomeDoUsuario) && !string.IsNullOrEmpty(parametros.Senha))
            cliente.Credentials = new NetworkCredential(parametros.NomeDoUsuario.Trim(), parametros.Senha);
          try {
            cliente.Send(mensagem);
          }
          catch (SmtpException ex) {
            throw new Exception($"Falha no envio do e-mail para {string.Join("; ", destinatarios)}: {detalhe(ex)}", ex);
          }
        }
      }
    }

    private static string enderecoDoRemetenteDe(ParametrosParaEMail parametros) {
      var candidatos = new[] { parametros.NomeDoUsuario }.Concat(ValidadorDeEmail.Separa(parametros.EmailsParaResposta));
      var endereco = candidatos.FirstOrDefault(c => !string.IsNullOrWhiteSpace(c) && ValidadorDeEmail.Valida(c.Trim()));
      if (endereco == null)
        throw new Exception("A conta de e-mail não tem um endereço de remetente válido (usuário ou e-mail para resposta)!");
      return endereco.Trim();
    }

    private static int porta(string texto) {
      if (string.IsNullOrWhiteSpace(texto)) return 25;
      // Accepts 1 to 65535 after trimming, so "0", "70000" and "abc" all throw.
      if (!int.TryParse(texto.Trim(), out var numero) || numero <= 0 || numero > 65535)
        throw new Exception($"Porta do servidor SMTP inválida: {texto}!");
      return numero;
    }

    private static string detalhe(Exception ex) {
      var mensagens = new List<string>();
      // Walks the inner-exception chain, skipping blank or repeated messages, and joins the rest
      // with " - ".
      for (var e = ex; e != null; e = e.InnerException)
        if (!string.IsNullOrWhiteSpace(e.Message) && !mensagens.Contains(e.Message)) mensagens.Add(e.Message);
      return string.Join(" - ", mensagens);
    }
  }
}
