/*
 * Shows debit notes in a list window: a tree on the left groups them by company, year and month,
 * and the grid on the right lists the notes for the selected node. The view model holds the data
 * (Notas, Resumos), the filter (IdEmpresa, Ano, Mes, TextoParaBusca) and the permission flags.
 * This form passes itself to the view model, sends toolbar, menu and key actions to it along with
 * the grid's selected indexes, and implements the INotasDeDebitoView methods that open the edit
 * dialogs. On load it sets the grid source, then permissions, then column preferences, then builds
 * the tree and selects a default node. Search text reaches the view model only after a typing
 * pause.
 */
using DataTransfer.DTO;
using Facilities.classes;
using GRBase.faturamento.Views;
using GRBase.generico;
using GRBase.generico.Views;
using GRBase.selecao;
using GRBase.servicos.Views;
using QuateVel.Interfaces;
using QuateVel.Properties;
using QuateVel.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using static GRBase.generico.Mensagem;
using ExcelUtility;
using System.Linq;
using Presentation.Infra.Context;

namespace QuateVel.Views
{
    public class NotasDeDebitoView : GenericFormChild, INotasDeDebitoView
    {
        #region variaveis de controle 
        /// <summary>
        /// Created in the constructor with this form as its view. It supplies the grid rows, the
        /// tree summaries, the permission flags and the filter properties that the tree and search
        /// box set.
        /// </summary>
        private readonly NotasDeDebitoViewModel viewModel;
        #endregion

        #region Construtores
        public NotasDeDebitoView() : base()
        {
            InitializeComponent();
            // Created after InitializeComponent, so every control already exists when this form is
            // handed to the view model.
            this.viewModel = new NotasDeDebitoViewModel(this);
        }
        #endregion

        #region Implementações das Interfaces
        public override void AtribuiDataSources()
        {
            // Binds the grid straight to viewModel.Notas, replacing the bindingSource that
            // InitializeComponent assigned.
            this.grid.DataSource = this.viewModel.Notas;
        }

        public override void AtribuiPermissoes()
        {
            // The flags are read once, from view_Load. The Ins, F2 and Del shortcuts in
            // view_KeyDown check these Enabled states, so the keys follow the same permissions as
            // the buttons.
            this.btIncluir.Enabled = this.viewModel.IsInclusaoHabilitada;
            this.btAlterar.Enabled = this.viewModel.IsAlteracaoHabilitada;
            this.btExcluir.Enabled = this.viewModel.IsExclusaoHabilitada;

            this.btIncluirAPartirDaFila.Visible = this.viewModel.IsInclusaoAPartirDaFilaVisivel;
            // The "create from queue" button has its own visibility flag, but it uses the same
            // permission as normal inclusion.
            this.btIncluirAPartirDaFila.Enabled = this.viewModel.IsInclusaoHabilitada;
            this.mnGerarFatura.Visible = this.viewModel.IsFaturamentoVisivel;
            this.mnGerarFatura.Enabled = this.viewModel.IsFaturamentoHabilitado;

            this.mnGerenciarModelos.Enabled = this.viewModel.IsGerenciamentoDeModelosHabilitado;
        }

        /// <summary>
        /// Fully qualified because the dialog has the same class name as this form. The using
        /// declaration disposes the dialog, and the method returns true only when the dialog closes
        /// with OK.
        /// </summary>
        public Boolean EditaNota(NotaDeDebitoDTO nota, Boolean isModoConsulta)
        {
            using var form = new GRBase.servicos.Views.NotaDeDebitoView(nota, isModoConsulta);
            form.ShowDialog();
            return form.DialogResult == DialogResult.OK;
        }

        /// <summary>
        /// Finds or creates the company/year/month path under the root node, so a note in a new
        /// period appears without rebuilding the tree. For example, mes 3 is shown as "03" and the
        /// year is padded to four digits.
        /// </summary>
        public void AtualizaTreeView(int idEmpresa, string nomeDaEmpresa, int ano, int mes)
        {
            TreeNode empresaNode = this.buscaOuCriaNode(this.treeView.Nodes[0], nomeDaEmpresa, idEmpresa);
            TreeNode anoNode = this.buscaOuCriaNode(empresaNode, ano.ToString("0000"), ano);
            TreeNode mesNode = this.buscaOuCriaNode(anoNode, mes.ToString("00"), mes);
            mesNode.ImageIndex = 1;
            mesNode.SelectedImageIndex = 1;
            mesNode.Tag = mes;
            this.treeView.SelectedNode = mesNode;
            mesNode.EnsureVisible();
            // Setting SelectedNode raises AfterSelect only when the selection changes. Calling the
            // handler directly ensures the filter is applied and the notes reload even if this
            // month node was already selected.
            treeView_AfterSelect(this.treeView, null);
        }

