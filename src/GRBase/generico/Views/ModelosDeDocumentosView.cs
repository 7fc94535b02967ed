/*
 * Maintains the document templates of one document type in a two-pane dialog, with a name list on
 * the left and name and text editors on the right. Every list change goes through carregaModelos,
 * which re-fetches from the server, rebuilds the grid and selects a row. Selecting a row fills the
 * editors through mostraModeloSelecionado. Saving and deleting post to the server at once and set
 * houveAlteracao, which makes the form refresh the template cache when it closes. The preenchendo
 * flag silences SelectionChanged while rows are rebuilt or selected in code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.Caches;
using WebserviceClients.Rest;

namespace GRBase.generico.Views {
  /// <summary>"Modelos de documentos" de um tipo (por exemplo "NOTA FISCAL DE SERVIÇOS"): lista os modelos de
  /// discriminação, inclui, altera o nome e o texto, e exclui. Cada gravação vai ao servidor na hora; ao fechar,
  /// o cache de modelos é relido se algo mudou. A lista vem da rota com o tipo e é filtrada por ele aqui também.</summary>
  public class ModelosDeDocumentosView : GenericFormModal {
    public const string RotaLista = "AdministracaoAPI/ModelosDeDocumentos";
    public const string RotaSalva = "AdministracaoAPI/ModelosDeDocumentos/Salva";
    public const string RotaExclui = "AdministracaoAPI/ModelosDeDocumentos/Exclui";

    private readonly string tipoDeDocumento;
    /// <summary>
    /// Mirrors the grid rows: row i carries modelos[i] in its Tag, and selecionaLinha uses the same
    /// index for both.
    /// </summary>
    private List<ModeloDeDocumentoDTO> modelos = new List<ModeloDeDocumentoDTO>();
    /// <summary>
    /// The model the editors show. When it is null, the editors, Salvar and Excluir are disabled.
    /// </summary>
    private ModeloDeDocumentoDTO modeloAtual;
    /// <summary>
    /// Set only after a successful post to the server; a model that is included but never saved
    /// does not count.
    /// </summary>
    private bool houveAlteracao;
    /// <summary>
    /// While true, SelectionChanged raised by code is ignored, so mostraModeloSelecionado runs
    /// once, explicitly, at the end of selecionaLinha.
    /// </summary>
    private bool preenchendo;

    internal readonly DataGridView gridModelos = new DataGridView {
      Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
      AllowUserToResizeRows = false, RowHeadersVisible = false, MultiSelect = false, ColumnHeadersVisible = true,
      SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
    };
    internal readonly TextBox tbNome = new TextBox { Dock = DockStyle.Top, MaxLength = 100 };
    internal readonly TextBox tbTexto = new TextBox {
      Dock = DockStyle.Fill, Multiline = true, AcceptsReturn = true, AcceptsTab = true, ScrollBars = ScrollBars.Both, WordWrap = true
    };
    internal readonly Button btIncluir = new Button { Text = "Incluir", Width = 90 };
    internal readonly Button btSalvar = new Button { Text = "Salvar", Width = 90 };
    internal readonly Button btExcluir = new Button { Text = "Excluir", Width = 90 };
    internal readonly Button btFechar = new Button { Text = "Fechar", Width = 90, DialogResult = DialogResult.Cancel };

    public ModelosDeDocumentosView(string tipoDeDocumento) {
      this.tipoDeDocumento = tipoDeDocumento;
      Text = "Modelos de documentos - " + tipoDeDocumento;
      ClientSize = new Size(780, 480);
      MinimizeBox = false;
      MaximizeBox = false;
      CancelButton = btFechar;

      gridModelos.Columns.Add("Nome", "Modelo");

      var lista = new Panel { Dock = DockStyle.Left, Width = 250, Padding = new Padding(8, 8, 4, 0) };
      lista.Controls.Add(gridModelos);
      var edicao = new Panel { Dock = DockStyle.Fill, Padding = new Padding(4, 8, 8, 0) };
      // Docked controls are laid out starting from the last one added. The Nome label ends up at
      // the top, then tbNome, then the Texto label, and tbTexto fills the rest.
      edicao.Controls.Add(tbTexto);
      edicao.Controls.Add(new Label { Text = "Texto", Dock = DockStyle.Top, Height = 18, TextAlign = ContentAlignment.BottomLeft });
      edicao.Controls.Add(tbNome);
      edicao.Controls.Add(new Label { Text = "Nome", Dock = DockStyle.Top, Height = 18 });

      var rodape = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
      rodape.Controls.AddRange(new Control[] { btFechar, btSalvar, btExcluir, btIncluir });
      // By the same docking rule, the footer spans the bottom, the list panel takes the left side,
      // and the edit panel fills the remainder.
      Controls.Add(edicao);
      Controls.Add(lista);
      Controls.Add(rodape);

      gridModelos.SelectionChanged += (s, e) => { if (!preenchendo) mostraModeloSelecionado(); };
      btIncluir.Click += (s, e) => incluiModelo();
      btSalvar.Click += (s, e) => salvaModelo();
      btExcluir.Click += (s, e) => excluiModelo();
      Load += (s, e) => carregaModelos(null);
      FormClosed += (s, e) => atualizaCache();
    }

    /// <summary>Relê os modelos do tipo e seleciona o de id ou nome indicado (ou o primeiro).</summary>
    private void carregaModelos(ModeloDeDocumentoDTO selecionar) {
      try {
        showWaitCursor();
        // The server is queried by type, and the result is filtered again by that type, ignoring
        // case, and sorted by name, so the grid shows models in name order.
        modelos = (RestClient.Get<List<ModeloDeDocumentoDTO>>(RotaLista, tipoDeDocumento) ?? new List<ModeloDeDocumentoDTO>())
          .Where(m => string.Equals(m.TipoDeDocumento, tipoDeDocumento, StringComparison.OrdinalIgnoreCase))
          .OrderBy(m => m.Nome).ToList();
        preencheGrade();
        var indice = -1;
        if (selecionar != null) {
          // The model is found by Id when its Id is positive; otherwise, or when no row has that
          // Id, the last row whose name matches ignoring case is used. With no match, the first
          // row is selected, or none when the list is empty.
          indice = selecionar.Id > 0 ? modelos.FindIndex(m => m.Id == selecionar.Id) : -1;
          if (indice < 0) indice = modelos.FindLastIndex(m => string.Equals(m.Nome, selecionar.Nome, StringComparison.CurrentCultureIgnoreCase));
        }
        if (indice < 0 && modelos.Any()) indice = 0;
        selecionaLinha(indice);
      } catch (Exception ex) {
        showMessage(ex);
      } finally {
        showDefaultCursor();
      }
    }

    private void preencheGrade() {
      preenchendo = true;
      gridModelos.Rows.Clear();
      // A blank name is shown as a placeholder so that a freshly included model still has a
      // visible row.
      foreach (var m in modelos)
        gridModelos.Rows[gridModelos.Rows.Add(string.IsNullOrWhiteSpace(m.Nome) ? "(novo modelo)" : m.Nome)].Tag = m;
      preenchendo = false;
    }

    private void selecionaLinha(int indice) {
      preenchendo = true;
      gridModelos.ClearSelection();
      // An index of -1 or past the end leaves no row selected, which in turn disables the editors.
      if (indice >= 0 && indice < gridModelos.Rows.Count) {
        gridModelos.Rows[indice].Selected = true;
        // CurrentCell is set as well, so the grid's current row agrees with the selected row.
        gridModelos.CurrentCell = gridModelos.Rows[indice].Cells[0];
      }
      preenchendo = false;
      mostraModeloSelecionado();
    }

    private void mostraModeloSelecionado() {
      modeloAtual = gridModelos.SelectedRows.Count > 0 ? gridModelos.SelectedRows[0].Tag as ModeloDeDocumentoDTO : null;
      tbNome.Text = modeloAtual?.Nome ?? string.Empty;
      tbTexto.Text = modeloAtual?.Texto ?? string.Empty;
      // Puts the caret at the start with nothing selected.
      tbTexto.Select(0, 0);
      tbNome.Enabled = tbTexto.Enabled = btSalvar.Enabled = btExcluir.Enabled = modeloAtual != null;
    }

    private void incluiModelo() {
      // The new model exists only in this list until Salvar posts it; its Id stays unset, so
      // excluiModelo drops it without calling the server.
      var novo = new ModeloDeDocumentoDTO { TipoDeDocumento = tipoDeDocumento, Nome = string.Empty, Texto = string.Empty };
      modelos.Add(novo);
      preencheGrade();
      // The new model is appended, so it is the last row until the next reload sorts by name.
      selecionaLinha(modelos.Count - 1);
      tbNome.Focus();
    }

    private void salvaModelo() {
      try {
        if (modeloAtual == null) return;
        var nome = tbNome.Text.Trim();
        // Validation throws, and the catch shows the message; the finally restores the cursor on
        // every exit, including the early return for a null model.
        if (nome.Length == 0) throw new Exception("Informe o nome do modelo!");
        if (string.IsNullOrWhiteSpace(tbTexto.Text)) throw new Exception("Informe o texto do modelo!");
        // Names must be unique within the list, compared trimmed and ignoring case, so "Modelo A"
        // and " modelo a " clash.
        if (modelos.Any(m => m != modeloAtual && string.Equals(m.Nome?.Trim(), nome, StringComparison.CurrentCultureIgnoreCase)))
          throw new Exception("Já existe um modelo com este nome!");
        modeloAtual.TipoDeDocumento = tipoDeDocumento;
        modeloAtual.Nome = nome;
        modeloAtual.Texto = tbTexto.Text;
        showWaitCursor();
        // houveAlteracao is set only when the post does not throw; carregaModelos then re-reads
        // the list and reselects this model by Id or by name.
        RestClient.Post(RotaSalva, modeloAtual);
        houveAlteracao = true;
        carregaModelos(modeloAtual);
      } catch (Exception ex) {
        showMessage(ex);
      } finally {
        showDefaultCursor();
      }
    }

    private void excluiModelo() {
      try {
        if (modeloAtual == null) return;
        if (!Confirma($"Confirma exclusão do modelo {modeloAtual.Nome}?")) return;
        // A model that was never saved has no server record, so the reload alone removes it; that
        // reload also discards any other unsaved inclusion and unsaved editor text.
        if (modeloAtual.Id > 0) {
          showWaitCursor();
          RestClient.Post(RotaExclui, modeloAtual.Id);
          houveAlteracao = true;
        }
        carregaModelos(null);
      } catch (Exception ex) {
        showMessage(ex);
      } finally {
        showDefaultCursor();
      }
    }

    private void atualizaCache() {
      // Runs on FormClosed; when nothing was saved or deleted the cache is left alone, and a
      // failed refresh is only reported.
      if (!houveAlteracao) return;
      try {
        Cache.ModeloDeDocumentoCache.Atualiza();
      } catch (Exception ex) {
        showMessage(ex);
      }
    }
  }
}
