using System.Windows.Forms;

namespace QuateVel.Views
{
    partial class SegmentosDeFaturavelView
    {
        private System.ComponentModel.IContainer components = null;
        private Button btCancelar;
        private Button btOk;
        private TableLayoutPanel layoutExterno;
        private FlowLayoutPanel panelBotoes;
        private Panel panelDados;
        private GRBase.components.NumericTextBox tbValorMateriais1;
        private GRBase.components.NumericTextBox tbValorServicos1;
        private GRBase.components.NumericTextBox tbValorMateriais2;
        private TableLayoutPanel layoutInterno;
        private Label label4;
        private Label label3;
        private Label label1;
        private Label Vencimento;
        private Label label2;
        private GRBase.components.DateTextBox tbDataDeVencimento2;
        private GRBase.components.NumericTextBox tbValorServicos2;
        private Label lbValorTotalOriginal;
        private Label label12;
        private Label label11;
        private Label label10;
        private Label lbValorServicosOriginal;
        private Label label5;
        private Label lbValorMateriaisOriginal;
        private Label lbSituacaoOriginal;
        private Label lbDataDeVencimentoOriginal;
        private GRBase.components.DateTextBox tbDataDeVencimento1;
        private Label lbValorTotal1;
        private ComboBox cbSituacao2;
        private ComboBox cbSituacao1;
        private Label lbValorTotal2;
        private Label lbValorTotalMateriais;
        private Label lbValorTotalServicos;
        private Label lbValorTotal;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btCancelar = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.layoutExterno = new System.Windows.Forms.TableLayoutPanel();
            this.panelBotoes = new System.Windows.Forms.FlowLayoutPanel();
            this.panelDados = new System.Windows.Forms.Panel();
            this.layoutInterno = new System.Windows.Forms.TableLayoutPanel();
            this.lbValorTotal1 = new System.Windows.Forms.Label();
            this.cbSituacao2 = new System.Windows.Forms.ComboBox();
            this.cbSituacao1 = new System.Windows.Forms.ComboBox();
            this.tbDataDeVencimento2 = new GRBase.components.DateTextBox();
            this.tbValorServicos2 = new GRBase.components.NumericTextBox();
            this.lbValorTotalOriginal = new System.Windows.Forms.Label();
            this.tbValorMateriais2 = new GRBase.components.NumericTextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tbValorServicos1 = new GRBase.components.NumericTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbValorMateriais1 = new GRBase.components.NumericTextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.lbValorServicosOriginal = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lbValorMateriaisOriginal = new System.Windows.Forms.Label();
            this.lbSituacaoOriginal = new System.Windows.Forms.Label();
            this.lbDataDeVencimentoOriginal = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.Vencimento = new System.Windows.Forms.Label();
            this.tbDataDeVencimento1 = new GRBase.components.DateTextBox();
            this.lbValorTotal2 = new System.Windows.Forms.Label();
            this.lbValorTotalMateriais = new System.Windows.Forms.Label();
            this.lbValorTotalServicos = new System.Windows.Forms.Label();
            this.lbValorTotal = new System.Windows.Forms.Label();
            this.layoutExterno.SuspendLayout();
            this.panelBotoes.SuspendLayout();
            this.panelDados.SuspendLayout();
            this.layoutInterno.SuspendLayout();
            this.SuspendLayout();
            // 
            // btCancelar
            // 
            this.btCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancelar.Location = new System.Drawing.Point(665, 10);
            this.btCancelar.Margin = new System.Windows.Forms.Padding(3, 10, 0, 0);
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Size = new System.Drawing.Size(74, 22);
            this.btCancelar.TabIndex = 1;
            this.btCancelar.Text = "Cancelar";
            this.btCancelar.UseVisualStyleBackColor = true;
            // 
            // btOk
            // 
            this.btOk.Location = new System.Drawing.Point(582, 10);
            this.btOk.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(77, 22);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "OK";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(btOk_Click);
            // 
            // layoutExterno
            // 
            this.layoutExterno.AutoSize = true;
            this.layoutExterno.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.layoutExterno.ColumnCount = 1;
            this.layoutExterno.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutExterno.Controls.Add(this.panelBotoes, 0, 1);
            this.layoutExterno.Controls.Add(this.panelDados, 0, 0);
            this.layoutExterno.Location = new System.Drawing.Point(0, 0);
            this.layoutExterno.Margin = new System.Windows.Forms.Padding(0);
            this.layoutExterno.Name = "layoutExterno";
            this.layoutExterno.Padding = new System.Windows.Forms.Padding(4);
            this.layoutExterno.RowCount = 2;
            this.layoutExterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutExterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutExterno.Size = new System.Drawing.Size(747, 213);
            this.layoutExterno.TabIndex = 0;
            // 
            // panelBotoes
            // 
            this.panelBotoes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBotoes.Controls.Add(this.btCancelar);
            this.panelBotoes.Controls.Add(this.btOk);
            this.panelBotoes.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.panelBotoes.Location = new System.Drawing.Point(4, 176);
            this.panelBotoes.Margin = new System.Windows.Forms.Padding(0);
            this.panelBotoes.Name = "panelBotoes";
            this.panelBotoes.Size = new System.Drawing.Size(739, 33);
            this.panelBotoes.TabIndex = 1;
            this.panelBotoes.WrapContents = false;
            // 
            // panelDados
            // 
            this.panelDados.AutoSize = true;
            this.panelDados.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelDados.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelDados.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDados.Controls.Add(this.layoutInterno);
            this.panelDados.Location = new System.Drawing.Point(4, 4);
            this.panelDados.Margin = new System.Windows.Forms.Padding(0);
            this.panelDados.Name = "panelDados";
            this.panelDados.Padding = new System.Windows.Forms.Padding(10);
            this.panelDados.Size = new System.Drawing.Size(739, 172);
            this.panelDados.TabIndex = 0;
            // 
            // layoutInterno
            // 
            this.layoutInterno.BackColor = System.Drawing.Color.WhiteSmoke;
            this.layoutInterno.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.layoutInterno.ColumnCount = 6;
            this.layoutInterno.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutInterno.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutInterno.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutInterno.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutInterno.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutInterno.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutInterno.Controls.Add(this.lbValorTotal1, 5, 3);
            this.layoutInterno.Controls.Add(this.cbSituacao2, 2, 4);
            this.layoutInterno.Controls.Add(this.cbSituacao1, 2, 3);
            this.layoutInterno.Controls.Add(this.tbDataDeVencimento2, 1, 4);
            this.layoutInterno.Controls.Add(this.tbValorServicos2, 4, 4);
            this.layoutInterno.Controls.Add(this.lbValorTotalOriginal, 5, 2);
            this.layoutInterno.Controls.Add(this.tbValorMateriais2, 3, 4);
            this.layoutInterno.Controls.Add(this.label12, 0, 5);
            this.layoutInterno.Controls.Add(this.tbValorServicos1, 4, 3);
            this.layoutInterno.Controls.Add(this.label11, 0, 4);
            this.layoutInterno.Controls.Add(this.tbValorMateriais1, 3, 3);
            this.layoutInterno.Controls.Add(this.label10, 0, 3);
            this.layoutInterno.Controls.Add(this.lbValorServicosOriginal, 4, 2);
            this.layoutInterno.Controls.Add(this.label5, 0, 2);
            this.layoutInterno.Controls.Add(this.lbValorMateriaisOriginal, 3, 2);
            this.layoutInterno.Controls.Add(this.lbSituacaoOriginal, 2, 2);
            this.layoutInterno.Controls.Add(this.lbDataDeVencimentoOriginal, 1, 2);
            this.layoutInterno.Controls.Add(this.label4, 5, 0);
            this.layoutInterno.Controls.Add(this.label3, 4, 0);
            this.layoutInterno.Controls.Add(this.label2, 3, 0);
            this.layoutInterno.Controls.Add(this.label1, 2, 0);
            this.layoutInterno.Controls.Add(this.Vencimento, 1, 0);
            this.layoutInterno.Controls.Add(this.tbDataDeVencimento1, 1, 3);
            this.layoutInterno.Controls.Add(this.lbValorTotal2, 5, 4);
            this.layoutInterno.Controls.Add(this.lbValorTotalMateriais, 3, 5);
            this.layoutInterno.Controls.Add(this.lbValorTotalServicos, 4, 5);
            this.layoutInterno.Controls.Add(this.lbValorTotal, 5, 5);
            this.layoutInterno.Location = new System.Drawing.Point(10, 10);
            this.layoutInterno.Name = "layoutInterno";
            this.layoutInterno.RowCount = 6;
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.Size = new System.Drawing.Size(714, 147);
            this.layoutInterno.TabIndex = 0;
            // 
            // lbValorTotal1
            // 
            this.lbValorTotal1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbValorTotal1.AutoSize = true;
            this.lbValorTotal1.Location = new System.Drawing.Point(621, 67);
            this.lbValorTotal1.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.lbValorTotal1.MinimumSize = new System.Drawing.Size(88, 0);
            this.lbValorTotal1.Name = "lbValorTotal1";
            this.lbValorTotal1.Size = new System.Drawing.Size(88, 13);
            this.lbValorTotal1.TabIndex = 16;
            this.lbValorTotal1.Text = "0,00";
            this.lbValorTotal1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbSituacao2
            // 
            this.cbSituacao2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSituacao2.FormattingEnabled = true;
            this.cbSituacao2.Location = new System.Drawing.Point(168, 92);
            this.cbSituacao2.Name = "cbSituacao2";
            this.cbSituacao2.Size = new System.Drawing.Size(232, 21);
            this.cbSituacao2.TabIndex = 19;
            this.cbSituacao2.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // cbSituacao1
            // 
            this.cbSituacao1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSituacao1.FormattingEnabled = true;
            this.cbSituacao1.Location = new System.Drawing.Point(168, 63);
            this.cbSituacao1.Name = "cbSituacao1";
            this.cbSituacao1.Size = new System.Drawing.Size(232, 21);
            this.cbSituacao1.TabIndex = 13;
            this.cbSituacao1.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // tbDataDeVencimento2
            // 
            this.tbDataDeVencimento2.Location = new System.Drawing.Point(56, 92);
            this.tbDataDeVencimento2.Name = "tbDataDeVencimento2";
            this.tbDataDeVencimento2.Size = new System.Drawing.Size(104, 21);
            this.tbDataDeVencimento2.TabIndex = 18;
            // 
            // tbValorServicos2
            // 
            this.tbValorServicos2.AllowedDecimalPlaces = 2;
            this.tbValorServicos2.AllowGroupSeparator = false;
            this.tbValorServicos2.AllowNegative = false;
            this.tbValorServicos2.AllowSpace = false;
            this.tbValorServicos2.CustomFormat = null;
            this.tbValorServicos2.Location = new System.Drawing.Point(504, 92);
            this.tbValorServicos2.Name = "tbValorServicos2";
            this.tbValorServicos2.Size = new System.Drawing.Size(88, 21);
            this.tbValorServicos2.TabIndex = 21;
            this.tbValorServicos2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValorServicos2.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // lbValorTotalOriginal
            // 
            this.lbValorTotalOriginal.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbValorTotalOriginal.AutoSize = true;
            this.lbValorTotalOriginal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbValorTotalOriginal.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lbValorTotalOriginal.Location = new System.Drawing.Point(621, 38);
            this.lbValorTotalOriginal.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.lbValorTotalOriginal.MinimumSize = new System.Drawing.Size(88, 0);
            this.lbValorTotalOriginal.Name = "lbValorTotalOriginal";
            this.lbValorTotalOriginal.Size = new System.Drawing.Size(88, 13);
            this.lbValorTotalOriginal.TabIndex = 10;
            this.lbValorTotalOriginal.Text = "0,00";
            this.lbValorTotalOriginal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbValorMateriais2
            // 
            this.tbValorMateriais2.AllowedDecimalPlaces = 2;
            this.tbValorMateriais2.AllowGroupSeparator = false;
            this.tbValorMateriais2.AllowNegative = false;
            this.tbValorMateriais2.AllowSpace = false;
            this.tbValorMateriais2.CustomFormat = null;
            this.tbValorMateriais2.Location = new System.Drawing.Point(408, 92);
            this.tbValorMateriais2.Name = "tbValorMateriais2";
            this.tbValorMateriais2.Size = new System.Drawing.Size(88, 21);
            this.tbValorMateriais2.TabIndex = 20;
            this.tbValorMateriais2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValorMateriais2.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(5, 125);
            this.label12.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(31, 13);
            this.label12.TabIndex = 23;
            this.label12.Text = "Total";
            // 
            // tbValorServicos1
            // 
            this.tbValorServicos1.AllowedDecimalPlaces = 2;
            this.tbValorServicos1.AllowGroupSeparator = false;
            this.tbValorServicos1.AllowNegative = false;
            this.tbValorServicos1.AllowSpace = false;
            this.tbValorServicos1.CustomFormat = null;
            this.tbValorServicos1.Location = new System.Drawing.Point(504, 63);
            this.tbValorServicos1.Name = "tbValorServicos1";
            this.tbValorServicos1.Size = new System.Drawing.Size(88, 21);
            this.tbValorServicos1.TabIndex = 15;
            this.tbValorServicos1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValorServicos1.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(5, 96);
            this.label11.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(42, 13);
            this.label11.TabIndex = 17;
            this.label11.Text = "Parte 2";
            // 
            // tbValorMateriais1
            // 
            this.tbValorMateriais1.AllowedDecimalPlaces = 2;
            this.tbValorMateriais1.AllowGroupSeparator = false;
            this.tbValorMateriais1.AllowNegative = false;
            this.tbValorMateriais1.AllowSpace = false;
            this.tbValorMateriais1.CustomFormat = null;
            this.tbValorMateriais1.Location = new System.Drawing.Point(408, 63);
            this.tbValorMateriais1.Name = "tbValorMateriais1";
            this.tbValorMateriais1.Size = new System.Drawing.Size(88, 21);
            this.tbValorMateriais1.TabIndex = 14;
            this.tbValorMateriais1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValorMateriais1.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(5, 67);
            this.label10.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(42, 13);
            this.label10.TabIndex = 11;
            this.label10.Text = "Parte 1";
            // 
            // lbValorServicosOriginal
            // 
            this.lbValorServicosOriginal.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbValorServicosOriginal.AutoSize = true;
            this.lbValorServicosOriginal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbValorServicosOriginal.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lbValorServicosOriginal.Location = new System.Drawing.Point(504, 38);
            this.lbValorServicosOriginal.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.lbValorServicosOriginal.MinimumSize = new System.Drawing.Size(88, 0);
            this.lbValorServicosOriginal.Name = "lbValorServicosOriginal";
            this.lbValorServicosOriginal.Size = new System.Drawing.Size(88, 13);
            this.lbValorServicosOriginal.TabIndex = 9;
            this.lbValorServicosOriginal.Text = "0,00";
            this.lbValorServicosOriginal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(5, 38);
            this.label5.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(43, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Original";
            // 
            // lbValorMateriaisOriginal
            // 
            this.lbValorMateriaisOriginal.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbValorMateriaisOriginal.AutoSize = true;
            this.lbValorMateriaisOriginal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbValorMateriaisOriginal.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lbValorMateriaisOriginal.Location = new System.Drawing.Point(408, 38);
            this.lbValorMateriaisOriginal.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.lbValorMateriaisOriginal.MinimumSize = new System.Drawing.Size(88, 0);
            this.lbValorMateriaisOriginal.Name = "lbValorMateriaisOriginal";
            this.lbValorMateriaisOriginal.Size = new System.Drawing.Size(88, 13);
            this.lbValorMateriaisOriginal.TabIndex = 8;
            this.lbValorMateriaisOriginal.Text = "0,00";
            this.lbValorMateriaisOriginal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbSituacaoOriginal
            // 
            this.lbSituacaoOriginal.AutoSize = true;
            this.lbSituacaoOriginal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbSituacaoOriginal.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lbSituacaoOriginal.Location = new System.Drawing.Point(168, 38);
            this.lbSituacaoOriginal.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.lbSituacaoOriginal.Name = "lbSituacaoOriginal";
            this.lbSituacaoOriginal.Size = new System.Drawing.Size(48, 13);
            this.lbSituacaoOriginal.TabIndex = 7;
            this.lbSituacaoOriginal.Text = "Situação";
            // 
            // lbDataDeVencimentoOriginal
            // 
            this.lbDataDeVencimentoOriginal.AutoSize = true;
            this.lbDataDeVencimentoOriginal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbDataDeVencimentoOriginal.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lbDataDeVencimentoOriginal.Location = new System.Drawing.Point(56, 38);
            this.lbDataDeVencimentoOriginal.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.lbDataDeVencimentoOriginal.MinimumSize = new System.Drawing.Size(91, 0);
            this.lbDataDeVencimentoOriginal.Name = "lbDataDeVencimentoOriginal";
            this.lbDataDeVencimentoOriginal.Size = new System.Drawing.Size(91, 13);
            this.lbDataDeVencimentoOriginal.TabIndex = 6;
            this.lbDataDeVencimentoOriginal.Text = "dd/MM/yyyy";
            this.lbDataDeVencimentoOriginal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(651, 9);
            this.label4.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(58, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Valor Total";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(518, 9);
            this.label3.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Valor Serviços";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(434, 9);
            this.label2.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Valor Peças";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(260, 9);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Situação";
            // 
            // Vencimento
            // 
            this.Vencimento.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Vencimento.AutoSize = true;
            this.Vencimento.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Vencimento.Location = new System.Drawing.Point(77, 9);
            this.Vencimento.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.Vencimento.Name = "Vencimento";
            this.Vencimento.Size = new System.Drawing.Size(62, 13);
            this.Vencimento.TabIndex = 0;
            this.Vencimento.Text = "Vencimento";
            // 
            // tbDataDeVencimento1
            // 
            this.tbDataDeVencimento1.Location = new System.Drawing.Point(56, 63);
            this.tbDataDeVencimento1.Name = "tbDataDeVencimento1";
            this.tbDataDeVencimento1.Size = new System.Drawing.Size(104, 21);
            this.tbDataDeVencimento1.TabIndex = 12;
            // 
            // lbValorTotal2
            // 
            this.lbValorTotal2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbValorTotal2.AutoSize = true;
            this.lbValorTotal2.Location = new System.Drawing.Point(621, 96);
            this.lbValorTotal2.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.lbValorTotal2.MinimumSize = new System.Drawing.Size(88, 0);
            this.lbValorTotal2.Name = "lbValorTotal2";
            this.lbValorTotal2.Size = new System.Drawing.Size(88, 13);
            this.lbValorTotal2.TabIndex = 22;
            this.lbValorTotal2.Text = "0,00";
            this.lbValorTotal2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbValorTotalMateriais
            // 
            this.lbValorTotalMateriais.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbValorTotalMateriais.AutoSize = true;
            this.lbValorTotalMateriais.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbValorTotalMateriais.Location = new System.Drawing.Point(408, 125);
            this.lbValorTotalMateriais.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.lbValorTotalMateriais.MinimumSize = new System.Drawing.Size(88, 0);
            this.lbValorTotalMateriais.Name = "lbValorTotalMateriais";
            this.lbValorTotalMateriais.Size = new System.Drawing.Size(88, 13);
            this.lbValorTotalMateriais.TabIndex = 24;
            this.lbValorTotalMateriais.Text = "0,00";
            this.lbValorTotalMateriais.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbValorTotalServicos
            // 
            this.lbValorTotalServicos.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbValorTotalServicos.AutoSize = true;
            this.lbValorTotalServicos.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbValorTotalServicos.Location = new System.Drawing.Point(504, 125);
            this.lbValorTotalServicos.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.lbValorTotalServicos.MinimumSize = new System.Drawing.Size(88, 0);
            this.lbValorTotalServicos.Name = "lbValorTotalServicos";
            this.lbValorTotalServicos.Size = new System.Drawing.Size(88, 13);
            this.lbValorTotalServicos.TabIndex = 25;
            this.lbValorTotalServicos.Text = "0,00";
            this.lbValorTotalServicos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbValorTotal
            // 
            this.lbValorTotal.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbValorTotal.AutoSize = true;
            this.lbValorTotal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbValorTotal.Location = new System.Drawing.Point(621, 125);
            this.lbValorTotal.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.lbValorTotal.MinimumSize = new System.Drawing.Size(88, 0);
            this.lbValorTotal.Name = "lbValorTotal";
            this.lbValorTotal.Size = new System.Drawing.Size(88, 13);
            this.lbValorTotal.TabIndex = 26;
            this.lbValorTotal.Text = "0,00";
            this.lbValorTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SegmentosDeFaturavelView
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancelar;
            this.ClientSize = new System.Drawing.Size(748, 214);
            this.Controls.Add(this.layoutExterno);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SegmentosDeFaturavelView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "122 - Segmentação de faturável";
            this.Load += new System.EventHandler(this.SegmentosDeFaturavelView_Load);
            this.layoutExterno.ResumeLayout(false);
            this.layoutExterno.PerformLayout();
            this.panelBotoes.ResumeLayout(false);
            this.panelDados.ResumeLayout(false);
            this.layoutInterno.ResumeLayout(false);
            this.layoutInterno.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
