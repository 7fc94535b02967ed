/*
 * Shows an issued service invoice read-only and offers three actions: opening its validation
 * address, saving its PDF, and e-mailing it. The form keeps the DTO and a view model built from
 * it. On Load it binds the fields one way, carregaUrl fills the url field, and carregaEmail, which
 * reads that field, fills the message. The url field gates opening, saving and attaching: when
 * reading the address throws, the error text takes its place and those actions are disabled. Every
 * button handler shows caught exceptions and restores the default cursor in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.classes;
using GRBase.generico;
using Infra.Email;
using QuateVel.ViewModels;

namespace QuateVel.Views {
  /// <summary>A NFS-e como a prefeitura a emitiu: número, código de verificação e endereço de validação; abre a nota,
  /// grava o PDF (Curitiba, Sonner, Betha, Gif) e a manda por e-mail com o modelo "Nota fiscal de serviços" da empresa.</summary>
  public class ConsultaNotaFiscalDeServicosView : GenericFormModal {
    /// <summary>
    /// Supplies the address, the platform flags, the PDF file names, and the e-mail account and
    /// template. Apart from url, the view reads these on demand instead of storing them.
    /// </summary>
    private readonly ConsultaNotaFiscalDeServicosViewModel viewModel;
    private readonly NotaFiscalDeServicosDTO nota;
    /// <summary>
    /// Null until carregaUrl runs, and null again when reading the address failed. abreNota,
    /// carregaEmail, obtemPdf and the save button all check it.
    /// </summary>
    private string url;

    internal readonly TextBox tbNumeroDaNota = somenteLeitura();
    internal readonly TextBox tbSerie = somenteLeitura();
    internal readonly TextBox tbDataDeEmissao = somenteLeitura();
    internal readonly TextBox tbCodigoDeVerificacao = somenteLeitura();
    internal readonly TextBox tbNumeroDoRPS = somenteLeitura();
    internal readonly TextBox tbSituacao = somenteLeitura();
    internal readonly TextBox tbPrestador = somenteLeitura();
    internal readonly TextBox tbTomador = somenteLeitura();
    internal readonly TextBox tbCnpjCpfDoTomador = somenteLeitura();
    internal readonly TextBox tbValorDosServicos = somenteLeitura(true);
    internal readonly TextBox tbValorLiquido = somenteLeitura(true);
    internal readonly TextBox tbDiscriminacao = new TextBox { ReadOnly = true, Multiline = true, ScrollBars = ScrollBars.Vertical, Height = 70, Anchor = AnchorStyles.Left | AnchorStyles.Right, TabStop = false };
    internal readonly TextBox tbUrl = somenteLeitura();
    internal readonly Button btAbrir = new Button { Text = "Abrir nota", AutoSize = true };
    internal readonly Button btSalvarPdf = new Button { Text = "Salvar PDF...", AutoSize = true };

    /// <summary>
    /// Docked to the bottom with a fixed height of 250, so the invoice data panel only gets the
    /// space that remains.
    /// </summary>
    internal readonly GroupBox grupoEmail = new GroupBox { Text = "Enviar por e-mail", Dock = DockStyle.Bottom, Height = 250, Padding = new Padding(8) };
    internal readonly TextBox tbRemetente = somenteLeitura();
    internal readonly TextBox tbDestinatarios = new TextBox { Dock = DockStyle.Fill };
    internal readonly TextBox tbAssunto = new TextBox { Dock = DockStyle.Fill };
    internal readonly TextBox tbMensagem = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
    internal readonly CheckBox ckAnexarPdf = new CheckBox { Text = "Anexar a nota em PDF", AutoSize = true };
    internal readonly CheckBox ckConfirmacaoDeLeitura = new CheckBox { Text = "Solicitar confirmação de leitura", AutoSize = true };
    internal readonly Button btEnviarEmail = new Button { Text = "Enviar e-mail", AutoSize = true };
    internal readonly Label lbAvisoDoEmail = new Label { AutoSize = true, ForeColor = Color.DarkRed, MaximumSize = new Size(600, 0) };

    internal readonly Button btCancelar = new Button { Text = "Fechar", Width = 90, DialogResult = DialogResult.Cancel };
    internal readonly SaveFileDialog saveFileDialog = new SaveFileDialog { Filter = "Arquivos PDF (*.pdf)|*.pdf", DefaultExt = "pdf", AddExtension = true, OverwritePrompt = true };

    public ConsultaNotaFiscalDeServicosView(NotaFiscalDeServicosDTO nota) {
      this.nota = nota ?? throw new ArgumentNullException(nameof(nota));
      viewModel = new ConsultaNotaFiscalDeServicosViewModel(nota);
      // Under the pt-BR culture set at startup, invoice number 12345 appears as 12.345 in the
      // title.
      Text = $"092 - Nota fiscal de serviços {nota.NumeroDaNota:#,##0}";
      ClientSize = new Size(720, 620);
      MinimizeBox = false;
      // Enter and Esc both close the form, because Fechar is the only dialog button.
      AcceptButton = btCancelar;
      CancelButton = btCancelar;

      // Two label/value pairs per row, with the two value columns splitting the free width 50/50.
      var dados = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4, Padding = new Padding(8), AutoScroll = true };
      dados.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
      dados.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
      dados.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
      dados.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
      par(dados, "Número da NFS-e", tbNumeroDaNota, "Série", tbSerie);
      par(dados, "Data de emissão", tbDataDeEmissao, "Código de verificação", tbCodigoDeVerificacao);
      par(dados, "Número do RPS", tbNumeroDoRPS, "Situação", tbSituacao);
      linha(dados, "Prestador", tbPrestador);
      par(dados, "Tomador", tbTomador, "CNPJ/CPF", tbCnpjCpfDoTomador);
      par(dados, "Valor dos serviços", tbValorDosServicos, "Valor líquido", tbValorLiquido);
      linha(dados, "Discriminação", tbDiscriminacao);
      linha(dados, "Endereço de validação", tbUrl);
      var botoesDaNota = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill, WrapContents = false };
      botoesDaNota.Controls.AddRange(new Control[] { btAbrir, btSalvarPdf });
      linha(dados, string.Empty, botoesDaNota);

      var email = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
      email.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
      email.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
      // Six rows for the six linha calls below. Row index 3 holds the message box and takes all
      // the leftover height, while the other rows size to their content.
      for (var i = 0; i < 6; i++)
        email.RowStyles.Add(i == 3 ? new RowStyle(SizeType.Percent, 100) : new RowStyle(SizeType.AutoSize));
      linha(email, "De", tbRemetente);
      linha(email, "Para", tbDestinatarios);
      linha(email, "Assunto", tbAssunto);
      linha(email, "Mensagem", tbMensagem);
      var opcoes = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill, WrapContents = false };
      opcoes.Controls.AddRange(new Control[] { ckAnexarPdf, ckConfirmacaoDeLeitura, btEnviarEmail });
      linha(email, string.Empty, opcoes);
      linha(email, string.Empty, lbAvisoDoEmail);
      grupoEmail.Controls.Add(email);

      // WinForms docks controls from the last added to the first. The button bar and the e-mail
      // group therefore claim their edges before this Fill panel takes what is left.
      Controls.Add(dados);
      Controls.Add(grupoEmail);
      Controls.Add(GRBase.selecao.ControlesDeDialogo.BarraDeBotoes(btCancelar));

      btAbrir.Click += (s, e) => abreNota();
      btSalvarPdf.Click += (s, e) => salvaPdf();
      btEnviarEmail.Click += (s, e) => enviaEmail();
      Load += view_Load;
    }

    private void view_Load(object sender, EventArgs e) {
      try {
        // carregaUrl must run before carregaEmail, which reads url. carregaUrl catches its own
        // errors, so carregaEmail still runs; a failure in the bindings skips both.
        showWaitCursor();
        AtribuiDataBindings();
        carregaUrl();
        carregaEmail();
      }
      catch (Exception ex) {
        showMessage(ex);
      }
      finally {
        showDefaultCursor();
      }
    }

    public override void AtribuiDataBindings() {
      // DataSourceUpdateMode.Never keeps the DTO from ever being written back. With formatting
      // enabled, null values show as empty text and numbers use the given patterns.
      tbNumeroDaNota.DataBindings.Add("Text", nota, "NumeroDaNota", true, DataSourceUpdateMode.Never, string.Empty, "#,##0");
      tbSerie.DataBindings.Add("Text", nota, "Serie", true, DataSourceUpdateMode.Never);
      tbDataDeEmissao.DataBindings.Add("Text", nota, "DataDeEmissao", true, DataSourceUpdateMode.Never, string.Empty, "dd/MM/yyyy");
      tbCodigoDeVerificacao.DataBindings.Add("Text", nota, "CodigoDeVerificacao", true, DataSourceUpdateMode.Never);
      tbNumeroDoRPS.DataBindings.Add("Text", nota, "NumeroDoRPS", true, DataSourceUpdateMode.Never, string.Empty, "#,##0");
      tbPrestador.DataBindings.Add("Text", nota, "NomeDaEmpresa", true, DataSourceUpdateMode.Never);
      tbTomador.DataBindings.Add("Text", nota, "NomeDoCliente", true, DataSourceUpdateMode.Never);
      tbCnpjCpfDoTomador.DataBindings.Add("Text", nota, "CnpjCpfDoCliente", true, DataSourceUpdateMode.Never);
      tbValorDosServicos.DataBindings.Add("Text", nota, "ValorTotalDosServicos", true, DataSourceUpdateMode.Never, string.Empty, "#,##0.00");
      tbValorLiquido.DataBindings.Add("Text", nota, "ValorTotalLiquido", true, DataSourceUpdateMode.Never, string.Empty, "#,##0.00");
      tbDiscriminacao.DataBindings.Add("Text", nota, "DiscriminacaoDosServicos", true, DataSourceUpdateMode.Never);
      // Situação is not a DTO property, so it is computed once here from the cancellation date.
      tbSituacao.Text = nota.DataDoCancelamento.HasValue ? $"Cancelada em {nota.DataDoCancelamento.Value:dd/MM/yyyy}" : "Emitida";
      if (nota.DataDoCancelamento.HasValue) tbSituacao.ForeColor = Color.Red;
    }

    /// <summary>A plataforma da prefeitura gera o PDF da nota?</summary>
    private bool isPdfDisponivel =>
      viewModel.IsPlataformaNFSeCuritiba || viewModel.IsPlataformaNFSeSonner || viewModel.IsPlataformaNFSeBethaSistemas || viewModel.IsPlataformaNFSeGif;

    private void carregaUrl() {
      try {
        // Reading Url can throw, and the catch then shows the message in the address box itself.
        url = viewModel.Url;
        tbUrl.Text = url;
        btAbrir.Enabled = true;
      }
      catch (Exception ex) {
        url = null;
        tbUrl.Text = ex.Message;
        tbUrl.ForeColor = Color.DarkRed;
        btAbrir.Enabled = false;
      }
      // Saving needs both an address and a platform whose PDF obtemPdf can return.
      btSalvarPdf.Enabled = url != null && isPdfDisponivel;
    }

    /// <summary>Preenche o e-mail pelo modelo da empresa; sem modelo ou conta, o envio fica desabilitado com o motivo ao lado.</summary>
    private void carregaEmail() {
      // Attaching is hidden for platforms without a PDF. It stays visible but disabled when no
      // address was obtained.
      ckAnexarPdf.Visible = isPdfDisponivel;
      ckAnexarPdf.Enabled = url != null;
      try {
        tbRemetente.Text = viewModel.RemetenteDoEmail;
        tbDestinatarios.Text = viewModel.DestinatarioDoEmail;
        tbAssunto.Text = viewModel.AssuntoDoEmail;
        // CRLF is first reduced to LF, and every LF then becomes Environment.NewLine, so templates
        // with either ending show line breaks. A null body gives empty text.
        tbMensagem.Text = (viewModel.CorpoDoEmail ?? string.Empty).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
        // Throwing here reuses the catch below: the reason appears in lbAvisoDoEmail and sending
        // is disabled. The fields already filled stay visible.
        if (viewModel.ContaDeEmail == null) throw new Exception("Conta de email não encontrada!");
        lbAvisoDoEmail.Text = string.Empty;
        habilitaEmail(true);
      }
      catch (Exception ex) {
        lbAvisoDoEmail.Text = ex.Message;
        habilitaEmail(false);
      }
    }

    /// <summary>
    /// Only disables attaching. When enabling, ckAnexarPdf keeps the state carregaEmail set from
    /// url.
    /// </summary>
    private void habilitaEmail(bool habilitado) {
      tbDestinatarios.ReadOnly = !habilitado;
      tbAssunto.ReadOnly = !habilitado;
      tbMensagem.ReadOnly = !habilitado;
      ckConfirmacaoDeLeitura.Enabled = habilitado;
      if (!habilitado) ckAnexarPdf.Enabled = false;
      btEnviarEmail.Enabled = habilitado;
    }

    private void abreNota() {
      try {
        if (url == null) return;
        showWaitCursor();
        AbridorDeArquivo.Abre(url);
      }
      catch (Exception ex) {
        showMessage(ex);
      }
      finally {
        showDefaultCursor();
      }
    }

    /// <summary>O PDF da nota num arquivo temporário, conforme a plataforma da prefeitura.</summary>
    private string obtemPdf() {
      // Checked in this order, so Gif wins if several flags are set. For Gif the address itself is
      // returned, read again from the view model when url is null; the other platforms return a
      // file name from the view model.
      if (viewModel.IsPlataformaNFSeGif) return url ?? viewModel.Url;
      if (viewModel.IsPlataformaNFSeCuritiba) return viewModel.PdfFileNameCuritiba;
      if (viewModel.IsPlataformaNFSeSonner) return viewModel.PdfFileNameSonner;
      if (viewModel.IsPlataformaNFSeBethaSistemas) return viewModel.PdfFileNameBethaSistemas;
      throw new Exception("Geração do PDF não disponível para a plataforma de emissão desta nota!");
    }

    private void salvaPdf() {
      try {
        // The suggested name uses the raw number, so invoice 1234 becomes "NFSe 1234.pdf" without
        // the thousands separator shown in the title.
        saveFileDialog.FileName = $"NFSe {nota.NumeroDaNota}.pdf";
        if (saveFileDialog.ShowDialog(this) != DialogResult.OK) return;
        showWaitCursor();
        var origem = obtemPdf();
        File.Copy(origem, saveFileDialog.FileName, true);
        // Restores the cursor before the message box so the box does not show the wait cursor; the
        // finally block resets it again.
        showDefaultCursor();
        showInfo("Arquivo gravado em " + saveFileDialog.FileName);
      }
      catch (Exception ex) {
        showMessage(ex);
      }
      finally {
        showDefaultCursor();
      }
    }

    private void enviaEmail() {
      try {
        // Recipients are validated before the cursor changes or anything is sent. An invalid
        // address shows a message and ends the method.
        if (!ValidadorDeEmail.Valida(tbDestinatarios.Text)) {
          showMessage("O endereço de e-mail do destinatário é inválido!");
          return;
        }
        showWaitCursor();
        // Disabled during the send so a second click cannot start another one, and re-enabled in
        // finally even when sending fails.
        btEnviarEmail.Enabled = false;
        var conta = viewModel.ContaDeEmail;
        // CRLF and lone CR are first made LF, and each LF then becomes <br/>, so "a\r\nb" becomes
        // "a<br/>b" inside the HTML paragraph.
        var texto = tbMensagem.Text.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "<br/>");
        var parametros = new ParametrosParaEMail {
          Host = conta.ServidorSMTP,
          Porta = conta.Porta,
          NomeDoUsuario = conta.Usuario,
          Senha = conta.Senha,
          Token = conta.Token,
          IsSolicitarConfirmacaoDeLeitura = ckConfirmacaoDeLeitura.Checked,
          IsSslHabilitado = conta.IsSslHabilitado,
          Remetente = viewModel.RemetenteDoEmail,
          Texto = "<p style='font-family: Calibri,Tahoma, Arial; font-size: 11pt'>" + texto + "</p>",
          Assunto = tbAssunto.Text,
          Destinatarios = ValidadorDeEmail.Separa(tbDestinatarios.Text).ToList(),
          EmailsParaResposta = conta.EmailParaResposta
        };
        var anexos = new List<Attachment>();
        // Visible is checked as well because a hidden checkbox can still be checked. The
        // attachment's Name sets the file name the recipient sees.
        if (ckAnexarPdf.Visible && ckAnexarPdf.Checked) {
          var anexo = new Attachment(obtemPdf(), "application/pdf");
          anexo.Name = $"NFSe {nota.NumeroDaNota}.pdf";
          anexos.Add(anexo);
        }
        new EmailSender().Send(parametros, anexos);
        showDefaultCursor();
        showInfo("E-mail enviado!");
      }
      catch (Exception ex) {
        showMessage(ex);
      }
      finally {
        btEnviarEmail.Enabled = true;
        showDefaultCursor();
      }
    }

    private static TextBox somenteLeitura(bool numero = false) =>
      new TextBox { ReadOnly = true, Dock = DockStyle.Fill, TabStop = false, TextAlign = numero ? HorizontalAlignment.Right : HorizontalAlignment.Left };

    private static Label rotulo(string texto) => new Label { Text = texto, AutoSize = true, Anchor = AnchorStyles.Left };

    /// <summary>
    /// The table fills its cells left to right, so in the four-column table each call makes exactly
    /// one row.
    /// </summary>
    private static void par(TableLayoutPanel tabela, string rotulo1, Control controle1, string rotulo2, Control controle2) {
      tabela.Controls.Add(rotulo(rotulo1));
      tabela.Controls.Add(controle1);
      tabela.Controls.Add(rotulo(rotulo2));
      tabela.Controls.Add(controle2);
    }

    /// <summary>
    /// The control spans every column after its label: three in the data table and one in the
    /// e-mail table. An empty label text still keeps the label's cell, which keeps the columns
    /// aligned.
    /// </summary>
    private static void linha(TableLayoutPanel tabela, string texto, Control controle) {
      tabela.Controls.Add(rotulo(texto));
      tabela.Controls.Add(controle);
      tabela.SetColumnSpan(controle, tabela.ColumnCount - 1);
    }
  }
}
