/*
 * Shows the return messages of one RPS lote in a read-only grid, with export to Excel and print
 * preview. The constructor builds the controls and stores the lote number and message list. The
 * Load handler then sets the title and binds the list. F6 and F7 call the same handlers as the
 * toolbar buttons, and header clicks sort through the inherited SortGrid.
 */
using DataTransfer.DTO;
using GRBase.generico;
using GRBase.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ExcelUtility;
using Presentation.Infra.Context;

namespace QuateVel {
    public class FListaMensagensDeLoteDeRPS : GenericFormModal {

        private readonly List<MensagemDeRetornoNfeDTO> mensagens;
        private readonly int numeroDoLote;

        private Button btFechar;
        private ToolStrip toolBar;
        private ToolStripButton btExcel;
        private ToolStripButton btVisualizarImpressao;
        private DataGridView grid;
        private BindingSource mensagensBindingSource;
        public ImageList imageList;
        private DataGridViewTextBoxColumn codigoDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn mensagemDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn correcaoDataGridViewTextBoxColumn;
        private IContainer components = null;

        public FListaMensagensDeLoteDeRPS(int numeroDoLote, List<MensagemDeRetornoNfeDTO> mensagens) {
            InitializeComponent();
            this.numeroDoLote = numeroDoLote;
            this.mensagens = mensagens;
        }
	
        /// <summary>
        /// Runs from Load, after the constructor has set both fields. Its BindingList replaces the
        /// designer's BindingSource as the grid's data source.
        /// </summary>
        private void inicializa() {
            Text = string.Format("092 - Consulta de erros do lote {0}", numeroDoLote);
            grid.DataSource = new BindingList<MensagemDeRetornoNfeDTO>(mensagens);
        }

        private void FListaMensagensDeLoteDeRPS_Load(object sender, EventArgs e) {
            inicializa();
        }

        private void FListaMensagensDeLoteDeRPS_KeyDown(object sender, KeyEventArgs e) {
            // The handlers never read their EventArgs, so passing null is harmless.
            if (e.KeyCode == Keys.F6) btExcel_Click(btExcel, null);

            if (e.KeyCode == Keys.F7) btVisualizarImpressao_Click(btVisualizarImpressao, null);
        }

        private void btVisualizarImpressao_Click(object sender, EventArgs e) {
            // Text already holds the lote number here, because Load has run.
            exportToPdf(grid, Text, null, Context.NomeDoAplicativo);
        }

        private void btExcel_Click(object sender, EventArgs e) {
            XlsViewer.View(grid, Context.NomeDoAplicativo, Text);
        }

