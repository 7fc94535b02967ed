namespace QuateVel.Views {
    partial class ItemDeContratoDeServicosView {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemDeContratoDeServicosView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tbValorTotal = new GRBase.components.NumericTextBox();
            this.cbFormaDeRemuneracao = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbNomeDoServico = new System.Windows.Forms.TextBox();
            this.btSelecionarServico = new System.Windows.Forms.Button();
            this.btCancelar = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.panelExterno = new System.Windows.Forms.Panel();
            this.panelBotoes = new System.Windows.Forms.Panel();
            this.panelDados = new System.Windows.Forms.Panel();
            this.pnCronogramaPagamentos = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.lbValorTotalDasParcelas = new System.Windows.Forms.Label();
            this.gridParcelas = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Situacao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroDaNotaFiscal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.valorDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.menuDeContexto = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnIncluirParcela = new System.Windows.Forms.ToolStripMenuItem();
            this.mnExcluirParcela = new System.Windows.Forms.ToolStripMenuItem();
            this.mnAutorizarFaturamento = new System.Windows.Forms.ToolStripMenuItem();
            this.mnDesautorizarFaturamento = new System.Windows.Forms.ToolStripMenuItem();
            this.mnCancelarParcela = new System.Windows.Forms.ToolStripMenuItem();
            this.parcelasBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.pnDiaDeVencimento = new System.Windows.Forms.Panel();
            this.btGerarParcelas = new System.Windows.Forms.Button();
            this.tbVencimentoPrimeiraFatura = new System.Windows.Forms.DateTimePicker();
            this.tbDiaDeVencimento = new GRBase.components.NumericTextBox();
            this.lbVencimentoPrimeiraFatura = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.pnTituloCronogramaDePagamentos = new System.Windows.Forms.Panel();
            this.lkExcluirParcela = new System.Windows.Forms.LinkLabel();
            this.lkIncluirParcela = new System.Windows.Forms.LinkLabel();
            this.label5 = new System.Windows.Forms.Label();
            this.pnInstrucoesParaFaturamento = new System.Windows.Forms.Panel();
            this.cbContaDeReceita = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.tbNomeDoSacado = new System.Windows.Forms.TextBox();
            this.btSelecionarSacado = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.pnComissaoRepresentante = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.tbComissao = new GRBase.components.NumericTextBox();
            this.panelDados2 = new System.Windows.Forms.Panel();
            this.lbBarra = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbAbreviaturaDaUnidadeDeMedida = new System.Windows.Forms.Label();
            this.lbValorTotal = new System.Windows.Forms.Label();
            this.panelDados1 = new System.Windows.Forms.Panel();
            this.tbIdServico = new GRBase.components.NumericTextBox();
            this.tbDescricaoParaNF = new System.Windows.Forms.TextBox();
            this.panelExterno.SuspendLayout();
            this.panelBotoes.SuspendLayout();
            this.panelDados.SuspendLayout();
            this.pnCronogramaPagamentos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridParcelas)).BeginInit();
            this.menuDeContexto.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.parcelasBindingSource)).BeginInit();
            this.pnDiaDeVencimento.SuspendLayout();
            this.pnTituloCronogramaDePagamentos.SuspendLayout();
            this.pnInstrucoesParaFaturamento.SuspendLayout();
            this.pnComissaoRepresentante.SuspendLayout();
            this.panelDados2.SuspendLayout();
            this.panelDados1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbValorTotal
            // 
            this.tbValorTotal.AllowedDecimalPlaces = 2;
            this.tbValorTotal.AllowGroupSeparator = false;
            this.tbValorTotal.AllowNegative = false;
            this.tbValorTotal.AllowSpace = false;
            this.tbValorTotal.CustomFormat = null;
            this.tbValorTotal.Location = new System.Drawing.Point(124, 76);
            this.tbValorTotal.Name = "tbValorTotal";
            this.tbValorTotal.Size = new System.Drawing.Size(102, 21);
            this.tbValorTotal.TabIndex = 4;
            this.tbValorTotal.Enter += new System.EventHandler(this.numericTextBox_Enter);
            this.tbValorTotal.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // cbFormaDeRemuneracao
            // 
            this.cbFormaDeRemuneracao.DisplayMember = "Nome";
            this.cbFormaDeRemuneracao.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFormaDeRemuneracao.Location = new System.Drawing.Point(124, 49);
            this.cbFormaDeRemuneracao.Name = "cbFormaDeRemuneracao";
            this.cbFormaDeRemuneracao.Size = new System.Drawing.Size(168, 21);
            this.cbFormaDeRemuneracao.TabIndex = 2;
            this.cbFormaDeRemuneracao.ValueMember = "Id";
            this.cbFormaDeRemuneracao.SelectedValueChanged += new System.EventHandler(this.cbFormaDeRemuneracao_SelectedValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(11, 53);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(50, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Forma: *";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(11, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(105, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Código do serviço: *";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(11, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(107, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Descrição para NF: *";
            // 
            // tbNomeDoServico
            // 
            this.tbNomeDoServico.Enabled = false;
            this.tbNomeDoServico.Location = new System.Drawing.Point(195, 13);
            this.tbNomeDoServico.MaxLength = 20;
            this.tbNomeDoServico.Name = "tbNomeDoServico";
            this.tbNomeDoServico.Size = new System.Drawing.Size(326, 21);
            this.tbNomeDoServico.TabIndex = 2;
            this.tbNomeDoServico.WordWrap = false;
            // 
            // btSelecionarServico
            // 
            this.btSelecionarServico.FlatAppearance.BorderSize = 0;
            this.btSelecionarServico.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btSelecionarServico.Image = ((System.Drawing.Image)(resources.GetObject("btSelecionarServico.Image")));
            this.btSelecionarServico.Location = new System.Drawing.Point(522, 13);
            this.btSelecionarServico.Name = "btSelecionarServico";
            this.btSelecionarServico.Size = new System.Drawing.Size(21, 21);
            this.btSelecionarServico.TabIndex = 3;
            this.btSelecionarServico.UseVisualStyleBackColor = true;
            this.btSelecionarServico.Click += new System.EventHandler(this.btSelecionarServico_Click);
            // 
            // btCancelar
            // 
            this.btCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancelar.AutoSize = true;
            this.btCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancelar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btCancelar.Location = new System.Drawing.Point(478, 15);
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Size = new System.Drawing.Size(75, 23);
            this.btCancelar.TabIndex = 1;
            this.btCancelar.Text = "&Cancelar";
            this.btCancelar.UseVisualStyleBackColor = true;
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.AutoSize = true;
            this.btOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btOk.Location = new System.Drawing.Point(397, 15);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "&OK";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // panelExterno
            // 
            this.panelExterno.AutoSize = true;
            this.panelExterno.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelExterno.Controls.Add(this.panelBotoes);
            this.panelExterno.Controls.Add(this.panelDados);
            this.panelExterno.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelExterno.Location = new System.Drawing.Point(8, 8);
            this.panelExterno.Name = "panelExterno";
            this.panelExterno.Size = new System.Drawing.Size(554, 654);
            this.panelExterno.TabIndex = 0;
            // 
            // panelBotoes
            // 
            this.panelBotoes.AutoSize = true;
            this.panelBotoes.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelBotoes.Controls.Add(this.btCancelar);
            this.panelBotoes.Controls.Add(this.btOk);
            this.panelBotoes.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBotoes.Location = new System.Drawing.Point(0, 613);
            this.panelBotoes.Name = "panelBotoes";
            this.panelBotoes.Size = new System.Drawing.Size(554, 41);
            this.panelBotoes.TabIndex = 0;
            // 
            // panelDados
            // 
            this.panelDados.AutoSize = true;
            this.panelDados.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelDados.BackColor = System.Drawing.Color.White;
            this.panelDados.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDados.Controls.Add(this.pnCronogramaPagamentos);
            this.panelDados.Controls.Add(this.pnDiaDeVencimento);
            this.panelDados.Controls.Add(this.pnTituloCronogramaDePagamentos);
            this.panelDados.Controls.Add(this.pnInstrucoesParaFaturamento);
            this.panelDados.Controls.Add(this.pnComissaoRepresentante);
            this.panelDados.Controls.Add(this.panelDados2);
            this.panelDados.Controls.Add(this.panelDados1);
            this.panelDados.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDados.Location = new System.Drawing.Point(0, 0);
            this.panelDados.Name = "panelDados";
            this.panelDados.Size = new System.Drawing.Size(554, 613);
            this.panelDados.TabIndex = 0;
            // 
            // pnCronogramaPagamentos
            // 
            this.pnCronogramaPagamentos.Controls.Add(this.label12);
            this.pnCronogramaPagamentos.Controls.Add(this.lbValorTotalDasParcelas);
            this.pnCronogramaPagamentos.Controls.Add(this.gridParcelas);
            this.pnCronogramaPagamentos.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnCronogramaPagamentos.Location = new System.Drawing.Point(0, 301);
            this.pnCronogramaPagamentos.Name = "pnCronogramaPagamentos";
            this.pnCronogramaPagamentos.Size = new System.Drawing.Size(552, 190);
            this.pnCronogramaPagamentos.TabIndex = 6;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Location = new System.Drawing.Point(398, 173);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(39, 13);
            this.label12.TabIndex = 10;
            this.label12.Text = "TOTAL";
            // 
            // lbValorTotalDasParcelas
            // 
            this.lbValorTotalDasParcelas.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lbValorTotalDasParcelas.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbValorTotalDasParcelas.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbValorTotalDasParcelas.ForeColor = System.Drawing.Color.Black;
            this.lbValorTotalDasParcelas.Location = new System.Drawing.Point(443, 170);
            this.lbValorTotalDasParcelas.Name = "lbValorTotalDasParcelas";
            this.lbValorTotalDasParcelas.Size = new System.Drawing.Size(100, 18);
            this.lbValorTotalDasParcelas.TabIndex = 9;
            this.lbValorTotalDasParcelas.Text = "0,00";
            this.lbValorTotalDasParcelas.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // gridParcelas
            // 
            this.gridParcelas.AllowUserToAddRows = false;
            this.gridParcelas.AllowUserToDeleteRows = false;
            this.gridParcelas.AllowUserToResizeColumns = false;
            this.gridParcelas.AllowUserToResizeRows = false;
            this.gridParcelas.AutoGenerateColumns = false;
            this.gridParcelas.BackgroundColor = System.Drawing.Color.White;
            this.gridParcelas.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gridParcelas.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridParcelas.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridParcelas.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gridParcelas.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Situacao,
            this.NumeroDaNotaFiscal,
            this.valorDataGridViewTextBoxColumn});
            this.gridParcelas.ContextMenuStrip = this.menuDeContexto;
            this.gridParcelas.DataSource = this.parcelasBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridParcelas.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridParcelas.GridColor = System.Drawing.SystemColors.ControlLight;
            this.gridParcelas.Location = new System.Drawing.Point(11, 0);
            this.gridParcelas.Margin = new System.Windows.Forms.Padding(0);
            this.gridParcelas.MultiSelect = false;
            this.gridParcelas.Name = "gridParcelas";
            this.gridParcelas.RowHeadersVisible = false;
            this.gridParcelas.RowHeadersWidth = 16;
            this.gridParcelas.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gridParcelas.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridParcelas.RowTemplate.Height = 18;
            this.gridParcelas.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.gridParcelas.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.gridParcelas.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.gridParcelas.Size = new System.Drawing.Size(532, 167);
            this.gridParcelas.TabIndex = 8;
            this.gridParcelas.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.gridParcelas_CellBeginEdit);
            this.gridParcelas.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gridParcelas_DataError);
            this.gridParcelas.Enter += new System.EventHandler(this.gridParcelas_Enter);
            this.gridParcelas.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridParcelas_KeyDown);
            this.gridParcelas.Leave += new System.EventHandler(this.gridParcelas_Leave);
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Column1.DataPropertyName = "VencimentoFormatado";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column1.HeaderText = "Vencimento";
            this.Column1.Name = "Column1";
            this.Column1.Width = 70;
            // 
            // Situacao
            // 
            this.Situacao.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Situacao.DataPropertyName = "Situacao";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Situacao.DefaultCellStyle = dataGridViewCellStyle4;
            this.Situacao.HeaderText = "Situação";
            this.Situacao.Name = "Situacao";
            this.Situacao.ReadOnly = true;
            this.Situacao.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // NumeroDaNotaFiscal
            // 
            this.NumeroDaNotaFiscal.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.NumeroDaNotaFiscal.DataPropertyName = "NumeroDaNotaFiscal";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.Format = "#,###";
            dataGridViewCellStyle5.NullValue = null;
            this.NumeroDaNotaFiscal.DefaultCellStyle = dataGridViewCellStyle5;
            this.NumeroDaNotaFiscal.HeaderText = "NF / RPS";
            this.NumeroDaNotaFiscal.Name = "NumeroDaNotaFiscal";
            this.NumeroDaNotaFiscal.ReadOnly = true;
            this.NumeroDaNotaFiscal.Width = 70;
            // 
            // valorDataGridViewTextBoxColumn
            // 
            this.valorDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.valorDataGridViewTextBoxColumn.DataPropertyName = "Valor";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "N2";
            dataGridViewCellStyle6.NullValue = null;
            this.valorDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle6;
            this.valorDataGridViewTextBoxColumn.HeaderText = "Valor";
            this.valorDataGridViewTextBoxColumn.Name = "valorDataGridViewTextBoxColumn";
            // 
            // menuDeContexto
            // 
            this.menuDeContexto.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnIncluirParcela,
            this.mnExcluirParcela,
            this.mnAutorizarFaturamento,
            this.mnDesautorizarFaturamento,
            this.mnCancelarParcela});
            this.menuDeContexto.Name = "menuDeContexto";
            this.menuDeContexto.Size = new System.Drawing.Size(209, 114);
            this.menuDeContexto.Opening += new System.ComponentModel.CancelEventHandler(this.menuDeContexto_Opening);
            // 
            // mnIncluirParcela
            // 
            this.mnIncluirParcela.Name = "mnIncluirParcela";
            this.mnIncluirParcela.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.mnIncluirParcela.Size = new System.Drawing.Size(208, 22);
            this.mnIncluirParcela.Text = "Incluir";
            // 
            // mnExcluirParcela
            // 
            this.mnExcluirParcela.Name = "mnExcluirParcela";
            this.mnExcluirParcela.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mnExcluirParcela.Size = new System.Drawing.Size(208, 22);
            this.mnExcluirParcela.Text = "Excluir";
            // 
            // mnAutorizarFaturamento
            // 
            this.mnAutorizarFaturamento.Name = "mnAutorizarFaturamento";
            this.mnAutorizarFaturamento.Size = new System.Drawing.Size(208, 22);
            this.mnAutorizarFaturamento.Text = "Autorizar faturamento";
            // 
            // mnDesautorizarFaturamento
            // 
            this.mnDesautorizarFaturamento.Name = "mnDesautorizarFaturamento";
            this.mnDesautorizarFaturamento.Size = new System.Drawing.Size(208, 22);
            this.mnDesautorizarFaturamento.Text = "Desautorizar faturamento";
            // 
            // mnCancelarParcela
            // 
            this.mnCancelarParcela.Name = "mnCancelarParcela";
            this.mnCancelarParcela.Size = new System.Drawing.Size(208, 22);
            this.mnCancelarParcela.Text = "Cancelar";
            // 
            // parcelasBindingSource
            // 
            this.parcelasBindingSource.DataSource = typeof(DataTransfer.DTO.ContratoDeServicosDTO.ParcelaDTO);
            // 
            // pnDiaDeVencimento
            // 
            this.pnDiaDeVencimento.AutoSize = true;
            this.pnDiaDeVencimento.Controls.Add(this.btGerarParcelas);
            this.pnDiaDeVencimento.Controls.Add(this.tbVencimentoPrimeiraFatura);
            this.pnDiaDeVencimento.Controls.Add(this.tbDiaDeVencimento);
            this.pnDiaDeVencimento.Controls.Add(this.lbVencimentoPrimeiraFatura);
            this.pnDiaDeVencimento.Controls.Add(this.label10);
            this.pnDiaDeVencimento.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnDiaDeVencimento.Location = new System.Drawing.Point(0, 274);
            this.pnDiaDeVencimento.Name = "pnDiaDeVencimento";
            this.pnDiaDeVencimento.Size = new System.Drawing.Size(552, 27);
            this.pnDiaDeVencimento.TabIndex = 4;
            // 
            // btGerarParcelas
            // 
            this.btGerarParcelas.Location = new System.Drawing.Point(398, 3);
            this.btGerarParcelas.Name = "btGerarParcelas";
            this.btGerarParcelas.Size = new System.Drawing.Size(89, 21);
            this.btGerarParcelas.TabIndex = 2;
            this.btGerarParcelas.Text = "Gerar Parcelas";
            this.btGerarParcelas.UseVisualStyleBackColor = true;
            this.btGerarParcelas.Click += new System.EventHandler(this.btGerarParcelas_Click);
            // 
            // tbVencimentoPrimeiraFatura
            // 
            this.tbVencimentoPrimeiraFatura.CustomFormat = "MMMM yyyy";
            this.tbVencimentoPrimeiraFatura.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.tbVencimentoPrimeiraFatura.Location = new System.Drawing.Point(269, 3);
            this.tbVencimentoPrimeiraFatura.Name = "tbVencimentoPrimeiraFatura";
            this.tbVencimentoPrimeiraFatura.ShowUpDown = true;
            this.tbVencimentoPrimeiraFatura.Size = new System.Drawing.Size(123, 21);
            this.tbVencimentoPrimeiraFatura.TabIndex = 1;
            // 
            // tbDiaDeVencimento
            // 
            this.tbDiaDeVencimento.AllowedDecimalPlaces = 0;
            this.tbDiaDeVencimento.AllowGroupSeparator = false;
            this.tbDiaDeVencimento.AllowNegative = false;
            this.tbDiaDeVencimento.AllowSpace = false;
            this.tbDiaDeVencimento.CustomFormat = null;
            this.tbDiaDeVencimento.Location = new System.Drawing.Point(124, 3);
            this.tbDiaDeVencimento.Name = "tbDiaDeVencimento";
            this.tbDiaDeVencimento.Size = new System.Drawing.Size(42, 21);
            this.tbDiaDeVencimento.TabIndex = 0;
            // 
            // lbVencimentoPrimeiraFatura
            // 
            this.lbVencimentoPrimeiraFatura.AutoSize = true;
            this.lbVencimentoPrimeiraFatura.ForeColor = System.Drawing.Color.Black;
            this.lbVencimentoPrimeiraFatura.Location = new System.Drawing.Point(192, 7);
            this.lbVencimentoPrimeiraFatura.Name = "lbVencimentoPrimeiraFatura";
            this.lbVencimentoPrimeiraFatura.Size = new System.Drawing.Size(71, 13);
            this.lbVencimentoPrimeiraFatura.TabIndex = 0;
            this.lbVencimentoPrimeiraFatura.Text = "A partir de: *";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Location = new System.Drawing.Point(11, 7);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(108, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "Dia de vencimento: *";
            // 
            // pnTituloCronogramaDePagamentos
            // 
            this.pnTituloCronogramaDePagamentos.Controls.Add(this.lkExcluirParcela);
            this.pnTituloCronogramaDePagamentos.Controls.Add(this.lkIncluirParcela);
            this.pnTituloCronogramaDePagamentos.Controls.Add(this.label5);
            this.pnTituloCronogramaDePagamentos.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnTituloCronogramaDePagamentos.Location = new System.Drawing.Point(0, 227);
            this.pnTituloCronogramaDePagamentos.Name = "pnTituloCronogramaDePagamentos";
            this.pnTituloCronogramaDePagamentos.Size = new System.Drawing.Size(552, 47);
            this.pnTituloCronogramaDePagamentos.TabIndex = 3;
            // 
            // lkExcluirParcela
            // 
            this.lkExcluirParcela.AutoSize = true;
            this.lkExcluirParcela.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lkExcluirParcela.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lkExcluirParcela.Location = new System.Drawing.Point(468, 23);
            this.lkExcluirParcela.Name = "lkExcluirParcela";
            this.lkExcluirParcela.Size = new System.Drawing.Size(76, 13);
            this.lkExcluirParcela.TabIndex = 29;
            this.lkExcluirParcela.TabStop = true;
            this.lkExcluirParcela.Text = "Excluir Parcela";
            this.lkExcluirParcela.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkExcluirParcela_LinkClicked);
            // 
            // lkIncluirParcela
            // 
            this.lkIncluirParcela.AutoSize = true;
            this.lkIncluirParcela.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lkIncluirParcela.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lkIncluirParcela.Location = new System.Drawing.Point(388, 23);
            this.lkIncluirParcela.Name = "lkIncluirParcela";
            this.lkIncluirParcela.Size = new System.Drawing.Size(74, 13);
            this.lkIncluirParcela.TabIndex = 28;
            this.lkIncluirParcela.TabStop = true;
            this.lkIncluirParcela.Text = "Incluir Parcela";
            this.lkIncluirParcela.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkIncluirParcela_LinkClicked);
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.SystemColors.ControlLight;
            this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(11, 20);
            this.label5.Name = "label5";
            this.label5.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.label5.Size = new System.Drawing.Size(532, 18);
            this.label5.TabIndex = 27;
            this.label5.Text = "Cronograma de pagamentos";
            // 
            // pnInstrucoesParaFaturamento
            // 
            this.pnInstrucoesParaFaturamento.Controls.Add(this.cbContaDeReceita);
            this.pnInstrucoesParaFaturamento.Controls.Add(this.label6);
            this.pnInstrucoesParaFaturamento.Controls.Add(this.label9);
            this.pnInstrucoesParaFaturamento.Controls.Add(this.tbNomeDoSacado);
            this.pnInstrucoesParaFaturamento.Controls.Add(this.btSelecionarSacado);
            this.pnInstrucoesParaFaturamento.Controls.Add(this.label7);
            this.pnInstrucoesParaFaturamento.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnInstrucoesParaFaturamento.Location = new System.Drawing.Point(0, 491);
            this.pnInstrucoesParaFaturamento.Name = "pnInstrucoesParaFaturamento";
            this.pnInstrucoesParaFaturamento.Size = new System.Drawing.Size(552, 120);
            this.pnInstrucoesParaFaturamento.TabIndex = 7;
            // 
            // cbContaDeReceita
            // 
            this.cbContaDeReceita.DisplayMember = "Nome";
            this.cbContaDeReceita.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbContaDeReceita.FormattingEnabled = true;
            this.cbContaDeReceita.Location = new System.Drawing.Point(132, 79);
            this.cbContaDeReceita.Name = "cbContaDeReceita";
            this.cbContaDeReceita.Size = new System.Drawing.Size(389, 21);
            this.cbContaDeReceita.TabIndex = 5;
            this.cbContaDeReceita.ValueMember = "Id";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Location = new System.Drawing.Point(11, 83);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "Conta de receita: *";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Location = new System.Drawing.Point(11, 55);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(55, 13);
            this.label9.TabIndex = 1;
            this.label9.Text = "Sacado: *";
            // 
            // tbNomeDoSacado
            // 
            this.tbNomeDoSacado.Enabled = false;
            this.tbNomeDoSacado.Location = new System.Drawing.Point(132, 51);
            this.tbNomeDoSacado.MaxLength = 20;
            this.tbNomeDoSacado.Name = "tbNomeDoSacado";
            this.tbNomeDoSacado.Size = new System.Drawing.Size(389, 21);
            this.tbNomeDoSacado.TabIndex = 2;
            this.tbNomeDoSacado.TabStop = false;
            this.tbNomeDoSacado.WordWrap = false;
            // 
            // btSelecionarSacado
            // 
            this.btSelecionarSacado.FlatAppearance.BorderSize = 0;
            this.btSelecionarSacado.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btSelecionarSacado.Image = ((System.Drawing.Image)(resources.GetObject("btSelecionarSacado.Image")));
            this.btSelecionarSacado.Location = new System.Drawing.Point(522, 51);
            this.btSelecionarSacado.Name = "btSelecionarSacado";
            this.btSelecionarSacado.Size = new System.Drawing.Size(21, 21);
            this.btSelecionarSacado.TabIndex = 3;
            this.btSelecionarSacado.UseVisualStyleBackColor = true;
            this.btSelecionarSacado.Click += new System.EventHandler(this.btSelecionarSacado_Click);
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.SystemColors.ControlLight;
            this.label7.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(11, 20);
            this.label7.Name = "label7";
            this.label7.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.label7.Size = new System.Drawing.Size(532, 18);
            this.label7.TabIndex = 0;
            this.label7.Text = "Instruções para faturamento e contabilização";
            // 
            // pnComissaoRepresentante
            // 
            this.pnComissaoRepresentante.AutoSize = true;
            this.pnComissaoRepresentante.Controls.Add(this.label8);
            this.pnComissaoRepresentante.Controls.Add(this.label16);
            this.pnComissaoRepresentante.Controls.Add(this.tbComissao);
            this.pnComissaoRepresentante.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnComissaoRepresentante.Location = new System.Drawing.Point(0, 200);
            this.pnComissaoRepresentante.Name = "pnComissaoRepresentante";
            this.pnComissaoRepresentante.Size = new System.Drawing.Size(552, 27);
            this.pnComissaoRepresentante.TabIndex = 2;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Location = new System.Drawing.Point(228, 7);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(24, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = " % ";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.ForeColor = System.Drawing.Color.Black;
            this.label16.Location = new System.Drawing.Point(11, 7);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(96, 13);
            this.label16.TabIndex = 0;
            this.label16.Text = "Comissão a pagar:";
            // 
            // tbComissao
            // 
            this.tbComissao.AllowedDecimalPlaces = 2;
            this.tbComissao.AllowGroupSeparator = false;
            this.tbComissao.AllowNegative = false;
            this.tbComissao.AllowSpace = false;
            this.tbComissao.CustomFormat = null;
            this.tbComissao.Location = new System.Drawing.Point(124, 3);
            this.tbComissao.Name = "tbComissao";
            this.tbComissao.Size = new System.Drawing.Size(102, 21);
            this.tbComissao.TabIndex = 1;
            // 
            // panelDados2
            // 
            this.panelDados2.Controls.Add(this.lbBarra);
            this.panelDados2.Controls.Add(this.label2);
            this.panelDados2.Controls.Add(this.lbAbreviaturaDaUnidadeDeMedida);
            this.panelDados2.Controls.Add(this.lbValorTotal);
            this.panelDados2.Controls.Add(this.tbValorTotal);
            this.panelDados2.Controls.Add(this.cbFormaDeRemuneracao);
            this.panelDados2.Controls.Add(this.label4);
            this.panelDados2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDados2.Location = new System.Drawing.Point(0, 98);
            this.panelDados2.Name = "panelDados2";
            this.panelDados2.Size = new System.Drawing.Size(552, 102);
            this.panelDados2.TabIndex = 1;
            // 
            // lbBarra
            // 
            this.lbBarra.AutoSize = true;
            this.lbBarra.Location = new System.Drawing.Point(235, 80);
            this.lbBarra.Name = "lbBarra";
            this.lbBarra.Size = new System.Drawing.Size(17, 13);
            this.lbBarra.TabIndex = 27;
            this.lbBarra.Text = " / ";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(11, 20);
            this.label2.Name = "label2";
            this.label2.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.label2.Size = new System.Drawing.Size(532, 18);
            this.label2.TabIndex = 26;
            this.label2.Text = "Remuneração";
            // 
            // lbAbreviaturaDaUnidadeDeMedida
            // 
            this.lbAbreviaturaDaUnidadeDeMedida.AutoSize = true;
            this.lbAbreviaturaDaUnidadeDeMedida.Location = new System.Drawing.Point(258, 80);
            this.lbAbreviaturaDaUnidadeDeMedida.Name = "lbAbreviaturaDaUnidadeDeMedida";
            this.lbAbreviaturaDaUnidadeDeMedida.Size = new System.Drawing.Size(171, 13);
            this.lbAbreviaturaDaUnidadeDeMedida.TabIndex = 5;
            this.lbAbreviaturaDaUnidadeDeMedida.Text = "lbAbreviaturaDaUnidadeDeMedida";
            // 
            // lbValorTotal
            // 
            this.lbValorTotal.AutoSize = true;
            this.lbValorTotal.ForeColor = System.Drawing.Color.Black;
            this.lbValorTotal.Location = new System.Drawing.Point(11, 80);
            this.lbValorTotal.Name = "lbValorTotal";
            this.lbValorTotal.Size = new System.Drawing.Size(44, 13);
            this.lbValorTotal.TabIndex = 3;
            this.lbValorTotal.Text = "Valor: *";
            // 
            // panelDados1
            // 
            this.panelDados1.Controls.Add(this.tbIdServico);
            this.panelDados1.Controls.Add(this.tbDescricaoParaNF);
            this.panelDados1.Controls.Add(this.btSelecionarServico);
            this.panelDados1.Controls.Add(this.tbNomeDoServico);
            this.panelDados1.Controls.Add(this.label3);
            this.panelDados1.Controls.Add(this.label1);
            this.panelDados1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDados1.Location = new System.Drawing.Point(0, 0);
            this.panelDados1.Name = "panelDados1";
            this.panelDados1.Size = new System.Drawing.Size(552, 98);
            this.panelDados1.TabIndex = 0;
            // 
            // tbIdServico
            // 
            this.tbIdServico.AllowedDecimalPlaces = 0;
            this.tbIdServico.AllowGroupSeparator = false;
            this.tbIdServico.AllowNegative = false;
            this.tbIdServico.AllowSpace = false;
            this.tbIdServico.CustomFormat = null;
            this.tbIdServico.Location = new System.Drawing.Point(124, 13);
            this.tbIdServico.Name = "tbIdServico";
            this.tbIdServico.Size = new System.Drawing.Size(65, 21);
            this.tbIdServico.TabIndex = 1;
            this.tbIdServico.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // tbDescricaoParaNF
            // 
            this.tbDescricaoParaNF.Location = new System.Drawing.Point(124, 43);
            this.tbDescricaoParaNF.Multiline = true;
            this.tbDescricaoParaNF.Name = "tbDescricaoParaNF";
            this.tbDescricaoParaNF.Size = new System.Drawing.Size(419, 49);
            this.tbDescricaoParaNF.TabIndex = 5;
            // 
            // ItemDeContratoDeServicosView
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btCancelar;
            this.ClientSize = new System.Drawing.Size(570, 666);
            this.Controls.Add(this.panelExterno);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(586, 39);
            this.Name = "ItemDeContratoDeServicosView";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GR100 - Manutenção de contratos de serviços";
            this.Load += new System.EventHandler(this.ItemDeContratoDeServicosView_Load);
            this.Shown += new System.EventHandler(this.ItemDeContratoDeServicosView_Shown);
            this.panelExterno.ResumeLayout(false);
            this.panelExterno.PerformLayout();
            this.panelBotoes.ResumeLayout(false);
            this.panelBotoes.PerformLayout();
            this.panelDados.ResumeLayout(false);
            this.panelDados.PerformLayout();
            this.pnCronogramaPagamentos.ResumeLayout(false);
            this.pnCronogramaPagamentos.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridParcelas)).EndInit();
            this.menuDeContexto.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.parcelasBindingSource)).EndInit();
            this.pnDiaDeVencimento.ResumeLayout(false);
            this.pnDiaDeVencimento.PerformLayout();
            this.pnTituloCronogramaDePagamentos.ResumeLayout(false);
            this.pnTituloCronogramaDePagamentos.PerformLayout();
            this.pnInstrucoesParaFaturamento.ResumeLayout(false);
            this.pnInstrucoesParaFaturamento.PerformLayout();
            this.pnComissaoRepresentante.ResumeLayout(false);
            this.pnComissaoRepresentante.PerformLayout();
            this.panelDados2.ResumeLayout(false);
            this.panelDados2.PerformLayout();
            this.panelDados1.ResumeLayout(false);
            this.panelDados1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.ComboBox cbFormaDeRemuneracao;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbNomeDoServico;
        private System.Windows.Forms.Button btSelecionarServico;
        
        #region Public Objects
        #endregion

        #region Private Objects
        private System.Windows.Forms.Button btCancelar;
        private System.Windows.Forms.Button btOk;
        private GRBase.components.NumericTextBox tbValorTotal;
        private System.Windows.Forms.Panel panelExterno;
        private System.Windows.Forms.Panel panelBotoes;
        private System.Windows.Forms.Panel panelDados;
        private System.Windows.Forms.Panel panelDados2;
        private System.Windows.Forms.Label lbValorTotal;
        private System.Windows.Forms.Panel panelDados1;
        private System.Windows.Forms.Label lbAbreviaturaDaUnidadeDeMedida;
        private System.Windows.Forms.TextBox tbDescricaoParaNF;
        private System.Windows.Forms.Panel pnInstrucoesParaFaturamento;
        private System.Windows.Forms.Label label10;
        private GRBase.components.NumericTextBox tbDiaDeVencimento;
        private System.Windows.Forms.Panel pnComissaoRepresentante;
        private System.Windows.Forms.Label label16;
        private GRBase.components.NumericTextBox tbComissao;
        private System.Windows.Forms.DateTimePicker tbVencimentoPrimeiraFatura;
        private System.Windows.Forms.Label lbVencimentoPrimeiraFatura;
        private System.Windows.Forms.Panel pnDiaDeVencimento;
        private System.Windows.Forms.Panel pnTituloCronogramaDePagamentos;
        private System.Windows.Forms.Panel pnCronogramaPagamentos;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.BindingSource parcelasBindingSource;
        private System.Windows.Forms.DataGridView gridParcelas;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lbValorTotalDasParcelas;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lbBarra;
        private System.Windows.Forms.ContextMenuStrip menuDeContexto;
        private System.Windows.Forms.ToolStripMenuItem mnIncluirParcela;
        private System.Windows.Forms.ToolStripMenuItem mnExcluirParcela;
        private System.Windows.Forms.ToolStripMenuItem mnAutorizarFaturamento;
        private System.Windows.Forms.ToolStripMenuItem mnDesautorizarFaturamento;
        private System.Windows.Forms.ToolStripMenuItem mnCancelarParcela;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbNomeDoSacado;
        private System.Windows.Forms.Button btSelecionarSacado;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbContaDeReceita;
        private System.Windows.Forms.Button btGerarParcelas;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Situacao;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumeroDaNotaFiscal;
        private System.Windows.Forms.DataGridViewTextBoxColumn valorDataGridViewTextBoxColumn;

        private GRBase.components.NumericTextBox tbIdServico;
        private System.Windows.Forms.LinkLabel lkExcluirParcela;
        private System.Windows.Forms.LinkLabel lkIncluirParcela;
        #endregion
    }
}