        /// <summary>
        /// Returns null on any result other than OK, so callers must treat null as a cancelled
        /// selection.
        /// </summary>
        public List<FaturavelDTO> SelecionaServicosAFaturar(int idEmpresa, PreferenciasDeServicosAFaturarDTO preferencias)
        {
            var form = new ServicosAFaturarView(idEmpresa, preferencias);
            form.ShowDialog();
            return form.DialogResult == DialogResult.OK ? form.FaturaveisSelecionados : null;
        }

        /// <summary>
        /// Returns true only when the invoice dialog closes with OK.
        /// </summary>
        public Boolean EditaFatura(FaturaDTO faturaDTO, Boolean modoConsulta)
        {
            var form = new FaturaView(faturaDTO, modoConsulta);
            form.ShowDialog();
            return form.DialogResult == DialogResult.OK;
        }

        #endregion

        #region inicializadores
        /// <summary>
        /// Matches children by Text alone, not by Tag. Two companies with the same name therefore
        /// share one node, and the Tag of the first one is kept, because Tag is set only when the
        /// node is created.
        /// </summary>
        TreeNode buscaOuCriaNode(TreeNode parentNode, string texto, int tag)
        {
            foreach (TreeNode node in parentNode.Nodes)
                if (node.Text == texto) return node;
            TreeNode result = parentNode.Nodes.Add(texto);
            result.Tag = tag;
            return result;
        }

        /// <summary>
        /// Rebuilds the whole tree from viewModel.Resumos. The levels are: root at 0, company at 1,
        /// year at 2 and month at 3. treeView_AfterSelect relies on these levels and on the int
        /// Tags to rebuild the filter.
        /// </summary>
        void carregaArvore()
        {
            this.treeView.Nodes.Clear();
            TreeNode mainNode = this.treeView.Nodes.Add("NOTAS DE DÉBITO");
            foreach (ResumoDeNotasDeDebitosDTO resumo in this.viewModel.Resumos)
            {
                var empresaNode = this.buscaOuCriaNode(mainNode, resumo.NomeDaEmpresa, resumo.IdEmpresa);
                var anoNode = this.buscaOuCriaNode(empresaNode, resumo.Ano.ToString("0000"), resumo.Ano);
                var mesNode = this.buscaOuCriaNode(anoNode, resumo.Mes.ToString("00"), resumo.Mes);
                mesNode.ImageIndex = 1;
                mesNode.SelectedImageIndex = 1;
                mesNode.Tag = resumo.Mes;
            }
            // Only the root is expanded, so the companies are visible and their years and months
            // stay collapsed.
            mainNode.Expand();
        }

        void selecionaNodeDefault()
        {
            if (this.treeView.Nodes.Count > 1)
            {
                if (this.treeView.Nodes[1].Nodes.Count > 0)
                    this.treeView.SelectedNode = this.treeView.Nodes[1].Nodes[0];
            }
            else
            {
                // Selecting the root raises AfterSelect at level 0, which sets all three filter
                // values to 0 and loads the notes. Select() then gives the tree keyboard focus.
                this.treeView.SelectedNode = this.treeView.Nodes[0];
                this.treeView.Select();
            }
        }
        #endregion

        #region eventos
        /// <summary>
        /// Exceptions are shown to the user instead of propagating, and the finally block restores
        /// the cursor even when loading fails.
        /// </summary>
        void view_Load(object sender, EventArgs e)
        {
            try
            {
                this.showWaitCursor();
                this.AtribuiDataSources();
                this.AtribuiPermissoes();
                // Column preferences are keyed by the class name. mnSelecionarColunas_Click uses
                // the same key, so choices made there are applied here on the next load.
                PreferenciasDeColunasCache.AplicaPreferencias(this.GetType().Name, this.grid.Columns);
                this.carregaArvore();
                this.selecionaNodeDefault();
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
        /// The designer sets KeyPreview, so the form receives these keys before the focused control
        /// does.
        /// </summary>
        void view_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Insert:
                    if (!this.btIncluir.Enabled)
                        return;
                    this.btIncluir_Click(this.btIncluir, null);
                    break;
                case Keys.F2:
                    if (!this.btAlterar.Enabled)
                        return;
                    this.btAlterar_Click(this.btIncluir, null);
                    break;
                case Keys.F5:
                        this.btAtualizar_Click(this.btAtualizar, null);
                    break;
                case Keys.Delete:
                    // Delete acts only while the grid has focus, so pressing Delete in the search
                    // box still edits the text.
                    if (!this.grid.Focused || !this.btExcluir.Enabled)
                        return;
                    this.btExcluir_Click(this.btIncluir, null);
                    break;
                case Keys.Escape:
                    this.Close();
                    break;
            }
        }

