using GRBase.components;
using System;
using System.Windows.Forms;

namespace QuateVel.Views
{
    partial class ItemDeReciboDeServicosView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        ///<summary>
        /// Clean up any resources being used.
        ///</summary>
        ///<param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(ItemDeReciboDeServicosView));
            this.panel1 = new global::System.Windows.Forms.Panel();
            this.tbNomeDaUnidadeDeNegocio = new global::System.Windows.Forms.TextBox();
            this.btSelecionarUnidadeDeNegocio = new global::System.Windows.Forms.Button();
            this.label15 = new global::System.Windows.Forms.Label();
            this.btSelecionarDescricao = new global::System.Windows.Forms.Button();
            this.label17 = new global::System.Windows.Forms.Label();
            this.tbDescricao = new global::System.Windows.Forms.TextBox();
            this.tbValor = new global::GRBase.components.NumericTextBox();
            this.label5 = new global::System.Windows.Forms.Label();
            this.label1 = new global::System.Windows.Forms.Label();
            this.btSelecionarConta = new global::System.Windows.Forms.Button();
            this.tbNomeDaContaDeCredito = new global::System.Windows.Forms.TextBox();
            this.btCancelar = new global::System.Windows.Forms.Button();
            this.btOk = new global::System.Windows.Forms.Button();
            this.toolTip = new global::System.Windows.Forms.ToolTip(this.components);
            this.panelBotoes = new global::System.Windows.Forms.FlowLayoutPanel();
            this.btFechar = new global::System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panelBotoes.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = global::System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.tbNomeDaUnidadeDeNegocio);
            this.panel1.Controls.Add(this.btSelecionarUnidadeDeNegocio);
            this.panel1.Controls.Add(this.label15);
            this.panel1.Controls.Add(this.btSelecionarDescricao);
            this.panel1.Controls.Add(this.label17);
            this.panel1.Controls.Add(this.tbDescricao);
            this.panel1.Controls.Add(this.tbValor);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btSelecionarConta);
            this.panel1.Controls.Add(this.tbNomeDaContaDeCredito);
            this.panel1.Location = new global::System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new global::System.Drawing.Size(655, 170);
            this.panel1.TabIndex = 0;
            // 
            // tbNomeDaUnidadeDeNegocio
            // 
            this.tbNomeDaUnidadeDeNegocio.BackColor = global::System.Drawing.SystemColors.Window;
            this.tbNomeDaUnidadeDeNegocio.Enabled = false;
            this.tbNomeDaUnidadeDeNegocio.Location = new global::System.Drawing.Point(148, 99);
            this.tbNomeDaUnidadeDeNegocio.Name = "tbNomeDaUnidadeDeNegocio";
            this.tbNomeDaUnidadeDeNegocio.Size = new global::System.Drawing.Size(461, 21);
            this.tbNomeDaUnidadeDeNegocio.TabIndex = 4;
            this.tbNomeDaUnidadeDeNegocio.TabStop = false;
            // 
            // btSelecionarUnidadeDeNegocio
            // 
            this.btSelecionarUnidadeDeNegocio.FlatAppearance.BorderSize = 0;
            this.btSelecionarUnidadeDeNegocio.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.btSelecionarUnidadeDeNegocio.Image = ((global::System.Drawing.Image)(resources.GetObject("btSelecionarUnidadeDeNegocio.Image")));
            this.btSelecionarUnidadeDeNegocio.Location = new global::System.Drawing.Point(616, 100);
            this.btSelecionarUnidadeDeNegocio.Margin = new global::System.Windows.Forms.Padding(0);
            this.btSelecionarUnidadeDeNegocio.Name = "btSelecionarUnidadeDeNegocio";
            this.btSelecionarUnidadeDeNegocio.Size = new global::System.Drawing.Size(18, 19);
            this.btSelecionarUnidadeDeNegocio.TabIndex = 5;
            this.toolTip.SetToolTip(this.btSelecionarUnidadeDeNegocio, "Selecionar unidade de negócio");
            this.btSelecionarUnidadeDeNegocio.UseVisualStyleBackColor = true;
            this.btSelecionarUnidadeDeNegocio.Click += new global::System.EventHandler(this.btSelecionarUnidadeDeNegocio_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ForeColor = global::System.Drawing.Color.Black;
            this.label15.Location = new global::System.Drawing.Point(28, 103);
            this.label15.Name = "label15";
            this.label15.Size = new global::System.Drawing.Size(114, 13);
            this.label15.TabIndex = 78;
            this.label15.Text = "Unidade de negócio: *";
            // 
            // btSelecionarDescricao
            // 
            this.btSelecionarDescricao.FlatAppearance.BorderSize = 0;
            this.btSelecionarDescricao.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.btSelecionarDescricao.Image = ((global::System.Drawing.Image)(resources.GetObject("btSelecionarDescricao.Image")));
            this.btSelecionarDescricao.Location = new global::System.Drawing.Point(615, 45);
            this.btSelecionarDescricao.Name = "btSelecionarDescricao";
            this.btSelecionarDescricao.Size = new global::System.Drawing.Size(21, 21);
            this.btSelecionarDescricao.TabIndex = 1;
            this.btSelecionarDescricao.TabStop = false;
            this.toolTip.SetToolTip(this.btSelecionarDescricao, "Selecionar descrição do serviço");
            this.btSelecionarDescricao.UseVisualStyleBackColor = true;
            this.btSelecionarDescricao.Click += new global::System.EventHandler(this.btSelecionarDescricao_Click);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.ForeColor = global::System.Drawing.Color.Black;
            this.label17.Location = new global::System.Drawing.Point(74, 49);
            this.label17.Name = "label17";
            this.label17.Size = new global::System.Drawing.Size(66, 13);
            this.label17.TabIndex = 7;
            this.label17.Text = "Descrição: *";
            // 
            // tbDescricao
            // 
            this.tbDescricao.AcceptsReturn = true;
            this.tbDescricao.Location = new global::System.Drawing.Point(148, 45);
            this.tbDescricao.MaxLength = 100;
            this.tbDescricao.Name = "tbDescricao";
            this.tbDescricao.Size = new global::System.Drawing.Size(461, 21);
            this.tbDescricao.TabIndex = 0;
            // 
            // tbValor
            // 
            this.tbValor.AllowedDecimalPlaces = 2;
            this.tbValor.AllowGroupSeparator = true;
            this.tbValor.AllowNegative = false;
            this.tbValor.AllowSpace = false;
            this.tbValor.CustomFormat = "";
            this.tbValor.Location = new global::System.Drawing.Point(148, 126);
            this.tbValor.Name = "tbValor";
            this.tbValor.Size = new global::System.Drawing.Size(102, 21);
            this.tbValor.TabIndex = 6;
            this.tbValor.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValor.Enter += new global::System.EventHandler(this.numericTextBox_Enter);
            this.tbValor.Validating += new global::System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = global::System.Drawing.Color.Black;
            this.label5.Location = new global::System.Drawing.Point(96, 129);
            this.label5.Name = "label5";
            this.label5.Size = new global::System.Drawing.Size(44, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Valor: *";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = global::System.Drawing.Color.Black;
            this.label1.Location = new global::System.Drawing.Point(42, 76);
            this.label1.Name = "label1";
            this.label1.Size = new global::System.Drawing.Size(98, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Conta a creditar: *";
            // 
            // btSelecionarConta
            // 
            this.btSelecionarConta.FlatAppearance.BorderSize = 0;
            this.btSelecionarConta.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.btSelecionarConta.Image = ((global::System.Drawing.Image)(resources.GetObject("btSelecionarConta.Image")));
            this.btSelecionarConta.Location = new global::System.Drawing.Point(615, 72);
            this.btSelecionarConta.Name = "btSelecionarConta";
            this.btSelecionarConta.Size = new global::System.Drawing.Size(21, 21);
            this.btSelecionarConta.TabIndex = 3;
            this.toolTip.SetToolTip(this.btSelecionarConta, "Selecionar a conta a creditar");
            this.btSelecionarConta.UseVisualStyleBackColor = true;
            this.btSelecionarConta.Click += new global::System.EventHandler(this.btSelecionarConta_Click);
            // 
            // tbNomeDaContaDeCredito
            // 
            this.tbNomeDaContaDeCredito.Enabled = false;
            this.tbNomeDaContaDeCredito.Location = new global::System.Drawing.Point(148, 72);
            this.tbNomeDaContaDeCredito.MaxLength = 20;
            this.tbNomeDaContaDeCredito.Name = "tbNomeDaContaDeCredito";
            this.tbNomeDaContaDeCredito.Size = new global::System.Drawing.Size(461, 21);
            this.tbNomeDaContaDeCredito.TabIndex = 2;
            this.tbNomeDaContaDeCredito.WordWrap = false;
            // 
            // btCancelar
            // 
            this.btCancelar.AutoSize = true;
            this.btCancelar.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            this.btCancelar.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.btCancelar.Location = new global::System.Drawing.Point(81, 3);
            this.btCancelar.Margin = new global::System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Size = new global::System.Drawing.Size(75, 23);
            this.btCancelar.TabIndex = 1;
            this.btCancelar.Text = "Cancelar";
            this.btCancelar.UseVisualStyleBackColor = true;
            // 
            // btOk
            // 
            this.btOk.AutoSize = true;
            this.btOk.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.btOk.Location = new global::System.Drawing.Point(3, 3);
            this.btOk.Margin = new global::System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btOk.Name = "btOk";
            this.btOk.Size = new global::System.Drawing.Size(75, 23);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new global::System.EventHandler(this.btOk_Click);
            // 
            // panelBotoes
            // 
            this.panelBotoes.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right)));
            this.panelBotoes.AutoSize = true;
            this.panelBotoes.AutoSizeMode = global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelBotoes.Controls.Add(this.btOk);
            this.panelBotoes.Controls.Add(this.btCancelar);
            this.panelBotoes.Controls.Add(this.btFechar);
            this.panelBotoes.Location = new global::System.Drawing.Point(433, 197);
            this.panelBotoes.Name = "panelBotoes";
            this.panelBotoes.Size = new global::System.Drawing.Size(234, 29);
            this.panelBotoes.TabIndex = 1;
            this.panelBotoes.WrapContents = false;
            // 
            // btFechar
            // 
            this.btFechar.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            this.btFechar.Location = new global::System.Drawing.Point(159, 3);
            this.btFechar.Margin = new global::System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btFechar.Name = "btFechar";
            this.btFechar.Size = new global::System.Drawing.Size(75, 23);
            this.btFechar.TabIndex = 2;
            this.btFechar.Text = "Fechar";
            this.btFechar.UseVisualStyleBackColor = true;
            this.btFechar.Visible = false;
            // 
            // ItemDeReciboDeServicosView
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancelar;
            this.ClientSize = new global::System.Drawing.Size(679, 240);
            this.Controls.Add(this.panelBotoes);
            this.Controls.Add(this.panel1);
            this.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ItemDeReciboDeServicosView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "128 - Manutenção de item de recibo de serviços";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelBotoes.ResumeLayout(false);
            this.panelBotoes.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.ToolTip toolTip;
        internal System.Windows.Forms.Button btSelecionarConta;
        internal System.Windows.Forms.Button btSelecionarDescricao;
        private System.Windows.Forms.FlowLayoutPanel panelBotoes;
        private System.Windows.Forms.Button btFechar;
        private System.Windows.Forms.TextBox tbNomeDaContaDeCredito;
        private NumericTextBox tbValor;
        private System.Windows.Forms.TextBox tbDescricao;
        private System.Windows.Forms.Button btCancelar;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.TextBox tbNomeDaUnidadeDeNegocio;
        internal System.Windows.Forms.Button btSelecionarUnidadeDeNegocio;
        private System.Windows.Forms.Label label15;
    }
}
