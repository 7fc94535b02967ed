namespace QuateVel.Views
{
    partial class VerificacaoDeFaturavelView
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
            this.btFechar = new System.Windows.Forms.Button();
            this.panelExterno = new System.Windows.Forms.TableLayoutPanel();
            this.panelBotoes = new System.Windows.Forms.FlowLayoutPanel();
            this.panelDados = new System.Windows.Forms.Panel();
            this.lbTextoJustificativas = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.picturePdfsOk = new System.Windows.Forms.PictureBox();
            this.pictureErroPdfs = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.pictureServicosOk = new System.Windows.Forms.PictureBox();
            this.pictureErroServicos = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            this.pictureRSEOk = new System.Windows.Forms.PictureBox();
            this.pictureErroRSE = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.pictureXmlsOk = new System.Windows.Forms.PictureBox();
            this.pictureErroXmls = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.picturePecasOk = new System.Windows.Forms.PictureBox();
            this.pictureErroPecas = new System.Windows.Forms.PictureBox();
            this.lbRse = new System.Windows.Forms.Label();
            this.lbNFServicos = new System.Windows.Forms.Label();
            this.lbNFPecas = new System.Windows.Forms.Label();
            this.lbPdfs = new System.Windows.Forms.Label();
            this.lbXmls = new System.Windows.Forms.Label();
            this.grid = new System.Windows.Forms.DataGridView();
            this.NumeroDaNota = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataDeEntrada = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomeDoFornecedor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CnpjDoFornecedor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorPecas = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorServicos = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IdArquivoPdf = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IdArquivoXml = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IdArquivoRSE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panelExterno.SuspendLayout();
            this.panelBotoes.SuspendLayout();
            this.panelDados.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picturePdfsOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureErroPdfs)).BeginInit();
            this.flowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureServicosOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureErroServicos)).BeginInit();
            this.flowLayoutPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureRSEOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureErroRSE)).BeginInit();
            this.flowLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureXmlsOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureErroXmls)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picturePecasOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureErroPecas)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // btFechar
            // 
            this.btFechar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btFechar.Location = new System.Drawing.Point(776, 3);
            this.btFechar.Margin = new System.Windows.Forms.Padding(3, 3, 0, 10);
            this.btFechar.Name = "btFechar";
            this.btFechar.Size = new System.Drawing.Size(75, 23);
            this.btFechar.TabIndex = 0;
            this.btFechar.Text = "Fechar";
            this.btFechar.UseVisualStyleBackColor = true;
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
            this.panelExterno.Size = new System.Drawing.Size(859, 352);
            this.panelExterno.TabIndex = 0;
            // 
            // panelBotoes
            // 
            this.panelBotoes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBotoes.Controls.Add(this.btFechar);
            this.panelBotoes.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.panelBotoes.Location = new System.Drawing.Point(4, 315);
            this.panelBotoes.Margin = new System.Windows.Forms.Padding(0);
            this.panelBotoes.Name = "panelBotoes";
            this.panelBotoes.Size = new System.Drawing.Size(851, 33);
            this.panelBotoes.TabIndex = 1;
            // 
            // panelDados
            // 
            this.panelDados.AutoSize = true;
            this.panelDados.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelDados.BackColor = System.Drawing.Color.White;
            this.panelDados.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDados.Controls.Add(this.lbTextoJustificativas);
            this.panelDados.Controls.Add(this.tableLayoutPanel1);
            this.panelDados.Controls.Add(this.grid);
            this.panelDados.Location = new System.Drawing.Point(4, 4);
            this.panelDados.Margin = new System.Windows.Forms.Padding(0);
            this.panelDados.Name = "panelDados";
            this.panelDados.Padding = new System.Windows.Forms.Padding(10);
            this.panelDados.Size = new System.Drawing.Size(851, 311);
            this.panelDados.TabIndex = 2;
            // 
            // lbTextoJustificativas
            // 
            this.lbTextoJustificativas.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbTextoJustificativas.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lbTextoJustificativas.Location = new System.Drawing.Point(141, 184);
            this.lbTextoJustificativas.Name = "lbTextoJustificativas";
            this.lbTextoJustificativas.Padding = new System.Windows.Forms.Padding(8);
            this.lbTextoJustificativas.Size = new System.Drawing.Size(698, 115);
            this.lbTextoJustificativas.TabIndex = 5;
            this.lbTextoJustificativas.Text = "lbTextoJustificativas";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel3, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel5, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel4, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbRse, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lbNFServicos, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbNFPecas, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbPdfs, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lbXmls, 0, 3);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 184);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(113, 115);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.flowLayoutPanel3.AutoSize = true;
            this.flowLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel3.Controls.Add(this.picturePdfsOk);
            this.flowLayoutPanel3.Controls.Add(this.pictureErroPdfs);
            this.flowLayoutPanel3.Location = new System.Drawing.Point(81, 49);
            this.flowLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(32, 16);
            this.flowLayoutPanel3.TabIndex = 7;
            // 
            // picturePdfsOk
            // 
            this.picturePdfsOk.Image = global::QuateVel.Properties.Resources.accept;
            this.picturePdfsOk.InitialImage = null;
            this.picturePdfsOk.Location = new System.Drawing.Point(0, 0);
            this.picturePdfsOk.Margin = new System.Windows.Forms.Padding(0);
            this.picturePdfsOk.Name = "picturePdfsOk";
            this.picturePdfsOk.Size = new System.Drawing.Size(16, 16);
            this.picturePdfsOk.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picturePdfsOk.TabIndex = 6;
            this.picturePdfsOk.TabStop = false;
            // 
            // pictureErroPdfs
            // 
            this.pictureErroPdfs.Image = global::QuateVel.Properties.Resources.error;
            this.pictureErroPdfs.InitialImage = null;
            this.pictureErroPdfs.Location = new System.Drawing.Point(16, 0);
            this.pictureErroPdfs.Margin = new System.Windows.Forms.Padding(0);
            this.pictureErroPdfs.Name = "pictureErroPdfs";
            this.pictureErroPdfs.Size = new System.Drawing.Size(16, 16);
            this.pictureErroPdfs.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureErroPdfs.TabIndex = 7;
            this.pictureErroPdfs.TabStop = false;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel2.Controls.Add(this.pictureServicosOk);
            this.flowLayoutPanel2.Controls.Add(this.pictureErroServicos);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(81, 26);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(32, 16);
            this.flowLayoutPanel2.TabIndex = 6;
            // 
            // pictureServicosOk
            // 
            this.pictureServicosOk.Image = global::QuateVel.Properties.Resources.accept;
            this.pictureServicosOk.InitialImage = null;
            this.pictureServicosOk.Location = new System.Drawing.Point(0, 0);
            this.pictureServicosOk.Margin = new System.Windows.Forms.Padding(0);
            this.pictureServicosOk.Name = "pictureServicosOk";
            this.pictureServicosOk.Size = new System.Drawing.Size(16, 16);
            this.pictureServicosOk.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureServicosOk.TabIndex = 6;
            this.pictureServicosOk.TabStop = false;
            // 
            // pictureErroServicos
            // 
            this.pictureErroServicos.Image = global::QuateVel.Properties.Resources.error;
            this.pictureErroServicos.InitialImage = null;
            this.pictureErroServicos.Location = new System.Drawing.Point(16, 0);
            this.pictureErroServicos.Margin = new System.Windows.Forms.Padding(0);
            this.pictureErroServicos.Name = "pictureErroServicos";
            this.pictureErroServicos.Size = new System.Drawing.Size(16, 16);
            this.pictureErroServicos.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureErroServicos.TabIndex = 7;
            this.pictureErroServicos.TabStop = false;
            // 
            // flowLayoutPanel5
            // 
            this.flowLayoutPanel5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.flowLayoutPanel5.AutoSize = true;
            this.flowLayoutPanel5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel5.Controls.Add(this.pictureRSEOk);
            this.flowLayoutPanel5.Controls.Add(this.pictureErroRSE);
            this.flowLayoutPanel5.Location = new System.Drawing.Point(81, 95);
            this.flowLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            this.flowLayoutPanel5.Size = new System.Drawing.Size(32, 16);
            this.flowLayoutPanel5.TabIndex = 8;
            // 
            // pictureRSEOk
            // 
            this.pictureRSEOk.Image = global::QuateVel.Properties.Resources.accept;
            this.pictureRSEOk.InitialImage = null;
            this.pictureRSEOk.Location = new System.Drawing.Point(0, 0);
            this.pictureRSEOk.Margin = new System.Windows.Forms.Padding(0);
            this.pictureRSEOk.Name = "pictureRSEOk";
            this.pictureRSEOk.Size = new System.Drawing.Size(16, 16);
            this.pictureRSEOk.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureRSEOk.TabIndex = 6;
            this.pictureRSEOk.TabStop = false;
            // 
            // pictureErroRSE
            // 
            this.pictureErroRSE.Image = global::QuateVel.Properties.Resources.error;
            this.pictureErroRSE.InitialImage = null;
            this.pictureErroRSE.Location = new System.Drawing.Point(16, 0);
            this.pictureErroRSE.Margin = new System.Windows.Forms.Padding(0);
            this.pictureErroRSE.Name = "pictureErroRSE";
            this.pictureErroRSE.Size = new System.Drawing.Size(16, 16);
            this.pictureErroRSE.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureErroRSE.TabIndex = 7;
            this.pictureErroRSE.TabStop = false;
            // 
            // flowLayoutPanel4
            // 
            this.flowLayoutPanel4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.flowLayoutPanel4.AutoSize = true;
            this.flowLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel4.Controls.Add(this.pictureXmlsOk);
            this.flowLayoutPanel4.Controls.Add(this.pictureErroXmls);
            this.flowLayoutPanel4.Location = new System.Drawing.Point(81, 72);
            this.flowLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            this.flowLayoutPanel4.Size = new System.Drawing.Size(32, 16);
            this.flowLayoutPanel4.TabIndex = 8;
            // 
            // pictureXmlsOk
            // 
            this.pictureXmlsOk.Image = global::QuateVel.Properties.Resources.accept;
            this.pictureXmlsOk.InitialImage = null;
            this.pictureXmlsOk.Location = new System.Drawing.Point(0, 0);
            this.pictureXmlsOk.Margin = new System.Windows.Forms.Padding(0);
            this.pictureXmlsOk.Name = "pictureXmlsOk";
            this.pictureXmlsOk.Size = new System.Drawing.Size(16, 16);
            this.pictureXmlsOk.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureXmlsOk.TabIndex = 6;
            this.pictureXmlsOk.TabStop = false;
            // 
            // pictureErroXmls
            // 
            this.pictureErroXmls.Image = global::QuateVel.Properties.Resources.error;
            this.pictureErroXmls.InitialImage = null;
            this.pictureErroXmls.Location = new System.Drawing.Point(16, 0);
            this.pictureErroXmls.Margin = new System.Windows.Forms.Padding(0);
            this.pictureErroXmls.Name = "pictureErroXmls";
            this.pictureErroXmls.Size = new System.Drawing.Size(16, 16);
            this.pictureErroXmls.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureErroXmls.TabIndex = 7;
            this.pictureErroXmls.TabStop = false;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.picturePecasOk);
            this.flowLayoutPanel1.Controls.Add(this.pictureErroPecas);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(81, 3);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(32, 16);
            this.flowLayoutPanel1.TabIndex = 5;
            // 
            // picturePecasOk
            // 
            this.picturePecasOk.Image = global::QuateVel.Properties.Resources.accept;
            this.picturePecasOk.InitialImage = null;
            this.picturePecasOk.Location = new System.Drawing.Point(0, 0);
            this.picturePecasOk.Margin = new System.Windows.Forms.Padding(0);
            this.picturePecasOk.Name = "picturePecasOk";
            this.picturePecasOk.Size = new System.Drawing.Size(16, 16);
            this.picturePecasOk.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picturePecasOk.TabIndex = 6;
            this.picturePecasOk.TabStop = false;
            // 
            // pictureErroPecas
            // 
            this.pictureErroPecas.Image = global::QuateVel.Properties.Resources.error;
            this.pictureErroPecas.InitialImage = null;
            this.pictureErroPecas.Location = new System.Drawing.Point(16, 0);
            this.pictureErroPecas.Margin = new System.Windows.Forms.Padding(0);
            this.pictureErroPecas.Name = "pictureErroPecas";
            this.pictureErroPecas.Size = new System.Drawing.Size(16, 16);
            this.pictureErroPecas.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureErroPecas.TabIndex = 7;
            this.pictureErroPecas.TabStop = false;
            // 
            // lbRse
            // 
            this.lbRse.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbRse.AutoSize = true;
            this.lbRse.Location = new System.Drawing.Point(3, 97);
            this.lbRse.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lbRse.Name = "lbRse";
            this.lbRse.Size = new System.Drawing.Size(70, 13);
            this.lbRse.TabIndex = 6;
            this.lbRse.Text = "Arquivo RSE:";
            // 
            // lbNFServicos
            // 
            this.lbNFServicos.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbNFServicos.AutoSize = true;
            this.lbNFServicos.Location = new System.Drawing.Point(3, 28);
            this.lbNFServicos.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lbNFServicos.Name = "lbNFServicos";
            this.lbNFServicos.Size = new System.Drawing.Size(71, 13);
            this.lbNFServicos.TabIndex = 3;
            this.lbNFServicos.Text = "NFs serviços:";
            // 
            // lbNFPecas
            // 
            this.lbNFPecas.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbNFPecas.AutoSize = true;
            this.lbNFPecas.Location = new System.Drawing.Point(3, 5);
            this.lbNFPecas.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lbNFPecas.Name = "lbNFPecas";
            this.lbNFPecas.Size = new System.Drawing.Size(60, 13);
            this.lbNFPecas.TabIndex = 2;
            this.lbNFPecas.Text = "NFs peças:";
            // 
            // lbPdfs
            // 
            this.lbPdfs.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbPdfs.AutoSize = true;
            this.lbPdfs.Location = new System.Drawing.Point(3, 51);
            this.lbPdfs.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lbPdfs.Name = "lbPdfs";
            this.lbPdfs.Size = new System.Drawing.Size(75, 13);
            this.lbPdfs.TabIndex = 4;
            this.lbPdfs.Text = "Arquivos PDF:";
            // 
            // lbXmls
            // 
            this.lbXmls.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbXmls.AutoSize = true;
            this.lbXmls.Location = new System.Drawing.Point(3, 74);
            this.lbXmls.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lbXmls.Name = "lbXmls";
            this.lbXmls.Size = new System.Drawing.Size(75, 13);
            this.lbXmls.TabIndex = 5;
            this.lbXmls.Text = "Arquivos XML:";
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToResizeColumns = false;
            this.grid.AllowUserToResizeRows = false;
            this.grid.AutoGenerateColumns = false;
            this.grid.BackgroundColor = System.Drawing.Color.White;
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.NumeroDaNota,
            this.DataDeEntrada,
            this.NomeDoFornecedor,
            this.CnpjDoFornecedor,
            this.ValorPecas,
            this.ValorServicos,
            this.IdArquivoPdf,
            this.IdArquivoXml,
            this.IdArquivoRSE});
            this.grid.DataSource = this.bindingSource;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Blue;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grid.DefaultCellStyle = dataGridViewCellStyle3;
            this.grid.GridColor = System.Drawing.SystemColors.ControlLight;
            this.grid.Location = new System.Drawing.Point(10, 10);
            this.grid.Margin = new System.Windows.Forms.Padding(0);
            this.grid.MultiSelect = false;
            this.grid.Name = "grid";
            this.grid.RowHeadersVisible = false;
            this.grid.RowHeadersWidth = 16;
            this.grid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.grid.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid.RowTemplate.Height = 18;
            this.grid.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid.ShowCellToolTips = false;
            this.grid.ShowEditingIcon = false;
            this.grid.Size = new System.Drawing.Size(829, 163);
            this.grid.TabIndex = 4;
            // 
            // NumeroDaNota
            // 
            this.NumeroDaNota.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.NumeroDaNota.DataPropertyName = "NumeroDaNota";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Format = "#";
            this.NumeroDaNota.DefaultCellStyle = dataGridViewCellStyle4;
            this.NumeroDaNota.HeaderText = "NF";
            this.NumeroDaNota.Name = "NumeroDaNota";
            this.NumeroDaNota.ReadOnly = true;
            this.NumeroDaNota.Width = 60;
            // 
            // DataDeEntrada
            // 
            this.DataDeEntrada.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DataDeEntrada.DataPropertyName = "DataDeEntrada";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.Format = "dd/MM/yyyy";
            this.DataDeEntrada.DefaultCellStyle = dataGridViewCellStyle5;
            this.DataDeEntrada.HeaderText = "Data_Entrada";
            this.DataDeEntrada.Name = "DataDeEntrada";
            this.DataDeEntrada.ReadOnly = true;
            this.DataDeEntrada.Width = 70;
            // 
            // NomeDoFornecedor
            // 
            this.NomeDoFornecedor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.NomeDoFornecedor.DataPropertyName = "NomeDoFornecedor";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NomeDoFornecedor.DefaultCellStyle = dataGridViewCellStyle6;
            this.NomeDoFornecedor.HeaderText = "Fornecedor";
            this.NomeDoFornecedor.Name = "NomeDoFornecedor";
            this.NomeDoFornecedor.ReadOnly = true;
            // 
            // CnpjDoFornecedor
            // 
            this.CnpjDoFornecedor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.CnpjDoFornecedor.DataPropertyName = "CnpjDoFornecedor";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.CnpjDoFornecedor.DefaultCellStyle = dataGridViewCellStyle7;
            this.CnpjDoFornecedor.HeaderText = "Cnpj";
            this.CnpjDoFornecedor.Name = "CnpjDoFornecedor";
            this.CnpjDoFornecedor.ReadOnly = true;
            this.CnpjDoFornecedor.Width = 120;
            // 
            // ValorPecas
            // 
            this.ValorPecas.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ValorPecas.DataPropertyName = "ValorPecas";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.Format = "#,##0.00";
            this.ValorPecas.DefaultCellStyle = dataGridViewCellStyle8;
            this.ValorPecas.HeaderText = "Valor_Peças";
            this.ValorPecas.Name = "ValorPecas";
            this.ValorPecas.ReadOnly = true;
            this.ValorPecas.Width = 80;
            // 
            // ValorServicos
            // 
            this.ValorServicos.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ValorServicos.DataPropertyName = "ValorServicos";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle9.Format = "#,##0.00";
            this.ValorServicos.DefaultCellStyle = dataGridViewCellStyle9;
            this.ValorServicos.HeaderText = "Valor_Serviços";
            this.ValorServicos.Name = "ValorServicos";
            this.ValorServicos.ReadOnly = true;
            this.ValorServicos.Width = 80;
            // 
            // IdArquivoPdf
            // 
            this.IdArquivoPdf.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.IdArquivoPdf.DataPropertyName = "IdArquivoPdf";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.Format = "#";
            this.IdArquivoPdf.DefaultCellStyle = dataGridViewCellStyle10;
            this.IdArquivoPdf.HeaderText = "Arquivo_Pdf";
            this.IdArquivoPdf.Name = "IdArquivoPdf";
            this.IdArquivoPdf.ReadOnly = true;
            this.IdArquivoPdf.Width = 60;
            // 
            // IdArquivoXml
            // 
            this.IdArquivoXml.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.IdArquivoXml.DataPropertyName = "IdArquivoXml";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.Format = "#";
            this.IdArquivoXml.DefaultCellStyle = dataGridViewCellStyle11;
            this.IdArquivoXml.HeaderText = "Arquivo_Xml";
            this.IdArquivoXml.Name = "IdArquivoXml";
            this.IdArquivoXml.ReadOnly = true;
            this.IdArquivoXml.Width = 60;
            // 
            // IdArquivoRSE
            // 
            this.IdArquivoRSE.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.IdArquivoRSE.DataPropertyName = "IdArquivoRSE";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle12.Format = "#";
            this.IdArquivoRSE.DefaultCellStyle = dataGridViewCellStyle12;
            this.IdArquivoRSE.HeaderText = "Arquivo_RSE";
            this.IdArquivoRSE.Name = "IdArquivoRSE";
            this.IdArquivoRSE.ReadOnly = true;
            this.IdArquivoRSE.Width = 60;
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(QuateVel.ViewModels.VerificacaoDeFaturavelViewModel.Detalhe);
            // 
            // VerificacaoDeFaturavelView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btFechar;
            this.ClientSize = new System.Drawing.Size(861, 353);
            this.Controls.Add(this.panelExterno);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VerificacaoDeFaturavelView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "122 - Verificação de requisitos para faturamento";
            this.Load += new System.EventHandler(this.VerificacaoDeFaturavelView_Load);
            this.panelExterno.ResumeLayout(false);
            this.panelExterno.PerformLayout();
            this.panelBotoes.ResumeLayout(false);
            this.panelDados.ResumeLayout(false);
            this.panelDados.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picturePdfsOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureErroPdfs)).EndInit();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureServicosOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureErroServicos)).EndInit();
            this.flowLayoutPanel5.ResumeLayout(false);
            this.flowLayoutPanel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureRSEOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureErroRSE)).EndInit();
            this.flowLayoutPanel4.ResumeLayout(false);
            this.flowLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureXmlsOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureErroXmls)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picturePecasOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureErroPecas)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btFechar;
        private System.Windows.Forms.TableLayoutPanel panelExterno;
        private System.Windows.Forms.FlowLayoutPanel panelBotoes;
        private System.Windows.Forms.DataGridView grid;
        private System.Windows.Forms.BindingSource bindingSource;
        private System.Windows.Forms.Panel panelDados;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumeroDaNota;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataDeEntrada;
        private System.Windows.Forms.DataGridViewTextBoxColumn NomeDoFornecedor;
        private System.Windows.Forms.DataGridViewTextBoxColumn CnpjDoFornecedor;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValorPecas;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValorServicos;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdArquivoPdf;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdArquivoXml;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdArquivoRSE;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lbNFServicos;
        private System.Windows.Forms.Label lbNFPecas;
        private System.Windows.Forms.Label lbRse;
        private System.Windows.Forms.Label lbPdfs;
        private System.Windows.Forms.Label lbXmls;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.PictureBox picturePecasOk;
        private System.Windows.Forms.PictureBox pictureErroPecas;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.PictureBox picturePdfsOk;
        private System.Windows.Forms.PictureBox pictureErroPdfs;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.PictureBox pictureServicosOk;
        private System.Windows.Forms.PictureBox pictureErroServicos;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
        private System.Windows.Forms.PictureBox pictureRSEOk;
        private System.Windows.Forms.PictureBox pictureErroRSE;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
        private System.Windows.Forms.PictureBox pictureXmlsOk;
        private System.Windows.Forms.PictureBox pictureErroXmls;
        private System.Windows.Forms.Label lbTextoJustificativas;
    }
}
