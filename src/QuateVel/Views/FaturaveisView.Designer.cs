namespace QuateVel.Views
{
    partial class FaturaveisView
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FaturaveisView));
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle28 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle32 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle33 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle34 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle35 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle36 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle37 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle38 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle39 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle40 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle41 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle42 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle43 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolBar = new System.Windows.Forms.ToolStrip();
            this.btAutorizarFaturamento = new System.Windows.Forms.ToolStripButton();
            this.btVerificarRequisitosParaFaturamento = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btFiltrar = new System.Windows.Forms.ToolStripDropDownButton();
            this.btAtualizar = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btExportar = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnExportarParaExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnExportarParaPdf = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btOutrasAcoes = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnAlterarVencimento = new System.Windows.Forms.ToolStripMenuItem();
            this.mnAlterarSacado = new System.Windows.Forms.ToolStripMenuItem();
            this.mnCancelar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnCompensar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnEmitirRelatorio = new System.Windows.Forms.ToolStripMenuItem();
            this.mnDefinirRequisitosParaFaturamento = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.mnSelecionarColunas = new System.Windows.Forms.ToolStripMenuItem();
            this.mnConsultarLog = new System.Windows.Forms.ToolStripMenuItem();
            this.grid = new System.Windows.Forms.DataGridView();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miAutorizarFaturamento = new System.Windows.Forms.ToolStripMenuItem();
            this.miAplicarSituacaoAguardandoEncaminhamento = new System.Windows.Forms.ToolStripMenuItem();
            this.miAplicarSituacaoAguardandoAutorizacao = new System.Windows.Forms.ToolStripMenuItem();
            this.miAplicarSituacaoRecebidoPorAdiantamento = new System.Windows.Forms.ToolStripMenuItem();
            this.miAplicarSituacaoFaturado = new System.Windows.Forms.ToolStripMenuItem();
            this.miCancelar = new System.Windows.Forms.ToolStripMenuItem();
            this.miAlterarSacado = new System.Windows.Forms.ToolStripMenuItem();
            this.miAlterarVencimento = new System.Windows.Forms.ToolStripMenuItem();
            this.miAlterarValor = new System.Windows.Forms.ToolStripMenuItem();
            this.miCompensar = new System.Windows.Forms.ToolStripMenuItem();
            this.miVerificarRequisitosParaFaturamento = new System.Windows.Forms.ToolStripMenuItem();
            this.miDefinirRequisitosParaFaturamento = new System.Windows.Forms.ToolStripMenuItem();
            this.miSegmentar = new System.Windows.Forms.ToolStripMenuItem();
            this.miConsolidarFaturaveis = new System.Windows.Forms.ToolStripMenuItem();
            this.miAjustarValor = new System.Windows.Forms.ToolStripMenuItem();
            this.miEditarObservacoes = new System.Windows.Forms.ToolStripMenuItem();
            this.miSeparador1 = new System.Windows.Forms.ToolStripSeparator();
            this.miConsultarLog = new System.Windows.Forms.ToolStripMenuItem();
            this.miSeparador2 = new System.Windows.Forms.ToolStripSeparator();
            this.miAtualizar = new System.Windows.Forms.ToolStripMenuItem();
            this.miExportarParaExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.miPrepararImpressao = new System.Windows.Forms.ToolStripMenuItem();
            this.miEmitirRelatorio = new System.Windows.Forms.ToolStripMenuItem();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lkDescricaoDoPeriodoDeVencimento = new System.Windows.Forms.Label();
            this.lkNomesDasEmpresas = new System.Windows.Forms.Label();
            this.lkDescricaoDoPeriodoDeCriacao = new System.Windows.Forms.Label();
            this.lkDescricaoDasSituacoes = new System.Windows.Forms.Label();
            this.lbDescricaoDoPeriodoDeVencimento = new System.Windows.Forms.Label();
            this.lbSituacao = new System.Windows.Forms.Label();
            this.lbNomesDasEmpresas = new System.Windows.Forms.Label();
            this.tbLocalizar = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.panelLayout = new System.Windows.Forms.TableLayoutPanel();
            this.panelTop = new System.Windows.Forms.TableLayoutPanel();
            this.lbNomesDasOrigens = new System.Windows.Forms.Label();
            this.lbNomesDosClientes = new System.Windows.Forms.Label();
            this.lbDescricaoDoPeriodoDeCriacao = new System.Windows.Forms.Label();
            this.lkNomesDosClientes = new System.Windows.Forms.Label();
            this.lkNomesDasOrigens = new System.Windows.Forms.Label();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.ImagemAptoParaFaturamento = new System.Windows.Forms.DataGridViewImageColumn();
            this.ImagemPossuiObservacoes = new System.Windows.Forms.DataGridViewImageColumn();
            this.DataDeCriacao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataDeVencimento = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomeDaEmpresa = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomeDoCliente = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomeDoSacado = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Origem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroDaOS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroDaOSSeparada = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroDaOCSeparada = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Medicao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroDoOrcamento = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroDaNotaFiscalDeEntrada = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Descricao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomeDoDepartamento = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomeDaUnidade = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomeDoCentroDeCustos = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroDaNotaDeEmpenho = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroDaDotacao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PlacaOuIdentificacao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorMateriais = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorServicos = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorAjuste = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorTotalAjustado = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Situacao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroDaNotaFiscal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataDeEmissaoNFSe = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomeDoFornecedor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CnpjDoFornecedor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroNFPecas = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroNFServicos = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorNFPecas = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorNFServicos = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorTotalBrutoNFs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorRetencoes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorTotalLiquidoNFs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroDoContrato = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AptoParaFaturamento = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumerosNFsCanceladas = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Obervacoes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SaldoFaturamentoAntecipado = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.contextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.panelLayout.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.BackColor = System.Drawing.Color.LightSteelBlue;
            this.toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBar.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btAutorizarFaturamento,
            this.btVerificarRequisitosParaFaturamento,
            this.toolStripSeparator1,
            this.btFiltrar,
            this.btAtualizar,
            this.toolStripSeparator5,
            this.btExportar,
            this.toolStripSeparator2,
            this.btOutrasAcoes});
            this.toolBar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.MinimumSize = new System.Drawing.Size(0, 50);
            this.toolBar.Name = "toolBar";
            this.toolBar.Padding = new System.Windows.Forms.Padding(4);
            this.toolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.toolBar.Size = new System.Drawing.Size(1390, 50);
            this.toolBar.TabIndex = 2;
            this.toolBar.TabStop = true;
            // 
            // btAutorizarFaturamento
            // 
            this.btAutorizarFaturamento.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btAutorizarFaturamento.Image = ((System.Drawing.Image)(resources.GetObject("btAutorizarFaturamento.Image")));
            this.btAutorizarFaturamento.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btAutorizarFaturamento.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btAutorizarFaturamento.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btAutorizarFaturamento.Name = "btAutorizarFaturamento";
            this.btAutorizarFaturamento.Size = new System.Drawing.Size(58, 41);
            this.btAutorizarFaturamento.Text = "Autorizar";
            this.btAutorizarFaturamento.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btAutorizarFaturamento.ToolTipText = "Autorizar faturamento";
            this.btAutorizarFaturamento.Click += new System.EventHandler(this.btAutorizarFaturamento_Click);
            // 
            // btVerificarRequisitosParaFaturamento
            // 
            this.btVerificarRequisitosParaFaturamento.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btVerificarRequisitosParaFaturamento.Image = global::QuateVel.Properties.Resources.list_accept;
            this.btVerificarRequisitosParaFaturamento.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btVerificarRequisitosParaFaturamento.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btVerificarRequisitosParaFaturamento.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btVerificarRequisitosParaFaturamento.Name = "btVerificarRequisitosParaFaturamento";
            this.btVerificarRequisitosParaFaturamento.Size = new System.Drawing.Size(65, 41);
            this.btVerificarRequisitosParaFaturamento.Text = "Requisitos";
            this.btVerificarRequisitosParaFaturamento.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btVerificarRequisitosParaFaturamento.Click += new System.EventHandler(this.btVerificarRequisitosParaFaturamento_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 42);
            // 
            // btFiltrar
            // 
            this.btFiltrar.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btFiltrar.Image = ((System.Drawing.Image)(resources.GetObject("btFiltrar.Image")));
            this.btFiltrar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btFiltrar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btFiltrar.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btFiltrar.Name = "btFiltrar";
            this.btFiltrar.Size = new System.Drawing.Size(50, 41);
            this.btFiltrar.Text = "Filtrar";
            this.btFiltrar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btFiltrar.ToolTipText = "Filtrar";
            this.btFiltrar.DropDownOpening += new System.EventHandler(this.btFiltrar_DropDownOpening);
            this.btFiltrar.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.btFiltrar_DropDownItemClicked);
            // 
            // btAtualizar
            // 
            this.btAtualizar.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btAtualizar.Image = ((System.Drawing.Image)(resources.GetObject("btAtualizar.Image")));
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
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 42);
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
            this.mnExportarParaExcel.Size = new System.Drawing.Size(180, 22);
            this.mnExportarParaExcel.Text = "Excel";
            this.mnExportarParaExcel.Click += new System.EventHandler(this.mnExportarParaExcel_Click);
            // 
            // mnExportarParaPdf
            // 
            this.mnExportarParaPdf.Image = global::QuateVel.Properties.Resources.page_white_acrobat;
            this.mnExportarParaPdf.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnExportarParaPdf.Name = "mnExportarParaPdf";
            this.mnExportarParaPdf.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this.mnExportarParaPdf.Size = new System.Drawing.Size(180, 22);
            this.mnExportarParaPdf.Text = "Pdf";
            this.mnExportarParaPdf.Click += new System.EventHandler(this.mnExportarParaPdf_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 42);
            // 
            // btOutrasAcoes
            // 
            this.btOutrasAcoes.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnAlterarVencimento,
            this.mnAlterarSacado,
            this.mnCancelar,
            this.mnCompensar,
            this.mnEmitirRelatorio,
            this.mnDefinirRequisitosParaFaturamento,
            this.toolStripMenuItem8,
            this.mnSelecionarColunas,
            this.mnConsultarLog});
            this.btOutrasAcoes.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btOutrasAcoes.Image = global::QuateVel.Properties.Resources.baseline_menu_black_18dp;
            this.btOutrasAcoes.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btOutrasAcoes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btOutrasAcoes.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btOutrasAcoes.Name = "btOutrasAcoes";
            this.btOutrasAcoes.Size = new System.Drawing.Size(77, 41);
            this.btOutrasAcoes.Text = "Mais Ações";
            this.btOutrasAcoes.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btOutrasAcoes.ToolTipText = "Mais ações";
            // 
            // mnAlterarVencimento
            // 
            this.mnAlterarVencimento.Image = global::QuateVel.Properties.Resources.date_edit16;
            this.mnAlterarVencimento.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnAlterarVencimento.Name = "mnAlterarVencimento";
            this.mnAlterarVencimento.Size = new System.Drawing.Size(269, 22);
            this.mnAlterarVencimento.Text = "Alterar vencimento...";
            this.mnAlterarVencimento.Click += new System.EventHandler(this.mnAlterarVencimento_Click);
            // 
            // mnAlterarSacado
            // 
            this.mnAlterarSacado.Image = global::QuateVel.Properties.Resources.page_white_edit;
            this.mnAlterarSacado.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnAlterarSacado.Name = "mnAlterarSacado";
            this.mnAlterarSacado.Size = new System.Drawing.Size(269, 22);
            this.mnAlterarSacado.Text = "Alterar sacado...";
            this.mnAlterarSacado.Click += new System.EventHandler(this.mnAlterarSacado_Click);
            // 
            // mnCancelar
            // 
            this.mnCancelar.Image = global::QuateVel.Properties.Resources.cancel;
            this.mnCancelar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnCancelar.Name = "mnCancelar";
            this.mnCancelar.Size = new System.Drawing.Size(269, 22);
            this.mnCancelar.Text = "Cancelar";
            this.mnCancelar.Click += new System.EventHandler(this.mnCancelar_Click);
            // 
            // mnCompensar
            // 
            this.mnCompensar.Name = "mnCompensar";
            this.mnCompensar.Size = new System.Drawing.Size(269, 22);
            this.mnCompensar.Text = "Compensar faturamento antecipado...";
            this.mnCompensar.Click += new System.EventHandler(this.mnCompensar_Click);
            // 
            // mnEmitirRelatorio
            // 
            this.mnEmitirRelatorio.Image = global::QuateVel.Properties.Resources.documents_stack;
            this.mnEmitirRelatorio.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnEmitirRelatorio.Name = "mnEmitirRelatorio";
            this.mnEmitirRelatorio.Size = new System.Drawing.Size(269, 22);
            this.mnEmitirRelatorio.Text = "Emitir relatório...";
            this.mnEmitirRelatorio.Click += new System.EventHandler(this.mnEmitirRelatorio_Click);
            // 
            // mnDefinirRequisitosParaFaturamento
            // 
            this.mnDefinirRequisitosParaFaturamento.Image = global::QuateVel.Properties.Resources.preferences_system;
            this.mnDefinirRequisitosParaFaturamento.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnDefinirRequisitosParaFaturamento.Name = "mnDefinirRequisitosParaFaturamento";
            this.mnDefinirRequisitosParaFaturamento.Size = new System.Drawing.Size(269, 22);
            this.mnDefinirRequisitosParaFaturamento.Text = "Definir requisitos para faturamento...";
            this.mnDefinirRequisitosParaFaturamento.Click += new System.EventHandler(this.mnDefinirRequisitosParaFaturamento_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(266, 6);
            // 
            // mnSelecionarColunas
            // 
            this.mnSelecionarColunas.Image = global::QuateVel.Properties.Resources.text_columns;
            this.mnSelecionarColunas.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnSelecionarColunas.Name = "mnSelecionarColunas";
            this.mnSelecionarColunas.Size = new System.Drawing.Size(269, 22);
            this.mnSelecionarColunas.Text = "Selecionar colunas...";
            this.mnSelecionarColunas.Click += new System.EventHandler(this.mnSelecionarColunas_Click);
            // 
            // mnConsultarLog
            // 
            this.mnConsultarLog.Image = global::QuateVel.Properties.Resources.script;
            this.mnConsultarLog.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnConsultarLog.Name = "mnConsultarLog";
            this.mnConsultarLog.Size = new System.Drawing.Size(269, 22);
            this.mnConsultarLog.Text = "Consultar log...";
            this.mnConsultarLog.Click += new System.EventHandler(this.mnConsultarLog_Click);
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToResizeRows = false;
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.AutoGenerateColumns = false;
            this.grid.BackgroundColor = System.Drawing.Color.White;
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.grid.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.grid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grid.ColumnHeadersHeight = 35;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ImagemAptoParaFaturamento,
            this.ImagemPossuiObservacoes,
            this.DataDeCriacao,
            this.DataDeVencimento,
            this.NomeDaEmpresa,
            this.NomeDoCliente,
            this.NomeDoSacado,
            this.Origem,
            this.NumeroDaOS,
            this.NumeroDaOSSeparada,
            this.NumeroDaOCSeparada,
            this.Medicao,
            this.NumeroDoOrcamento,
            this.NumeroDaNotaFiscalDeEntrada,
            this.Descricao,
            this.NomeDoDepartamento,
            this.NomeDaUnidade,
            this.NomeDoCentroDeCustos,
            this.NumeroDaNotaDeEmpenho,
            this.NumeroDaDotacao,
            this.PlacaOuIdentificacao,
            this.ValorMateriais,
            this.ValorServicos,
            this.ValorAjuste,
            this.ValorTotalAjustado,
            this.Situacao,
            this.NumeroDaNotaFiscal,
            this.DataDeEmissaoNFSe,
            this.NomeDoFornecedor,
            this.CnpjDoFornecedor,
            this.NumeroNFPecas,
            this.NumeroNFServicos,
            this.ValorNFPecas,
            this.ValorNFServicos,
            this.ValorTotalBrutoNFs,
            this.ValorRetencoes,
            this.ValorTotalLiquidoNFs,
            this.NumeroDoContrato,
            this.AptoParaFaturamento,
            this.NumerosNFsCanceladas,
            this.Obervacoes,
            this.SaldoFaturamentoAntecipado});
            this.grid.ContextMenuStrip = this.contextMenu;
            this.grid.DataSource = this.bindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grid.DefaultCellStyle = dataGridViewCellStyle2;
            this.grid.GridColor = System.Drawing.SystemColors.ControlLight;
            this.grid.Location = new System.Drawing.Point(3, 147);
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.grid.RowHeadersVisible = false;
            this.grid.RowHeadersWidth = 18;
            this.grid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.grid.RowTemplate.Height = 18;
            this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid.ShowCellErrors = false;
            this.grid.ShowEditingIcon = false;
            this.grid.ShowRowErrors = false;
            this.grid.Size = new System.Drawing.Size(1384, 280);
            this.grid.TabIndex = 3;
            this.grid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grid_CellFormatting);
            this.grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grid_ColumnHeaderMouseClick);
            this.grid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.grid_DataError);
            this.grid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grid_KeyUp);
            // 
            // contextMenu
            // 
            this.contextMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAutorizarFaturamento,
            this.miAplicarSituacaoAguardandoEncaminhamento,
            this.miAplicarSituacaoAguardandoAutorizacao,
            this.miAplicarSituacaoRecebidoPorAdiantamento,
            this.miAplicarSituacaoFaturado,
            this.miCancelar,
            this.miAlterarSacado,
            this.miAlterarVencimento,
            this.miAlterarValor,
            this.miCompensar,
            this.miVerificarRequisitosParaFaturamento,
            this.miDefinirRequisitosParaFaturamento,
            this.miSegmentar,
            this.miConsolidarFaturaveis,
            this.miAjustarValor,
            this.miEditarObservacoes,
            this.miSeparador1,
            this.miConsultarLog,
            this.miSeparador2,
            this.miAtualizar,
            this.miExportarParaExcel,
            this.miPrepararImpressao,
            this.miEmitirRelatorio});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(355, 478);
            // 
            // miAutorizarFaturamento
            // 
            this.miAutorizarFaturamento.Name = "miAutorizarFaturamento";
            this.miAutorizarFaturamento.Size = new System.Drawing.Size(354, 22);
            this.miAutorizarFaturamento.Text = "Autorizar faturamento";
            this.miAutorizarFaturamento.Click += new System.EventHandler(this.miAutorizarFaturamento_Click);
            // 
            // miAplicarSituacaoAguardandoEncaminhamento
            // 
            this.miAplicarSituacaoAguardandoEncaminhamento.Name = "miAplicarSituacaoAguardandoEncaminhamento";
            this.miAplicarSituacaoAguardandoEncaminhamento.Size = new System.Drawing.Size(354, 22);
            this.miAplicarSituacaoAguardandoEncaminhamento.Text = "Alterar situação para \'Aguardando encaminhamento\'";
            this.miAplicarSituacaoAguardandoEncaminhamento.Click += new System.EventHandler(this.miAplicarSituacaoAguardandoEncaminhamento_Click);
            // 
            // miAplicarSituacaoAguardandoAutorizacao
            // 
            this.miAplicarSituacaoAguardandoAutorizacao.Name = "miAplicarSituacaoAguardandoAutorizacao";
            this.miAplicarSituacaoAguardandoAutorizacao.Size = new System.Drawing.Size(354, 22);
            this.miAplicarSituacaoAguardandoAutorizacao.Text = "Alterar situação para \'Aguardando autorização\'";
            this.miAplicarSituacaoAguardandoAutorizacao.Click += new System.EventHandler(this.miAplicarSituacaoAguardandoAutorizacao_Click);
            // 
            // miAplicarSituacaoRecebidoPorAdiantamento
            // 
            this.miAplicarSituacaoRecebidoPorAdiantamento.Name = "miAplicarSituacaoRecebidoPorAdiantamento";
            this.miAplicarSituacaoRecebidoPorAdiantamento.Size = new System.Drawing.Size(354, 22);
            this.miAplicarSituacaoRecebidoPorAdiantamento.Text = "Alterar situação para \'Recebido por adiantamento\'";
            this.miAplicarSituacaoRecebidoPorAdiantamento.Click += new System.EventHandler(this.miAplicarSituacaoRecebidoPorAdiantamento_Click);
            // 
            // miAplicarSituacaoFaturado
            // 
            this.miAplicarSituacaoFaturado.Name = "miAplicarSituacaoFaturado";
            this.miAplicarSituacaoFaturado.Size = new System.Drawing.Size(354, 22);
            this.miAplicarSituacaoFaturado.Text = "Alterar situação para \'Faturado\'";
            this.miAplicarSituacaoFaturado.Click += new System.EventHandler(this.miAplicarSituacaoFaturado_Click);
            // 
            // miCancelar
            // 
            this.miCancelar.Name = "miCancelar";
            this.miCancelar.Size = new System.Drawing.Size(354, 22);
            this.miCancelar.Text = "Cancelar";
            this.miCancelar.Click += new System.EventHandler(this.miCancelar_Click);
            // 
            // miAlterarSacado
            // 
            this.miAlterarSacado.Name = "miAlterarSacado";
            this.miAlterarSacado.Size = new System.Drawing.Size(354, 22);
            this.miAlterarSacado.Text = "Alterar sacado...";
            this.miAlterarSacado.Click += new System.EventHandler(this.miAlterarSacado_Click);
            // 
            // miAlterarVencimento
            // 
            this.miAlterarVencimento.Name = "miAlterarVencimento";
            this.miAlterarVencimento.Size = new System.Drawing.Size(354, 22);
            this.miAlterarVencimento.Text = "Alterar vencimento...";
            this.miAlterarVencimento.Click += new System.EventHandler(this.miAlterarVencimento_Click);
            // 
            // miAlterarValor
            // 
            this.miAlterarValor.Name = "miAlterarValor";
            this.miAlterarValor.Size = new System.Drawing.Size(354, 22);
            this.miAlterarValor.Text = "Alterar valor...";
            this.miAlterarValor.Click += new System.EventHandler(this.miAlterarValor_Click);
            // 
            // miCompensar
            // 
            this.miCompensar.Name = "miCompensar";
            this.miCompensar.Size = new System.Drawing.Size(354, 22);
            this.miCompensar.Text = "Compensar";
            this.miCompensar.Click += new System.EventHandler(this.miCompensar_Click);
            // 
            // miVerificarRequisitosParaFaturamento
            // 
            this.miVerificarRequisitosParaFaturamento.Name = "miVerificarRequisitosParaFaturamento";
            this.miVerificarRequisitosParaFaturamento.Size = new System.Drawing.Size(354, 22);
            this.miVerificarRequisitosParaFaturamento.Text = "Verificar requisitos para faturamento...";
            this.miVerificarRequisitosParaFaturamento.Click += new System.EventHandler(this.miVerificar_Click);
            // 
            // miDefinirRequisitosParaFaturamento
            // 
            this.miDefinirRequisitosParaFaturamento.Name = "miDefinirRequisitosParaFaturamento";
            this.miDefinirRequisitosParaFaturamento.Size = new System.Drawing.Size(354, 22);
            this.miDefinirRequisitosParaFaturamento.Text = "Definir requisitos para faturamento...";
            this.miDefinirRequisitosParaFaturamento.Click += new System.EventHandler(this.miDefinirRequisitosParaFaturamento_Click);
            // 
            // miSegmentar
            // 
            this.miSegmentar.Name = "miSegmentar";
            this.miSegmentar.Size = new System.Drawing.Size(354, 22);
            this.miSegmentar.Text = "Segmentar...";
            this.miSegmentar.Click += new System.EventHandler(this.miSegmentar_Click);
            // 
            // miConsolidarFaturaveis
            // 
            this.miConsolidarFaturaveis.Name = "miConsolidarFaturaveis";
            this.miConsolidarFaturaveis.Size = new System.Drawing.Size(354, 22);
            this.miConsolidarFaturaveis.Text = "Consolidar";
            this.miConsolidarFaturaveis.Click += new System.EventHandler(this.miConsolidar_Click);
            // 
            // miAjustarValor
            // 
            this.miAjustarValor.Name = "miAjustarValor";
            this.miAjustarValor.Size = new System.Drawing.Size(354, 22);
            this.miAjustarValor.Text = "Ajustar valor...";
            this.miAjustarValor.Click += new System.EventHandler(this.miAjustarValor_Click);
            // 
            // miEditarObservacoes
            // 
            this.miEditarObservacoes.Name = "miEditarObservacoes";
            this.miEditarObservacoes.Size = new System.Drawing.Size(354, 22);
            this.miEditarObservacoes.Text = "Editar observações...";
            this.miEditarObservacoes.Click += new System.EventHandler(this.miEditarObservacoes_Click);
            // 
            // miSeparador1
            // 
            this.miSeparador1.Name = "miSeparador1";
            this.miSeparador1.Size = new System.Drawing.Size(351, 6);
            // 
            // miConsultarLog
            // 
            this.miConsultarLog.Name = "miConsultarLog";
            this.miConsultarLog.Size = new System.Drawing.Size(354, 22);
            this.miConsultarLog.Text = "Consultar log...";
            this.miConsultarLog.Click += new System.EventHandler(this.miConsultarLog_Click);
            // 
            // miSeparador2
            // 
            this.miSeparador2.Name = "miSeparador2";
            this.miSeparador2.Size = new System.Drawing.Size(351, 6);
            // 
            // miAtualizar
            // 
            this.miAtualizar.Name = "miAtualizar";
            this.miAtualizar.Size = new System.Drawing.Size(354, 22);
            this.miAtualizar.Text = "Atualizar (F5)";
            this.miAtualizar.Click += new System.EventHandler(this.miAtualizar_Click);
            // 
            // miExportarParaExcel
            // 
            this.miExportarParaExcel.Name = "miExportarParaExcel";
            this.miExportarParaExcel.Size = new System.Drawing.Size(354, 22);
            this.miExportarParaExcel.Text = "Exportar para Excel (F6)";
            this.miExportarParaExcel.Click += new System.EventHandler(this.miExportarParaExcel_Click);
            // 
            // miPrepararImpressao
            // 
            this.miPrepararImpressao.Name = "miPrepararImpressao";
            this.miPrepararImpressao.Size = new System.Drawing.Size(354, 22);
            this.miPrepararImpressao.Text = "Preparar para impressão (F7)";
            this.miPrepararImpressao.Click += new System.EventHandler(this.miPrepararImpressao_Click);
            // 
            // miEmitirRelatorio
            // 
            this.miEmitirRelatorio.Name = "miEmitirRelatorio";
            this.miEmitirRelatorio.Size = new System.Drawing.Size(354, 22);
            this.miEmitirRelatorio.Text = "Emitir relatório";
            this.miEmitirRelatorio.Click += new System.EventHandler(this.mnEmitirRelatorio_Click);
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(QuateVel.ViewModels.FaturaveisViewModel.Detalhe);
            // 
            // lkDescricaoDoPeriodoDeVencimento
            // 
            this.lkDescricaoDoPeriodoDeVencimento.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lkDescricaoDoPeriodoDeVencimento.AutoSize = true;
            this.lkDescricaoDoPeriodoDeVencimento.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lkDescricaoDoPeriodoDeVencimento.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lkDescricaoDoPeriodoDeVencimento.ForeColor = System.Drawing.Color.Blue;
            this.lkDescricaoDoPeriodoDeVencimento.Location = new System.Drawing.Point(129, 51);
            this.lkDescricaoDoPeriodoDeVencimento.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lkDescricaoDoPeriodoDeVencimento.Name = "lkDescricaoDoPeriodoDeVencimento";
            this.lkDescricaoDoPeriodoDeVencimento.Size = new System.Drawing.Size(177, 13);
            this.lkDescricaoDoPeriodoDeVencimento.TabIndex = 1;
            this.lkDescricaoDoPeriodoDeVencimento.Text = "lkDescricaoDoPeriodoDeVencimento";
            this.lkDescricaoDoPeriodoDeVencimento.Click += new System.EventHandler(this.lkDescricaoDoPeriodoDeVencimento_Click);
            this.lkDescricaoDoPeriodoDeVencimento.MouseEnter += new System.EventHandler(this.label_MouseEnter);
            this.lkDescricaoDoPeriodoDeVencimento.MouseLeave += new System.EventHandler(this.label_MouseLeave);
            // 
            // lkNomesDasEmpresas
            // 
            this.lkNomesDasEmpresas.AutoSize = true;
            this.lkNomesDasEmpresas.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lkNomesDasEmpresas.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lkNomesDasEmpresas.ForeColor = System.Drawing.Color.Blue;
            this.lkNomesDasEmpresas.Location = new System.Drawing.Point(129, 5);
            this.lkNomesDasEmpresas.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lkNomesDasEmpresas.Name = "lkNomesDasEmpresas";
            this.lkNomesDasEmpresas.Size = new System.Drawing.Size(110, 13);
            this.lkNomesDasEmpresas.TabIndex = 0;
            this.lkNomesDasEmpresas.Text = "lkNomesDasEmpresas";
            this.lkNomesDasEmpresas.Click += new System.EventHandler(this.lkNomesDasEmpresas_Click);
            this.lkNomesDasEmpresas.MouseEnter += new System.EventHandler(this.label_MouseEnter);
            this.lkNomesDasEmpresas.MouseLeave += new System.EventHandler(this.label_MouseLeave);
            // 
            // lkDescricaoDoPeriodoDeCriacao
            // 
            this.lkDescricaoDoPeriodoDeCriacao.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lkDescricaoDoPeriodoDeCriacao.AutoSize = true;
            this.lkDescricaoDoPeriodoDeCriacao.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lkDescricaoDoPeriodoDeCriacao.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lkDescricaoDoPeriodoDeCriacao.ForeColor = System.Drawing.Color.Blue;
            this.lkDescricaoDoPeriodoDeCriacao.Location = new System.Drawing.Point(129, 28);
            this.lkDescricaoDoPeriodoDeCriacao.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lkDescricaoDoPeriodoDeCriacao.Name = "lkDescricaoDoPeriodoDeCriacao";
            this.lkDescricaoDoPeriodoDeCriacao.Size = new System.Drawing.Size(158, 13);
            this.lkDescricaoDoPeriodoDeCriacao.TabIndex = 9;
            this.lkDescricaoDoPeriodoDeCriacao.Text = "lkDescricaoDoPeriodoDeCriacao";
            this.lkDescricaoDoPeriodoDeCriacao.Click += new System.EventHandler(this.lkDescricaoDoPeriodoDeCriacao_Click);
            this.lkDescricaoDoPeriodoDeCriacao.MouseEnter += new System.EventHandler(this.label_MouseEnter);
            this.lkDescricaoDoPeriodoDeCriacao.MouseLeave += new System.EventHandler(this.label_MouseLeave);
            // 
            // lkDescricaoDasSituacoes
            // 
            this.lkDescricaoDasSituacoes.AutoSize = true;
            this.lkDescricaoDasSituacoes.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lkDescricaoDasSituacoes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lkDescricaoDasSituacoes.ForeColor = System.Drawing.Color.Blue;
            this.lkDescricaoDasSituacoes.Location = new System.Drawing.Point(129, 74);
            this.lkDescricaoDasSituacoes.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lkDescricaoDasSituacoes.Name = "lkDescricaoDasSituacoes";
            this.lkDescricaoDasSituacoes.Size = new System.Drawing.Size(124, 13);
            this.lkDescricaoDasSituacoes.TabIndex = 11;
            this.lkDescricaoDasSituacoes.Text = "lkDescricaoDasSituacoes";
            this.lkDescricaoDasSituacoes.Click += new System.EventHandler(this.lkDescricaoDasSituacoes_Click);
            this.lkDescricaoDasSituacoes.MouseEnter += new System.EventHandler(this.label_MouseEnter);
            this.lkDescricaoDasSituacoes.MouseLeave += new System.EventHandler(this.label_MouseLeave);
            // 
            // lbDescricaoDoPeriodoDeVencimento
            // 
            this.lbDescricaoDoPeriodoDeVencimento.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbDescricaoDoPeriodoDeVencimento.AutoSize = true;
            this.lbDescricaoDoPeriodoDeVencimento.Location = new System.Drawing.Point(3, 51);
            this.lbDescricaoDoPeriodoDeVencimento.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lbDescricaoDoPeriodoDeVencimento.Name = "lbDescricaoDoPeriodoDeVencimento";
            this.lbDescricaoDoPeriodoDeVencimento.Size = new System.Drawing.Size(120, 13);
            this.lbDescricaoDoPeriodoDeVencimento.TabIndex = 4;
            this.lbDescricaoDoPeriodoDeVencimento.Text = "Período de vencimento:";
            // 
            // lbSituacao
            // 
            this.lbSituacao.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbSituacao.AutoSize = true;
            this.lbSituacao.Location = new System.Drawing.Point(3, 74);
            this.lbSituacao.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lbSituacao.Name = "lbSituacao";
            this.lbSituacao.Size = new System.Drawing.Size(57, 13);
            this.lbSituacao.TabIndex = 2;
            this.lbSituacao.Text = "Situações:";
            // 
            // lbNomesDasEmpresas
            // 
            this.lbNomesDasEmpresas.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbNomesDasEmpresas.AutoSize = true;
            this.lbNomesDasEmpresas.Location = new System.Drawing.Point(3, 5);
            this.lbNomesDasEmpresas.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lbNomesDasEmpresas.Name = "lbNomesDasEmpresas";
            this.lbNomesDasEmpresas.Size = new System.Drawing.Size(57, 13);
            this.lbNomesDasEmpresas.TabIndex = 0;
            this.lbNomesDasEmpresas.Text = "Empresas:";
            // 
            // tbLocalizar
            // 
            this.tbLocalizar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLocalizar.Location = new System.Drawing.Point(1166, 15);
            this.tbLocalizar.Name = "tbLocalizar";
            this.tbLocalizar.Size = new System.Drawing.Size(223, 21);
            this.tbLocalizar.TabIndex = 8;
            this.tbLocalizar.TextChanged += new System.EventHandler(this.tbLocalizar_TextChanged);
            this.tbLocalizar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbLocalizar_KeyDown);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.LightSteelBlue;
            this.label4.Location = new System.Drawing.Point(1103, 19);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Localizar :";
            // 
            // panelLayout
            // 
            this.panelLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelLayout.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelLayout.ColumnCount = 1;
            this.panelLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelLayout.Controls.Add(this.grid, 0, 1);
            this.panelLayout.Controls.Add(this.panelTop, 0, 0);
            this.panelLayout.Location = new System.Drawing.Point(0, 50);
            this.panelLayout.Margin = new System.Windows.Forms.Padding(0);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.RowCount = 2;
            this.panelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.panelLayout.Size = new System.Drawing.Size(1390, 430);
            this.panelLayout.TabIndex = 6;
            // 
            // panelTop
            // 
            this.panelTop.AutoSize = true;
            this.panelTop.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelTop.ColumnCount = 2;
            this.panelTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.panelTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.panelTop.Controls.Add(this.lbNomesDasOrigens, 0, 5);
            this.panelTop.Controls.Add(this.lbNomesDosClientes, 0, 4);
            this.panelTop.Controls.Add(this.lkDescricaoDoPeriodoDeCriacao, 1, 1);
            this.panelTop.Controls.Add(this.lbDescricaoDoPeriodoDeCriacao, 0, 1);
            this.panelTop.Controls.Add(this.lbNomesDasEmpresas, 0, 0);
            this.panelTop.Controls.Add(this.lkNomesDasEmpresas, 1, 0);
            this.panelTop.Controls.Add(this.lbDescricaoDoPeriodoDeVencimento, 0, 2);
            this.panelTop.Controls.Add(this.lkDescricaoDoPeriodoDeVencimento, 1, 2);
            this.panelTop.Controls.Add(this.lbSituacao, 0, 3);
            this.panelTop.Controls.Add(this.lkDescricaoDasSituacoes, 1, 3);
            this.panelTop.Controls.Add(this.lkNomesDosClientes, 1, 4);
            this.panelTop.Controls.Add(this.lkNomesDasOrigens, 1, 5);
            this.panelTop.Location = new System.Drawing.Point(3, 3);
            this.panelTop.Name = "panelTop";
            this.panelTop.RowCount = 6;
            this.panelTop.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelTop.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelTop.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelTop.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelTop.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelTop.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelTop.Size = new System.Drawing.Size(309, 138);
            this.panelTop.TabIndex = 4;
            // 
            // lbNomesDasOrigens
            // 
            this.lbNomesDasOrigens.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbNomesDasOrigens.AutoSize = true;
            this.lbNomesDasOrigens.Location = new System.Drawing.Point(3, 120);
            this.lbNomesDasOrigens.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lbNomesDasOrigens.Name = "lbNomesDasOrigens";
            this.lbNomesDasOrigens.Size = new System.Drawing.Size(48, 13);
            this.lbNomesDasOrigens.TabIndex = 14;
            this.lbNomesDasOrigens.Text = "Origens:";
            // 
            // lbNomesDosClientes
            // 
            this.lbNomesDosClientes.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbNomesDosClientes.AutoSize = true;
            this.lbNomesDosClientes.Location = new System.Drawing.Point(3, 97);
            this.lbNomesDosClientes.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lbNomesDosClientes.Name = "lbNomesDosClientes";
            this.lbNomesDosClientes.Size = new System.Drawing.Size(49, 13);
            this.lbNomesDosClientes.TabIndex = 12;
            this.lbNomesDosClientes.Text = "Clientes:";
            // 
            // lbDescricaoDoPeriodoDeCriacao
            // 
            this.lbDescricaoDoPeriodoDeCriacao.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbDescricaoDoPeriodoDeCriacao.AutoSize = true;
            this.lbDescricaoDoPeriodoDeCriacao.Location = new System.Drawing.Point(3, 28);
            this.lbDescricaoDoPeriodoDeCriacao.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lbDescricaoDoPeriodoDeCriacao.Name = "lbDescricaoDoPeriodoDeCriacao";
            this.lbDescricaoDoPeriodoDeCriacao.Size = new System.Drawing.Size(99, 13);
            this.lbDescricaoDoPeriodoDeCriacao.TabIndex = 9;
            this.lbDescricaoDoPeriodoDeCriacao.Text = "Período de criação:";
            // 
            // lkNomesDosClientes
            // 
            this.lkNomesDosClientes.AutoSize = true;
            this.lkNomesDosClientes.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lkNomesDosClientes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lkNomesDosClientes.ForeColor = System.Drawing.Color.Blue;
            this.lkNomesDosClientes.Location = new System.Drawing.Point(129, 97);
            this.lkNomesDosClientes.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lkNomesDosClientes.Name = "lkNomesDosClientes";
            this.lkNomesDosClientes.Size = new System.Drawing.Size(102, 13);
            this.lkNomesDosClientes.TabIndex = 13;
            this.lkNomesDosClientes.Text = "lkNomesDosClientes";
            this.lkNomesDosClientes.Click += new System.EventHandler(this.lkNomesDosClientes_Click);
            this.lkNomesDosClientes.MouseEnter += new System.EventHandler(this.label_MouseEnter);
            this.lkNomesDosClientes.MouseLeave += new System.EventHandler(this.label_MouseLeave);
            // 
            // lkNomesDasOrigens
            // 
            this.lkNomesDasOrigens.AutoSize = true;
            this.lkNomesDasOrigens.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lkNomesDasOrigens.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lkNomesDasOrigens.ForeColor = System.Drawing.Color.Blue;
            this.lkNomesDasOrigens.Location = new System.Drawing.Point(129, 120);
            this.lkNomesDasOrigens.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lkNomesDasOrigens.Name = "lkNomesDasOrigens";
            this.lkNomesDasOrigens.Size = new System.Drawing.Size(101, 13);
            this.lkNomesDasOrigens.TabIndex = 15;
            this.lkNomesDasOrigens.Text = "lkNomesDasOrigens";
            this.lkNomesDasOrigens.Click += new System.EventHandler(this.lkNomesDasOrigens_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "State";
            this.dataGridViewTextBoxColumn1.HeaderText = "State";
            this.dataGridViewTextBoxColumn1.MinimumWidth = 6;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Width = 125;
            // 
            // timer
            // 
            this.timer.Interval = 750;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "filter.png");
            this.imageList.Images.SetKeyName(1, "bullet_white.png");
            this.imageList.Images.SetKeyName(2, "bullet_red.png");
            this.imageList.Images.SetKeyName(3, "note.png");
            // 
            // ImagemAptoParaFaturamento
            // 
            this.ImagemAptoParaFaturamento.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.NullValue = "null";
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.White;
            this.ImagemAptoParaFaturamento.DefaultCellStyle = dataGridViewCellStyle3;
            this.ImagemAptoParaFaturamento.Frozen = true;
            this.ImagemAptoParaFaturamento.HeaderText = "";
            this.ImagemAptoParaFaturamento.MinimumWidth = 6;
            this.ImagemAptoParaFaturamento.Name = "ImagemAptoParaFaturamento";
            this.ImagemAptoParaFaturamento.ReadOnly = true;
            this.ImagemAptoParaFaturamento.Width = 18;
            // 
            // ImagemPossuiObservacoes
            // 
            this.ImagemPossuiObservacoes.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.NullValue = "null";
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.White;
            this.ImagemPossuiObservacoes.DefaultCellStyle = dataGridViewCellStyle4;
            this.ImagemPossuiObservacoes.Frozen = true;
            this.ImagemPossuiObservacoes.HeaderText = "";
            this.ImagemPossuiObservacoes.MinimumWidth = 6;
            this.ImagemPossuiObservacoes.Name = "ImagemPossuiObservacoes";
            this.ImagemPossuiObservacoes.ReadOnly = true;
            this.ImagemPossuiObservacoes.Width = 18;
            // 
            // DataDeCriacao
            // 
            this.DataDeCriacao.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DataDeCriacao.DataPropertyName = "DataDeCriacao";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.Format = "dd/MM/yy";
            this.DataDeCriacao.DefaultCellStyle = dataGridViewCellStyle5;
            this.DataDeCriacao.HeaderText = "Criação";
            this.DataDeCriacao.MinimumWidth = 6;
            this.DataDeCriacao.Name = "DataDeCriacao";
            this.DataDeCriacao.ReadOnly = true;
            this.DataDeCriacao.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DataDeCriacao.Width = 70;
            // 
            // DataDeVencimento
            // 
            this.DataDeVencimento.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DataDeVencimento.DataPropertyName = "DataDeVencimento";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.Format = "dd/MM/yy";
            dataGridViewCellStyle6.NullValue = null;
            this.DataDeVencimento.DefaultCellStyle = dataGridViewCellStyle6;
            this.DataDeVencimento.HeaderText = "Vencimento";
            this.DataDeVencimento.MinimumWidth = 6;
            this.DataDeVencimento.Name = "DataDeVencimento";
            this.DataDeVencimento.ReadOnly = true;
            this.DataDeVencimento.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DataDeVencimento.Width = 70;
            // 
            // NomeDaEmpresa
            // 
            this.NomeDaEmpresa.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NomeDaEmpresa.DataPropertyName = "NomeDaEmpresa";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NomeDaEmpresa.DefaultCellStyle = dataGridViewCellStyle7;
            this.NomeDaEmpresa.HeaderText = "Empresa";
            this.NomeDaEmpresa.MinimumWidth = 6;
            this.NomeDaEmpresa.Name = "NomeDaEmpresa";
            this.NomeDaEmpresa.ReadOnly = true;
            this.NomeDaEmpresa.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NomeDaEmpresa.Width = 54;
            // 
            // NomeDoCliente
            // 
            this.NomeDoCliente.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NomeDoCliente.DataPropertyName = "NomeDoCliente";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NomeDoCliente.DefaultCellStyle = dataGridViewCellStyle8;
            this.NomeDoCliente.HeaderText = "Cliente";
            this.NomeDoCliente.MinimumWidth = 6;
            this.NomeDoCliente.Name = "NomeDoCliente";
            this.NomeDoCliente.ReadOnly = true;
            this.NomeDoCliente.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NomeDoCliente.Width = 46;
            // 
            // NomeDoSacado
            // 
            this.NomeDoSacado.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NomeDoSacado.DataPropertyName = "NomeDoSacado";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NomeDoSacado.DefaultCellStyle = dataGridViewCellStyle9;
            this.NomeDoSacado.HeaderText = "Sacado";
            this.NomeDoSacado.MinimumWidth = 6;
            this.NomeDoSacado.Name = "NomeDoSacado";
            this.NomeDoSacado.ReadOnly = true;
            this.NomeDoSacado.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NomeDoSacado.Width = 48;
            // 
            // Origem
            // 
            this.Origem.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Origem.DataPropertyName = "Origem";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Origem.DefaultCellStyle = dataGridViewCellStyle10;
            this.Origem.FillWeight = 150F;
            this.Origem.HeaderText = "Origem";
            this.Origem.MinimumWidth = 6;
            this.Origem.Name = "Origem";
            this.Origem.ReadOnly = true;
            this.Origem.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Origem.Width = 47;
            // 
            // NumeroDaOS
            // 
            this.NumeroDaOS.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.NumeroDaOS.DataPropertyName = "NumeroDaOS";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.Format = "#";
            this.NumeroDaOS.DefaultCellStyle = dataGridViewCellStyle11;
            this.NumeroDaOS.HeaderText = "OS";
            this.NumeroDaOS.MinimumWidth = 6;
            this.NumeroDaOS.Name = "NumeroDaOS";
            this.NumeroDaOS.ReadOnly = true;
            this.NumeroDaOS.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NumeroDaOS.Width = 70;
            // 
            // NumeroDaOSSeparada
            // 
            this.NumeroDaOSSeparada.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.NumeroDaOSSeparada.DataPropertyName = "NumeroDaOSSeparada";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle12.Format = "#";
            this.NumeroDaOSSeparada.DefaultCellStyle = dataGridViewCellStyle12;
            this.NumeroDaOSSeparada.HeaderText = "OS";
            this.NumeroDaOSSeparada.MinimumWidth = 6;
            this.NumeroDaOSSeparada.Name = "NumeroDaOSSeparada";
            this.NumeroDaOSSeparada.ReadOnly = true;
            this.NumeroDaOSSeparada.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NumeroDaOSSeparada.Width = 70;
            // 
            // NumeroDaOCSeparada
            // 
            this.NumeroDaOCSeparada.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.NumeroDaOCSeparada.DataPropertyName = "NumeroDaOCSeparada";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.NumeroDaOCSeparada.DefaultCellStyle = dataGridViewCellStyle13;
            this.NumeroDaOCSeparada.HeaderText = "OC";
            this.NumeroDaOCSeparada.MinimumWidth = 6;
            this.NumeroDaOCSeparada.Name = "NumeroDaOCSeparada";
            this.NumeroDaOCSeparada.ReadOnly = true;
            this.NumeroDaOCSeparada.Width = 70;
            // 
            // Medicao
            // 
            this.Medicao.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Medicao.DataPropertyName = "Medicao";
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle14.Format = "#";
            this.Medicao.DefaultCellStyle = dataGridViewCellStyle14;
            this.Medicao.HeaderText = "Medicao";
            this.Medicao.MinimumWidth = 6;
            this.Medicao.Name = "Medicao";
            this.Medicao.ReadOnly = true;
            this.Medicao.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Medicao.Width = 80;
            // 
            // NumeroDoOrcamento
            // 
            this.NumeroDoOrcamento.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.NumeroDoOrcamento.DataPropertyName = "NumeroDoOrcamento";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle15.Format = "#";
            this.NumeroDoOrcamento.DefaultCellStyle = dataGridViewCellStyle15;
            this.NumeroDoOrcamento.HeaderText = "Orçamento";
            this.NumeroDoOrcamento.MinimumWidth = 6;
            this.NumeroDoOrcamento.Name = "NumeroDoOrcamento";
            this.NumeroDoOrcamento.ReadOnly = true;
            this.NumeroDoOrcamento.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NumeroDoOrcamento.Width = 125;
            // 
            // NumeroDaNotaFiscalDeEntrada
            // 
            this.NumeroDaNotaFiscalDeEntrada.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.NumeroDaNotaFiscalDeEntrada.DataPropertyName = "NumeroDaNotaFiscalDeEntrada";
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.NumeroDaNotaFiscalDeEntrada.DefaultCellStyle = dataGridViewCellStyle16;
            this.NumeroDaNotaFiscalDeEntrada.HeaderText = "NF Entrada";
            this.NumeroDaNotaFiscalDeEntrada.MinimumWidth = 6;
            this.NumeroDaNotaFiscalDeEntrada.Name = "NumeroDaNotaFiscalDeEntrada";
            this.NumeroDaNotaFiscalDeEntrada.ReadOnly = true;
            this.NumeroDaNotaFiscalDeEntrada.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NumeroDaNotaFiscalDeEntrada.Width = 125;
            // 
            // Descricao
            // 
            this.Descricao.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Descricao.DataPropertyName = "Descricao";
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Descricao.DefaultCellStyle = dataGridViewCellStyle17;
            this.Descricao.HeaderText = "Descrição";
            this.Descricao.MinimumWidth = 6;
            this.Descricao.Name = "Descricao";
            this.Descricao.ReadOnly = true;
            this.Descricao.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Descricao.Width = 300;
            // 
            // NomeDoDepartamento
            // 
            this.NomeDoDepartamento.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NomeDoDepartamento.DataPropertyName = "NomeDoDepartamento";
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NomeDoDepartamento.DefaultCellStyle = dataGridViewCellStyle18;
            this.NomeDoDepartamento.HeaderText = "Departamento";
            this.NomeDoDepartamento.MinimumWidth = 6;
            this.NomeDoDepartamento.Name = "NomeDoDepartamento";
            this.NomeDoDepartamento.ReadOnly = true;
            this.NomeDoDepartamento.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NomeDoDepartamento.Width = 82;
            // 
            // NomeDaUnidade
            // 
            this.NomeDaUnidade.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NomeDaUnidade.DataPropertyName = "NomeDaUnidade";
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NomeDaUnidade.DefaultCellStyle = dataGridViewCellStyle19;
            this.NomeDaUnidade.HeaderText = "Unidade";
            this.NomeDaUnidade.MinimumWidth = 6;
            this.NomeDaUnidade.Name = "NomeDaUnidade";
            this.NomeDaUnidade.ReadOnly = true;
            this.NomeDaUnidade.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NomeDaUnidade.Width = 52;
            // 
            // NomeDoCentroDeCustos
            // 
            this.NomeDoCentroDeCustos.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NomeDoCentroDeCustos.DataPropertyName = "NomeDoCentroDeCustos";
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NomeDoCentroDeCustos.DefaultCellStyle = dataGridViewCellStyle20;
            this.NomeDoCentroDeCustos.HeaderText = "Centro de Custos";
            this.NomeDoCentroDeCustos.MinimumWidth = 6;
            this.NomeDoCentroDeCustos.Name = "NomeDoCentroDeCustos";
            this.NomeDoCentroDeCustos.ReadOnly = true;
            this.NomeDoCentroDeCustos.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NomeDoCentroDeCustos.Width = 87;
            // 
            // NumeroDaNotaDeEmpenho
            // 
            this.NumeroDaNotaDeEmpenho.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NumeroDaNotaDeEmpenho.DataPropertyName = "NumeroDaNotaDeEmpenho";
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NumeroDaNotaDeEmpenho.DefaultCellStyle = dataGridViewCellStyle21;
            this.NumeroDaNotaDeEmpenho.HeaderText = "Empenho";
            this.NumeroDaNotaDeEmpenho.MinimumWidth = 6;
            this.NumeroDaNotaDeEmpenho.Name = "NumeroDaNotaDeEmpenho";
            this.NumeroDaNotaDeEmpenho.ReadOnly = true;
            this.NumeroDaNotaDeEmpenho.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NumeroDaNotaDeEmpenho.Width = 57;
            // 
            // NumeroDaDotacao
            // 
            this.NumeroDaDotacao.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NumeroDaDotacao.DataPropertyName = "NumeroDaDotacao";
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NumeroDaDotacao.DefaultCellStyle = dataGridViewCellStyle22;
            this.NumeroDaDotacao.HeaderText = "Dotação";
            this.NumeroDaDotacao.MinimumWidth = 6;
            this.NumeroDaDotacao.Name = "NumeroDaDotacao";
            this.NumeroDaDotacao.ReadOnly = true;
            this.NumeroDaDotacao.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NumeroDaDotacao.Width = 53;
            // 
            // PlacaOuIdentificacao
            // 
            this.PlacaOuIdentificacao.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.PlacaOuIdentificacao.DataPropertyName = "PlacaOuIdentificacao";
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.PlacaOuIdentificacao.DefaultCellStyle = dataGridViewCellStyle23;
            this.PlacaOuIdentificacao.HeaderText = "Placa";
            this.PlacaOuIdentificacao.MinimumWidth = 6;
            this.PlacaOuIdentificacao.Name = "PlacaOuIdentificacao";
            this.PlacaOuIdentificacao.ReadOnly = true;
            this.PlacaOuIdentificacao.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PlacaOuIdentificacao.Width = 80;
            // 
            // ValorMateriais
            // 
            this.ValorMateriais.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ValorMateriais.DataPropertyName = "ValorMateriais";
            dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle24.Format = "#,##0.00";
            this.ValorMateriais.DefaultCellStyle = dataGridViewCellStyle24;
            this.ValorMateriais.HeaderText = "Valor OS_Peças";
            this.ValorMateriais.MinimumWidth = 6;
            this.ValorMateriais.Name = "ValorMateriais";
            this.ValorMateriais.ReadOnly = true;
            this.ValorMateriais.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ValorMateriais.Width = 120;
            // 
            // ValorServicos
            // 
            this.ValorServicos.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ValorServicos.DataPropertyName = "ValorServicos";
            dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle25.Format = "#,##0.00";
            this.ValorServicos.DefaultCellStyle = dataGridViewCellStyle25;
            this.ValorServicos.HeaderText = "Valor OS_Serviços";
            this.ValorServicos.MinimumWidth = 6;
            this.ValorServicos.Name = "ValorServicos";
            this.ValorServicos.ReadOnly = true;
            this.ValorServicos.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ValorServicos.Width = 120;
            // 
            // ValorAjuste
            // 
            this.ValorAjuste.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ValorAjuste.DataPropertyName = "ValorAjuste";
            dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle26.Format = "#,##0.00";
            this.ValorAjuste.DefaultCellStyle = dataGridViewCellStyle26;
            this.ValorAjuste.HeaderText = "Valor Ajuste";
            this.ValorAjuste.MinimumWidth = 6;
            this.ValorAjuste.Name = "ValorAjuste";
            this.ValorAjuste.ReadOnly = true;
            this.ValorAjuste.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ValorAjuste.Width = 120;
            // 
            // ValorTotalAjustado
            // 
            this.ValorTotalAjustado.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ValorTotalAjustado.DataPropertyName = "ValorTotalAjustado";
            dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle27.Format = "N2";
            dataGridViewCellStyle27.NullValue = null;
            this.ValorTotalAjustado.DefaultCellStyle = dataGridViewCellStyle27;
            this.ValorTotalAjustado.HeaderText = "Valor Total";
            this.ValorTotalAjustado.MinimumWidth = 6;
            this.ValorTotalAjustado.Name = "ValorTotalAjustado";
            this.ValorTotalAjustado.ReadOnly = true;
            this.ValorTotalAjustado.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ValorTotalAjustado.Width = 120;
            // 
            // Situacao
            // 
            this.Situacao.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Situacao.DataPropertyName = "Situacao";
            dataGridViewCellStyle28.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Situacao.DefaultCellStyle = dataGridViewCellStyle28;
            this.Situacao.HeaderText = "Situação";
            this.Situacao.MinimumWidth = 6;
            this.Situacao.Name = "Situacao";
            this.Situacao.ReadOnly = true;
            this.Situacao.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Situacao.Width = 54;
            // 
            // NumeroDaNotaFiscal
            // 
            this.NumeroDaNotaFiscal.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.NumeroDaNotaFiscal.DataPropertyName = "NumeroDaNotaFiscal";
            dataGridViewCellStyle29.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.NumeroDaNotaFiscal.DefaultCellStyle = dataGridViewCellStyle29;
            this.NumeroDaNotaFiscal.HeaderText = "NFSe";
            this.NumeroDaNotaFiscal.MinimumWidth = 6;
            this.NumeroDaNotaFiscal.Name = "NumeroDaNotaFiscal";
            this.NumeroDaNotaFiscal.ReadOnly = true;
            this.NumeroDaNotaFiscal.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NumeroDaNotaFiscal.Width = 80;
            // 
            // DataDeEmissaoNFSe
            // 
            this.DataDeEmissaoNFSe.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DataDeEmissaoNFSe.DataPropertyName = "DataDeEmissaoNFSe";
            dataGridViewCellStyle30.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle30.Format = "dd/MM/yy";
            this.DataDeEmissaoNFSe.DefaultCellStyle = dataGridViewCellStyle30;
            this.DataDeEmissaoNFSe.HeaderText = "Emissão_NFSe";
            this.DataDeEmissaoNFSe.MinimumWidth = 6;
            this.DataDeEmissaoNFSe.Name = "DataDeEmissaoNFSe";
            this.DataDeEmissaoNFSe.ReadOnly = true;
            this.DataDeEmissaoNFSe.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DataDeEmissaoNFSe.Width = 70;
            // 
            // NomeDoFornecedor
            // 
            this.NomeDoFornecedor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.NomeDoFornecedor.DataPropertyName = "NomeDoFornecedor";
            dataGridViewCellStyle31.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NomeDoFornecedor.DefaultCellStyle = dataGridViewCellStyle31;
            this.NomeDoFornecedor.HeaderText = "Nome do Fornecedor";
            this.NomeDoFornecedor.MinimumWidth = 6;
            this.NomeDoFornecedor.Name = "NomeDoFornecedor";
            this.NomeDoFornecedor.ReadOnly = true;
            this.NomeDoFornecedor.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NomeDoFornecedor.Width = 300;
            // 
            // CnpjDoFornecedor
            // 
            this.CnpjDoFornecedor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.CnpjDoFornecedor.DataPropertyName = "CnpjDoFornecedor";
            this.CnpjDoFornecedor.HeaderText = "Cnpj do Fornecedor";
            this.CnpjDoFornecedor.MinimumWidth = 6;
            this.CnpjDoFornecedor.Name = "CnpjDoFornecedor";
            this.CnpjDoFornecedor.ReadOnly = true;
            this.CnpjDoFornecedor.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.CnpjDoFornecedor.Width = 120;
            // 
            // NumeroNFPecas
            // 
            this.NumeroNFPecas.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.NumeroNFPecas.DataPropertyName = "NumeroNFPecas";
            dataGridViewCellStyle32.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.NumeroNFPecas.DefaultCellStyle = dataGridViewCellStyle32;
            this.NumeroNFPecas.HeaderText = "NF Peças";
            this.NumeroNFPecas.MinimumWidth = 6;
            this.NumeroNFPecas.Name = "NumeroNFPecas";
            this.NumeroNFPecas.ReadOnly = true;
            this.NumeroNFPecas.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NumeroNFPecas.Width = 125;
            // 
            // NumeroNFServicos
            // 
            this.NumeroNFServicos.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.NumeroNFServicos.DataPropertyName = "NumeroNFServicos";
            dataGridViewCellStyle33.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.NumeroNFServicos.DefaultCellStyle = dataGridViewCellStyle33;
            this.NumeroNFServicos.HeaderText = "NF Serviços";
            this.NumeroNFServicos.MinimumWidth = 6;
            this.NumeroNFServicos.Name = "NumeroNFServicos";
            this.NumeroNFServicos.ReadOnly = true;
            this.NumeroNFServicos.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NumeroNFServicos.Width = 125;
            // 
            // ValorNFPecas
            // 
            this.ValorNFPecas.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ValorNFPecas.DataPropertyName = "ValorNFPecas";
            dataGridViewCellStyle34.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle34.Format = "#,##0.00";
            this.ValorNFPecas.DefaultCellStyle = dataGridViewCellStyle34;
            this.ValorNFPecas.HeaderText = "Valor_NF Peças";
            this.ValorNFPecas.MinimumWidth = 6;
            this.ValorNFPecas.Name = "ValorNFPecas";
            this.ValorNFPecas.ReadOnly = true;
            this.ValorNFPecas.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ValorNFPecas.Width = 125;
            // 
            // ValorNFServicos
            // 
            this.ValorNFServicos.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ValorNFServicos.DataPropertyName = "ValorNFServicos";
            dataGridViewCellStyle35.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle35.Format = "#,##0.00";
            this.ValorNFServicos.DefaultCellStyle = dataGridViewCellStyle35;
            this.ValorNFServicos.HeaderText = "Valor_NF Serviços";
            this.ValorNFServicos.MinimumWidth = 6;
            this.ValorNFServicos.Name = "ValorNFServicos";
            this.ValorNFServicos.ReadOnly = true;
            this.ValorNFServicos.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ValorNFServicos.Width = 125;
            // 
            // ValorTotalBrutoNFs
            // 
            this.ValorTotalBrutoNFs.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ValorTotalBrutoNFs.DataPropertyName = "ValorTotalBrutoNFs";
            dataGridViewCellStyle36.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle36.Format = "#,##0.00";
            this.ValorTotalBrutoNFs.DefaultCellStyle = dataGridViewCellStyle36;
            this.ValorTotalBrutoNFs.HeaderText = "Valor Total_Bruto NFs";
            this.ValorTotalBrutoNFs.MinimumWidth = 6;
            this.ValorTotalBrutoNFs.Name = "ValorTotalBrutoNFs";
            this.ValorTotalBrutoNFs.ReadOnly = true;
            this.ValorTotalBrutoNFs.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ValorTotalBrutoNFs.Width = 125;
            // 
            // ValorRetencoes
            // 
            this.ValorRetencoes.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ValorRetencoes.DataPropertyName = "ValorRetencoes";
            dataGridViewCellStyle37.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle37.Format = "#,##0.00";
            this.ValorRetencoes.DefaultCellStyle = dataGridViewCellStyle37;
            this.ValorRetencoes.HeaderText = "Valor_Retenções";
            this.ValorRetencoes.MinimumWidth = 6;
            this.ValorRetencoes.Name = "ValorRetencoes";
            this.ValorRetencoes.ReadOnly = true;
            this.ValorRetencoes.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ValorRetencoes.Width = 125;
            // 
            // ValorTotalLiquidoNFs
            // 
            this.ValorTotalLiquidoNFs.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ValorTotalLiquidoNFs.DataPropertyName = "ValorTotalLiquidoNFs";
            dataGridViewCellStyle38.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle38.Format = "#,##0.00";
            this.ValorTotalLiquidoNFs.DefaultCellStyle = dataGridViewCellStyle38;
            this.ValorTotalLiquidoNFs.HeaderText = "Valor Total_Líquido NFs";
            this.ValorTotalLiquidoNFs.MinimumWidth = 6;
            this.ValorTotalLiquidoNFs.Name = "ValorTotalLiquidoNFs";
            this.ValorTotalLiquidoNFs.ReadOnly = true;
            this.ValorTotalLiquidoNFs.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ValorTotalLiquidoNFs.Width = 125;
            // 
            // NumeroDoContrato
            // 
            this.NumeroDoContrato.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.NumeroDoContrato.DataPropertyName = "NumeroDoContrato";
            dataGridViewCellStyle39.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.NumeroDoContrato.DefaultCellStyle = dataGridViewCellStyle39;
            this.NumeroDoContrato.HeaderText = "Contrato";
            this.NumeroDoContrato.MinimumWidth = 6;
            this.NumeroDoContrato.Name = "NumeroDoContrato";
            this.NumeroDoContrato.ReadOnly = true;
            this.NumeroDoContrato.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NumeroDoContrato.Width = 125;
            // 
            // AptoParaFaturamento
            // 
            this.AptoParaFaturamento.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.AptoParaFaturamento.DataPropertyName = "AptoParaFaturamento";
            dataGridViewCellStyle40.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.AptoParaFaturamento.DefaultCellStyle = dataGridViewCellStyle40;
            this.AptoParaFaturamento.HeaderText = "Apto Para_Faturamento";
            this.AptoParaFaturamento.MinimumWidth = 6;
            this.AptoParaFaturamento.Name = "AptoParaFaturamento";
            this.AptoParaFaturamento.ReadOnly = true;
            this.AptoParaFaturamento.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.AptoParaFaturamento.Width = 80;
            // 
            // NumerosNFsCanceladas
            // 
            this.NumerosNFsCanceladas.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.NumerosNFsCanceladas.DataPropertyName = "NumerosNFsCanceladas";
            dataGridViewCellStyle41.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.NumerosNFsCanceladas.DefaultCellStyle = dataGridViewCellStyle41;
            this.NumerosNFsCanceladas.HeaderText = "NFs_Canceladas";
            this.NumerosNFsCanceladas.MinimumWidth = 6;
            this.NumerosNFsCanceladas.Name = "NumerosNFsCanceladas";
            this.NumerosNFsCanceladas.ReadOnly = true;
            this.NumerosNFsCanceladas.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NumerosNFsCanceladas.Width = 125;
            // 
            // Obervacoes
            // 
            this.Obervacoes.DataPropertyName = "Obervacoes";
            dataGridViewCellStyle42.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Obervacoes.DefaultCellStyle = dataGridViewCellStyle42;
            this.Obervacoes.HeaderText = "Obervações";
            this.Obervacoes.MinimumWidth = 6;
            this.Obervacoes.Name = "Obervacoes";
            this.Obervacoes.ReadOnly = true;
            this.Obervacoes.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Obervacoes.Width = 300;
            // 
            // SaldoFaturamentoAntecipado
            // 
            this.SaldoFaturamentoAntecipado.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.SaldoFaturamentoAntecipado.DataPropertyName = "SaldoFaturamentoAntecipado";
            dataGridViewCellStyle43.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle43.Format = "N2";
            dataGridViewCellStyle43.NullValue = null;
            this.SaldoFaturamentoAntecipado.DefaultCellStyle = dataGridViewCellStyle43;
            this.SaldoFaturamentoAntecipado.HeaderText = "Faturamento_Antecipado";
            this.SaldoFaturamentoAntecipado.MinimumWidth = 6;
            this.SaldoFaturamentoAntecipado.Name = "SaldoFaturamentoAntecipado";
            this.SaldoFaturamentoAntecipado.ReadOnly = true;
            this.SaldoFaturamentoAntecipado.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.SaldoFaturamentoAntecipado.Width = 120;
            // 
            // FaturaveisView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1390, 483);
            this.Controls.Add(this.panelLayout);
            this.Controls.Add(this.tbLocalizar);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.toolBar);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "FaturaveisView";
            this.ShowInTaskbar = false;
            this.Text = "122 - Fila de faturamento de serviços";
            this.Load += new System.EventHandler(this.view_Load);
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.contextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.panelLayout.ResumeLayout(false);
            this.panelLayout.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.ToolStrip toolBar;
        private System.Windows.Forms.ToolStripButton btAtualizar;
        private System.Windows.Forms.DataGridView grid;
        private System.Windows.Forms.BindingSource bindingSource;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label lkDescricaoDoPeriodoDeVencimento;
        private System.Windows.Forms.Label lbDescricaoDoPeriodoDeVencimento;
        private System.Windows.Forms.Label lbSituacao;
        private System.Windows.Forms.Label lkNomesDasEmpresas;
        private System.Windows.Forms.Label lbNomesDasEmpresas;
        private System.Windows.Forms.TableLayoutPanel panelLayout;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.TextBox tbLocalizar;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ToolStripButton btAutorizarFaturamento;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem miAutorizarFaturamento;
        private System.Windows.Forms.ToolStripMenuItem miAplicarSituacaoAguardandoAutorizacao;
        private System.Windows.Forms.ToolStripMenuItem miCancelar;
        private System.Windows.Forms.ToolStripMenuItem miAlterarSacado;
        private System.Windows.Forms.ToolStripMenuItem miAlterarVencimento;
        private System.Windows.Forms.ToolStripMenuItem miCompensar;
        private System.Windows.Forms.ToolStripSeparator miSeparador1;
        private System.Windows.Forms.ToolStripMenuItem miConsultarLog;
        private System.Windows.Forms.ToolStripSeparator miSeparador2;
        private System.Windows.Forms.ToolStripMenuItem miAtualizar;
        private System.Windows.Forms.ToolStripMenuItem miExportarParaExcel;
        private System.Windows.Forms.ToolStripMenuItem miPrepararImpressao;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripDropDownButton btFiltrar;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.TableLayoutPanel panelTop;
        private System.Windows.Forms.Label lbDescricaoDoPeriodoDeCriacao;
        private System.Windows.Forms.Label lkDescricaoDoPeriodoDeCriacao;
        private System.Windows.Forms.ToolStripMenuItem miAplicarSituacaoAguardandoEncaminhamento;
        private System.Windows.Forms.ToolStripMenuItem miEmitirRelatorio;
        private System.Windows.Forms.ToolStripMenuItem miConsolidarFaturaveis;
        private System.Windows.Forms.ToolStripMenuItem miAlterarValor;
        private System.Windows.Forms.Label lkDescricaoDasSituacoes;
        private System.Windows.Forms.ToolStripButton btVerificarRequisitosParaFaturamento;
        private System.Windows.Forms.ToolStripMenuItem miVerificarRequisitosParaFaturamento;
        private System.Windows.Forms.ToolStripMenuItem miEditarObservacoes;
        private System.Windows.Forms.ToolStripMenuItem miDefinirRequisitosParaFaturamento;
        private System.Windows.Forms.Label lbNomesDosClientes;
        private System.Windows.Forms.Label lkNomesDosClientes;
        private System.Windows.Forms.ToolStripMenuItem miAplicarSituacaoFaturado;
        private System.Windows.Forms.ToolStripMenuItem miSegmentar;
        private System.Windows.Forms.ToolStripMenuItem miAjustarValor;
        private System.Windows.Forms.ToolStripMenuItem miAplicarSituacaoRecebidoPorAdiantamento;
        private System.Windows.Forms.Label lbNomesDasOrigens;
        private System.Windows.Forms.Label lkNomesDasOrigens;
        private System.Windows.Forms.ToolStripDropDownButton btExportar;
        private System.Windows.Forms.ToolStripMenuItem mnExportarParaExcel;
        private System.Windows.Forms.ToolStripMenuItem mnExportarParaPdf;
        private System.Windows.Forms.ToolStripDropDownButton btOutrasAcoes;
        private System.Windows.Forms.ToolStripMenuItem mnAlterarVencimento;
        private System.Windows.Forms.ToolStripMenuItem mnAlterarSacado;
        private System.Windows.Forms.ToolStripMenuItem mnCancelar;
        private System.Windows.Forms.ToolStripMenuItem mnCompensar;
        private System.Windows.Forms.ToolStripMenuItem mnDefinirRequisitosParaFaturamento;
        private System.Windows.Forms.ToolStripMenuItem mnEmitirRelatorio;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem mnSelecionarColunas;
        private System.Windows.Forms.ToolStripMenuItem mnConsultarLog;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.DataGridViewImageColumn ImagemAptoParaFaturamento;
        private System.Windows.Forms.DataGridViewImageColumn ImagemPossuiObservacoes;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataDeCriacao;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataDeVencimento;
        private System.Windows.Forms.DataGridViewTextBoxColumn NomeDaEmpresa;
        private System.Windows.Forms.DataGridViewTextBoxColumn NomeDoCliente;
        private System.Windows.Forms.DataGridViewTextBoxColumn NomeDoSacado;
        private System.Windows.Forms.DataGridViewTextBoxColumn Origem;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumeroDaOS;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumeroDaOSSeparada;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumeroDaOCSeparada;
        private System.Windows.Forms.DataGridViewTextBoxColumn Medicao;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumeroDoOrcamento;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumeroDaNotaFiscalDeEntrada;
        private System.Windows.Forms.DataGridViewTextBoxColumn Descricao;
        private System.Windows.Forms.DataGridViewTextBoxColumn NomeDoDepartamento;
        private System.Windows.Forms.DataGridViewTextBoxColumn NomeDaUnidade;
        private System.Windows.Forms.DataGridViewTextBoxColumn NomeDoCentroDeCustos;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumeroDaNotaDeEmpenho;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumeroDaDotacao;
        private System.Windows.Forms.DataGridViewTextBoxColumn PlacaOuIdentificacao;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValorMateriais;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValorServicos;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValorAjuste;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValorTotalAjustado;
        private System.Windows.Forms.DataGridViewTextBoxColumn Situacao;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumeroDaNotaFiscal;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataDeEmissaoNFSe;
        private System.Windows.Forms.DataGridViewTextBoxColumn NomeDoFornecedor;
        private System.Windows.Forms.DataGridViewTextBoxColumn CnpjDoFornecedor;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumeroNFPecas;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumeroNFServicos;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValorNFPecas;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValorNFServicos;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValorTotalBrutoNFs;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValorRetencoes;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValorTotalLiquidoNFs;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumeroDoContrato;
        private System.Windows.Forms.DataGridViewTextBoxColumn AptoParaFaturamento;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumerosNFsCanceladas;
        private System.Windows.Forms.DataGridViewTextBoxColumn Obervacoes;
        private System.Windows.Forms.DataGridViewTextBoxColumn SaldoFaturamentoAntecipado;
    }
}
