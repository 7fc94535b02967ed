/*
 * Modal dialog for adjusting a billable value: it shows the materials, services and total amounts
 * read-only, takes a signed adjustment and a justification, and shows the adjusted total. The
 * constructor builds the controls, then creates the view model from this form and the DTO.
 * Bindings are attached on Load, and OK hands saving to the view model.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GRBase.components;
using GRBase.generico;
using QuateVel.ViewModels;
using DataTransfer.DTO;

namespace QuateVel.Views
{
    public class AjusteDeValorDeFaturavelView : GenericFormModal
    {
        private readonly AjusteDeValorDeFaturavelViewModel viewModel;
		private Button btCancelar;
		private Button btOk;
		private TableLayoutPanel panelExterno;
		private FlowLayoutPanel panelBotoes;
		private Panel panelDados;
		private System.Windows.Forms.Label lbValorMateriais;
        private NumericTextBox tbValorMateriais;
        private NumericTextBox tbValorServicos;
        private System.Windows.Forms.Label lbValorServicos;
        private NumericTextBox tbValorTotal;
        private System.Windows.Forms.Label lbValorTotal;
        private NumericTextBox tbValorTotalAjustado;
        private Label label2;
        private NumericTextBox tbValorAjuste;
        private Label label1;
        private Label label3;
        private RichTextBox tbJustificativa;
        private System.ComponentModel.IContainer components = null;

        public AjusteDeValorDeFaturavelView(AjusteDeValorDeFaturavelDTO ajuste)
        {
            InitializeComponent();
            // Created after InitializeComponent but before Load, so the bindings attached on Load
            // find a view model.
            viewModel = new AjusteDeValorDeFaturavelViewModel(this, ajuste);
        }

        public override void AtribuiDataBindings()
        {
            // With formatting on and the "#,##0.00" format, every amount shows two decimals, so
            // 1234.5 displays as 1,234.50 under a culture with comma grouping. OnPropertyChanged
            // pushes each edit to the view model at once.
            tbValorMateriais.DataBindings.Add("Text", viewModel, "ValorMateriais", true, DataSourceUpdateMode.OnPropertyChanged, null, "#,##0.00");
            tbValorServicos.DataBindings.Add("Text", viewModel, "ValorServicos", true, DataSourceUpdateMode.OnPropertyChanged, null, "#,##0.00");
            tbValorTotal.DataBindings.Add("Text", viewModel, "ValorTotal", true, DataSourceUpdateMode.OnPropertyChanged, null, "#,##0.00");

            tbValorAjuste.DataBindings.Add("Text", viewModel, "ValorAjuste", true, DataSourceUpdateMode.OnPropertyChanged, null, "#,##0.00");

            tbValorTotalAjustado.DataBindings.Add("Text", viewModel, "ValorTotalAjustado", true, DataSourceUpdateMode.OnPropertyChanged, null, "#,##0.00");
            // Plain text with no format string.
            tbJustificativa.DataBindings.Add("Text", viewModel, "Justificativa", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void AjusteDeValorDeFaturavelView_Load(object sender, EventArgs e)
        {
            AtribuiDataBindings();
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            viewModel.SalvaAlteracao();
        }

        /// <summary>
        /// Wired only to tbValorAjuste, so clearing the adjustment leaves "0" for the binding to
        /// read.
        /// </summary>
        private void numericTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var textBox = sender as NumericTextBox;
            if (textBox.Text == null || textBox.Text.Trim().Length == 0)
                textBox.Text = "0";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btCancelar = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.panelExterno = new System.Windows.Forms.TableLayoutPanel();
            this.panelBotoes = new System.Windows.Forms.FlowLayoutPanel();
            this.panelDados = new System.Windows.Forms.Panel();
            this.tbValorTotal = new GRBase.components.NumericTextBox();
            this.lbValorTotal = new System.Windows.Forms.Label();
            this.tbValorServicos = new GRBase.components.NumericTextBox();
            this.lbValorServicos = new System.Windows.Forms.Label();
            this.tbValorMateriais = new GRBase.components.NumericTextBox();
            this.lbValorMateriais = new System.Windows.Forms.Label();
            this.tbValorAjuste = new GRBase.components.NumericTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbValorTotalAjustado = new GRBase.components.NumericTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbJustificativa = new System.Windows.Forms.RichTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panelExterno.SuspendLayout();
            this.panelBotoes.SuspendLayout();
            this.panelDados.SuspendLayout();
            this.SuspendLayout();
            // 
            // btCancelar
            // 
            this.btCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancelar.Location = new System.Drawing.Point(529, 10);
            this.btCancelar.Margin = new System.Windows.Forms.Padding(3, 10, 0, 0);
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Size = new System.Drawing.Size(74, 22);
            this.btCancelar.TabIndex = 1;
            this.btCancelar.Text = "Cancelar";
            this.btCancelar.UseVisualStyleBackColor = true;
            // 
            // btOk
            // 
            this.btOk.Location = new System.Drawing.Point(446, 10);
            this.btOk.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(77, 22);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "OK";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // panelExterno
            // 
            this.panelExterno.AutoSize = true;
            this.panelExterno.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelExterno.ColumnCount = 1;
            this.panelExterno.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.panelExterno.Controls.Add(this.panelBotoes, 0, 1);
            this.panelExterno.Controls.Add(this.panelDados, 0, 0);
            this.panelExterno.Location = new System.Drawing.Point(0, 0);
            this.panelExterno.Margin = new System.Windows.Forms.Padding(0);
            this.panelExterno.Name = "panelExterno";
            this.panelExterno.Padding = new System.Windows.Forms.Padding(4);
            this.panelExterno.RowCount = 2;
            this.panelExterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelExterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelExterno.Size = new System.Drawing.Size(611, 388);
            this.panelExterno.TabIndex = 0;
            // 
            // panelBotoes
            // 
            this.panelBotoes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBotoes.Controls.Add(this.btCancelar);
            this.panelBotoes.Controls.Add(this.btOk);
            this.panelBotoes.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.panelBotoes.Location = new System.Drawing.Point(4, 351);
            this.panelBotoes.Margin = new System.Windows.Forms.Padding(0);
            this.panelBotoes.Name = "panelBotoes";
            this.panelBotoes.Size = new System.Drawing.Size(603, 33);
            this.panelBotoes.TabIndex = 1;
            this.panelBotoes.WrapContents = false;
            // 
            // panelDados
            // 
            this.panelDados.BackColor = System.Drawing.Color.White;
            this.panelDados.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDados.Controls.Add(this.label3);
            this.panelDados.Controls.Add(this.tbJustificativa);
            this.panelDados.Controls.Add(this.tbValorTotalAjustado);
            this.panelDados.Controls.Add(this.label2);
            this.panelDados.Controls.Add(this.tbValorAjuste);
            this.panelDados.Controls.Add(this.label1);
            this.panelDados.Controls.Add(this.tbValorTotal);
            this.panelDados.Controls.Add(this.lbValorTotal);
            this.panelDados.Controls.Add(this.tbValorServicos);
            this.panelDados.Controls.Add(this.lbValorServicos);
            this.panelDados.Controls.Add(this.tbValorMateriais);
            this.panelDados.Controls.Add(this.lbValorMateriais);
            this.panelDados.Location = new System.Drawing.Point(4, 4);
            this.panelDados.Margin = new System.Windows.Forms.Padding(0);
            this.panelDados.Name = "panelDados";
            this.panelDados.Padding = new System.Windows.Forms.Padding(10);
            this.panelDados.Size = new System.Drawing.Size(603, 347);
            this.panelDados.TabIndex = 0;
            // 
            // tbValorTotal
            // 
            this.tbValorTotal.AllowedDecimalPlaces = 2;
            this.tbValorTotal.AllowGroupSeparator = false;
            this.tbValorTotal.AllowNegative = false;
            this.tbValorTotal.AllowSpace = false;
            this.tbValorTotal.CustomFormat = null;
            this.tbValorTotal.Enabled = false;
            this.tbValorTotal.Location = new System.Drawing.Point(131, 71);
            this.tbValorTotal.Name = "tbValorTotal";
            this.tbValorTotal.Size = new System.Drawing.Size(88, 21);
            this.tbValorTotal.TabIndex = 5;
            // 
            // lbValorTotal
            // 
            this.lbValorTotal.AutoSize = true;
            this.lbValorTotal.Location = new System.Drawing.Point(18, 74);
            this.lbValorTotal.Name = "lbValorTotal";
            this.lbValorTotal.Size = new System.Drawing.Size(60, 13);
            this.lbValorTotal.TabIndex = 4;
            this.lbValorTotal.Text = "Valor total:";
            // 
            // tbValorServicos
            // 
            this.tbValorServicos.AllowedDecimalPlaces = 2;
            this.tbValorServicos.AllowGroupSeparator = false;
            this.tbValorServicos.AllowNegative = false;
            this.tbValorServicos.AllowSpace = false;
            this.tbValorServicos.CustomFormat = null;
            this.tbValorServicos.Enabled = false;
            this.tbValorServicos.Location = new System.Drawing.Point(131, 44);
            this.tbValorServicos.Name = "tbValorServicos";
            this.tbValorServicos.Size = new System.Drawing.Size(88, 21);
            this.tbValorServicos.TabIndex = 3;
            // 
            // lbValorServicos
            // 
            this.lbValorServicos.AutoSize = true;
            this.lbValorServicos.Location = new System.Drawing.Point(18, 47);
            this.lbValorServicos.Name = "lbValorServicos";
            this.lbValorServicos.Size = new System.Drawing.Size(97, 13);
            this.lbValorServicos.TabIndex = 2;
            this.lbValorServicos.Text = "Valor dos serviços:";
            // 
            // tbValorMateriais
            // 
            this.tbValorMateriais.AllowedDecimalPlaces = 2;
            this.tbValorMateriais.AllowGroupSeparator = false;
            this.tbValorMateriais.AllowNegative = false;
            this.tbValorMateriais.AllowSpace = false;
            this.tbValorMateriais.CustomFormat = null;
            this.tbValorMateriais.Enabled = false;
            this.tbValorMateriais.Location = new System.Drawing.Point(131, 18);
            this.tbValorMateriais.Name = "tbValorMateriais";
            this.tbValorMateriais.Size = new System.Drawing.Size(88, 21);
            this.tbValorMateriais.TabIndex = 1;
            // 
            // lbValorMateriais
            // 
            this.lbValorMateriais.AutoSize = true;
            this.lbValorMateriais.Location = new System.Drawing.Point(18, 21);
            this.lbValorMateriais.Name = "lbValorMateriais";
            this.lbValorMateriais.Size = new System.Drawing.Size(101, 13);
            this.lbValorMateriais.TabIndex = 0;
            this.lbValorMateriais.Text = "Valor dos materiais:";
            // 
            // tbValorAjuste
            // 
            this.tbValorAjuste.AllowedDecimalPlaces = 2;
            this.tbValorAjuste.AllowGroupSeparator = false;
            this.tbValorAjuste.AllowNegative = true;
            this.tbValorAjuste.AllowSpace = false;
            this.tbValorAjuste.CustomFormat = null;
            this.tbValorAjuste.Location = new System.Drawing.Point(131, 98);
            this.tbValorAjuste.Name = "tbValorAjuste";
            this.tbValorAjuste.Size = new System.Drawing.Size(88, 21);
            this.tbValorAjuste.TabIndex = 7;
            this.tbValorAjuste.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 101);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Valor do ajuste:";
            // 
            // tbValorTotalAjustado
            // 
            this.tbValorTotalAjustado.AllowedDecimalPlaces = 2;
            this.tbValorTotalAjustado.AllowGroupSeparator = false;
            this.tbValorTotalAjustado.AllowNegative = false;
            this.tbValorTotalAjustado.AllowSpace = false;
            this.tbValorTotalAjustado.CustomFormat = null;
            this.tbValorTotalAjustado.Enabled = false;
            this.tbValorTotalAjustado.Location = new System.Drawing.Point(131, 125);
            this.tbValorTotalAjustado.Name = "tbValorTotalAjustado";
            this.tbValorTotalAjustado.Size = new System.Drawing.Size(88, 21);
            this.tbValorTotalAjustado.TabIndex = 9;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 128);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(105, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Valor total ajustado:";
            // 
            // tbJustificativa
            // 
            this.tbJustificativa.Location = new System.Drawing.Point(18, 198);
            this.tbJustificativa.Margin = new System.Windows.Forms.Padding(0);
            this.tbJustificativa.Name = "tbJustificativa";
            this.tbJustificativa.Size = new System.Drawing.Size(573, 136);
            this.tbJustificativa.TabIndex = 11;
            this.tbJustificativa.Text = "";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 183);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Justificativa: *";
            // 
            // AjusteDeValorDeFaturavelView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancelar;
            this.ClientSize = new System.Drawing.Size(612, 388);
            this.Controls.Add(this.panelExterno);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AjusteDeValorDeFaturavelView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "122 - Ajuste de valor de faturável";
            this.Load += new System.EventHandler(this.AjusteDeValorDeFaturavelView_Load);
            this.panelExterno.ResumeLayout(false);
            this.panelBotoes.ResumeLayout(false);
            this.panelDados.ResumeLayout(false);
            this.panelDados.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