        void grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Sorting is done by the view model, using the column's bound property name; clicking
            // "Valor Total" passes "ValorTotal".
            this.viewModel.Ordena(this.grid.Columns[e.ColumnIndex].DataPropertyName);
        }

        void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click edits the note when editing is allowed and otherwise opens it
            // read-only.
            if (this.btAlterar.Enabled)
                this.btAlterar_Click(this.btAlterar, e);
            else
                this.mnConsultar_Click(this.mnConsultar, e);
        }

        void grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only the last row is drawn in bold. Earlier rows return early, and so does the case
            // where LastRowIndex reports -1. With 5 rows, rows 0 to 3 return and row 4 becomes
            // bold.
            if (e.RowIndex < this.grid.LastRowIndex() || this.grid.LastRowIndex() == -1)
                return;
            e.CellStyle.Font = Fontes.Bold;
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Reads SelectedNode instead of e.Node, because AtualizaTreeView calls this handler
            // with null event args.
            TreeNode node = this.treeView.SelectedNode;
            switch (node.Level)
            {
                // Each level takes its own Tag as the deepest filter value and its ancestors' Tags
                // for the levels above. Any part not chosen is set to 0. For example, a year node
                // gives IdEmpresa from its parent, Ano from itself and Mes 0.
                case 1:
                    this.viewModel.IdEmpresa = (int)node.Tag;
                    this.viewModel.Ano = 0;
                    this.viewModel.Mes = 0;
                    break;
                case 2:
                    this.viewModel.IdEmpresa = (int)node.Parent.Tag;
                    this.viewModel.Ano = (int)node.Tag;
                    this.viewModel.Mes = 0;
                    break;
                case 3:
                    this.viewModel.IdEmpresa = (int)node.Parent.Parent.Tag;
                    this.viewModel.Ano = (int)node.Parent.Tag;
                    this.viewModel.Mes = (int)node.Tag;
                    break;
                default:
                    this.viewModel.IdEmpresa = 0;
                    this.viewModel.Ano = 0;
                    this.viewModel.Mes = 0;
                    break;
            }

            // Notes are reloaded on every selection, using the filter values just set.
            this.viewModel.CarregaNotas();
        }

        void grid_Leave(object sender, EventArgs e)
        {
            // Clearing the selection when focus leaves the grid leaves no row highlighted.
            this.grid.ClearSelection();
        }

        void grid_Enter(object sender, EventArgs e)
        {
            if (this.grid.RowCount == 0)
                return;
            // Entering a non-empty grid selects the first row, so the row actions have a target.
            this.grid.Rows[0].Selected = true;
        }

        void btIncluir_Click(object sender, EventArgs e)
        {
            this.viewModel.IncluiNota();
        }

        void btAlterar_Click(object sender, EventArgs e)
        {
            // Row actions pass grid.SelectedIndexes(), and the view model maps those indexes back
            // to its own notes.
            this.viewModel.AlteraNota(this.grid.SelectedIndexes());
        }

        void btExcluir_Click(object sender, EventArgs e)
        {
            this.viewModel.ExcluiNota(this.grid.SelectedIndexes());
        }
        void btAtualizar_Click(object sender, EventArgs e)
        {
            this.viewModel.AtualizaView();
        }
        void mnConsultar_Click(object sender, EventArgs e)
        {
            this.viewModel.ConsultaNota(this.grid.SelectedIndexes());
        }

        /// <summary>
        /// Adds " - month/year" to the title only when a month node (level 3) is selected. For
        /// example, month node "03" under a year node gives the form text + " - 03/" + that year's
        /// text.
        /// </summary>
        void mnExportarParaExcel_Click(object sender, EventArgs e)
        {
            try
            {
                MesEAnoDTO mesEAno = null;
                if (this.treeView.SelectedNode != null && this.treeView.SelectedNode.Level == 3)
                    mesEAno = new MesEAnoDTO { MesAsString = this.treeView.SelectedNode.Text, AnoAsString = this.treeView.SelectedNode.Parent.Text };
                string titulo = this.Text;
                if (mesEAno != null)
                    titulo += " - " + mesEAno.MesAsString + "/" + mesEAno.AnoAsString;
                this.showWaitCursor();
                // The wait cursor is set just before the export, and the finally block restores
                // it.
                XlsViewer.View(this.grid, Context.NomeDoAplicativo, titulo);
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
        /// Builds the title the same way as the Excel export, then exports the grid with the base
        /// class's PDF routine.
        /// </summary>
        void mnExportarParaPdf_Click(object sender, EventArgs e)
        {
            try
            {

                MesEAnoDTO mesEAno = null;
                if (this.treeView.SelectedNode != null && this.treeView.SelectedNode.Level == 3)
                    mesEAno = new MesEAnoDTO { MesAsString = this.treeView.SelectedNode.Text, AnoAsString = this.treeView.SelectedNode.Parent.Text };
                string titulo = this.Text;
                if (mesEAno != null)
                    titulo += " - " + mesEAno.MesAsString + "/" + mesEAno.AnoAsString;
                this.showWaitCursor();
                this.exportToPdf(this.grid, titulo, null, Context.NomeDoAplicativo, false);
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

        void mnConsultarLog_Click(object sender, EventArgs e)
        {
            this.viewModel.ConsultaLog(this.grid.SelectedIndexes());
        }

        void mnLancamentoContabil_Click(object sender, EventArgs e)
        {
            this.viewModel.ConsultaLancamentoContabil(grid.SelectedIndexes());
        }

        void mnGerarDocumento_Click(object sender, EventArgs e)
        {
            // GeraDocumento returns the path of the generated file. When it returns null, nothing
            // is opened.
            var path = this.viewModel.GeraDocumento(this.grid.SelectedIndexes());
            if (path == null)
                return;
            AbridorDeArquivo.Abre(path);
        }

        void btIncluirAPartirDaFila_Click(object sender, EventArgs e)
        {
            this.viewModel.IncluiNotaAPartirDaFilaDeFaturamento();
        }
        void mnGerarFatura_Click(object sender, EventArgs e)
        {
            this.viewModel.FaturaNotas(grid.SelectedIndexes());
        }

        void mnGerenciarModelos_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the template manager for the "NOTA DE DÉBITO" document type as a modal
                // dialog.
                var form = new ModelosDeDocumentosView("NOTA DE DÉBITO");
                form.ShowDialog();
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

        void mnSelecionarColunas_Click(object sender, EventArgs e)
        {
            // Uses the same class-name key as view_Load. The grid is refreshed only when the
            // dialog returns OK.
            var form = new FSelecionaColunas(this.GetType().Name, this.grid.Columns);
            if (form.ShowDialog() != DialogResult.OK)
                return;
            this.grid.Refresh();
        }

        void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stopping the timer first makes each pause in typing trigger only one search.
                this.timer.Stop();
                this.showWaitCursor();
                // Setting TextoParaBusca is the only way the search text reaches the view model.
                this.viewModel.TextoParaBusca = this.tbLocalizar.Text;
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

        void tbLocalizar_KeyDown(object sender, KeyEventArgs e)
        {
            // With no rows there is nothing to move to, so the keys are left to the text box.
            if (this.grid.RowCount == 0)
                return;
            switch (e.KeyCode)
            {
                // Moves focus to the grid and sends the arrow key again, so the selected row moves
                // by one while the search box keeps its text.
                case Keys.Down:
                    this.grid.Focus();
                    SendKeys.Send("{DOWN}");
                    break;
                case Keys.Up:
                    this.grid.Focus();
                    SendKeys.Send("{UP}");
                    break;
            }
            e.Handled = false;
        }

        /// <summary>
        /// Every keystroke restarts the 700 ms timer. Typing "abc" quickly runs a single search
        /// about 700 ms after the "c".
        /// </summary>
        void tbLocalizar_TextChanged(object sender, EventArgs e)
        {
            this.timer.Stop();
            this.timer.Start();
        }
        #endregion

        #region Código gerado automaticamente
        private IContainer components = null;
        /// <summary>
        /// Disposes the designer container that owns the image list, the binding source and the
        /// timer, then lets the base form dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and connects every event handler used above. Columns are bound by
        /// DataPropertyName with AutoGenerateColumns off, and the timer interval is set to 700 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotasDeDebitoView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolBar = new System.Windows.Forms.ToolStrip();
            this.btIncluir = new System.Windows.Forms.ToolStripButton();
            this.btIncluirAPartirDaFila = new System.Windows.Forms.ToolStripButton();
            this.btAlterar = new System.Windows.Forms.ToolStripButton();
            this.btExcluir = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btExportar = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnExportarParaExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnExportarParaPdf = new System.Windows.Forms.ToolStripMenuItem();
            this.btMaisAcoes = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnSelecionarColunas = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.mnConsultar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnConsultarLog = new System.Windows.Forms.ToolStripMenuItem();
            this.mnLancamentoContabil = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.gerarDocumentos = new System.Windows.Forms.ToolStripMenuItem();
            this.mnGerenciarModelos = new System.Windows.Forms.ToolStripMenuItem();
            this.mnGerarFatura = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.treeView = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.grid = new System.Windows.Forms.DataGridView();
            this.DataDeEmissao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomeDoCliente = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IdFatura = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataDaFatura = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorTotal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SaldoDeAdiantamentos = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.tbLocalizar = new System.Windows.Forms.TextBox();
            this.btAtualizar = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.AutoSize = false;
            this.toolBar.BackColor = System.Drawing.Color.LightSteelBlue;
            this.toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBar.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btIncluir,
            this.btIncluirAPartirDaFila,
            this.btAlterar,
            this.btExcluir,
            this.toolStripSeparator2,
            this.btAtualizar,
            this.toolStripSeparator1,
            this.btExportar,
            this.toolStripSeparator3,
            this.btMaisAcoes});
            this.toolBar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.MinimumSize = new System.Drawing.Size(0, 50);
            this.toolBar.Name = "toolBar";
            this.toolBar.Padding = new System.Windows.Forms.Padding(4);
            this.toolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.toolBar.Size = new System.Drawing.Size(972, 50);
            this.toolBar.TabIndex = 4;
            this.toolBar.TabStop = true;
            // 
            // btIncluir
            // 
            this.btIncluir.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btIncluir.Image = ((System.Drawing.Image)(resources.GetObject("btIncluir.Image")));
            this.btIncluir.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btIncluir.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btIncluir.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btIncluir.Name = "btIncluir";
            this.btIncluir.Size = new System.Drawing.Size(43, 41);
            this.btIncluir.Text = "Incluir";
            this.btIncluir.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btIncluir.ToolTipText = "Incluir (Ins)";
            this.btIncluir.Click += new System.EventHandler(this.btIncluir_Click);
            // 
            // btIncluirAPartirDaFila
            // 
            this.btIncluirAPartirDaFila.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btIncluirAPartirDaFila.Image = ((System.Drawing.Image)(resources.GetObject("btIncluirAPartirDaFila.Image")));
            this.btIncluirAPartirDaFila.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btIncluirAPartirDaFila.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btIncluirAPartirDaFila.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btIncluirAPartirDaFila.Name = "btIncluirAPartirDaFila";
            this.btIncluirAPartirDaFila.Size = new System.Drawing.Size(72, 41);
            this.btIncluirAPartirDaFila.Text = "Criar da Fila";
            this.btIncluirAPartirDaFila.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btIncluirAPartirDaFila.Click += new System.EventHandler(this.btIncluirAPartirDaFila_Click);
            // 
            // btAlterar
            // 
            this.btAlterar.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btAlterar.Image = ((System.Drawing.Image)(resources.GetObject("btAlterar.Image")));
            this.btAlterar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btAlterar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btAlterar.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btAlterar.Name = "btAlterar";
            this.btAlterar.Size = new System.Drawing.Size(45, 41);
            this.btAlterar.Text = "Alterar";
            this.btAlterar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btAlterar.ToolTipText = "Alterar (F2)";
            this.btAlterar.Click += new System.EventHandler(this.btAlterar_Click);
            // 
            // btExcluir
            // 
            this.btExcluir.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btExcluir.Image = ((System.Drawing.Image)(resources.GetObject("btExcluir.Image")));
            this.btExcluir.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btExcluir.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btExcluir.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btExcluir.Name = "btExcluir";
            this.btExcluir.Size = new System.Drawing.Size(44, 41);
            this.btExcluir.Text = "Excluir";
            this.btExcluir.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btExcluir.ToolTipText = "Excluir (Del)";
            this.btExcluir.Click += new System.EventHandler(this.btExcluir_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 42);
            // 
            // btExportar
            // 
            this.btExportar.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnExportarParaExcel,
            this.mnExportarParaPdf});
            this.btExportar.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btExportar.Image = global::QuateVel.Properties.Resources.baseline_get_app_black_18dp;
            this.btExportar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btExportar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btExportar.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btExportar.Name = "btExportar";
            this.btExportar.Size = new System.Drawing.Size(63, 41);
            this.btExportar.Text = "Exportar";
            this.btExportar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // mnExportarParaExcel
            // 
            this.mnExportarParaExcel.Image = global::QuateVel.Properties.Resources.page_white_excel;
            this.mnExportarParaExcel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnExportarParaExcel.Name = "mnExportarParaExcel";
            this.mnExportarParaExcel.ShortcutKeys = System.Windows.Forms.Keys.F6;
            this.mnExportarParaExcel.Size = new System.Drawing.Size(118, 22);
            this.mnExportarParaExcel.Text = "Excel";
            this.mnExportarParaExcel.Click += new System.EventHandler(this.mnExportarParaExcel_Click);
            // 
            // mnExportarParaPdf
            // 
            this.mnExportarParaPdf.Image = global::QuateVel.Properties.Resources.page_white_acrobat;
            this.mnExportarParaPdf.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnExportarParaPdf.Name = "mnExportarParaPdf";
            this.mnExportarParaPdf.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this.mnExportarParaPdf.Size = new System.Drawing.Size(118, 22);
            this.mnExportarParaPdf.Text = "Pdf";
            this.mnExportarParaPdf.Click += new System.EventHandler(this.mnExportarParaPdf_Click);
            // 
            // btMaisAcoes
            // 
            this.btMaisAcoes.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnSelecionarColunas,
            this.toolStripMenuItem8,
            this.mnConsultar,
            this.mnConsultarLog,
            this.mnLancamentoContabil,
            this.toolStripMenuItem6,
            this.gerarDocumentos,
            this.mnGerenciarModelos,
            this.mnGerarFatura});
            this.btMaisAcoes.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btMaisAcoes.Image = global::QuateVel.Properties.Resources.baseline_menu_black_18dp;
            this.btMaisAcoes.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btMaisAcoes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btMaisAcoes.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btMaisAcoes.Name = "btMaisAcoes";
            this.btMaisAcoes.Size = new System.Drawing.Size(77, 41);
            this.btMaisAcoes.Text = "Mais Ações";
            this.btMaisAcoes.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // mnSelecionarColunas
            // 
            this.mnSelecionarColunas.Image = global::QuateVel.Properties.Resources.text_columns;
            this.mnSelecionarColunas.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnSelecionarColunas.Name = "mnSelecionarColunas";
            this.mnSelecionarColunas.Size = new System.Drawing.Size(232, 22);
            this.mnSelecionarColunas.Text = "Selecionar colunas...";
            this.mnSelecionarColunas.Click += new System.EventHandler(this.mnSelecionarColunas_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(229, 6);
            // 
            // mnConsultar
            // 
            this.mnConsultar.Image = global::QuateVel.Properties.Resources.page_white_find;
            this.mnConsultar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnConsultar.Name = "mnConsultar";
            this.mnConsultar.Size = new System.Drawing.Size(232, 22);
            this.mnConsultar.Text = "Consultar";
            this.mnConsultar.Click += new System.EventHandler(this.mnConsultar_Click);
            // 
            // mnConsultarLog
            // 
            this.mnConsultarLog.Image = global::QuateVel.Properties.Resources.script;
            this.mnConsultarLog.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnConsultarLog.Name = "mnConsultarLog";
            this.mnConsultarLog.Size = new System.Drawing.Size(232, 22);
            this.mnConsultarLog.Text = "Consultar log";
            this.mnConsultarLog.Click += new System.EventHandler(this.mnConsultarLog_Click);
            // 
            // mnLancamentoContabil
            // 
            this.mnLancamentoContabil.Image = global::QuateVel.Properties.Resources.application_form_magnify;
            this.mnLancamentoContabil.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnLancamentoContabil.Name = "mnLancamentoContabil";
            this.mnLancamentoContabil.Size = new System.Drawing.Size(232, 22);
            this.mnLancamentoContabil.Text = "Consultar lançamento contábil";
            this.mnLancamentoContabil.Click += new System.EventHandler(this.mnLancamentoContabil_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(229, 6);
            // 
            // gerarDocumentos
            // 
            this.gerarDocumentos.Image = global::QuateVel.Properties.Resources.page_white_text;
            this.gerarDocumentos.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.gerarDocumentos.Name = "gerarDocumentos";
            this.gerarDocumentos.Size = new System.Drawing.Size(232, 22);
            this.gerarDocumentos.Text = "Gerar documentos";
            this.gerarDocumentos.Click += new System.EventHandler(this.mnGerarDocumento_Click);
            // 
            // mnGerenciarModelos
            // 
            this.mnGerenciarModelos.Image = global::QuateVel.Properties.Resources.page_white_stack;
            this.mnGerenciarModelos.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnGerenciarModelos.Name = "mnGerenciarModelos";
            this.mnGerenciarModelos.Size = new System.Drawing.Size(232, 22);
            this.mnGerenciarModelos.Text = "Gerenciar modelos";
            this.mnGerenciarModelos.Click += new System.EventHandler(this.mnGerenciarModelos_Click);
            // 
            // mnGerarFatura
            // 
            this.mnGerarFatura.Image = global::QuateVel.Properties.Resources.page_white_gear;
            this.mnGerarFatura.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnGerarFatura.Name = "mnGerarFatura";
            this.mnGerarFatura.Size = new System.Drawing.Size(232, 22);
            this.mnGerarFatura.Text = "Gerar fatura";
            this.mnGerarFatura.Click += new System.EventHandler(this.mnGerarFatura_Click);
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
            this.splitContainer.Panel1MinSize = 200;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.grid);
            this.splitContainer.Size = new System.Drawing.Size(972, 292);
            this.splitContainer.SplitterDistance = 200;
            this.splitContainer.TabIndex = 8;
            this.splitContainer.TabStop = false;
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
            this.treeView.Size = new System.Drawing.Size(200, 292);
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
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToOrderColumns = true;
            this.grid.AllowUserToResizeRows = false;
            this.grid.AutoGenerateColumns = false;
            this.grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.grid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grid.ColumnHeadersHeight = 32;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DataDeEmissao,
            this.Id,
            this.NomeDoCliente,
            this.IdFatura,
            this.DataDaFatura,
            this.ValorTotal,
            this.SaldoDeAdiantamentos});
            this.grid.DataSource = this.bindingSource;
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
            this.grid.RowHeadersWidth = 51;
            this.grid.RowTemplate.Height = 18;
            this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid.ShowCellToolTips = false;
            this.grid.ShowEditingIcon = false;
            this.grid.Size = new System.Drawing.Size(768, 292);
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
            this.DataDeEmissao.DefaultCellStyle = dataGridViewCellStyle3;
            this.DataDeEmissao.HeaderText = "Data";
            this.DataDeEmissao.MinimumWidth = 6;
            this.DataDeEmissao.Name = "DataDeEmissao";
            this.DataDeEmissao.ReadOnly = true;
            this.DataDeEmissao.Width = 97;
            // 
            // Id
            // 
            this.Id.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Id.DataPropertyName = "Id";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Id.DefaultCellStyle = dataGridViewCellStyle4;
            this.Id.HeaderText = "Número";
            this.Id.MinimumWidth = 6;
            this.Id.Name = "Id";
            this.Id.ReadOnly = true;
            this.Id.Width = 96;
            // 
            // NomeDoCliente
            // 
            this.NomeDoCliente.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.NomeDoCliente.DataPropertyName = "NomeDoCliente";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NomeDoCliente.DefaultCellStyle = dataGridViewCellStyle5;
            this.NomeDoCliente.HeaderText = "Cliente";
            this.NomeDoCliente.MinimumWidth = 6;
            this.NomeDoCliente.Name = "NomeDoCliente";
            this.NomeDoCliente.ReadOnly = true;
            // 
            // IdFatura
            // 
            this.IdFatura.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.IdFatura.DataPropertyName = "IdFatura";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.IdFatura.DefaultCellStyle = dataGridViewCellStyle6;
            this.IdFatura.HeaderText = "Número da Fatura";
            this.IdFatura.MinimumWidth = 6;
            this.IdFatura.Name = "IdFatura";
            this.IdFatura.ReadOnly = true;
            this.IdFatura.Width = 96;
            // 
            // DataDaFatura
            // 
            this.DataDaFatura.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DataDaFatura.DataPropertyName = "DataDaFatura";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.Format = "d";
            dataGridViewCellStyle7.NullValue = null;
            this.DataDaFatura.DefaultCellStyle = dataGridViewCellStyle7;
            this.DataDaFatura.HeaderText = "Data de Faturamento";
            this.DataDaFatura.MinimumWidth = 6;
            this.DataDaFatura.Name = "DataDaFatura";
            this.DataDaFatura.ReadOnly = true;
            this.DataDaFatura.Width = 125;
            // 
            // ValorTotal
            // 
            this.ValorTotal.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ValorTotal.DataPropertyName = "ValorTotal";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.Format = "N2";
            dataGridViewCellStyle8.NullValue = null;
            this.ValorTotal.DefaultCellStyle = dataGridViewCellStyle8;
            this.ValorTotal.HeaderText = "Valor Total";
            this.ValorTotal.MinimumWidth = 6;
            this.ValorTotal.Name = "ValorTotal";
            this.ValorTotal.ReadOnly = true;
            this.ValorTotal.Width = 125;
            // 
            // SaldoDeAdiantamentos
            // 
            this.SaldoDeAdiantamentos.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.SaldoDeAdiantamentos.DataPropertyName = "SaldoDeAdiantamentos";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle9.Format = "N2";
            this.SaldoDeAdiantamentos.DefaultCellStyle = dataGridViewCellStyle9;
            this.SaldoDeAdiantamentos.HeaderText = "Adiantamentos";
            this.SaldoDeAdiantamentos.MinimumWidth = 6;
            this.SaldoDeAdiantamentos.Name = "SaldoDeAdiantamentos";
            this.SaldoDeAdiantamentos.ReadOnly = true;
            this.SaldoDeAdiantamentos.Width = 125;
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(QuateVel.ViewModels.NotasDeDebitoViewModel.NotaViewModel);
            // 
            // timer
            // 
            this.timer.Interval = 700;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.label1.Location = new System.Drawing.Point(655, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Localizar:";
            // 
            // tbLocalizar
            // 
            this.tbLocalizar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLocalizar.Location = new System.Drawing.Point(709, 15);
            this.tbLocalizar.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.tbLocalizar.Name = "tbLocalizar";
            this.tbLocalizar.Size = new System.Drawing.Size(261, 21);
            this.tbLocalizar.TabIndex = 13;
            this.tbLocalizar.TabStop = false;
            this.tbLocalizar.TextChanged += new System.EventHandler(this.tbLocalizar_TextChanged);
            this.tbLocalizar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbLocalizar_KeyDown);
            // 
            // btAtualizar
            // 
            this.btAtualizar.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btAtualizar.Image = global::QuateVel.Properties.Resources.refresh;
            this.btAtualizar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btAtualizar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btAtualizar.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btAtualizar.Name = "btAtualizar";
            this.btAtualizar.Size = new System.Drawing.Size(56, 41);
            this.btAtualizar.Text = "Atualizar";
            this.btAtualizar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btAtualizar.ToolTipText = "Atualizar (F5)";
            this.btAtualizar.Click += new System.EventHandler(this.btAtualizar_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 42);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 42);
            // 
            // NotasDeDebitoView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(972, 342);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbLocalizar);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.toolBar);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "NotasDeDebitoView";
            this.ShowInTaskbar = false;
            this.Text = "110 - Notas de débito";
            this.Load += new System.EventHandler(this.view_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.view_KeyDown);
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ToolStrip toolBar;
        private System.Windows.Forms.ToolStripButton btIncluir;
        private System.Windows.Forms.ToolStripButton btAlterar;
        private System.Windows.Forms.ToolStripButton btExcluir;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.DataGridView grid;
        private System.Windows.Forms.BindingSource bindingSource;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ToolStripButton btIncluirAPartirDaFila;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataDeEmissao;
        private System.Windows.Forms.DataGridViewTextBoxColumn Id;
        private System.Windows.Forms.DataGridViewTextBoxColumn NomeDoCliente;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdFatura;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataDaFatura;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValorTotal;
        private System.Windows.Forms.DataGridViewTextBoxColumn SaldoDeAdiantamentos;
        /// <summary>
        /// Debounces the search box: tbLocalizar_TextChanged restarts it and timer_Tick sends the
        /// text to the view model.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbLocalizar;
        private System.Windows.Forms.ToolStripDropDownButton btExportar;
        private System.Windows.Forms.ToolStripMenuItem mnExportarParaExcel;
        private System.Windows.Forms.ToolStripMenuItem mnExportarParaPdf;
        private System.Windows.Forms.ToolStripDropDownButton btMaisAcoes;
        private System.Windows.Forms.ToolStripMenuItem mnConsultar;
        private System.Windows.Forms.ToolStripMenuItem mnConsultarLog;
        private System.Windows.Forms.ToolStripMenuItem mnLancamentoContabil;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem mnSelecionarColunas;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem gerarDocumentos;
        private System.Windows.Forms.ToolStripMenuItem mnGerenciarModelos;
        private System.Windows.Forms.ToolStripMenuItem mnGerarFatura;
        private System.Windows.Forms.ToolStripButton btAtualizar;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        #endregion
    }
}
