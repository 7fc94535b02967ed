/*
 * Shows one grid row per client from the view model's Clientes list. Each row has editable e-mail
 * addresses, a flag to update the client record and an image cell that opens file selection.
 * Options below the grid cover attaching the notes as PDF and asking for a read receipt. The view
 * model is built after the controls are laid out and receives this form, which exposes
 * SelecionaArquivos for choosing files. Load attaches the grid source, the bindings and the
 * permission-driven visibility in that order, and shows any exception in a message. Enviar ends
 * the grid edit and validates before calling Envia.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.generico;
using QuateVel.Interfaces;
using QuateVel.ViewModels;

namespace QuateVel.Views {
  /// <summary>Envio das NFS-e selecionadas por e-mail: uma mensagem por cliente, com os e-mails do cadastro (alteráveis com a
  /// permissão 410), arquivos anexos por cliente e, na plataforma Gif, as notas em PDF.</summary>
  public class EnvioDeNotasFiscaisDeServicosPorEmailView : GenericFormModal, IEnvioDeNotasFiscaisDeServicosPorEmailView {
    private readonly EnvioDeNotasFiscaisDeServicosPorEmailViewModel viewModel;

    /// <summary>
    /// EditOnEnter puts a cell into edit mode as soon as it becomes current, so typing in
    /// Destinatarios starts editing without a second click.
    /// </summary>
    internal readonly DataGridView grid = new DataGridView {
      Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
      AllowUserToResizeRows = false, RowHeadersVisible = false, MultiSelect = false, BackgroundColor = Color.White,
      SelectionMode = DataGridViewSelectionMode.CellSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
      EditMode = DataGridViewEditMode.EditOnEnter
    };
    /// <summary>
    /// The FillWeight values 30, 15, 37, 10 and 8 add up to 100, so each is the column's percentage
    /// of the grid width. Each DataPropertyName must match a property of the Clientes items.
    /// </summary>
    internal readonly DataGridViewTextBoxColumn NomeDoCliente = new DataGridViewTextBoxColumn { Name = "NomeDoCliente", DataPropertyName = "NomeDoCliente", HeaderText = "Cliente", ReadOnly = true, FillWeight = 30 };
    internal readonly DataGridViewTextBoxColumn NumerosDasNotas = new DataGridViewTextBoxColumn { Name = "NumerosDasNotas", DataPropertyName = "NumerosDasNotas", HeaderText = "Notas", ReadOnly = true, FillWeight = 15 };
    internal readonly DataGridViewTextBoxColumn Destinatarios = new DataGridViewTextBoxColumn { Name = "Destinatarios", DataPropertyName = "Destinatarios", HeaderText = "E-mails (separados por ;)", FillWeight = 37 };
    internal readonly DataGridViewCheckBoxColumn AtualizarCadastro = new DataGridViewCheckBoxColumn { Name = "AtualizarCadastro", DataPropertyName = "AtualizarCadastro", HeaderText = "Atualizar cadastro", FillWeight = 10 };
    /// <summary>
    /// ReadOnly keeps the image from being edited; clicks on it are handled in grid_CellClick
    /// instead.
    /// </summary>
    internal readonly DataGridViewImageColumn Imagem = new DataGridViewImageColumn { Name = "Imagem", DataPropertyName = "Imagem", HeaderText = "Anexos", ReadOnly = true, FillWeight = 8, ImageLayout = DataGridViewImageCellLayout.Normal, ToolTipText = "Anexar arquivos" };

    internal readonly CheckBox ckAnexarNotasEmPdf = new CheckBox { Text = "Anexar as notas em PDF", AutoSize = true };
    internal readonly CheckBox ckSolicitarConfirmacaoDeLeitura = new CheckBox { Text = "Solicitar confirmação de leitura", AutoSize = true };
    internal readonly Button btAnexarArquivos = new Button { Text = "Anexar arquivos...", AutoSize = true };
    internal readonly Button btOk = new Button { Text = "Enviar", Width = 90 };
    internal readonly Button btCancelar = new Button { Text = "Cancelar", Width = 90, DialogResult = DialogResult.Cancel };
    /// <summary>
    /// One instance is reused for every call, and Multiselect lets the user pick several
    /// attachments at once.
    /// </summary>
    internal readonly OpenFileDialog openFileDialog = new OpenFileDialog { Multiselect = true, Title = "Anexar arquivos", Filter = "Todos os arquivos (*.*)|*.*" };

    public EnvioDeNotasFiscaisDeServicosPorEmailView(EnvioDeNotasFiscaisDeServicosPorEmailDTO envio) {
      // With a null envio or an empty company name, the title is the fixed text with no " - "
      // suffix.
      Text = "092 - Envio de notas fiscais de serviços por e-mail" + (string.IsNullOrEmpty(envio?.NomeDaEmpresa) ? string.Empty : " - " + envio.NomeDaEmpresa);
      ClientSize = new Size(780, 400);
      MinimizeBox = false;
      CancelButton = btCancelar;

      // The insertion order here is the display order, and the Index values compared in the click
      // handlers come from it.
      grid.Columns.AddRange(NomeDoCliente, NumerosDasNotas, Destinatarios, AtualizarCadastro, Imagem);

      var opcoes = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, WrapContents = false, Padding = new Padding(4, 4, 4, 0) };
      opcoes.Controls.AddRange(new Control[] { btAnexarArquivos, ckAnexarNotasEmPdf, ckSolicitarConfirmacaoDeLeitura });
      var rodape = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
      rodape.Controls.AddRange(new Control[] { btCancelar, btOk });
      // The Fill control is added first and the bottom-docked panels after it. Controls added
      // later dock first, so rodape sits at the very bottom, opcoes sits above it, and the grid
      // takes the rest.
      Controls.Add(grid);
      Controls.Add(opcoes);
      Controls.Add(rodape);

      // Every handler wired below uses viewModel, so it is created before them.
      viewModel = new EnvioDeNotasFiscaisDeServicosPorEmailViewModel(this, envio);

      btOk.Click += btOk_Click;
      // When no cell is current, -1 is passed as the row.
      btAnexarArquivos.Click += (s, e) => viewModel.AnexaArquivos(grid.CurrentCell?.RowIndex ?? -1);
      grid.CellContentClick += grid_CellContentClick;
      grid.CellClick += grid_CellClick;
      grid.CurrentCellDirtyStateChanged += (s, e) => {
        // A check box edit would otherwise stay uncommitted until the cell loses focus. Committing
        // here writes AtualizarCadastro to the row as soon as the box is clicked.
        if (grid.IsCurrentCellDirty && grid.CurrentCell is DataGridViewCheckBoxCell) grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
      };
      // Suppresses the grid's default error dialog for values that fail to convert or format.
      grid.DataError += (s, e) => e.ThrowException = false;
      Load += view_Load;
    }

    private void view_Load(object sender, EventArgs e) {
      try {
        AtribuiDataSources();
        AtribuiDataBindings();
        AtribuiPermissoes();
      }
      catch (Exception ex) {
        showMessage(ex);
      }
    }

    public override void AtribuiDataSources() {
      grid.DataSource = viewModel.Clientes;
    }

    public override void AtribuiDataBindings() {
      ckAnexarNotasEmPdf.DataBindings.Add("Checked", viewModel, "IsAnexarNotasEmPdf", true, DataSourceUpdateMode.OnPropertyChanged);
      ckSolicitarConfirmacaoDeLeitura.DataBindings.Add("Checked", viewModel, "IsSolicitarConfirmacaoDeLeitura", true, DataSourceUpdateMode.OnPropertyChanged);
      // With DataSourceUpdateMode.Never the buttons only follow IsBotoesHabilitados and never
      // write back. All three buttons share this binding, so they are enabled and disabled
      // together.
      btOk.DataBindings.Add("Enabled", viewModel, "IsBotoesHabilitados", true, DataSourceUpdateMode.Never);
      btAnexarArquivos.DataBindings.Add("Enabled", viewModel, "IsBotoesHabilitados", true, DataSourceUpdateMode.Never);
      btCancelar.DataBindings.Add("Enabled", viewModel, "IsBotoesHabilitados", true, DataSourceUpdateMode.Never);
    }

    /// <summary>E-mails e atualização do cadastro só com a permissão 410; o PDF das notas só na plataforma Gif.</summary>
    public override void AtribuiPermissoes() {
      var alteraEmails = viewModel.IsAlteracaoDeEmailsVisivel;
      // Without the permission, the e-mail column stays read only and the update-record column is
      // hidden, so neither can be changed.
      Destinatarios.ReadOnly = !alteraEmails;
      AtualizarCadastro.Visible = alteraEmails;
      ckAnexarNotasEmPdf.Visible = viewModel.IsAnexarNotasEmPdfVisivel;
    }

    public string[] SelecionaArquivos() {
      // Clears the name left by the previous pick. Returns the full paths of all chosen files, or
      // null on cancel.
      openFileDialog.FileName = string.Empty;
      return openFileDialog.ShowDialog(this) == DialogResult.OK ? openFileDialog.FileNames : null;
    }

    private void btOk_Click(object sender, EventArgs e) {
      // EndEdit pushes a pending Destinatarios edit into its row before sending, and
      // ValidateChildren does the same for the bound check boxes.
      grid.EndEdit();
      ValidateChildren();
      viewModel.Envia();
    }

    private void grid_CellClick(object sender, DataGridViewCellEventArgs e) {
      // Clicks on the header (row -1) and on other columns are ignored.
      if (e.RowIndex < 0 || e.ColumnIndex != Imagem.Index) return;
      viewModel.AnexaArquivos(e.RowIndex);
    }

    private void grid_CellContentClick(object sender, DataGridViewCellEventArgs e) {
      // Complements the CurrentCellDirtyStateChanged handler for clicks on the AtualizarCadastro
      // check box content.
      if (e.RowIndex >= 0 && e.ColumnIndex == AtualizarCadastro.Index) grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
    }
  }
}
