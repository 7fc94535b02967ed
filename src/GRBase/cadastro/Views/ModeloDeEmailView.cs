/*
 * Modal editor for an e-mail template: an account combo bound to the given accounts, a subject, a
 * body, and a list of variables. The fields are filled from the DTO on Load. A variable is
 * inserted at the caret of whichever of subject or body last had focus. OK validates the inputs,
 * writes them into the received DTO, posts it to RotaSalva and closes. If the post fails, the
 * DTO's previous values are restored and the dialog stays open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace GRBase.cadastro.Views {
  /// <summary>"Modelo de e-mail": a conta de envio, o assunto e o texto de um modelo (por exemplo o do envio de notas
  /// fiscais de serviços), com a lista das variáveis que o texto aceita para inserir onde está o cursor.
  /// OK grava o modelo no servidor; Cancelar não altera o modelo recebido.</summary>
  public class ModeloDeEmailView : GRBase.generico.GenericFormModal {
    public const string RotaSalva = "AdministracaoAPI/ModelosDeEmail/Salva";

    private readonly ModeloDeEmailDTO modelo;
    /// <summary>
    /// Set by the Enter handlers; null until either field gets focus, and then insertion goes to
    /// the body.
    /// </summary>
    private TextBox ultimoCampoDeTexto;

    internal readonly ComboBox cbConta = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
    internal readonly TextBox tbAssunto = new TextBox { Dock = DockStyle.Fill, MaxLength = 255 };
    internal readonly TextBox tbTexto = new TextBox {
      Dock = DockStyle.Fill, Multiline = true, AcceptsReturn = true, AcceptsTab = true, ScrollBars = ScrollBars.Vertical
    };
    internal readonly ListBox lbVariaveis = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
    internal readonly Button btInserirVariavel = new Button { Text = "Inserir", Dock = DockStyle.Bottom };
    internal readonly Button btOk = new Button { Text = "OK", Width = 90 };
    internal readonly Button btCancelar = new Button { Text = "Cancelar", Width = 90, DialogResult = DialogResult.Cancel };

    public ModeloDeEmailView(List<ContaDeEmailDTO> contas, ModeloDeEmailDTO modelo, List<string> variaveis) {
      this.modelo = modelo ?? throw new ArgumentNullException(nameof(modelo));
      Text = string.IsNullOrWhiteSpace(modelo.Tipo) ? "Modelo de e-mail" : "Modelo de e-mail - " + modelo.Tipo;
      ClientSize = new Size(760, 460);
      MinimizeBox = false;
      MaximizeBox = false;
      CancelButton = btCancelar;

      var cabecalho = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, Height = 64, Padding = new Padding(8, 8, 8, 0) };
      cabecalho.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70));
      cabecalho.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
      cabecalho.Controls.Add(new Label { Text = "Conta", AutoSize = true, Anchor = AnchorStyles.Left });
      cabecalho.Controls.Add(cbConta);
      cabecalho.Controls.Add(new Label { Text = "Assunto", AutoSize = true, Anchor = AnchorStyles.Left });
      cabecalho.Controls.Add(tbAssunto);

      var painelTexto = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8, 4, 4, 0) };
      painelTexto.Controls.Add(tbTexto);
      painelTexto.Controls.Add(new Label { Text = "Texto", Dock = DockStyle.Top, Height = 18 });
      var painelVariaveis = new Panel { Dock = DockStyle.Right, Width = 220, Padding = new Padding(4, 4, 8, 0) };
      painelVariaveis.Controls.Add(lbVariaveis);
      painelVariaveis.Controls.Add(btInserirVariavel);
      painelVariaveis.Controls.Add(new Label { Text = "Variáveis (clique duplo insere)", Dock = DockStyle.Top, Height = 18 });

      var rodape = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
      rodape.Controls.AddRange(new Control[] { btCancelar, btOk });
      // A control added later is docked first: the footer takes the bottom, the header the top,
      // the variables panel the right, and the text panel fills what remains.
      Controls.Add(painelTexto);
      Controls.Add(painelVariaveis);
      Controls.Add(cabecalho);
      Controls.Add(rodape);

      cbConta.DisplayMember = "Descricao";
      cbConta.ValueMember = "Id";
      // A null account list becomes empty; ToList hands the combo its own list.
      cbConta.DataSource = (contas ?? new List<ContaDeEmailDTO>()).ToList();
      foreach (var v in variaveis ?? new List<string>()) lbVariaveis.Items.Add(v);

      tbAssunto.Enter += (s, e) => ultimoCampoDeTexto = tbAssunto;
      tbTexto.Enter += (s, e) => ultimoCampoDeTexto = tbTexto;
      lbVariaveis.DoubleClick += (s, e) => insereVariavel();
      btInserirVariavel.Click += (s, e) => insereVariavel();
      btOk.Click += (s, e) => salva();
      // The binding selects the first account on its own. Resetting to -1 means a template with
      // IdConta 0 shows no account, so the user must pick one before OK passes.
      Load += (s, e) => {
        tbAssunto.Text = modelo.Assunto ?? string.Empty;
        tbTexto.Text = modelo.Texto ?? string.Empty;
        cbConta.SelectedIndex = -1;
        if (modelo.IdConta > 0) cbConta.SelectedValue = modelo.IdConta;
      };
    }

    /// <summary>Insere a variável selecionada no assunto ou no texto (o último em que se esteve), no lugar do cursor.</summary>
    private void insereVariavel() {
      if (!(lbVariaveis.SelectedItem is string variavel)) return;
      var campo = ultimoCampoDeTexto ?? tbTexto;
      var inicio = campo.SelectionStart;
      // Replaces the current selection. In "Olá X" with "X" selected (start 4, length 1),
      // inserting "{Nome}" gives "Olá {Nome}", and the caret lands at 10.
      campo.Text = campo.Text.Remove(inicio, campo.SelectionLength).Insert(inicio, variavel);
      // Focus comes before the selection is set so the caret ends after the inserted variable;
      // focusing also re-fires Enter, which keeps ultimoCampoDeTexto on this field.
      campo.Focus();
      campo.SelectionStart = inicio + variavel.Length;
      campo.SelectionLength = 0;
    }

    private void salva() {
      try {
        // Validation failures are thrown and shown by the outer catch, leaving the dialog open.
        if (!(cbConta.SelectedItem is ContaDeEmailDTO conta)) throw new Exception("Informe a conta de e-mail!");
        if (string.IsNullOrWhiteSpace(tbAssunto.Text)) throw new Exception("Informe o assunto do e-mail!");
        if (string.IsNullOrWhiteSpace(tbTexto.Text)) throw new Exception("Informe o texto do e-mail!");
        showWaitCursor();
        // The old values are kept so that a failed post leaves the received template as it was,
        // which is what Cancel then returns.
        var idConta = modelo.IdConta;
        var assunto = modelo.Assunto;
        var texto = modelo.Texto;
        modelo.IdConta = conta.Id;
        // Only the subject is trimmed; the body is saved exactly as typed.
        modelo.Assunto = tbAssunto.Text.Trim();
        modelo.Texto = tbTexto.Text;
        try {
          RestClient.Post(RotaSalva, modelo);
        } catch {
          modelo.IdConta = idConta;
          modelo.Assunto = assunto;
          modelo.Texto = texto;
          throw;
        }
        Fecha(true);
      } catch (Exception ex) {
        showMessage(ex);
      } finally {
        // Runs after validation errors too, even though the wait cursor was not yet shown.
        showDefaultCursor();
      }
    }
  }
}
