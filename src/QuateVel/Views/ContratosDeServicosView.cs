/*
 * Code-behind for the service-contract list window. It creates a view model that receives this
 * view, and on Load it binds the grid and the two checkboxes to that view model, enables buttons
 * by permission, applies saved column preferences, builds one filter entry per column, and then
 * asks the view model to refresh. Buttons, menu items, shortcut keys and grid clicks pass the
 * selected row indexes or a column's property name to the view model. Search text reaches the view
 * model only after typing pauses, through the timer.
 */
using System;
using System.Windows.Forms;

namespace QuateVel.Views {
  public partial class ContratosDeServicosView : GRBase.generico.GenericFormChild, Interfaces.IContratosDeServicosView {

    /// <summary>
    /// Readonly, so this form keeps one view model for its whole lifetime.
    /// </summary>
    private readonly ViewModels.ContratosDeServicosViewModel viewModel;

    public ContratosDeServicosView() {
      InitializeComponent();
      viewModel = new ViewModels.ContratosDeServicosViewModel(this);
    }

    public override void AtribuiDataSources() {
      // Replaces the designer's BindingSource with the view model's list. AutoGenerateColumns is
      // false, so the designer columns stay and bind by DataPropertyName.
      grid.DataSource = viewModel.Contratos;
    }

    public override void AtribuiDataBindings() {
      // OnPropertyChanged pushes each checkbox click to the view model at once, instead of waiting
      // for validation.
      ckIncluirContratosAtivos.DataBindings.Add("Checked", viewModel, nameof(viewModel.IncluirContratosAtivos), true, DataSourceUpdateMode.OnPropertyChanged);
      ckIncluirContratosInativos.DataBindings.Add("Checked", viewModel, nameof(viewModel.IncluirContratosInativos), true, DataSourceUpdateMode.OnPropertyChanged);
    }

    public override void AtribuiPermissoes() {
      // view_KeyDown checks these Enabled flags, so the keyboard shortcuts obey the same
      // permissions as the buttons.
      btIncluir.Enabled = Facilities.classes.Login.PodeAcessar((int)Plataforma.FuncoesDoSistema.ContratoInclusao);
      btEditar.Enabled = Facilities.classes.Login.PodeAcessar((int)Plataforma.FuncoesDoSistema.ContratoAlteracao);
      btExcluir.Enabled = Facilities.classes.Login.PodeAcessar((int)Plataforma.FuncoesDoSistema.ContratoExclusao);
    }

    public bool EditaContrato(DataTransfer.DTO.ContratoDeServicosDTO contrato, bool modoConsulta) {
      // The using disposes the modal form only after DialogResult has been read. The method
      // returns true only when the form closed with OK.
      using var f = new ContratoDeServicosView(contrato, modoConsulta) { Owner = this };
      f.ShowDialog();
      return f.DialogResult == DialogResult.OK;
    }

    private void inicializa() {
      AtribuiDataSources();
      AtribuiDataBindings();
      AtribuiPermissoes();
      // Preferences are keyed by the form's type name, the same key that mnSelecionarColunas_Click
      // passes to the column selector.
      Facilities.classes.PreferenciasDeColunasCache.AplicaPreferencias(GetType().Name, grid.Columns);
      Facilities.classes.DataGridFacilities.WrapColumnHeaders(grid);

      // Every column gets a filter entry, hidden ones included. Replace turns header line breaks
      // into spaces, and Tag keeps the property name that the filter handlers read.
      foreach (DataGridViewColumn c in grid.Columns) {
        var opcao = btFiltrar.DropDownItems.Add(c.HeaderText.Replace("\n", " "));
        opcao.Tag = c.DataPropertyName;
      }
    }

    private void view_Load(object sender, EventArgs e) {
      inicializa();
      viewModel.AtualizaView();
    }

    private void view_KeyDown(object sender, KeyEventArgs e) {
      switch (e.KeyCode) {
      case Keys.Insert:
        if (!btIncluir.Enabled) return;
        btIncluir_Click(btIncluir, e);
        break;
      case Keys.F2:
        if (!btEditar.Enabled) return;
        btEditar_Click(btEditar, e);
        break;
      case Keys.F5:
        btAtualizar_Click(btAtualizar, e);
        break;
      case Keys.Delete:
        // Delete acts only while the grid has focus, so pressing Delete in the search box edits
        // the text instead of deleting a contract. F5 has no permission check.
        if (!grid.Focused || !btExcluir.Enabled) return;
        btExcluir_Click(btExcluir, e);
        break;
      case Keys.Escape:
        Close();
        break;
      }
    }