        private void grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
            // The column's DataPropertyName, such as "Codigo", names the DTO property that is
            // sorted.
            SortGrid<MensagemDeRetornoNfeDTO>(grid, grid.Columns[e.ColumnIndex].DataPropertyName);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Erro and Correção columns share the leftover width 35:65. Setting btFechar as
        /// CancelButton makes Esc close the form with DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
            DataGridViewCellStyle cabecalhoStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle celulaStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle codigoStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle mensagemStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle correcaoStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FListaMensagensDeLoteDeRPS));
            btFechar = new Button();
            toolBar = new ToolStrip();
            btExcel = new ToolStripButton();
            btVisualizarImpressao = new ToolStripButton();
            grid = new DataGridView();
            codigoDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            mensagemDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            correcaoDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            mensagensBindingSource = new BindingSource(components);
            imageList = new ImageList(components);
            toolBar.SuspendLayout();
            ((ISupportInitialize)grid).BeginInit();
            ((ISupportInitialize)mensagensBindingSource).BeginInit();
            SuspendLayout();
            // 
            // btFechar
            // 
            btFechar.AutoSize = true;
            btFechar.DialogResult = DialogResult.Cancel;
            btFechar.ImageAlign = ContentAlignment.MiddleLeft;
            btFechar.Location = new Point(723, 406);
            btFechar.Name = "btFechar";
            btFechar.Size = new Size(75, 23);
            btFechar.TabIndex = 16;
            btFechar.Text = "Fechar";
            btFechar.UseVisualStyleBackColor = true;
            // 
            // toolBar
            // 
            toolBar.AutoSize = false;
            toolBar.BackColor = Color.LightSteelBlue;
            toolBar.GripStyle = ToolStripGripStyle.Hidden;
            toolBar.Items.AddRange(new ToolStripItem[] { btExcel, btVisualizarImpressao });
            toolBar.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            toolBar.Location = new Point(0, 0);
            toolBar.Name = "toolBar";
            toolBar.Padding = new Padding(5, 5, 1, 5);
            toolBar.RenderMode = ToolStripRenderMode.Professional;
            toolBar.RightToLeft = RightToLeft.No;
            toolBar.Size = new Size(811, 33);
            toolBar.TabIndex = 19;
            toolBar.TabStop = true;
            // 
            // btExcel
            // 
            btExcel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            btExcel.Image = Resources.excel;
            btExcel.ImageTransparentColor = Color.Magenta;
            btExcel.Name = "btExcel";
            btExcel.Size = new Size(23, 20);
            btExcel.Text = "Exportar para Excel (F6)";
            btExcel.Click += new EventHandler(btExcel_Click);
            // 
            // btVisualizarImpressao
            // 
            btVisualizarImpressao.DisplayStyle = ToolStripItemDisplayStyle.Image;
            btVisualizarImpressao.Image = Resources.visualizar_impressao;
            btVisualizarImpressao.ImageTransparentColor = Color.Magenta;
            btVisualizarImpressao.Name = "btVisualizarImpressao";
            btVisualizarImpressao.Size = new Size(23, 20);
            btVisualizarImpressao.Text = "Preparar para impressão (F7)";
            btVisualizarImpressao.ToolTipText = "Preparar para impressão (F7)";
            btVisualizarImpressao.Click += new EventHandler(btVisualizarImpressao_Click);
            // 
            // grid
            // 
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeColumns = false;
            grid.AllowUserToResizeRows = false;
            grid.AutoGenerateColumns = false;
            grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            grid.BackgroundColor = Color.White;
            grid.BorderStyle = BorderStyle.Fixed3D;
            grid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            cabecalhoStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            cabecalhoStyle.BackColor = Color.WhiteSmoke;
            cabecalhoStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cabecalhoStyle.ForeColor = SystemColors.WindowText;
            cabecalhoStyle.SelectionBackColor = SystemColors.Highlight;
            cabecalhoStyle.SelectionForeColor = SystemColors.HighlightText;
            cabecalhoStyle.WrapMode = DataGridViewTriState.True;
            grid.ColumnHeadersDefaultCellStyle = cabecalhoStyle;
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            grid.Columns.AddRange(new DataGridViewColumn[] { codigoDataGridViewTextBoxColumn, mensagemDataGridViewTextBoxColumn, correcaoDataGridViewTextBoxColumn });
            grid.DataSource = mensagensBindingSource;
            celulaStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            celulaStyle.BackColor = SystemColors.Window;
            celulaStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            celulaStyle.ForeColor = SystemColors.ControlText;
            celulaStyle.SelectionBackColor = Color.Blue;
            celulaStyle.SelectionForeColor = SystemColors.HighlightText;
            celulaStyle.WrapMode = DataGridViewTriState.False;
            grid.DefaultCellStyle = celulaStyle;
            grid.GridColor = SystemColors.ControlLight;
            grid.Location = new Point(8, 44);
            grid.Margin = new Padding(0);
            grid.MultiSelect = false;
            grid.Name = "grid";
            grid.ReadOnly = true;
            grid.RowHeadersVisible = false;
            grid.RowHeadersWidth = 16;
            grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            grid.RowTemplate.DefaultCellStyle.SelectionBackColor = Color.White;
            grid.RowTemplate.DefaultCellStyle.SelectionForeColor = Color.Black;
            grid.RowTemplate.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            grid.RowTemplate.Height = 18;
            grid.RowTemplate.Resizable = DataGridViewTriState.False;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.ShowCellErrors = false;
            grid.ShowCellToolTips = false;
            grid.ShowEditingIcon = false;
            grid.ShowRowErrors = false;
            grid.Size = new Size(790, 350);
            grid.TabIndex = 20;
            grid.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(grid_ColumnHeaderMouseClick);
            // 
            // codigoDataGridViewTextBoxColumn
            // 
            codigoDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            codigoDataGridViewTextBoxColumn.DataPropertyName = "Codigo";
            codigoStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            codigoDataGridViewTextBoxColumn.DefaultCellStyle = codigoStyle;
            codigoDataGridViewTextBoxColumn.HeaderText = "Código";
            codigoDataGridViewTextBoxColumn.Name = "codigoDataGridViewTextBoxColumn";
            codigoDataGridViewTextBoxColumn.ReadOnly = true;
            codigoDataGridViewTextBoxColumn.Width = 65;
            // 
            // mensagemDataGridViewTextBoxColumn
            // 
            mensagemDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            mensagemDataGridViewTextBoxColumn.DataPropertyName = "Mensagem";
            mensagemStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            mensagemDataGridViewTextBoxColumn.DefaultCellStyle = mensagemStyle;
            mensagemDataGridViewTextBoxColumn.FillWeight = 35F;
            mensagemDataGridViewTextBoxColumn.HeaderText = "Erro";
            mensagemDataGridViewTextBoxColumn.Name = "mensagemDataGridViewTextBoxColumn";
            mensagemDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // correcaoDataGridViewTextBoxColumn
            // 
            correcaoDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            correcaoDataGridViewTextBoxColumn.DataPropertyName = "Correcao";
            correcaoStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            correcaoDataGridViewTextBoxColumn.DefaultCellStyle = correcaoStyle;
            correcaoDataGridViewTextBoxColumn.FillWeight = 65F;
            correcaoDataGridViewTextBoxColumn.HeaderText = "Correção";
            correcaoDataGridViewTextBoxColumn.Name = "correcaoDataGridViewTextBoxColumn";
            correcaoDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // mensagensBindingSource
            // 
            mensagensBindingSource.DataSource = typeof(MensagemDeRetornoNfeDTO);
            // 
            // imageList
            // 
            imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            imageList.TransparentColor = Color.Transparent;
            imageList.Images.SetKeyName(0, "filter.png");
            // 
            // FListaMensagensDeLoteDeRPS
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btFechar;
            ClientSize = new Size(811, 437);
            Controls.Add(grid);
            Controls.Add(toolBar);
            Controls.Add(btFechar);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FListaMensagensDeLoteDeRPS";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "092 - Consulta de erros de lote de RPS";
            Load += new EventHandler(FListaMensagensDeLoteDeRPS_Load);
            KeyDown += new KeyEventHandler(FListaMensagensDeLoteDeRPS_KeyDown);
            toolBar.ResumeLayout(false);
            toolBar.PerformLayout();
            ((ISupportInitialize)grid).EndInit();
            ((ISupportInitialize)mensagensBindingSource).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
