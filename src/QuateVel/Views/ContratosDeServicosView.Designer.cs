using System;
using System.Windows.Forms;

namespace QuateVel.Views {
  public partial class ContratosDeServicosView : GRBase.generico.GenericFormChild, Interfaces.IContratosDeServicosView {

    private ToolStrip toolBar;
    private ToolStripButton btIncluir;
    private ToolStripButton btEditar;
    private ToolStripButton btExcluir;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripDropDownButton btFiltrar;
    private ToolStripSeparator toolStripSeparator3;
    private DataGridView grid;
    private BindingSource contratoDeServicosBindingSource;
    public ImageList imageList;
    private TableLayoutPanel tableLayoutPanel1;
    private Panel panelFiltros;
    private CheckBox ckIncluirContratosInativos;
    private CheckBox ckIncluirContratosAtivos;
    private Label label1;
    private TextBox tbTextoBusca;
    private Timer timer;
    private ToolStripDropDownButton btExportar;
    private ToolStripMenuItem mnExportarParaExcel;
    private ToolStripMenuItem mnExportarParaPdf;
    private ToolStripDropDownButton btMaisAcoes;
    private ToolStripMenuItem mnSelecionarColunas;
    private ToolStripSeparator toolStripMenuItem8;
    private ToolStripMenuItem mnConsultar;
    private ToolStripMenuItem mnConsultarLog;
    private ToolStripButton btAtualizar;
    private ToolStripMenuItem mnAnexarArquivos;
    private ToolStripMenuItem mnConsultarAnexos;
    private System.ComponentModel.IContainer components = null;
    private DataGridViewTextBoxColumn Id;
    private DataGridViewTextBoxColumn NumeroContrato;
    private DataGridViewTextBoxColumn DataContratacao;
    private DataGridViewTextBoxColumn NomeDaEmpresa;
    private DataGridViewTextBoxColumn NomeDaUnidadeDeNegocio;
    private DataGridViewTextBoxColumn NomeDoCliente;
    private DataGridViewTextBoxColumn CnpjCpfDoCliente;
    private DataGridViewTextBoxColumn NomeDoRepresentante;
    private DataGridViewTextBoxColumn DataInicio;
    private DataGridViewTextBoxColumn DataTermino;
    private DataGridViewTextBoxColumn FormaDeCobranca;
    private DataGridViewTextBoxColumn NomeDoIndiceDeReajuste;
    private DataGridViewTextBoxColumn DataDoUltimoReajuste;
    private DataGridViewTextBoxColumn Situacao;
    private DataGridViewTextBoxColumn FormaDeRemuneracao;
    private DataGridViewTextBoxColumn Valor;
    private DataGridViewTextBoxColumn ValorFaturado;
    private DataGridViewTextBoxColumn ValorAFaturar;
    private DataGridViewTextBoxColumn ValorRecebido;
    private DataGridViewTextBoxColumn ValorAReceber;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContratosDeServicosView));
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
      this.toolBar = new System.Windows.Forms.ToolStrip();
      this.btIncluir = new System.Windows.Forms.ToolStripButton();
      this.btEditar = new System.Windows.Forms.ToolStripButton();
      this.btExcluir = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.btFiltrar = new System.Windows.Forms.ToolStripDropDownButton();
      this.btAtualizar = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.btExportar = new System.Windows.Forms.ToolStripDropDownButton();
      this.mnExportarParaExcel = new System.Windows.Forms.ToolStripMenuItem();
      this.mnExportarParaPdf = new System.Windows.Forms.ToolStripMenuItem();
      this.btMaisAcoes = new System.Windows.Forms.ToolStripDropDownButton();
      this.mnSelecionarColunas = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
      this.mnConsultar = new System.Windows.Forms.ToolStripMenuItem();
      this.mnConsultarLog = new System.Windows.Forms.ToolStripMenuItem();
      this.mnAnexarArquivos = new System.Windows.Forms.ToolStripMenuItem();
      this.mnConsultarAnexos = new System.Windows.Forms.ToolStripMenuItem();
      this.grid = new System.Windows.Forms.DataGridView();
      this.contratoDeServicosBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.imageList = new System.Windows.Forms.ImageList(this.components);
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.panelFiltros = new System.Windows.Forms.Panel();
      this.label1 = new System.Windows.Forms.Label();
      this.tbTextoBusca = new System.Windows.Forms.TextBox();
      this.ckIncluirContratosInativos = new System.Windows.Forms.CheckBox();
      this.ckIncluirContratosAtivos = new System.Windows.Forms.CheckBox();
      this.timer = new System.Windows.Forms.Timer(this.components);
      this.Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.NumeroContrato = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.DataContratacao = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.NomeDaEmpresa = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.NomeDaUnidadeDeNegocio = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.NomeDoCliente = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.CnpjCpfDoCliente = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.NomeDoRepresentante = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.DataInicio = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.DataTermino = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.FormaDeCobranca = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.NomeDoIndiceDeReajuste = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.DataDoUltimoReajuste = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Situacao = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.FormaDeRemuneracao = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Valor = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ValorFaturado = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ValorAFaturar = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ValorRecebido = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ValorAReceber = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.toolBar.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.contratoDeServicosBindingSource)).BeginInit();
      this.tableLayoutPanel1.SuspendLayout();
      this.panelFiltros.SuspendLayout();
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
            this.btEditar,
            this.btExcluir,
            this.toolStripSeparator2,
            this.btFiltrar,
            this.btAtualizar,
            this.toolStripSeparator3,
            this.btExportar,
            this.btMaisAcoes});
      this.toolBar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
      this.toolBar.Location = new System.Drawing.Point(0, 0);
      this.toolBar.MinimumSize = new System.Drawing.Size(0, 50);
      this.toolBar.Name = "toolBar";
      this.toolBar.Padding = new System.Windows.Forms.Padding(4);
      this.toolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
      this.toolBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.toolBar.Size = new System.Drawing.Size(979, 50);
      this.toolBar.TabIndex = 9;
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
      this.btIncluir.Size = new System.Drawing.Size(46, 41);
      this.btIncluir.Text = "Incluir ";
      this.btIncluir.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
      this.btIncluir.ToolTipText = "Incluir (Ins)";
      this.btIncluir.Click += new System.EventHandler(this.btIncluir_Click);
      // 
      // btEditar
      // 
      this.btEditar.Font = new System.Drawing.Font("Segoe UI", 8.25F);
      this.btEditar.Image = ((System.Drawing.Image)(resources.GetObject("btEditar.Image")));
      this.btEditar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.btEditar.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btEditar.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
      this.btEditar.Name = "btEditar";
      this.btEditar.Size = new System.Drawing.Size(45, 41);
      this.btEditar.Text = "Alterar";
      this.btEditar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
      this.btEditar.ToolTipText = "Alterar (F2)";
      this.btEditar.Click += new System.EventHandler(this.btEditar_Click);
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
      // btFiltrar
      // 
      this.btFiltrar.Font = new System.Drawing.Font("Segoe UI", 8.25F);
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
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new System.Drawing.Size(6, 42);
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
            this.mnAnexarArquivos,
            this.mnConsultarAnexos});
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
      this.mnSelecionarColunas.Size = new System.Drawing.Size(179, 22);
      this.mnSelecionarColunas.Text = "Selecionar colunas...";
      this.mnSelecionarColunas.Click += new System.EventHandler(this.mnSelecionarColunas_Click);
      // 
      // toolStripMenuItem8
      // 
      this.toolStripMenuItem8.Name = "toolStripMenuItem8";
      this.toolStripMenuItem8.Size = new System.Drawing.Size(176, 6);
      // 
      // mnConsultar
      // 
      this.mnConsultar.Image = global::QuateVel.Properties.Resources.page_white_find;
      this.mnConsultar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.mnConsultar.Name = "mnConsultar";
      this.mnConsultar.Size = new System.Drawing.Size(179, 22);
      this.mnConsultar.Text = "Consultar";
      this.mnConsultar.Click += new System.EventHandler(this.mnConsultar_Click);
      // 
      // mnConsultarLog
      // 
      this.mnConsultarLog.Image = global::QuateVel.Properties.Resources.script;
      this.mnConsultarLog.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.mnConsultarLog.Name = "mnConsultarLog";
      this.mnConsultarLog.Size = new System.Drawing.Size(179, 22);
      this.mnConsultarLog.Text = "Consultar histórico";
      this.mnConsultarLog.Click += new System.EventHandler(this.mnConsultarHistorico_Click);
      // 
      // mnAnexarArquivos
      // 
      this.mnAnexarArquivos.Image = global::QuateVel.Properties.Resources.attach;
      this.mnAnexarArquivos.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.mnAnexarArquivos.Name = "mnAnexarArquivos";
      this.mnAnexarArquivos.Size = new System.Drawing.Size(179, 22);
      this.mnAnexarArquivos.Text = "Anexar arquivos...";
      this.mnAnexarArquivos.Click += new System.EventHandler(this.mnAnexarArquivos_Click);
      // 
      // mnConsultarAnexos
      // 
      this.mnConsultarAnexos.Image = global::QuateVel.Properties.Resources.printPreview;
      this.mnConsultarAnexos.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.mnConsultarAnexos.Name = "mnConsultarAnexos";
      this.mnConsultarAnexos.Size = new System.Drawing.Size(179, 22);
      this.mnConsultarAnexos.Text = "Consultar anexos...";
      this.mnConsultarAnexos.Click += new System.EventHandler(this.mnConsultarAnexos_Click);
      // 
      // grid
      // 
      this.grid.AllowUserToAddRows = false;
      this.grid.AllowUserToDeleteRows = false;
      this.grid.AllowUserToOrderColumns = true;
      this.grid.AllowUserToResizeRows = false;
      this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this.grid.ColumnHeadersHeight = 35;
      this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Id,
            this.NumeroContrato,
            this.DataContratacao,
            this.NomeDaEmpresa,
            this.NomeDaUnidadeDeNegocio,
            this.NomeDoCliente,
            this.CnpjCpfDoCliente,
            this.NomeDoRepresentante,
            this.DataInicio,
            this.DataTermino,
            this.FormaDeCobranca,
            this.NomeDoIndiceDeReajuste,
            this.DataDoUltimoReajuste,
            this.Situacao,
            this.FormaDeRemuneracao,
            this.Valor,
            this.ValorFaturado,
            this.ValorAFaturar,
            this.ValorRecebido,
            this.ValorAReceber});
      this.grid.DataSource = this.contratoDeServicosBindingSource;
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
      dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.grid.DefaultCellStyle = dataGridViewCellStyle2;
      this.grid.GridColor = System.Drawing.SystemColors.ControlLight;
      this.grid.Location = new System.Drawing.Point(10, 60);
      this.grid.Margin = new System.Windows.Forms.Padding(10, 5, 10, 10);
      this.grid.MultiSelect = false;
      this.grid.Name = "grid";
      this.grid.ReadOnly = true;
      this.grid.RowHeadersVisible = false;
      this.grid.RowHeadersWidth = 51;
      this.grid.RowTemplate.Height = 18;
      this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.grid.ShowCellToolTips = false;
      this.grid.ShowEditingIcon = false;
      this.grid.Size = new System.Drawing.Size(959, 264);
      this.grid.StandardTab = true;
      this.grid.TabIndex = 11;
      this.grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellDoubleClick);
      this.grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grid_ColumnHeaderMouseClick);
      // 
      // contratoDeServicosBindingSource
      // 
      this.contratoDeServicosBindingSource.DataSource = typeof(QuateVel.ViewModels.ContratosDeServicosViewModel.ContratoVM);
      // 
      // imageList
      // 
      this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
      this.imageList.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList.Images.SetKeyName(0, "filter.png");
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel1.Controls.Add(this.grid, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.panelFiltros, 0, 0);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 50);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 2;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.Size = new System.Drawing.Size(979, 329);
      this.tableLayoutPanel1.TabIndex = 12;
      // 
      // panelFiltros
      // 
      this.panelFiltros.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panelFiltros.Controls.Add(this.label1);
      this.panelFiltros.Controls.Add(this.tbTextoBusca);
      this.panelFiltros.Controls.Add(this.ckIncluirContratosInativos);
      this.panelFiltros.Controls.Add(this.ckIncluirContratosAtivos);
      this.panelFiltros.Location = new System.Drawing.Point(10, 10);
      this.panelFiltros.Margin = new System.Windows.Forms.Padding(10, 10, 10, 5);
      this.panelFiltros.Name = "panelFiltros";
      this.panelFiltros.Size = new System.Drawing.Size(959, 40);
      this.panelFiltros.TabIndex = 12;
      // 
      // label1
      // 
      this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(650, 19);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(52, 13);
      this.label1.TabIndex = 3;
      this.label1.Text = "Localizar:";
      // 
      // tbTextoBusca
      // 
      this.tbTextoBusca.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.tbTextoBusca.Location = new System.Drawing.Point(704, 15);
      this.tbTextoBusca.Name = "tbTextoBusca";
      this.tbTextoBusca.Size = new System.Drawing.Size(253, 21);
      this.tbTextoBusca.TabIndex = 2;
      this.tbTextoBusca.TextChanged += new System.EventHandler(this.tbTextoBusca_TextChanged);
      // 
      // ckIncluirContratosInativos
      // 
      this.ckIncluirContratosInativos.AutoSize = true;
      this.ckIncluirContratosInativos.Location = new System.Drawing.Point(0, 21);
      this.ckIncluirContratosInativos.Name = "ckIncluirContratosInativos";
      this.ckIncluirContratosInativos.Size = new System.Drawing.Size(141, 17);
      this.ckIncluirContratosInativos.TabIndex = 1;
      this.ckIncluirContratosInativos.Text = "Listar contratos inativos";
      this.ckIncluirContratosInativos.UseVisualStyleBackColor = true;
      // 
      // ckIncluirContratosAtivos
      // 
      this.ckIncluirContratosAtivos.AutoSize = true;
      this.ckIncluirContratosAtivos.Location = new System.Drawing.Point(0, 0);
      this.ckIncluirContratosAtivos.Name = "ckIncluirContratosAtivos";
      this.ckIncluirContratosAtivos.Size = new System.Drawing.Size(133, 17);
      this.ckIncluirContratosAtivos.TabIndex = 0;
      this.ckIncluirContratosAtivos.Text = "Listar contratos ativos";
      this.ckIncluirContratosAtivos.UseVisualStyleBackColor = true;
      // 
      // timer
      // 
      this.timer.Interval = 750;
      this.timer.Tick += new System.EventHandler(this.timer_Tick);
      // 
      // Id
      // 
      this.Id.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.Id.DataPropertyName = "Id";
      dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.Id.DefaultCellStyle = dataGridViewCellStyle3;
      this.Id.HeaderText = "Id";
      this.Id.MinimumWidth = 6;
      this.Id.Name = "Id";
      this.Id.ReadOnly = true;
      this.Id.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.Id.Width = 70;
      // 
      // NumeroContrato
      // 
      this.NumeroContrato.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.NumeroContrato.DataPropertyName = "NumeroContrato";
      dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.NumeroContrato.DefaultCellStyle = dataGridViewCellStyle4;
      this.NumeroContrato.HeaderText = "Número";
      this.NumeroContrato.MinimumWidth = 70;
      this.NumeroContrato.Name = "NumeroContrato";
      this.NumeroContrato.ReadOnly = true;
      this.NumeroContrato.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.NumeroContrato.Width = 70;
      // 
      // DataContratacao
      // 
      this.DataContratacao.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.DataContratacao.DataPropertyName = "DataContratacao";
      dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle5.Format = "dd/MM/yyyy";
      this.DataContratacao.DefaultCellStyle = dataGridViewCellStyle5;
      this.DataContratacao.HeaderText = "Data_Contratação";
      this.DataContratacao.MinimumWidth = 6;
      this.DataContratacao.Name = "DataContratacao";
      this.DataContratacao.ReadOnly = true;
      this.DataContratacao.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.DataContratacao.Width = 80;
      // 
      // NomeDaEmpresa
      // 
      this.NomeDaEmpresa.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.NomeDaEmpresa.DataPropertyName = "NomeDaEmpresa";
      dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      this.NomeDaEmpresa.DefaultCellStyle = dataGridViewCellStyle6;
      this.NomeDaEmpresa.HeaderText = "Empresa";
      this.NomeDaEmpresa.MinimumWidth = 6;
      this.NomeDaEmpresa.Name = "NomeDaEmpresa";
      this.NomeDaEmpresa.ReadOnly = true;
      this.NomeDaEmpresa.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.NomeDaEmpresa.Width = 54;
      // 
      // NomeDaUnidadeDeNegocio
      // 
      this.NomeDaUnidadeDeNegocio.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.NomeDaUnidadeDeNegocio.DataPropertyName = "NomeDaUnidadeDeNegocio";
      dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      this.NomeDaUnidadeDeNegocio.DefaultCellStyle = dataGridViewCellStyle7;
      this.NomeDaUnidadeDeNegocio.HeaderText = "Unidade";
      this.NomeDaUnidadeDeNegocio.MinimumWidth = 6;
      this.NomeDaUnidadeDeNegocio.Name = "NomeDaUnidadeDeNegocio";
      this.NomeDaUnidadeDeNegocio.ReadOnly = true;
      this.NomeDaUnidadeDeNegocio.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.NomeDaUnidadeDeNegocio.Visible = false;
      this.NomeDaUnidadeDeNegocio.Width = 52;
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
      // CnpjCpfDoCliente
      // 
      this.CnpjCpfDoCliente.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.CnpjCpfDoCliente.DataPropertyName = "CnpjCpfDoCliente";
      dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      this.CnpjCpfDoCliente.DefaultCellStyle = dataGridViewCellStyle9;
      this.CnpjCpfDoCliente.HeaderText = "Cnpj/Cpf";
      this.CnpjCpfDoCliente.Name = "CnpjCpfDoCliente";
      this.CnpjCpfDoCliente.ReadOnly = true;
      this.CnpjCpfDoCliente.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.CnpjCpfDoCliente.Visible = false;
      this.CnpjCpfDoCliente.Width = 56;
      // 
      // NomeDoRepresentante
      // 
      this.NomeDoRepresentante.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.NomeDoRepresentante.DataPropertyName = "NomeDoRepresentante";
      dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      this.NomeDoRepresentante.DefaultCellStyle = dataGridViewCellStyle10;
      this.NomeDoRepresentante.HeaderText = "Representante";
      this.NomeDoRepresentante.MinimumWidth = 6;
      this.NomeDoRepresentante.Name = "NomeDoRepresentante";
      this.NomeDoRepresentante.ReadOnly = true;
      this.NomeDoRepresentante.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.NomeDoRepresentante.Visible = false;
      this.NomeDoRepresentante.Width = 85;
      // 
      // DataInicio
      // 
      this.DataInicio.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.DataInicio.DataPropertyName = "DataInicio";
      dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle11.Format = "d";
      this.DataInicio.DefaultCellStyle = dataGridViewCellStyle11;
      this.DataInicio.HeaderText = "Data_Início";
      this.DataInicio.MinimumWidth = 6;
      this.DataInicio.Name = "DataInicio";
      this.DataInicio.ReadOnly = true;
      this.DataInicio.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.DataInicio.Width = 67;
      // 
      // DataTermino
      // 
      this.DataTermino.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.DataTermino.DataPropertyName = "DataTermino";
      dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle12.Format = "d";
      this.DataTermino.DefaultCellStyle = dataGridViewCellStyle12;
      this.DataTermino.HeaderText = "Data_Término";
      this.DataTermino.MinimumWidth = 6;
      this.DataTermino.Name = "DataTermino";
      this.DataTermino.ReadOnly = true;
      this.DataTermino.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.DataTermino.Width = 80;
      // 
      // FormaDeCobranca
      // 
      this.FormaDeCobranca.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.FormaDeCobranca.DataPropertyName = "FormaDeCobranca";
      dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      this.FormaDeCobranca.DefaultCellStyle = dataGridViewCellStyle13;
      this.FormaDeCobranca.HeaderText = "Forma_Cobrança";
      this.FormaDeCobranca.MinimumWidth = 6;
      this.FormaDeCobranca.Name = "FormaDeCobranca";
      this.FormaDeCobranca.ReadOnly = true;
      this.FormaDeCobranca.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.FormaDeCobranca.Visible = false;
      this.FormaDeCobranca.Width = 95;
      // 
      // NomeDoIndiceDeReajuste
      // 
      this.NomeDoIndiceDeReajuste.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.NomeDoIndiceDeReajuste.DataPropertyName = "NomeDoIndiceDeReajuste";
      dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      this.NomeDoIndiceDeReajuste.DefaultCellStyle = dataGridViewCellStyle14;
      this.NomeDoIndiceDeReajuste.HeaderText = "Índice_Reajuste";
      this.NomeDoIndiceDeReajuste.MinimumWidth = 6;
      this.NomeDoIndiceDeReajuste.Name = "NomeDoIndiceDeReajuste";
      this.NomeDoIndiceDeReajuste.ReadOnly = true;
      this.NomeDoIndiceDeReajuste.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.NomeDoIndiceDeReajuste.Visible = false;
      this.NomeDoIndiceDeReajuste.Width = 91;
      // 
      // DataDoUltimoReajuste
      // 
      this.DataDoUltimoReajuste.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.DataDoUltimoReajuste.DataPropertyName = "DataDoUltimoReajuste";
      dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle15.Format = "d";
      dataGridViewCellStyle15.NullValue = null;
      this.DataDoUltimoReajuste.DefaultCellStyle = dataGridViewCellStyle15;
      this.DataDoUltimoReajuste.HeaderText = "Último_Reajuste";
      this.DataDoUltimoReajuste.MinimumWidth = 6;
      this.DataDoUltimoReajuste.Name = "DataDoUltimoReajuste";
      this.DataDoUltimoReajuste.ReadOnly = true;
      this.DataDoUltimoReajuste.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.DataDoUltimoReajuste.Width = 91;
      // 
      // Situacao
      // 
      this.Situacao.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.Situacao.DataPropertyName = "Situacao";
      dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.Situacao.DefaultCellStyle = dataGridViewCellStyle16;
      this.Situacao.HeaderText = "Situação";
      this.Situacao.MinimumWidth = 6;
      this.Situacao.Name = "Situacao";
      this.Situacao.ReadOnly = true;
      this.Situacao.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.Situacao.Width = 54;
      // 
      // FormaDeRemuneracao
      // 
      this.FormaDeRemuneracao.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.FormaDeRemuneracao.DataPropertyName = "FormaDeRemuneracao";
      dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      this.FormaDeRemuneracao.DefaultCellStyle = dataGridViewCellStyle17;
      this.FormaDeRemuneracao.HeaderText = "Forma de Remuneração";
      this.FormaDeRemuneracao.MinimumWidth = 6;
      this.FormaDeRemuneracao.Name = "FormaDeRemuneracao";
      this.FormaDeRemuneracao.ReadOnly = true;
      this.FormaDeRemuneracao.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.FormaDeRemuneracao.Width = 114;
      // 
      // Valor
      // 
      this.Valor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.Valor.DataPropertyName = "Valor";
      dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      dataGridViewCellStyle18.Format = "#,##0.00";
      dataGridViewCellStyle18.NullValue = null;
      this.Valor.DefaultCellStyle = dataGridViewCellStyle18;
      this.Valor.HeaderText = "Valor_Total";
      this.Valor.MinimumWidth = 100;
      this.Valor.Name = "Valor";
      this.Valor.ReadOnly = true;
      this.Valor.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.Valor.Width = 125;
      // 
      // ValorFaturado
      // 
      this.ValorFaturado.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.ValorFaturado.DataPropertyName = "ValorFaturado";
      dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      dataGridViewCellStyle19.Format = "#,##0.00";
      dataGridViewCellStyle19.NullValue = null;
      this.ValorFaturado.DefaultCellStyle = dataGridViewCellStyle19;
      this.ValorFaturado.HeaderText = "Valor_Faturado";
      this.ValorFaturado.MinimumWidth = 100;
      this.ValorFaturado.Name = "ValorFaturado";
      this.ValorFaturado.ReadOnly = true;
      this.ValorFaturado.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.ValorFaturado.Width = 125;
      // 
      // ValorAFaturar
      // 
      this.ValorAFaturar.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.ValorAFaturar.DataPropertyName = "ValorAFaturar";
      dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      dataGridViewCellStyle20.Format = "#,##0.00";
      this.ValorAFaturar.DefaultCellStyle = dataGridViewCellStyle20;
      this.ValorAFaturar.HeaderText = "Valor a_Faturar";
      this.ValorAFaturar.MinimumWidth = 100;
      this.ValorAFaturar.Name = "ValorAFaturar";
      this.ValorAFaturar.ReadOnly = true;
      this.ValorAFaturar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.ValorAFaturar.Width = 125;
      // 
      // ValorRecebido
      // 
      this.ValorRecebido.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.ValorRecebido.DataPropertyName = "ValorRecebido";
      dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      dataGridViewCellStyle21.Format = "N2";
      dataGridViewCellStyle21.NullValue = null;
      this.ValorRecebido.DefaultCellStyle = dataGridViewCellStyle21;
      this.ValorRecebido.HeaderText = "Valor_Recebido";
      this.ValorRecebido.MinimumWidth = 100;
      this.ValorRecebido.Name = "ValorRecebido";
      this.ValorRecebido.ReadOnly = true;
      this.ValorRecebido.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.ValorRecebido.Width = 125;
      // 
      // ValorAReceber
      // 
      this.ValorAReceber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.ValorAReceber.DataPropertyName = "ValorAReceber";
      dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      dataGridViewCellStyle22.Format = "#,##0.00";
      this.ValorAReceber.DefaultCellStyle = dataGridViewCellStyle22;
      this.ValorAReceber.HeaderText = "Valor a_Receber";
      this.ValorAReceber.MinimumWidth = 100;
      this.ValorAReceber.Name = "ValorAReceber";
      this.ValorAReceber.ReadOnly = true;
      this.ValorAReceber.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.ValorAReceber.Width = 125;
      // 
      // ContratosDeServicosView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(979, 379);
      this.Controls.Add(this.tableLayoutPanel1);
      this.Controls.Add(this.toolBar);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.KeyPreview = true;
      this.MinimizeBox = false;
      this.Name = "ContratosDeServicosView";
      this.ShowInTaskbar = false;
      this.Text = "100 - Contratos de serviços";
      this.Load += new System.EventHandler(this.view_Load);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.view_KeyDown);
      this.toolBar.ResumeLayout(false);
      this.toolBar.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.contratoDeServicosBindingSource)).EndInit();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.panelFiltros.ResumeLayout(false);
      this.panelFiltros.PerformLayout();
      this.ResumeLayout(false);

    }
  }
}
