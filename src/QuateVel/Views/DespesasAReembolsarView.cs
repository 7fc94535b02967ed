/*
 * Binds the expenses grid and a company/client tree to DespesasAReembolsarViewModel, which the
 * view creates with itself as the IDespesasAReembolsarView it calls back into. On load, the tree
 * is built from the view model's hierarchy. Selecting a node writes the company and client ids
 * into the view model and asks it to reload the expenses. Toolbar buttons, menu items, shortcut
 * keys and double-clicks pass the grid's selected row indexes to view-model commands. The view
 * model in turn opens the modal editors through EditaNota, EditaItem and EditaFatura. The search
 * box is debounced by the timer before its text reaches the view model.
 */
using DataTransfer.DTO;
using Facilities.classes;
using GRBase.faturamento.Views;
using GRBase.generico;
using GRBase.generico.Views;
using GRBase.selecao;
using GRBase.servicos.Views;
using QuateVel.Interfaces;
using QuateVel.ViewModels;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace QuateVel.Views
{
    public partial class DespesasAReembolsarView : GenericFormChild, IDespesasAReembolsarView
    {
        private readonly DespesasAReembolsarViewModel viewModel;

        public DespesasAReembolsarView()
        {
            InitializeComponent();
            // The view model gets this form only after InitializeComponent, so any callback into
            // the view finds its controls already created.
            viewModel = new DespesasAReembolsarViewModel(this);
        }

        public override void AtribuiDataSources()
        {
            // Replaces the designer's bindingSource with the view model's list, so grid row
            // indexes are indexes into viewModel.Itens, as grid_CellPainting assumes.
            grid.DataSource = viewModel.Itens;
        }

        public override void AtribuiPermissoes()
        {
            btIncluir.Enabled = viewModel.IsInclusaoDeItensHabilitada;
            btAlterar.Enabled = viewModel.IsAlteracaoDeItensHabilitada;
            btExcluir.Enabled = viewModel.IsExclusaoDeItensHabilitada;

            mnIncluirNotaDebito.Enabled = viewModel.IsInclusaoDeNotasHabilitada;
            // Moving items to another note is gated by the item-alteration permission, not a
            // permission of its own.
            mnMoverItemParaOutraNota.Enabled = viewModel.IsAlteracaoDeItensHabilitada;
            mnGerarFatura.Enabled = viewModel.IsFaturamentoHabilitado;
            mnGerenciarModelos.Enabled = viewModel.IsGerenciamentoDeModelosHabilitado;
        }

        public bool EditaNota(NotaDeDebitoDTO nota, bool isModoConsulta)
        {
            // Each editor is shown modally and disposed on return; the result is true only when
            // the dialog closed with OK, so cancel or close counts as no change.
            using var dialog = new NotaDeDebitoView(nota, isModoConsulta);
            dialog.ShowDialog();
            return dialog.DialogResult == DialogResult.OK;
        }

        public bool EditaItem(NotaDeDebitoDTO.Item item, bool isModoConsulta)
        {
            using var dialog = new ItemDeNotaDeDebitoView(item, isModoConsulta);
            dialog.ShowDialog();
            return dialog.DialogResult == DialogResult.OK;
        }

        public void AtualizaTreeView(int idEmpresa, string nomeDaEmpresa, int idCliente, string nomeDoCliente)
        {
            // Nodes are matched by display text under the root, so a company or client added after
            // the tree was built gets a node without rebuilding the tree.
            var node = buscaOuCriaNode(treeView.Nodes[0], nomeDaEmpresa, idEmpresa);
            node.Tag = idEmpresa;

            var child = buscaOuCriaNode(node, nomeDoCliente, idCliente);
            child.ImageIndex = 1;
            child.SelectedImageIndex = 1;
            child.Tag = idCliente;
            // Company nodes stay at level 1 and client nodes at level 2 with image 1, matching the
            // levels treeView_AfterSelect reads.
            treeView.SelectedNode = child;

            child.EnsureVisible();

            // Calling the handler directly reloads the expenses even when the node was already
            // selected, in which case changing SelectedNode would not raise AfterSelect; e is null
            // here, so the handler must read the selection from the tree.
            treeView_AfterSelect(treeView, null);
        }

        public bool EditaFatura(FaturaDTO faturaDTO, bool modoConsulta)
        {
            using var dialog = new FaturaView(faturaDTO, modoConsulta);
            dialog.ShowDialog();
            return dialog.DialogResult == DialogResult.OK;
        }

        #region Métodos privados de componentes

        /// <summary>
        /// Searches only the direct children of parentNode and returns the first one whose Text
        /// equals texto. The tag is set only on a new node; for an existing node the caller
        /// overwrites Tag. Example: calling with "ACME", 5 under a root that already has "ACME"
        /// returns that node unchanged.
        /// </summary>
        private TreeNode buscaOuCriaNode(TreeNode parentNode, string texto, int tag)
        {
            foreach (TreeNode node in parentNode.Nodes)
            {
                if (node.Text == texto)
                    return node;
            }

            TreeNode child = parentNode.Nodes.Add(texto);
            child.Tag = tag;
            return child;
        }

        private void carregaArvore()
        {
            // The root node is added even when Hierarquia is null, so treeView.Nodes[0] always
            // exists for AtualizaTreeView and selecionaNodeDefault.
            treeView.Nodes.Clear();

            TreeNode rootNode = treeView.Nodes.Add("DESPESAS A REEMBOLSAR");

            if (viewModel.Hierarquia == null) return;

            foreach (HierarquiaDeDespesasAReembolsarDTO.Empresa empresa in viewModel.Hierarquia.Empresas)
            {
                TreeNode nodeEmpresa = rootNode.Nodes.Add(empresa.Nome);
                nodeEmpresa.Tag = empresa.Id;

                foreach (HierarquiaDeDespesasAReembolsarDTO.Cliente cliente in empresa.Clientes)
                {
                    TreeNode nodeCliente = nodeEmpresa.Nodes.Add(cliente.Nome);
                    nodeCliente.Tag = cliente.Id;
                    nodeCliente.ImageIndex = 1;
                    nodeCliente.SelectedImageIndex = 1;
                }
            }

            rootNode.Expand();
        }

        private void selecionaNodeDefault()
        {
            // carregaArvore adds a single top-level node, so in that case the else branch runs. It
            // selects the root, which raises AfterSelect with level 0 and loads with both ids at
            // zero.
            if (treeView.Nodes.Count > 1)
            {
                if (treeView.Nodes[1].Nodes.Count > 0)
                    treeView.SelectedNode = treeView.Nodes[1].Nodes[0];
            }
            else
            {
                treeView.SelectedNode = treeView.Nodes[0];
                treeView.Select();
            }
        }
        #endregion

        private void view_Load(object sender, EventArgs e)
        {
            try
            {
                // The order matters. The data source and permissions are set before column
                // preferences are applied. The tree is built before a default node is selected,
                // and that selection triggers the first expense load.
                showWaitCursor();
                AtribuiDataSources();
                AtribuiPermissoes();
                PreferenciasDeColunasCache.AplicaPreferencias(GetType().Name, grid.Columns);
                carregaArvore();
                selecionaNodeDefault();
            }
            catch (Exception ex)
            {
                showMessage(ex);
            }
            finally
            {
                showDefaultCursor();
            }
        }

        private void view_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so these shortcuts reach this handler before the
            // focused control handles them.
            switch (e.KeyCode)
            {
                case Keys.Insert:
                    if (!btIncluir.Enabled) return;
                    btIncluir_Click(btIncluir, null);
                    break;
                case Keys.F2:
                    if (!btAlterar.Enabled) return;
                    btAlterar_Click(btIncluir, null);
                    break;
                case Keys.F5:
                    btAtualizar_Click(btAtualizar, null);
                    break;
                case Keys.Delete:
                    // Delete acts only while the grid has focus, so deleting characters in the
                    // search box never deletes items.
                    if (!grid.Focused || !btExcluir.Enabled) return;
                    btExcluir_Click(btIncluir, null);
                    break;
                case Keys.Escape:
                    Close();
                    break;
            }
        }

        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // When editing is disabled, a double-click falls back to opening the item read-only.
            if (btAlterar.Enabled) btAlterar_Click(btAlterar, e);
            else mnConsultar_Click(mnConsultar, e);
        }

        private void grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // RowIndex is -1 for the header row, which has no item to colour.
            if (e.RowIndex < 0) return;
            var coluna = grid.Columns[e.ColumnIndex];
            // The column is matched by DataPropertyName rather than position, so the colour still
            // applies after the user reorders columns.
            if (coluna.DataPropertyName != "ValorSaldo") return;

            var item = viewModel.Itens[e.RowIndex];
            // A negative balance is painted red; zero, positive, or a null item is painted blue.
            // Example: -10.00 is red and 0.00 is blue.
            e.CellStyle.ForeColor = item != null && item.ValorSaldo < 0 ? System.Drawing.Color.Red : System.Drawing.Color.Blue;
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode node = treeView.SelectedNode;

            // Level 0 is the root, level 1 a company and level 2 a client. Zero in either id is
            // what reaches the view model when no company or client is selected.
            switch (node.Level)
            {
                case 1: // node de empresa
                    // The cast requires an int Tag; carregaArvore and AtualizaTreeView both store
                    // ints.
                    viewModel.IdEmpresa = (int)node.Tag;
                    viewModel.IdCliente = 0;
                    break;
                case 2: // node de cliente
                    viewModel.IdEmpresa = (int)node.Parent.Tag;
                    viewModel.IdCliente = (int)node.Tag;
                    break;
                default:
                    viewModel.IdEmpresa = 0;
                    viewModel.IdCliente = 0;
                    break;
            }

            viewModel.CarregaDespesas();
        }

        private void grid_Leave(object sender, EventArgs e)
        {
            // Clearing the selection on leave and selecting row 0 on enter keep a highlighted row
            // only while the grid has focus.
            grid.ClearSelection();
        }

        private void grid_Enter(object sender, EventArgs e)
        {
            if (grid.RowCount == 0) return;

            grid.Rows[0].Selected = true;
        }

        private void btIncluir_Click(object sender, EventArgs e)
        {
            viewModel.IncluiItem();
        }

        private void btAlterar_Click(object sender, EventArgs e)
        {
            viewModel.AlteraItem(grid.SelectedIndexes());
        }

        private void btExcluir_Click(object sender, EventArgs e)
        {
            viewModel.ExcluiItens(grid.SelectedIndexes());
        }

        private void btAtualizar_Click(object sender, EventArgs e)
        {
            viewModel.AtualizaView();
        }

        #region Métodos de MENU

        private void mnConsultar_Click(object sender, EventArgs e)
        {
            viewModel.ConsultaItem(grid.SelectedIndexes());
        }

        private void mnIncluirNotaDebito_Click(object sender, EventArgs e)
        {
            viewModel.IncluiNotaDeDebito();
        }

        private void mnMoverItemParaOutraNota_Click(object sender, EventArgs e)
        {
            try
            {
                // The scroll position is saved because the move can reload the list, and it is
                // restored afterwards so the user keeps their place.
                var saveFirstDisplayedScrollingRowIndex = grid.FirstDisplayedScrollingRowIndex;
                
                viewModel.MoveItensParaOutraNota(grid.SelectedIndexes());

                grid.FirstDisplayedScrollingRowIndex = saveFirstDisplayedScrollingRowIndex;
            }
            catch
            {
            }
        }

        private void gerarDocumentos_Click(object sender, EventArgs e)
        {
            var caminhoDoArquivo = viewModel.GeraDocumento(grid.SelectedIndexes());

            // A null path means no document was produced, so there is nothing to open.
            if (caminhoDoArquivo == null) return;

            //Abre o documento
            AbridorDeArquivo.Abre(caminhoDoArquivo);
        }

        private void mnExportarParaExcel_Click(object sender, EventArgs e)
        {
            try
            {
                MesEAnoDTO mesEAnoSelecionado = null;
                // Client nodes at level 2 carry an int Tag, so the as cast yields null and the
                // header stays the window title unless a MesEAnoDTO is stored there.
                if (treeView.SelectedNode != null && treeView.SelectedNode.Level == 2)
                    mesEAnoSelecionado = treeView.SelectedNode.Tag as MesEAnoDTO;

                var cabecalho = Text;
                if (mesEAnoSelecionado != null)
                    cabecalho += " - " + mesEAnoSelecionado.MesAsString + "/" + mesEAnoSelecionado.AnoAsString;

                // The wait cursor is set only after the header is built; the finally block
                // restores it whether or not the export throws.
                showWaitCursor();
                ExcelUtility.XlsViewer.View(grid, Presentation.Infra.Context.Context.NomeDoAplicativo, cabecalho);
            }
            catch (Exception erro)
            {
                showMessage(erro);
            }
            finally
            {
                showDefaultCursor();
            }
        }

        private void mnExportarParaPdf_Click(object sender, EventArgs e)
        {
            try
            {
                MesEAnoDTO mesEAnoSelecionado = null;
                if (treeView.SelectedNode != null && treeView.SelectedNode.Level == 2)
                    mesEAnoSelecionado = treeView.SelectedNode.Tag as MesEAnoDTO;

                var cabecalho = Text;
                if (mesEAnoSelecionado != null)
                    cabecalho += " - " + mesEAnoSelecionado.MesAsString + "/" + mesEAnoSelecionado.AnoAsString;

                showWaitCursor();
                exportToPdf(grid, cabecalho, null, Presentation.Infra.Context.Context.NomeDoAplicativo, false);
            }
            catch (Exception erro)
            {
                showMessage(erro);
            }
            finally
            {
                showDefaultCursor();
            }
        }

        private void mnConsultarHistorico_Click(object sender, EventArgs e)
        {
            viewModel.ConsultaLog(grid.SelectedIndexes());
        }

        private void mnGerarFatura_Click(object sender, EventArgs e)
        {
            viewModel.FaturaNotas(grid.SelectedIndexes());
        }

        private void mnGerenciarModelos_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the template manager limited to the category passed as its argument.
                var form = new ModelosDeDocumentosView("NOTA DE DÉBITO");
                form.ShowDialog();
            }
            catch (Exception ex)
            {
                showMessage(ex);
            }
            finally
            {
                // Restores the default cursor even though this handler never sets the wait cursor.
                showDefaultCursor();
            }
        }

        private void mnSelecionarColunas_Click(object sender, EventArgs e)
        {
            var formSelecionaColunas = new FSelecionaColunas(GetType().Name, grid.Columns);
            var result = formSelecionaColunas.ShowDialog();

            if (result != DialogResult.OK)
                return;

            // Runs only when the column dialog returns OK; on cancel the grid is left as it was.
            grid.Refresh(); // causa a seleção das colunas definidas para visualização pelo usuário
        }
        #endregion

        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // The timer is stopped first so each burst of typing produces a single update. For
                // example, typing three letters quickly passes the full text to the view model
                // once, 700 ms after the last key.
                timer.Stop();
                showWaitCursor();
                viewModel.TextoParaBusca = tbLocalizar.Text;
            }
            catch (Exception ex)
            {
                showMessage(ex);
            }
            finally
            {
                showDefaultCursor();
            }
        }

        private void tbLocalizar_KeyDown(object sender, KeyEventArgs e)
        {
            if (grid.RowCount == 0) return;

            switch (e.KeyCode)
            {
                case Keys.Down:
                    grid.Focus();
                    // Focusing the grid raises grid_Enter, which selects row 0 first; the
                    // forwarded arrow key then moves from that row.
                    SendKeys.Send("{DOWN}");
                    break;
                case Keys.Up:
                    grid.Focus();
                    SendKeys.Send("{UP}");
                    break;
            }
            // Leaving Handled false lets the text box still process the key after focus has moved.
            e.Handled = false;
        }

        private void tbLocalizar_TextChanged(object sender, EventArgs e)
        {
            // Restarting the timer on every change delays the search until typing pauses for the
            // 700 ms interval.
            timer.Stop();
            timer.Start();
        }
    }
}