    private void mnExportarParaPdf_Click(object sender, EventArgs e) {
      try {
        // The finally block restores the cursor even when the export throws, and the error is
        // shown to the user instead of being rethrown.
        showWaitCursor();
        exportToPdf(grid, Text, null, Presentation.Infra.Context.Context.NomeDoAplicativo, true);
      } catch (Exception ex) {
        showMessage(ex);
      } finally {
        showDefaultCursor();
      }
    }

    private void mnExportarParaExcel_Click(object sender, EventArgs e) {
      try {
        showWaitCursor();
        ExcelUtility.XlsViewer.View(grid, Presentation.Infra.Context.Context.NomeDoAplicativo, Text);
      } catch (Exception ex) {
        showMessage(ex);
      } finally {
        showDefaultCursor();
      }
    }

    private void btIncluir_Click(object sender, EventArgs e) {
      viewModel.IncluiContrato();
    }

    private void btEditar_Click(object sender, EventArgs e) {
      viewModel.AlteraContrato(Facilities.classes.DataGridFacilities.SelectedIndexes(grid));
    }

    private void btExcluir_Click(object sender, EventArgs e) {
      viewModel.ExcluiContrato(Facilities.classes.DataGridFacilities.SelectedIndexes(grid));
    }

    private void btAtualizar_Click(object sender, EventArgs e) {
      viewModel.AtualizaView();
    }

    private void mnConsultar_Click(object sender, EventArgs e) {
      viewModel.ConsultaContrato(Facilities.classes.DataGridFacilities.SelectedIndexes(grid));
    }

    private void grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
      // All columns are NotSortable, so the grid never sorts itself and ordering comes entirely
      // from the view model.
      viewModel.OrdenaContratos(grid.Columns[e.ColumnIndex].DataPropertyName);
    }

    private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
      // Opens the contract for editing when the user may edit it, and otherwise opens it
      // read-only.
      if (btEditar.Enabled) btEditar_Click(btEditar, e);
      else mnConsultar_Click(mnConsultar, e);
    }

    private void btFiltrar_DropDownOpening(object sender, EventArgs e) {
      foreach (ToolStripItem i in btFiltrar.DropDownItems) {
        // Recomputed each time the menu opens. Image 0 is the "filter.png" entry, shown only on
        // columns the view model reports as filtered.
        i.Image = viewModel.FiltroAtivado(i.Tag as string) ? imageList.Images[0] : null;
      }
    }

    private void btFiltrar_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
      viewModel.FiltraContratos(e.ClickedItem.Tag as string);
    }

    private void mnConsultarHistorico_Click(object sender, EventArgs e) {
      viewModel.ConsultaHistoricoDeAlteracoes(Facilities.classes.DataGridFacilities.SelectedIndexes(grid));
    }

    private void mnSelecionarColunas_Click(object sender, EventArgs e) {
      using var f = new GRBase.selecao.FSelecionaColunas(GetType().Name, grid.Columns);
      if (f.ShowDialog() != DialogResult.OK) return;
      grid.Refresh();
    }

    private void timer_Tick(object sender, EventArgs e) {
      try {
        // Stopping first makes each pause in typing produce a single tick.
        timer.Stop();
        showWaitCursor();
        viewModel.TextoBusca = tbTextoBusca.Text;
      } catch (Exception ex) {
        showMessage(ex);
      } finally {
        showDefaultCursor();
      }
    }

    private void tbTextoBusca_TextChanged(object sender, EventArgs e) {
      // Restarting on each keystroke delays the search. For example, typing "abc" quickly fires
      // one tick 750 ms after the "c".
      timer.Stop();
      timer.Start();
    }

    private void mnAnexarArquivos_Click(object sender, EventArgs e) {
      viewModel.AnexaDocumentos(Facilities.classes.DataGridFacilities.SelectedIndexes(grid));
    }

    private void mnConsultarAnexos_Click(object sender, EventArgs e) {
      viewModel.ConsultaAnexos(Facilities.classes.DataGridFacilities.SelectedIndexes(grid));
    }
  }
}
