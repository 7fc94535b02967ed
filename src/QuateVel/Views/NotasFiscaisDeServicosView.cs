/*
 * A Windows Forms screen for browsing and acting on service invoices. A tree on the left groups
 * issued invoices by company, year and month, and picking a month node loads that month's invoices
 * into the grid through NotasFiscaisDeServicosViewModel. The view model does most of the work and
 * calls back into the public dialog methods here (editing, choosing a folder, cancellation reason,
 * e-mail, billing selection). A few menu actions run here directly against service clients:
 * accounting lookups, bank remittance, assigning or removing the competence month, log and export.
 * The grid's last row is a totals row, so handlers either skip it or refuse to run when it is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Domain.entity;
using DataTransfer.DTO;
using GRBase.generico;
using QuateVel.ViewModels;
using Facilities.classes;
using WebserviceClients.Services;
using GRBase.servicos.Views;
using Constants;
using GRBase.cadastro.Views;
using Presentation.Infra.Context;

namespace QuateVel.Views
{
    public class NotasFiscaisDeServicosView : GenericFormChild, Interfaces.INotasFiscaisDeServicosView, IView
    {
        /// <summary>
        /// Created in the constructor with this form as its view; it holds the invoice list, the
        /// selected company/year/month and the permission flags read by AtribuiPermissoes.
        /// </summary>
        private readonly NotasFiscaisDeServicosViewModel viewModel;
        private ToolStrip toolBar;
        private ToolStripButton btAtualizar;
        /// <summary>
        /// Four levels: root "Notas emitidas" (level 0), company (1), year (2) and month (3).
        /// Company nodes carry the company id in Tag, year nodes the year, and month nodes the
        /// month number.
        /// </summary>
        private TreeView treeView;
        private ImageList imageList;
        private SplitContainer splitContainer;
        /// <summary>
        /// Bound to viewModel.Notas. The last row is always treated as the totals row, not an
        /// invoice.
        /// </summary>
        private DataGridView grid;
        /// <summary>
        /// Designer-time binding typed as NotaVM so columns can be laid out; AtribuiDataSources
        /// replaces it with the view model's list at load.
        /// </summary>
        private BindingSource notaBindingSource;
        private ToolStripButton btIncluir;
        private ToolStripButton btVisualizar;
        private ToolStripButton btTransmitir;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btConsultarLotesDeRPS;
        private ToolStripButton btAlterar;
        private ToolStripButton btEnviarPorEmail;
        private ToolStripButton btIncluirAPartirDaFila;
        private ToolTip toolTip;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        /// <summary>
        /// Reused by SelectPath; its SelectedPath is reset to the caller's default on each call.
        /// </summary>
        private FolderBrowserDialog folderDialog;
        private Label label1;
        private TextBox tbLocalizar;
        /// <summary>
        /// Debounce timer for the search box: its 700 ms interval is restarted on each keystroke.
        /// </summary>
        private Timer timer;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripDropDownButton btMaisAcoes;
        private ToolStripMenuItem mnConsultarNota;
        private ToolStripMenuItem mnCancelarNota;
        private ToolStripSeparator toolStripMenuItem8;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem mnGerarArquivoDeRemessa;
        private ToolStripMenuItem mnFaturar;
        private ToolStripSeparator toolStripMenuItem9;
        private ToolStripMenuItem mnSelecionarColunas;
        private ToolStripMenuItem mnConsultarLog;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripMenuItem mnAlterarModeloDeEmail;
        private ToolStripMenuItem mnGerenciarModelosDeDiscriminacao;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem mnAtribuirMesDeCompetencia;
        private ToolStripMenuItem mnRemoverMesDeCompetencia;
        private ToolStripSeparator divisorContratos;
        private DataGridViewTextBoxColumn DataDeEmissao;
        private DataGridViewTextBoxColumn DataDeReferencia;
        private DataGridViewTextBoxColumn Id;
        private DataGridViewTextBoxColumn Serie;
        private DataGridViewTextBoxColumn NomeDoCliente;
        private DataGridViewTextBoxColumn Departamento;
        private DataGridViewTextBoxColumn Unidade;
        private DataGridViewTextBoxColumn CentroDeCustos;
        private DataGridViewTextBoxColumn ValorTotalBruto;
        private DataGridViewTextBoxColumn ValorTotalLiquido;
        private DataGridViewTextBoxColumn IdFatura;
        private DataGridViewTextBoxColumn NumeroDoRPS;
        private DataGridViewTextBoxColumn NumeroDoLoteDeRPS;
        private DataGridViewTextBoxColumn CodigoDeVerificacao;
        private DataGridViewTextBoxColumn FormaDeCobranca;
        private DataGridViewTextBoxColumn DataDoCancelamento;
        private ToolStripMenuItem mnConsultarContabilizacaoDaReceita;
        private ToolStripMenuItem mnConsultarContabilizacaoDosImpostos;
        private ToolStripDropDownButton btExportar;
        private ToolStripMenuItem mnExportarParaExcel;
        private ToolStripMenuItem mnExportarParaPdf;
        private ToolStripSeparator toolStripSeparator2;
        private DataGridViewTextBoxColumn NomeDaContaDeCredito;
        private DataGridViewTextBoxColumn NomeDaUnidadeDeNegocio;
        private ToolStripMenuItem mnSalvarNotasEmPdf;
        /// <summary>
        /// Designer container that owns the image list, binding source, tool tip and timer so
        /// Dispose can release them together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public NotasFiscaisDeServicosView()
        {
            // Controls must exist before the view model is built, since the view model is handed
            // this form and may touch the grid or call back into it.
            InitializeComponent();
            this.viewModel = new NotasFiscaisDeServicosViewModel(this);
        }

        public override void AtribuiDataSources()
        {
            // Swaps the designer BindingSource for the view model's live list, so later reloads in
            // the view model show up in the grid directly.
            this.grid.DataSource = this.viewModel.Notas;
        }

        public override void AtribuiPermissoes()
        {
            // Inclusion and cancellation items are only disabled, while remittance, templates,
            // competence and billing items are hidden entirely. Both competence items follow the
            // same flag.
            this.btIncluir.Enabled = viewModel.IsInclusaoHabilitada;
            this.btIncluirAPartirDaFila.Enabled = viewModel.IsInclusaoAPartirDaFilaHabilitada;
            this.mnCancelarNota.Enabled = viewModel.IsCancelamentoHabilitado;
            this.mnAlterarModeloDeEmail.Enabled = viewModel.IsAlteracaoDeModeloDeEmailHabilitada;
            this.mnGerarArquivoDeRemessa.Visible = viewModel.IsGeracaoDeArquivoDeRemessaHabilitada;
            this.mnGerenciarModelosDeDiscriminacao.Visible = viewModel.IsGerenciamentoDeModelosHabilitado;
            this.mnAtribuirMesDeCompetencia.Visible = viewModel.IsAtribuicaoDeCompetenciaHabilitada;
            this.mnRemoverMesDeCompetencia.Visible = viewModel.IsAtribuicaoDeCompetenciaHabilitada;
            this.mnFaturar.Visible = viewModel.IsFaturamentoPermitido;
        }

        /// <summary>
        /// Opens the invoice editor modally, owned by this form. Returns true only when the editor
        /// closes with OK, so the caller can tell a saved edit from a cancel.
        /// </summary>
        public bool EditaNota(NotaFiscalDeServicosDTO nota, EmpresaDTO empresa, bool isModoConsulta)
        {
            var f = new NotaFiscalDeServicosView(nota, empresa, isModoConsulta);
            f.Owner = this;
            f.ShowDialog();
            return f.DialogResult == System.Windows.Forms.DialogResult.OK;
        }

        public string SelectPath(string defaultPath)
        {
            folderDialog.SelectedPath = defaultPath;
            // Returns null when the user cancels, otherwise the chosen folder.
            return folderDialog.ShowDialog() == DialogResult.OK ? folderDialog.SelectedPath : null;
        }

        public void ApresentaNota(NotaFiscalDeServicosDTO nota)
        {
            var f = new ConsultaNotaFiscalDeServicosView(nota);
            f.ShowDialog();
        }

        public string EditaJustificativaDeCancelamentoDeNFSe()
        {
            var f = new JustificativaDeCancelamentoDeNFSeView();
            f.ShowDialog();
            // Null signals a cancelled dialog. Otherwise it returns the justification typed by the
            // user.
            return f.DialogResult == DialogResult.OK ? f.Justificativa : null;
        }

        public bool EnviaEmail(EnvioDeNotasFiscaisDeServicosPorEmailDTO envio)
        {
            var f = new EnvioDeNotasFiscaisDeServicosPorEmailView(envio);
            f.ShowDialog();
            return f.DialogResult == DialogResult.OK;
        }

        public void AtualizaArvore(NotaFiscalDeServicosDTO nota)
        {
            // Walks or creates the company/year/month path for an invoice that was just saved. It
            // uses the same "0000"/"00" text formats as carregaArvore (year 2024 → "2024", month 3
            // → "03"), so an existing branch is found by its text instead of being duplicated.
            var nodeEmpresa = buscaOuCriaNode(treeView.Nodes[0], nota.NomeDaEmpresa, nota.IdEmpresa);
            var nodeAno = buscaOuCriaNode(nodeEmpresa, nota.DataDeEmissao.Year.ToString("0000"), nota.DataDeEmissao.Year);
            var nodeMes = buscaOuCriaNode(nodeAno, nota.DataDeEmissao.Month.ToString("00"), nota.DataDeEmissao.Month);

            // Image index 1 marks month nodes, the leaves that can be opened. Other levels keep
            // the tree's default image 0.
            nodeMes.ImageIndex = 1;
            nodeMes.SelectedImageIndex = 1;
            nodeMes.Tag = nota.DataDeEmissao.Month;

            // Clearing the selection first makes the next assignment raise AfterSelect even when
            // nodeMes was already selected, so the month's invoices are always reloaded.
            treeView.SelectedNode = null;
            treeView.SelectedNode = nodeMes;
            nodeMes.EnsureVisible();
        }

        public List<FaturavelDTO> SelecionaFaturaveis(int idEmpresa, PreferenciasDeServicosAFaturarDTO preferencias)
        {
            // Returns the billable items the user picked, or null if the dialog was cancelled.
            var f = new ServicosAFaturarView(idEmpresa, preferencias);
            f.Owner = this;
            f.ShowDialog();
            return f.DialogResult == DialogResult.OK ? f.FaturaveisSelecionados : null;
        }

        public bool EditaParametros(ParametrosParaNotasFiscaisDeServicosDTO parametros, EmpresaDTO empresa)
        {
            var f = new ParametrosParaNotasFiscaisDeServicosView(parametros, empresa);
            f.Owner = this;
            f.ShowDialog();
            return f.DialogResult == DialogResult.OK;
        }

        public void ListaLotes()
        {
            var f = new FListaLotesDeRPS();
            f.ShowDialog();
        }

        public void EditaModeloDeEmail(List<ContaDeEmailDTO> contasDeEmail, ModeloDeEmailDTO modelo, List<string> variaveis)
        {
            var f = new ModeloDeEmailView(contasDeEmail, modelo, Constants.Constants.VariaveisDeNotaFiscalDeServicos.Variaveis);
            f.ShowDialog();
        }

        /// <summary>
        /// Looks up a child only by its Text, not its Tag. When a match exists, its original Tag is
        /// kept and the tag argument is ignored; otherwise a new child is added with that tag.
        /// </summary>
        private TreeNode buscaOuCriaNode(TreeNode parentNode, string texto, int tag)
        {
            foreach (TreeNode node in parentNode.Nodes)
            {
                if (node.Text == texto)
                    return node;
            }

            var newNode = parentNode.Nodes.Add(texto);
            newNode.Tag = tag;

            return newNode;
        }

        private void carregaArvore()
        {
            // Fetches the summary (company, year, month) of issued invoices for the current
            // session and rebuilds the tree from scratch. Only the root is expanded afterwards.
            var list = Servicos.ListaResumoDeNotasFiscaisDeServicos(Login.SessionId);
            treeView.Nodes.Clear();

            var parentNode = treeView.Nodes.Add("Notas emitidas");

            foreach (var resumo in list)
            {
                var nodeEmpresa = buscaOuCriaNode(parentNode, resumo.NomeDaEmpresa, resumo.IdEmpresa);
                var nodeAno = buscaOuCriaNode(nodeEmpresa, resumo.Ano.ToString("0000"), resumo.Ano);
                var nodeMes = buscaOuCriaNode(nodeAno, resumo.Mes.ToString("00"), resumo.Mes);

                nodeMes.ImageIndex = 1;
                nodeMes.SelectedImageIndex = 1;
                // Reassigned even when the node already existed, so a month node always ends up
                // tagged with its month number.
                nodeMes.Tag = resumo.Mes;
            }

            parentNode.Expand();
        }

        private void selecionaNodeDefault()
        {
            // Selecting the root raises AfterSelect at level 0, which leaves the grid with an
            // empty list until the user picks a month.
            treeView.SelectedNode = treeView.Nodes[0];
            treeView.Select();
        }

        private void atribuiVisibilidadeDasColunas()
        {
            // Columns are removed rather than hidden, so saved column preferences applied later in
            // view_Load cannot bring them back.
            if (!viewModel.IsAtribuicaoDeCompetenciaHabilitada)
                grid.Columns.Remove(grid.Columns["DataDeReferencia"]);

            // With the fleet-management customization all three organisational columns stay;
            // otherwise Departamento, Unidade and CentroDeCustos are removed.
            if (viewModel.IsCustomizacaoGestaoDeFrotas)
                return;

            grid.Columns.Remove(grid.Columns["Departamento"]);
            grid.Columns.Remove(grid.Columns["Unidade"]);
            grid.Columns.Remove(grid.Columns["CentroDeCustos"]);
        }

        /// <summary>
        /// The order matters: the grid is bound and unwanted columns are removed before the user's
        /// column preferences are applied, and the tree is built before a node is selected. Any
        /// failure is shown to the user and the cursor is restored.
        /// </summary>
        private void view_Load(object sender, EventArgs e)
        {
            try
            {
                this.showWaitCursor();
                this.AtribuiDataSources();
                atribuiVisibilidadeDasColunas();
                PreferenciasDeColunasCache.AplicaPreferencias(this.GetType().Name, grid.Columns);
                carregaArvore();
                selecionaNodeDefault();
                this.AtribuiPermissoes();
            }
            catch (Exception ex)
            {
                this.showMessage(ex);
            }
            finally
            {
                this.showDefaultCursor();
            }
        }

        private void view_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so these shortcuts reach the form before the focused control.
            // Insert only acts when inclusion is enabled, F2 only when Alterar is visible, and F5
            // always refreshes.
            switch (e.KeyCode)
            {
                case Keys.Insert:
                    if (!btIncluir.Enabled) return;
                    btIncluir_Click(btIncluir, null);
                    break;
                case Keys.F2:
                    if (!btAlterar.Visible) return;
                    btAlterar_Click(btIncluir, null);
                    break;
                case Keys.F5:
                    btAtualizar_Click(btAtualizar, null);
                    break;
            }
        }

        private void grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Every column is NotSortable, so sorting is done by the view model using the column's
            // DataPropertyName. For example, the "Número da Nota" column sorts by NumeroDaNota.
            viewModel.Ordena(grid.Columns[e.ColumnIndex].DataPropertyName);
        }

        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Saves the scroll position before the view-model call and restores it afterwards, so
            // the user keeps their place in a long list. The same pattern is used in several
            // button handlers below.
            var indexOfFirstDisplayedScrollingRow = grid.FirstDisplayedScrollingRowIndex;
            viewModel.AlteraNota(grid.SelectedIndexes());
            grid.FirstDisplayedScrollingRowIndex = indexOfFirstDisplayedScrollingRow;
        }

        private void grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Negative row indexes are header cells and are left alone.
            if (e.RowIndex < 0) return;

            // The last row is the totals row and is drawn in bold. It has no invoice behind it, so
            // it returns before the invoice lookup.
            if (e.RowIndex == grid.Rows.Count - 1)
            {
                e.CellStyle.Font = Fontes.Bold;
                return;
            }

            var nota = viewModel.Notas[e.RowIndex].Nota;

            // An invoice awaiting cancellation is painted red while the cancellation is not yet
            // confirmed. On the Gif platform that means no verification code yet; elsewhere it
            // means no cancellation date yet.
            if (viewModel.IsPlataformaNFSeGif)
            {
                if (nota.SituacaoDoLoteDeRPS == SituacaoNFSeEnum.ProcessandoCancelamento && string.IsNullOrWhiteSpace(nota.CodigoDeVerificacao))
                    e.CellStyle.ForeColor = Color.Red;

                return;
            }

            if (nota.SituacaoDoLoteDeRPS == SituacaoNFSeEnum.ProcessandoCancelamento && !nota.DataDoCancelamento.HasValue)
                e.CellStyle.ForeColor = Color.Red;
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Reads SelectedNode instead of the event args, because btAtualizar_Click calls this
            // with null args.
            var node = treeView.SelectedNode;

            // Only month nodes (level 3) load invoices. The root, company and year levels show an
            // empty list.
            if (node.Level <= 2)
                viewModel.GeraListaDeNotasVazia();
            else
            {
                // Climbs the tree for the filter: grandparent Tag is the company id, node Tag the
                // month, parent Tag the year. For example, company 7 → 2024 → 03 loads IdEmpresa
                // 7, Ano 2024, Mes 3.
                viewModel.IdEmpresa = (int)node.Parent.Parent.Tag;
                viewModel.Mes = (int)node.Tag;
                viewModel.Ano = (int)node.Parent.Tag;
                viewModel.RecuperaECarregaNotas();
            }

            // Re-evaluated on every selection, since whether lots can be queried may depend on the
            // selected company.
            btConsultarLotesDeRPS.Visible = viewModel.IsConsultarLotesVisivel;
        }

        private void grid_Leave(object sender, EventArgs e)
        {
            grid.ClearSelection();
        }

        private void grid_Enter(object sender, EventArgs e)
        {
            // Entering the grid highlights its first row, and leaving clears the selection.
            if (grid.Rows.Count > 0) grid.Rows[0].Selected = true;
        }
        private void btIncluir_Click(object sender, EventArgs e)
        {
            // Nothing changes when the view model reports the inclusion did not happen.
            if (!viewModel.IncluiNota()) return;
            // RowCount - 2 is the last invoice row, just above the totals row, taken as the newly
            // added invoice. It is selected and forced visible.
            var idx = grid.RowCount - 2;
            DataGridFacilities.SelectRow(grid, idx);
            grid.Rows[idx].Visible = true;
        }

        private void btIncluirAPartirDaFila_Click(object sender, EventArgs e)
        {
            viewModel.IncluiNotasAPartirDaFilaDeFaturamento();
            // Selects the last invoice row above the totals row after notes are generated from the
            // billing queue.
            DataGridFacilities.SelectRow(grid, grid.RowCount - 2);
        }

        private void btAlterar_Click(object sender, EventArgs e)
        {
            var indexOfFirstDisplayedScrollingRow = grid.FirstDisplayedScrollingRowIndex;
            viewModel.AlteraNota(grid.SelectedIndexes());
            grid.FirstDisplayedScrollingRowIndex = indexOfFirstDisplayedScrollingRow;
        }

        private void btAtualizar_Click(object sender, EventArgs e)
        {
            var indexOfFirstDisplayedScrollingRow = grid.FirstDisplayedScrollingRowIndex;
            // Lets the view model refresh its state, then replays the tree selection so the
            // current month is reloaded.
            viewModel.AtualizaView();
            treeView_AfterSelect(treeView, null);
            grid.FirstDisplayedScrollingRowIndex = indexOfFirstDisplayedScrollingRow;
        }

        private void btVisualizar_Click(object sender, EventArgs e)
        {
            viewModel.VisualizaNota(grid.SelectedIndexes());
        }

        private void btTransmitir_Click(object sender, EventArgs e)
        {
            var indexOfFirstDisplayedScrollingRow = grid.FirstDisplayedScrollingRowIndex;
            viewModel.TransmiteNotas(grid.SelectedIndexes());
            grid.FirstDisplayedScrollingRowIndex = indexOfFirstDisplayedScrollingRow;
        }

        private void btConsultarLotesDeRPS_Click(object sender, EventArgs e)
        {
            var indexOfFirstDisplayedScrollingRow = grid.FirstDisplayedScrollingRowIndex;
            viewModel.ListaLotes();
            grid.FirstDisplayedScrollingRowIndex = indexOfFirstDisplayedScrollingRow;
        }

        private void btEnviarPorEmail_Click(object sender, EventArgs e)
        {
            viewModel.EnviaPorEmail(grid.SelectedIndexes());
        }

        private void tbLocalizar_KeyDown(object sender, KeyEventArgs e)
        {
            // Arrow keys in the search box move focus to the grid and resend the key there, so
            // Up/Down step through rows while searching. Nothing happens when the grid is empty.
            if (grid.RowCount == 0) return;

            switch (e.KeyCode)
            {
                case Keys.Down:
                    grid.Focus();
                    SendKeys.Send("{DOWN}");
                    break;
                case Keys.Up:
                    grid.Focus();
                    SendKeys.Send("{UP}");
                    break;
            }

            e.Handled = false;
        }

        private void tbLocalizar_TextChanged(object sender, EventArgs e)
        {
            // Restarting the timer on every change means the search runs only once typing pauses
            // for 700 ms.
            timer.Stop();
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stopped first so one pause triggers one search. Setting TextoParaBusca is what
                // asks the view model to filter.
                timer.Stop();
                this.showWaitCursor();
                viewModel.TextoParaBusca = tbLocalizar.Text;
            }
            catch (Exception ex)
            {
                this.showMessage(ex);
            }
            finally
            {
                this.showDefaultCursor();
            }
        }

        private void mnSelecionarColunas_Click(object sender, EventArgs e)
        {
            var f = new GRBase.selecao.FSelecionaColunas(GetType().Name, grid.Columns);
            if (f.ShowDialog() != DialogResult.OK) return;
            // Repaints the grid only when the column-selection dialog confirms, to show the
            // changed column set.
            grid.Refresh();
        }

        private void mnConsultarContabilizacaoDaReceita_Click(object sender, EventArgs e)
        {
            try
            {
                // More than one selected row gets a message. No selection, or a selection that
                // includes the totals row, returns silently.
                if (grid.SelectedRows.Count > 1)
                {
                    this.showInfo("Para esta operação selecione apenas uma nota fiscal!");
                    return;
                }

                if (grid.SelectedRows.Count == 0 || grid.Rows[grid.RowCount - 1].Selected)
                    return;

                this.showWaitCursor();

                // The bound NotaVM wraps the invoice DTO, whose Id identifies it as the accounting
                // origin.
                var nota = (grid.SelectedRows[0].DataBoundItem as NotasFiscaisDeServicosViewModel.NotaVM).Nota;

                // The origin key "NotaFiscalDeServicosReceita" selects the revenue entry. The
                // taxes handler below is identical except it uses "NotaFiscalDeServicosImpostos".
                var lancamento = ContabilidadeGerencial.ConsultaLancamentoContabilPorOrigem(Login.SessionId, "NotaFiscalDeServicosReceita", nota.Id);

                if (lancamento == null)
                {
                    this.showInfo("Documento não contabilizado!");
                    return;
                }

                // Opens the entry read-only when the user lacks access to that permission code,
                // and editable otherwise.
                var readOnly = !Login.PodeAcessar(252);
                
                var f = new GRBase.contabil.Views.LancamentoContabilView(lancamento, readOnly);
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                this.showMessage(ex);
            }
            finally
            {
                this.showDefaultCursor();
            }
        }

        private void mnConsultarContabilizacaoDosImpostos_Click(object sender, EventArgs e)
        {
            try
            {
                // Same checks as the revenue lookup: one invoice only, and never the totals row.
                if (grid.SelectedRows.Count > 1)
                {
                    this.showInfo("Para esta operação selecione apenas uma nota fiscal!");
                    return;
                }

                if (grid.SelectedRows.Count == 0 || grid.Rows[grid.RowCount - 1].Selected)
                    return;

                this.showWaitCursor();

                var nota = (grid.SelectedRows[0].DataBoundItem as NotasFiscaisDeServicosViewModel.NotaVM).Nota;

                // Looks up the tax entry for the same invoice id. A null result means the invoice
                // was never posted, and the user is told so.
                var lancamento = ContabilidadeGerencial.ConsultaLancamentoContabilPorOrigem(Login.SessionId, "NotaFiscalDeServicosImpostos", nota.Id);

                if (lancamento == null)
                {
                    this.showInfo("Documento não contabilizado!");
                    return;
                }

                var readOnly = !Login.PodeAcessar(252);
                
                var f = new GRBase.contabil.Views.LancamentoContabilView(lancamento, readOnly);
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                this.showMessage(ex);
            }
            finally
            {
                this.showDefaultCursor();
            }
        }

        /// <summary>
        /// Checks the selection step by step before opening the remittance generator: something
        /// selected, no totals row, no cancelled invoices, and every invoice already billed (has
        /// IdFatura).
        /// </summary>
        private void mnGerarArquivoDeRemessa_Click(object sender, EventArgs e)
        {
            try
            {
                if (grid.SelectedRows.Count == 0)
                {
                    this.showInfo("Nenhuma nota fiscal selecionada!");
                    return;
                }

                if (grid.Rows[grid.RowCount - 1].Selected)
                {
                    this.showInfo("Linha de total selecionada!");
                    return;
                }

                var notas = grid.SelectedRows.Cast<DataGridViewRow>().Select(row => (row.DataBoundItem as NotasFiscaisDeServicosViewModel.NotaVM).Nota).ToList();

                var notasCanceladas = notas.Where(n => n.DataDoCancelamento.HasValue);

                if (notasCanceladas.Any())
                {
                    this.showInfo("Para esta operação selecione apenas notas não canceladas!");
                    return;
                }

                var notasSemFatura = notas.Where(n => !n.IdFatura.HasValue);

                if (notasSemFatura.Any())
                {
                    this.showInfo("Para esta operação selecione apenas notas já emitidas!");
                    return;
                }

                // Several invoices can share a bill, so ids are deduplicated. For example,
                // invoices on bills 10, 10 and 12 give [10, 12].
                var idsFaturas = notas.Select(n => n.IdFatura.Value).Distinct().ToArray();

                showWaitCursor();

                var contasAReceber = Financeiro2.ListaContasAReceberDeFaturas(Login.SessionId, idsFaturas).ToList();

                // The wait cursor is dropped here because the checks below may stop to show
                // messages or ask for confirmation.
                showDefaultCursor();

                // The company for the remittance is taken from the first selected invoice.
                var idEmpresa = notas.First().IdEmpresa;

                // A balance of zero or less counts as settled and blocks the whole operation.
                var liquidadas = contasAReceber.Where(c => c.SaldoAReceber <= 0);

                if (liquidadas.Any())
                {
                    this.showInfo("Para esta operação selecione apenas contas a receber ainda não liquidadas!");
                    return;
                }

                // Only receivables due today or later pass. A due date before DateTime.Today
                // blocks the operation.
                var vencidas = contasAReceber.Where(c => c.DataVencimento < DateTime.Today);

                if (vencidas.Any())
                {
                    this.showInfo("Para esta operação selecione apenas contas a receber a vencer!");
                    return;
                }

                var possuemNossoNumero = contasAReceber.Where(c => !string.IsNullOrEmpty(c.NossoNumero));

                // Receivables that already carry a bank number (boleto already issued) do not
                // block the operation, but the user must confirm.
                if (possuemNossoNumero.Any())
                    if (!this.Confirma("Uma ou mais das contas a receber selecionadas já possuem boletos emitidos. Continuar?")) return;

                var f = new GRBase.financeiro.Views.GeracaoDeArquivoDeRemessaView(idEmpresa, contasAReceber);
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                this.showMessage(ex);
            }
            finally
            {
                this.showDefaultCursor();
            }
        }

        private void mnFaturar_Click(object sender, EventArgs e)
        {
            // Indices are captured before billing so the same rows can be reselected afterwards,
            // along with the scroll position.
            var indices = grid.SelectedIndexes();
            var indexOfFirstDisplayedScrollingRow = grid.FirstDisplayedScrollingRowIndex;
            viewModel.Fatura(indices);
            DataGridFacilities.SelectRows(grid, indices);
            grid.FirstDisplayedScrollingRowIndex = indexOfFirstDisplayedScrollingRow;
        }

        private void mnConsultarLog_Click(object sender, EventArgs e)
        {
            try
            {
                // Silently ignores an empty selection or one whose first selected row is the
                // totals row, then requires exactly one invoice.
                if (grid.SelectedRows.Count == 0) return;
                if (grid.SelectedRows[0].Index == grid.RowCount - 1) return;

                if (grid.SelectedRows.Count > 1)
                {
                    showInfo("Para executar esta operação selecione apenas uma nota!");
                    return;
                }

                var selectedIndex = grid.SelectedRows[0].Index;

                var vm = grid.Rows[selectedIndex].DataBoundItem as NotasFiscaisDeServicosViewModel.NotaVM;
                var nota = vm.Nota;
                var codigo = string.Format("Nota {0}", nota.Id);
                // Opens the transaction history filtered by the object type "NOTAS FISCAIS DE
                // SERVIÇOS" and the invoice id, labelled e.g. "Nota 15".
                var f = new FHistoricoDeTransacoesPorObjeto("NOTAS FISCAIS DE SERVIÇOS", nota.Id, codigo);
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                this.showMessage(ex);
            }
        }

        private void mnGerenciarModelosDeDiscriminacao_Click(object sender, EventArgs e)
        {
            try
            {
                var f = new GRBase.generico.Views.ModelosDeDocumentosView("NOTA FISCAL DE SERVIÇOS");
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                this.showMessage(ex);
            }
            finally
            {
                this.showDefaultCursor();
            }
        }

        private void mnCancelarNota_Click(object sender, EventArgs e)
        {
            viewModel.CancelaNota(grid.SelectedIndexes());
        }

        private void mnConsultarNota_Click(object sender, EventArgs e)
        {
            viewModel.ConsultaNota(grid.SelectedIndexes());
        }

        private void mnAlterarModeloDeEmail_Click(object sender, EventArgs e)
        {
            viewModel.AlteraModeloDeEmail();
        }

        private void mnAtribuirMesDeCompetencia_Click(object sender, EventArgs e)
        {
            try
            {
                // Requires this permission code from Login.PodeAcessar; without it the click does
                // nothing.
                if (!Login.PodeAcessar(569)) return;

                if (grid.SelectedRows.Count == 0) return;

                var notas = grid.SelectedRows.Cast<DataGridViewRow>().Select(row => (row.DataBoundItem as NotasFiscaisDeServicosViewModel.NotaVM).Nota).ToList();

                // Here the totals row is detected by a null invoice or Id 0, not by row position.
                var notaComLinhaDeTotalSelecionada = notas.Any(n => n == null || n.Id == 0);

                if (notaComLinhaDeTotalSelecionada)
                {
                    this.showInfo("Para esta operação, não selecione a linha de total!");
                    return;
                }

                var notasCanceladas = notas.Where(n => n.DataDoCancelamento.HasValue).ToList();

                if (notasCanceladas.Any())
                {
                    this.showInfo("Operação não permitida para notas canceladas!");
                    return;
                }

                // Starts the month picker at the last month assigned by this user, or today when
                // no preference is stored.
                var data = Login.GetPreferenciaAsDateTime("NOTA_FISCAL_DE_SERVICOS_DATA_DE_REFERENCIA", DateTime.Today);

                var f = new GRBase.generico.FEditaMes(data);
                f.ShowDialog();
                if (f.DialogResult != System.Windows.Forms.DialogResult.OK) return;
                data = f.Data;

                this.showWaitCursor();

                var ids = notas.Select(n => n.Id).ToList();
                // The server is updated first. The local DTOs are changed only after that call
                // succeeds, so an exception leaves the grid unchanged.
                Servicos.AlteraDataDeReferenciaDeNotaFiscalDeServicos(Login.SessionId, ids, data);

                foreach (var nota in notas)
                    nota.DataDeReferencia = data;

                // Remembers the chosen month as the default for the next assignment.
                Login.SetPreferencia("NOTA_FISCAL_DE_SERVICOS_DATA_DE_REFERENCIA", data);
            }
            catch (Exception ex)
            {
                this.showMessage(ex);
            }
            finally
            {
                this.showDefaultCursor();
            }
        }

        /// <summary>
        /// Same checks as assigning the month (permission, no totals row, no cancelled invoices),
        /// plus a confirmation. It then clears DataDeReferencia on the server and locally.
        /// </summary>
        private void mnRemoverMesDeCompetencia_Click(object sender, EventArgs e)
        {
            try
            {
                if (!Login.PodeAcessar(569)) return;

                if (grid.SelectedRows.Count == 0) return;

                var notas = grid.SelectedRows.Cast<DataGridViewRow>().Select(row => (row.DataBoundItem as NotasFiscaisDeServicosViewModel.NotaVM).Nota).ToList();

                var notaComLinhaDeTotalSelecionada = notas.Any(n => n == null || n.Id == 0);

                if (notaComLinhaDeTotalSelecionada)
                {
                    this.showInfo("Para esta operação, não selecione a linha de total!");
                    return;
                }

                var notasCanceladas = notas.Where(n => n.DataDoCancelamento.HasValue).ToList();

                if (notasCanceladas.Any())
                {
                    this.showInfo("Operação não permitida para notas canceladas!");
                    return;
                }

                if (!this.Confirma("Confirma remoção do mês de competência?"))
                    return;

                this.showWaitCursor();

                var ids = notas.Select(n => n.Id).ToList();
                // Passing null to the same service call removes the competence month.
                Servicos.AlteraDataDeReferenciaDeNotaFiscalDeServicos(Login.SessionId, ids, null);

                foreach (var nota in notas)
                    nota.DataDeReferencia = null;
            }
            catch (Exception ex)
            {
                this.showMessage(ex);
            }
            finally
            {
                this.showDefaultCursor();
            }
        }

        private void mnExportarParaExcel_Click(object sender, EventArgs e)
        {
            try
            {
                MesEAnoDTO mesEAno = null;

                // A file name suffix is added only when a month node (level 3) is selected, taking
                // the month from the node and the year from its parent. For example, "092 - Notas
                // fiscais de serviços - 03/2024".
                if (treeView.SelectedNode != null && treeView.SelectedNode.Level == 3)
                    mesEAno = new MesEAnoDTO { MesAsString = treeView.SelectedNode.Text, AnoAsString = treeView.SelectedNode.Parent.Text };

                var nomeDoArquivo = this.Text;

                if (mesEAno != null)
                    nomeDoArquivo += " - " + mesEAno.MesAsString + "/" + mesEAno.AnoAsString;

                this.showWaitCursor();
                // Exports whatever the grid currently shows, including the totals row, under the
                // application name.
                ExcelUtility.XlsViewer.View(grid, Context.NomeDoAplicativo, nomeDoArquivo);
            }
            catch (Exception ex)
            {
                this.showMessage(ex);
            }
            finally
            {
                this.showDefaultCursor();
            }
        }

        private void mnExportarParaPdf_Click(object sender, EventArgs e)
        {
            try
            {
                MesEAnoDTO mesEAno = null;

                // Same month/year naming rule as the Excel export.
                if (treeView.SelectedNode != null && treeView.SelectedNode.Level == 3)
                    mesEAno = new MesEAnoDTO { MesAsString = treeView.SelectedNode.Text, AnoAsString = treeView.SelectedNode.Parent.Text };

                var nomeDoArquivo = this.Text;

                if (mesEAno != null)
                    nomeDoArquivo += " - " + mesEAno.MesAsString + "/" + mesEAno.AnoAsString;

                this.showWaitCursor();
                // Exports the grid as a PDF under the same name.
                this.exportToPdf(grid, nomeDoArquivo, null, Context.NomeDoAplicativo, false);
            }
            catch (Exception ex)
            {
                this.showMessage(ex);
            }
            finally
            {
                this.showDefaultCursor();
            }
        }

        private void mnSalvarNotasEmPdf_Click(object sender, EventArgs e)
        {
            // Exports the selected invoices themselves as PDF documents, unlike the grid export
            // above.
            viewModel.SalvaNotasEmPdf(grid.SelectedIndexes());
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer-owned components (timer, image list, binding source, tool tip)
            // before the base form disposes.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Each grid column binds to a NotaVM property by DataPropertyName (the
        /// column named Id shows NumeroDaNota). All columns are NotSortable so header clicks go to
        /// the view model. The RPS, lot and verification-code columns start hidden. KeyPreview is
        /// on for the form shortcuts, and the timer interval is 700 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotasFiscaisDeServicosView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolBar = new System.Windows.Forms.ToolStrip();
            this.btIncluir = new System.Windows.Forms.ToolStripButton();
            this.btIncluirAPartirDaFila = new System.Windows.Forms.ToolStripButton();
            this.btAlterar = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btTransmitir = new System.Windows.Forms.ToolStripButton();
            this.btConsultarLotesDeRPS = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btVisualizar = new System.Windows.Forms.ToolStripButton();
            this.btEnviarPorEmail = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btAtualizar = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btExportar = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnExportarParaExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnExportarParaPdf = new System.Windows.Forms.ToolStripMenuItem();
            this.mnSalvarNotasEmPdf = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btMaisAcoes = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnConsultarNota = new System.Windows.Forms.ToolStripMenuItem();
            this.mnCancelarNota = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.mnConsultarContabilizacaoDaReceita = new System.Windows.Forms.ToolStripMenuItem();
            this.mnConsultarContabilizacaoDosImpostos = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnGerarArquivoDeRemessa = new System.Windows.Forms.ToolStripMenuItem();
            this.mnFaturar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.mnSelecionarColunas = new System.Windows.Forms.ToolStripMenuItem();
            this.mnConsultarLog = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnAlterarModeloDeEmail = new System.Windows.Forms.ToolStripMenuItem();
            this.mnGerenciarModelosDeDiscriminacao = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnAtribuirMesDeCompetencia = new System.Windows.Forms.ToolStripMenuItem();
            this.mnRemoverMesDeCompetencia = new System.Windows.Forms.ToolStripMenuItem();
            this.divisorContratos = new System.Windows.Forms.ToolStripSeparator();
            this.treeView = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.grid = new System.Windows.Forms.DataGridView();
            this.DataDeEmissao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataDeReferencia = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Serie = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomeDoCliente = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Departamento = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Unidade = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CentroDeCustos = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorTotalBruto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorTotalLiquido = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IdFatura = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroDoRPS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroDoLoteDeRPS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CodigoDeVerificacao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FormaDeCobranca = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataDoCancelamento = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomeDaContaDeCredito = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomeDaUnidadeDeNegocio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.notaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.folderDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.tbLocalizar = new System.Windows.Forms.TextBox();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.toolBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.notaBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.AutoSize = false;
            this.toolBar.BackColor = System.Drawing.Color.LightSteelBlue;
            this.toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btIncluir,
            this.btIncluirAPartirDaFila,
            this.btAlterar,
            this.toolStripSeparator4,
            this.btTransmitir,
            this.btConsultarLotesDeRPS,
            this.toolStripSeparator2,
            this.btVisualizar,
            this.btEnviarPorEmail,
            this.toolStripSeparator1,
            this.btAtualizar,
            this.toolStripSeparator5,
            this.btExportar,
            this.toolStripSeparator3,
            this.btMaisAcoes});
            this.toolBar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.MinimumSize = new System.Drawing.Size(0, 50);
            this.toolBar.Name = "toolBar";
            this.toolBar.Padding = new System.Windows.Forms.Padding(6);
            this.toolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.toolBar.Size = new System.Drawing.Size(1317, 50);
            this.toolBar.TabIndex = 3;
            this.toolBar.TabStop = true;
            // 
            // btIncluir
            // 
            this.btIncluir.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btIncluir.Image = ((System.Drawing.Image)(resources.GetObject("btIncluir.Image")));
            this.btIncluir.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btIncluir.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btIncluir.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btIncluir.Name = "btIncluir";
            this.btIncluir.Size = new System.Drawing.Size(43, 37);
            this.btIncluir.Text = "Incluir";
            this.btIncluir.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btIncluir.ToolTipText = "Incluir (Ins)";
            this.btIncluir.Click += new System.EventHandler(this.btIncluir_Click);
            // 
            // btIncluirAPartirDaFila
            // 
            this.btIncluirAPartirDaFila.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btIncluirAPartirDaFila.Image = ((System.Drawing.Image)(resources.GetObject("btIncluirAPartirDaFila.Image")));
            this.btIncluirAPartirDaFila.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btIncluirAPartirDaFila.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btIncluirAPartirDaFila.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btIncluirAPartirDaFila.Name = "btIncluirAPartirDaFila";
            this.btIncluirAPartirDaFila.Size = new System.Drawing.Size(76, 37);
            this.btIncluirAPartirDaFila.Text = "Gerar da Fila";
            this.btIncluirAPartirDaFila.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btIncluirAPartirDaFila.Click += new System.EventHandler(this.btIncluirAPartirDaFila_Click);
            // 
            // btAlterar
            // 
            this.btAlterar.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btAlterar.Image = ((System.Drawing.Image)(resources.GetObject("btAlterar.Image")));
            this.btAlterar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btAlterar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btAlterar.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btAlterar.Name = "btAlterar";
            this.btAlterar.Size = new System.Drawing.Size(45, 37);
            this.btAlterar.Text = "Alterar";
            this.btAlterar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btAlterar.ToolTipText = "Alterar (F2)";
            this.btAlterar.Click += new System.EventHandler(this.btAlterar_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 37);
            // 
            // btTransmitir
            // 
            this.btTransmitir.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btTransmitir.Image = global::QuateVel.Properties.Resources.arrow_up_bold;
            this.btTransmitir.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btTransmitir.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btTransmitir.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btTransmitir.Name = "btTransmitir";
            this.btTransmitir.Size = new System.Drawing.Size(61, 37);
            this.btTransmitir.Text = "Transmitir";
            this.btTransmitir.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btTransmitir.Click += new System.EventHandler(this.btTransmitir_Click);
            // 
            // btConsultarLotesDeRPS
            // 
            this.btConsultarLotesDeRPS.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btConsultarLotesDeRPS.Image = global::QuateVel.Properties.Resources.arrow_down_bold;
            this.btConsultarLotesDeRPS.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btConsultarLotesDeRPS.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btConsultarLotesDeRPS.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btConsultarLotesDeRPS.Name = "btConsultarLotesDeRPS";
            this.btConsultarLotesDeRPS.Size = new System.Drawing.Size(91, 37);
            this.btConsultarLotesDeRPS.Text = "Consultar Lotes";
            this.btConsultarLotesDeRPS.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btConsultarLotesDeRPS.ToolTipText = "Consultar lotes de RPS";
            this.btConsultarLotesDeRPS.Click += new System.EventHandler(this.btConsultarLotesDeRPS_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 37);
            // 
            // btVisualizar
            // 
            this.btVisualizar.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btVisualizar.Image = global::QuateVel.Properties.Resources.page_white_acrobat;
            this.btVisualizar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btVisualizar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btVisualizar.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btVisualizar.Name = "btVisualizar";
            this.btVisualizar.Size = new System.Drawing.Size(60, 37);
            this.btVisualizar.Text = "Visualizar";
            this.btVisualizar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btVisualizar.Click += new System.EventHandler(this.btVisualizar_Click);
            // 
            // btEnviarPorEmail
            // 
            this.btEnviarPorEmail.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btEnviarPorEmail.Image = ((System.Drawing.Image)(resources.GetObject("btEnviarPorEmail.Image")));
            this.btEnviarPorEmail.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btEnviarPorEmail.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btEnviarPorEmail.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btEnviarPorEmail.Name = "btEnviarPorEmail";
            this.btEnviarPorEmail.Size = new System.Drawing.Size(42, 37);
            this.btEnviarPorEmail.Text = "Enviar";
            this.btEnviarPorEmail.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btEnviarPorEmail.Click += new System.EventHandler(this.btEnviarPorEmail_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 37);
            // 
            // btAtualizar
            // 
            this.btAtualizar.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btAtualizar.Image = ((System.Drawing.Image)(resources.GetObject("btAtualizar.Image")));
            this.btAtualizar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btAtualizar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btAtualizar.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btAtualizar.Name = "btAtualizar";
            this.btAtualizar.Size = new System.Drawing.Size(56, 37);
            this.btAtualizar.Text = "Atualizar";
            this.btAtualizar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btAtualizar.ToolTipText = "Atualizar (F5)";
            this.btAtualizar.Click += new System.EventHandler(this.btAtualizar_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 37);
            // 
            // btExportar
            // 
            this.btExportar.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnExportarParaExcel,
            this.mnExportarParaPdf,
            this.mnSalvarNotasEmPdf});
            this.btExportar.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btExportar.Image = global::QuateVel.Properties.Resources.baseline_get_app_black_18dp;
            this.btExportar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btExportar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btExportar.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btExportar.Name = "btExportar";
            this.btExportar.Size = new System.Drawing.Size(63, 37);
            this.btExportar.Text = "Exportar";
            this.btExportar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // mnExportarParaExcel
            // 
            this.mnExportarParaExcel.Image = global::QuateVel.Properties.Resources.page_white_excel;
            this.mnExportarParaExcel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnExportarParaExcel.Name = "mnExportarParaExcel";
            this.mnExportarParaExcel.ShortcutKeys = System.Windows.Forms.Keys.F6;
            this.mnExportarParaExcel.Size = new System.Drawing.Size(184, 22);
            this.mnExportarParaExcel.Text = "Excel";
            this.mnExportarParaExcel.Click += new System.EventHandler(this.mnExportarParaExcel_Click);
            // 
            // mnExportarParaPdf
            // 
            this.mnExportarParaPdf.Image = global::QuateVel.Properties.Resources.page_white_acrobat;
            this.mnExportarParaPdf.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnExportarParaPdf.Name = "mnExportarParaPdf";
            this.mnExportarParaPdf.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this.mnExportarParaPdf.Size = new System.Drawing.Size(184, 22);
            this.mnExportarParaPdf.Text = "Pdf";
            this.mnExportarParaPdf.Click += new System.EventHandler(this.mnExportarParaPdf_Click);
            // 
            // mnSalvarNotasEmPdf
            // 
            this.mnSalvarNotasEmPdf.Image = global::QuateVel.Properties.Resources.documents_stack;
            this.mnSalvarNotasEmPdf.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnSalvarNotasEmPdf.Name = "mnSalvarNotasEmPdf";
            this.mnSalvarNotasEmPdf.Size = new System.Drawing.Size(184, 22);
            this.mnSalvarNotasEmPdf.Text = "Salvar notas em pdf...";
            this.mnSalvarNotasEmPdf.Click += new System.EventHandler(this.mnSalvarNotasEmPdf_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 37);
            // 
            // btMaisAcoes
            // 
            this.btMaisAcoes.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnConsultarNota,
            this.mnCancelarNota,
            this.toolStripMenuItem8,
            this.mnConsultarContabilizacaoDaReceita,
            this.mnConsultarContabilizacaoDosImpostos,
            this.toolStripMenuItem1,
            this.mnGerarArquivoDeRemessa,
            this.mnFaturar,
            this.toolStripMenuItem9,
            this.mnSelecionarColunas,
            this.mnConsultarLog,
            this.toolStripMenuItem6,
            this.mnAlterarModeloDeEmail,
            this.mnGerenciarModelosDeDiscriminacao,
            this.toolStripMenuItem5,
            this.mnAtribuirMesDeCompetencia,
            this.mnRemoverMesDeCompetencia,
            this.divisorContratos});
            this.btMaisAcoes.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btMaisAcoes.Image = global::QuateVel.Properties.Resources.baseline_menu_black_18dp;
            this.btMaisAcoes.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btMaisAcoes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btMaisAcoes.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btMaisAcoes.Name = "btMaisAcoes";
            this.btMaisAcoes.Size = new System.Drawing.Size(77, 37);
            this.btMaisAcoes.Text = "Mais Ações";
            this.btMaisAcoes.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // mnConsultarNota
            // 
            this.mnConsultarNota.Image = global::QuateVel.Properties.Resources.page_white_find;
            this.mnConsultarNota.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnConsultarNota.Name = "mnConsultarNota";
            this.mnConsultarNota.Size = new System.Drawing.Size(326, 22);
            this.mnConsultarNota.Text = "Consultar nota...";
            this.mnConsultarNota.Click += new System.EventHandler(this.mnConsultarNota_Click);
            // 
            // mnCancelarNota
            // 
            this.mnCancelarNota.Image = global::QuateVel.Properties.Resources.cancel;
            this.mnCancelarNota.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnCancelarNota.Name = "mnCancelarNota";
            this.mnCancelarNota.Size = new System.Drawing.Size(326, 22);
            this.mnCancelarNota.Text = "Cancelar nota...";
            this.mnCancelarNota.Click += new System.EventHandler(this.mnCancelarNota_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(323, 6);
            // 
            // mnConsultarContabilizacaoDaReceita
            // 
            this.mnConsultarContabilizacaoDaReceita.Name = "mnConsultarContabilizacaoDaReceita";
            this.mnConsultarContabilizacaoDaReceita.Size = new System.Drawing.Size(326, 22);
            this.mnConsultarContabilizacaoDaReceita.Text = "Consultar contabilização da receita...";
            this.mnConsultarContabilizacaoDaReceita.Click += new System.EventHandler(this.mnConsultarContabilizacaoDaReceita_Click);
            // 
            // mnConsultarContabilizacaoDosImpostos
            // 
            this.mnConsultarContabilizacaoDosImpostos.Name = "mnConsultarContabilizacaoDosImpostos";
            this.mnConsultarContabilizacaoDosImpostos.Size = new System.Drawing.Size(326, 22);
            this.mnConsultarContabilizacaoDosImpostos.Text = "Consultar contabilização dos impostos...";
            this.mnConsultarContabilizacaoDosImpostos.Click += new System.EventHandler(this.mnConsultarContabilizacaoDosImpostos_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(323, 6);
            // 
            // mnGerarArquivoDeRemessa
            // 
            this.mnGerarArquivoDeRemessa.Image = global::QuateVel.Properties.Resources.disk;
            this.mnGerarArquivoDeRemessa.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnGerarArquivoDeRemessa.Name = "mnGerarArquivoDeRemessa";
            this.mnGerarArquivoDeRemessa.Size = new System.Drawing.Size(326, 22);
            this.mnGerarArquivoDeRemessa.Text = "Gerar arquivo de remessa de cobrança bancária...";
            this.mnGerarArquivoDeRemessa.Click += new System.EventHandler(this.mnGerarArquivoDeRemessa_Click);
            // 
            // mnFaturar
            // 
            this.mnFaturar.Image = global::QuateVel.Properties.Resources.page_white_gear;
            this.mnFaturar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnFaturar.Name = "mnFaturar";
            this.mnFaturar.Size = new System.Drawing.Size(326, 22);
            this.mnFaturar.Text = "Faturar...";
            this.mnFaturar.Click += new System.EventHandler(this.mnFaturar_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(323, 6);
            // 
            // mnSelecionarColunas
            // 
            this.mnSelecionarColunas.Image = global::QuateVel.Properties.Resources.text_columns;
            this.mnSelecionarColunas.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnSelecionarColunas.Name = "mnSelecionarColunas";
            this.mnSelecionarColunas.Size = new System.Drawing.Size(326, 22);
            this.mnSelecionarColunas.Text = "Selecionar colunas...";
            this.mnSelecionarColunas.Click += new System.EventHandler(this.mnSelecionarColunas_Click);
            // 
            // mnConsultarLog
            // 
            this.mnConsultarLog.Image = global::QuateVel.Properties.Resources.script;
            this.mnConsultarLog.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnConsultarLog.Name = "mnConsultarLog";
            this.mnConsultarLog.Size = new System.Drawing.Size(326, 22);
            this.mnConsultarLog.Text = "Consultar log...";
            this.mnConsultarLog.Click += new System.EventHandler(this.mnConsultarLog_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(323, 6);
            // 
            // mnAlterarModeloDeEmail
            // 
            this.mnAlterarModeloDeEmail.Image = global::QuateVel.Properties.Resources.receipt_text;
            this.mnAlterarModeloDeEmail.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnAlterarModeloDeEmail.Name = "mnAlterarModeloDeEmail";
            this.mnAlterarModeloDeEmail.Size = new System.Drawing.Size(326, 22);
            this.mnAlterarModeloDeEmail.Text = "Alterar modelo de e-mail...";
            this.mnAlterarModeloDeEmail.Click += new System.EventHandler(this.mnAlterarModeloDeEmail_Click);
            // 
            // mnGerenciarModelosDeDiscriminacao
            // 
            this.mnGerenciarModelosDeDiscriminacao.Image = global::QuateVel.Properties.Resources.receipts_text;
            this.mnGerenciarModelosDeDiscriminacao.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnGerenciarModelosDeDiscriminacao.Name = "mnGerenciarModelosDeDiscriminacao";
            this.mnGerenciarModelosDeDiscriminacao.Size = new System.Drawing.Size(326, 22);
            this.mnGerenciarModelosDeDiscriminacao.Text = "Gerenciar modelos de discriminação...";
            this.mnGerenciarModelosDeDiscriminacao.Click += new System.EventHandler(this.mnGerenciarModelosDeDiscriminacao_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(323, 6);
            // 
            // mnAtribuirMesDeCompetencia
            // 
            this.mnAtribuirMesDeCompetencia.Image = global::QuateVel.Properties.Resources.date_edit16;
            this.mnAtribuirMesDeCompetencia.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnAtribuirMesDeCompetencia.Name = "mnAtribuirMesDeCompetencia";
            this.mnAtribuirMesDeCompetencia.Size = new System.Drawing.Size(326, 22);
            this.mnAtribuirMesDeCompetencia.Text = "Atribuir mês de competência...";
            this.mnAtribuirMesDeCompetencia.Click += new System.EventHandler(this.mnAtribuirMesDeCompetencia_Click);
            // 
            // mnRemoverMesDeCompetencia
            // 
            this.mnRemoverMesDeCompetencia.Image = global::QuateVel.Properties.Resources.date_delete;
            this.mnRemoverMesDeCompetencia.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnRemoverMesDeCompetencia.Name = "mnRemoverMesDeCompetencia";
            this.mnRemoverMesDeCompetencia.Size = new System.Drawing.Size(326, 22);
            this.mnRemoverMesDeCompetencia.Text = "Remover mês de competência...";
            this.mnRemoverMesDeCompetencia.Click += new System.EventHandler(this.mnRemoverMesDeCompetencia_Click);
            // 
            // divisorContratos
            // 
            this.divisorContratos.Name = "divisorContratos";
            this.divisorContratos.Size = new System.Drawing.Size(323, 6);
            // 
            // treeView
            // 
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.HideSelection = false;
            this.treeView.ImageIndex = 0;
            this.treeView.ImageList = this.imageList;
            this.treeView.Location = new System.Drawing.Point(0, 0);
            this.treeView.Name = "treeView";
            this.treeView.SelectedImageIndex = 0;
            this.treeView.Size = new System.Drawing.Size(293, 342);
            this.treeView.TabIndex = 6;
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "folder.png");
            this.imageList.Images.SetKeyName(1, "application_view_detail.png");
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 50);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.treeView);
            this.splitContainer.Panel1MinSize = 250;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.grid);
            this.splitContainer.Size = new System.Drawing.Size(1317, 342);
            this.splitContainer.SplitterDistance = 293;
            this.splitContainer.TabIndex = 7;
            this.splitContainer.TabStop = false;
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToOrderColumns = true;
            this.grid.AllowUserToResizeRows = false;
            this.grid.AutoGenerateColumns = false;
            this.grid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.grid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grid.ColumnHeadersHeight = 32;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DataDeEmissao,
            this.DataDeReferencia,
            this.Id,
            this.Serie,
            this.NomeDoCliente,
            this.Departamento,
            this.Unidade,
            this.CentroDeCustos,
            this.ValorTotalBruto,
            this.ValorTotalLiquido,
            this.IdFatura,
            this.NumeroDoRPS,
            this.NumeroDoLoteDeRPS,
            this.CodigoDeVerificacao,
            this.FormaDeCobranca,
            this.DataDoCancelamento,
            this.NomeDaContaDeCredito,
            this.NomeDaUnidadeDeNegocio});
            this.grid.DataSource = this.notaBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grid.DefaultCellStyle = dataGridViewCellStyle2;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.GridColor = System.Drawing.SystemColors.ControlLight;
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.Margin = new System.Windows.Forms.Padding(0);
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.RowHeadersVisible = false;
            this.grid.RowTemplate.Height = 18;
            this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid.ShowCellErrors = false;
            this.grid.ShowEditingIcon = false;
            this.grid.Size = new System.Drawing.Size(1020, 342);
            this.grid.StandardTab = true;
            this.grid.TabIndex = 1;
            this.grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellDoubleClick);
            this.grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.grid_CellPainting);
            this.grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grid_ColumnHeaderMouseClick);
            this.grid.Enter += new System.EventHandler(this.grid_Enter);
            this.grid.Leave += new System.EventHandler(this.grid_Leave);
            // 
            // DataDeEmissao
            // 
            this.DataDeEmissao.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DataDeEmissao.DataPropertyName = "DataDeEmissao";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.Format = "d";
            dataGridViewCellStyle3.NullValue = null;
            this.DataDeEmissao.DefaultCellStyle = dataGridViewCellStyle3;
            this.DataDeEmissao.HeaderText = "Data Emissão";
            this.DataDeEmissao.Name = "DataDeEmissao";
            this.DataDeEmissao.ReadOnly = true;
            this.DataDeEmissao.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DataDeEmissao.Width = 80;
            // 
            // DataDeReferencia
            // 
            this.DataDeReferencia.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.DataDeReferencia.DataPropertyName = "DataDeReferencia";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Format = "MM/yyyy";
            this.DataDeReferencia.DefaultCellStyle = dataGridViewCellStyle4;
            this.DataDeReferencia.HeaderText = "Mês Competência";
            this.DataDeReferencia.Name = "DataDeReferencia";
            this.DataDeReferencia.ReadOnly = true;
            this.DataDeReferencia.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DataDeReferencia.Width = 87;
            // 
            // Id
            // 
            this.Id.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Id.DataPropertyName = "NumeroDaNota";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.Format = "###,###";
            dataGridViewCellStyle5.NullValue = null;
            this.Id.DefaultCellStyle = dataGridViewCellStyle5;
            this.Id.HeaderText = "Número da Nota";
            this.Id.Name = "Id";
            this.Id.ReadOnly = true;
            this.Id.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Id.Width = 60;
            // 
            // Serie
            // 
            this.Serie.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Serie.DataPropertyName = "Serie";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Serie.DefaultCellStyle = dataGridViewCellStyle6;
            this.Serie.HeaderText = "Série";
            this.Serie.Name = "Serie";
            this.Serie.ReadOnly = true;
            this.Serie.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Serie.Width = 37;
            // 
            // NomeDoCliente
            // 
            this.NomeDoCliente.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NomeDoCliente.DataPropertyName = "NomeDoCliente";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NomeDoCliente.DefaultCellStyle = dataGridViewCellStyle7;
            this.NomeDoCliente.HeaderText = "Cliente";
            this.NomeDoCliente.MinimumWidth = 70;
            this.NomeDoCliente.Name = "NomeDoCliente";
            this.NomeDoCliente.ReadOnly = true;
            this.NomeDoCliente.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NomeDoCliente.Width = 70;
            // 
            // Departamento
            // 
            this.Departamento.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Departamento.DataPropertyName = "Departamento";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Departamento.DefaultCellStyle = dataGridViewCellStyle8;
            this.Departamento.HeaderText = "Departamento";
            this.Departamento.MinimumWidth = 70;
            this.Departamento.Name = "Departamento";
            this.Departamento.ReadOnly = true;
            this.Departamento.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Departamento.Width = 82;
            // 
            // Unidade
            // 
            this.Unidade.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Unidade.DataPropertyName = "Unidade";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Unidade.DefaultCellStyle = dataGridViewCellStyle9;
            this.Unidade.HeaderText = "Unidade";
            this.Unidade.MinimumWidth = 70;
            this.Unidade.Name = "Unidade";
            this.Unidade.ReadOnly = true;
            this.Unidade.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Unidade.Width = 70;
            // 
            // CentroDeCustos
            // 
            this.CentroDeCustos.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.CentroDeCustos.DataPropertyName = "CentroDeCustos";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.CentroDeCustos.DefaultCellStyle = dataGridViewCellStyle10;
            this.CentroDeCustos.HeaderText = "Centro de Custos";
            this.CentroDeCustos.MinimumWidth = 70;
            this.CentroDeCustos.Name = "CentroDeCustos";
            this.CentroDeCustos.ReadOnly = true;
            this.CentroDeCustos.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.CentroDeCustos.Width = 87;
            // 
            // ValorTotalBruto
            // 
            this.ValorTotalBruto.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ValorTotalBruto.DataPropertyName = "ValorTotalBruto";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle11.Format = "N2";
            dataGridViewCellStyle11.NullValue = null;
            this.ValorTotalBruto.DefaultCellStyle = dataGridViewCellStyle11;
            this.ValorTotalBruto.HeaderText = "Valor Bruto";
            this.ValorTotalBruto.Name = "ValorTotalBruto";
            this.ValorTotalBruto.ReadOnly = true;
            this.ValorTotalBruto.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ValorTotalBruto.Width = 90;
            // 
            // ValorTotalLiquido
            // 
            this.ValorTotalLiquido.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ValorTotalLiquido.DataPropertyName = "ValorTotalLiquido";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle12.Format = "N2";
            dataGridViewCellStyle12.NullValue = null;
            this.ValorTotalLiquido.DefaultCellStyle = dataGridViewCellStyle12;
            this.ValorTotalLiquido.HeaderText = "Valor Líquido";
            this.ValorTotalLiquido.Name = "ValorTotalLiquido";
            this.ValorTotalLiquido.ReadOnly = true;
            this.ValorTotalLiquido.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ValorTotalLiquido.Width = 90;
            // 
            // IdFatura
            // 
            this.IdFatura.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.IdFatura.DataPropertyName = "IdFatura";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.Format = "N0";
            dataGridViewCellStyle13.NullValue = null;
            this.IdFatura.DefaultCellStyle = dataGridViewCellStyle13;
            this.IdFatura.HeaderText = "Fatura";
            this.IdFatura.Name = "IdFatura";
            this.IdFatura.ReadOnly = true;
            this.IdFatura.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.IdFatura.Width = 60;
            // 
            // NumeroDoRPS
            // 
            this.NumeroDoRPS.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.NumeroDoRPS.DataPropertyName = "NumeroDoRPS";
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle14.Format = "###,###";
            dataGridViewCellStyle14.NullValue = null;
            this.NumeroDoRPS.DefaultCellStyle = dataGridViewCellStyle14;
            this.NumeroDoRPS.HeaderText = "Numero do RPS";
            this.NumeroDoRPS.Name = "NumeroDoRPS";
            this.NumeroDoRPS.ReadOnly = true;
            this.NumeroDoRPS.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NumeroDoRPS.Visible = false;
            this.NumeroDoRPS.Width = 60;
            // 
            // NumeroDoLoteDeRPS
            // 
            this.NumeroDoLoteDeRPS.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.NumeroDoLoteDeRPS.DataPropertyName = "NumeroDoLoteDeRPS";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle15.Format = "###,###";
            dataGridViewCellStyle15.NullValue = null;
            this.NumeroDoLoteDeRPS.DefaultCellStyle = dataGridViewCellStyle15;
            this.NumeroDoLoteDeRPS.HeaderText = "Lote de RPS";
            this.NumeroDoLoteDeRPS.Name = "NumeroDoLoteDeRPS";
            this.NumeroDoLoteDeRPS.ReadOnly = true;
            this.NumeroDoLoteDeRPS.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NumeroDoLoteDeRPS.Visible = false;
            this.NumeroDoLoteDeRPS.Width = 60;
            // 
            // CodigoDeVerificacao
            // 
            this.CodigoDeVerificacao.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.CodigoDeVerificacao.DataPropertyName = "CodigoDeVerificacao";
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.CodigoDeVerificacao.DefaultCellStyle = dataGridViewCellStyle16;
            this.CodigoDeVerificacao.HeaderText = "Código de Verificação";
            this.CodigoDeVerificacao.Name = "CodigoDeVerificacao";
            this.CodigoDeVerificacao.ReadOnly = true;
            this.CodigoDeVerificacao.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.CodigoDeVerificacao.Visible = false;
            this.CodigoDeVerificacao.Width = 105;
            // 
            // FormaDeCobranca
            // 
            this.FormaDeCobranca.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.FormaDeCobranca.DataPropertyName = "FormaDeCobranca";
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.FormaDeCobranca.DefaultCellStyle = dataGridViewCellStyle17;
            this.FormaDeCobranca.HeaderText = "Forma Cobrança";
            this.FormaDeCobranca.Name = "FormaDeCobranca";
            this.FormaDeCobranca.ReadOnly = true;
            this.FormaDeCobranca.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.FormaDeCobranca.Width = 83;
            // 
            // DataDoCancelamento
            // 
            this.DataDoCancelamento.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DataDoCancelamento.DataPropertyName = "DataDoCancelamento";
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle18.Format = "d";
            dataGridViewCellStyle18.NullValue = null;
            this.DataDoCancelamento.DefaultCellStyle = dataGridViewCellStyle18;
            this.DataDoCancelamento.HeaderText = "Data Cancelamento";
            this.DataDoCancelamento.Name = "DataDoCancelamento";
            this.DataDoCancelamento.ReadOnly = true;
            this.DataDoCancelamento.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DataDoCancelamento.Width = 80;
            // 
            // NomeDaContaDeCredito
            // 
            this.NomeDaContaDeCredito.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NomeDaContaDeCredito.DataPropertyName = "NomeDaContaDeCredito";
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NomeDaContaDeCredito.DefaultCellStyle = dataGridViewCellStyle19;
            this.NomeDaContaDeCredito.HeaderText = "Conta Crédito";
            this.NomeDaContaDeCredito.Name = "NomeDaContaDeCredito";
            this.NomeDaContaDeCredito.ReadOnly = true;
            this.NomeDaContaDeCredito.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NomeDaContaDeCredito.Width = 72;
            // 
            // NomeDaUnidadeDeNegocio
            // 
            this.NomeDaUnidadeDeNegocio.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NomeDaUnidadeDeNegocio.DataPropertyName = "NomeDaUnidadeDeNegocio";
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NomeDaUnidadeDeNegocio.DefaultCellStyle = dataGridViewCellStyle20;
            this.NomeDaUnidadeDeNegocio.HeaderText = "Unidade de Negócio";
            this.NomeDaUnidadeDeNegocio.Name = "NomeDaUnidadeDeNegocio";
            this.NomeDaUnidadeDeNegocio.ReadOnly = true;
            this.NomeDaUnidadeDeNegocio.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NomeDaUnidadeDeNegocio.Width = 97;
            // 
            // notaBindingSource
            // 
            this.notaBindingSource.DataSource = typeof(NotasFiscaisDeServicosViewModel.NotaVM);
            // 
            // toolTip
            // 
            this.toolTip.IsBalloon = true;
            this.toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.label1.Location = new System.Drawing.Point(1009, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Localizar:";
            // 
            // tbLocalizar
            // 
            this.tbLocalizar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLocalizar.Location = new System.Drawing.Point(1067, 15);
            this.tbLocalizar.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.tbLocalizar.Name = "tbLocalizar";
            this.tbLocalizar.Size = new System.Drawing.Size(241, 21);
            this.tbLocalizar.TabIndex = 11;
            this.tbLocalizar.TabStop = false;
            this.tbLocalizar.TextChanged += new System.EventHandler(this.tbLocalizar_TextChanged);
            this.tbLocalizar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbLocalizar_KeyDown);
            // 
            // timer
            // 
            this.timer.Interval = 700;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // NotasFiscaisDeServicosView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1317, 392);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbLocalizar);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.toolBar);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "NotasFiscaisDeServicosView";
            this.ShowInTaskbar = false;
            this.Text = "092 - Notas fiscais de serviços";
            this.Load += new System.EventHandler(this.view_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.view_KeyDown);
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.notaBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
