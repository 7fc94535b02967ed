namespace QuateVel.Views
{
    partial class SituacoesDeFaturaveisView
    {
        private System.ComponentModel.IContainer components = null;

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
            this.ckAguardandoEncaminhamento = new System.Windows.Forms.CheckBox();
            this.ckAguardandoAutorizacao = new System.Windows.Forms.CheckBox();
            this.ckFaturamentoAutorizado = new System.Windows.Forms.CheckBox();
            this.ckFaturado = new System.Windows.Forms.CheckBox();
            this.ckCancelado = new System.Windows.Forms.CheckBox();
            this.ckCompensado = new System.Windows.Forms.CheckBox();
            this.panelExterno = new System.Windows.Forms.TableLayoutPanel();
            this.panelBotoes = new System.Windows.Forms.FlowLayoutPanel();
            this.panelDados = new System.Windows.Forms.Panel();
            this.panelLayout = new System.Windows.Forms.TableLayoutPanel();
            this.ckRecebidoPorAdiantamento = new System.Windows.Forms.CheckBox();
            this.panelExterno.SuspendLayout();
            this.panelBotoes.SuspendLayout();
            this.panelDados.SuspendLayout();
            this.panelLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // btCancelar
            // 
            this.btCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancelar.Location = new System.Drawing.Point(122, 3);
            this.btCancelar.Margin = new System.Windows.Forms.Padding(3, 3, 0, 10);
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Size = new System.Drawing.Size(75, 23);
            this.btCancelar.TabIndex = 1;
            this.btCancelar.Text = "Cancelar";
            this.btCancelar.UseVisualStyleBackColor = true;
            // 
            // btOk
            // 
            this.btOk.Location = new System.Drawing.Point(44, 3);
            this.btOk.Margin = new System.Windows.Forms.Padding(3, 3, 0, 10);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // ckAguardandoEncaminhamento
            // 
            this.ckAguardandoEncaminhamento.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ckAguardandoEncaminhamento.AutoSize = true;
            this.ckAguardandoEncaminhamento.Location = new System.Drawing.Point(3, 3);
            this.ckAguardandoEncaminhamento.Name = "ckAguardandoEncaminhamento";
            this.ckAguardandoEncaminhamento.Size = new System.Drawing.Size(169, 17);
            this.ckAguardandoEncaminhamento.TabIndex = 0;
            this.ckAguardandoEncaminhamento.Text = "Aguardando encaminhamento";
            this.ckAguardandoEncaminhamento.UseVisualStyleBackColor = true;
            // 
            // ckAguardandoAutorizacao
            // 
            this.ckAguardandoAutorizacao.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ckAguardandoAutorizacao.AutoSize = true;
            this.ckAguardandoAutorizacao.Location = new System.Drawing.Point(3, 26);
            this.ckAguardandoAutorizacao.Name = "ckAguardandoAutorizacao";
            this.ckAguardandoAutorizacao.Size = new System.Drawing.Size(144, 17);
            this.ckAguardandoAutorizacao.TabIndex = 1;
            this.ckAguardandoAutorizacao.Text = "Aguardando autorização";
            this.ckAguardandoAutorizacao.UseVisualStyleBackColor = true;
            // 
            // ckFaturamentoAutorizado
            // 
            this.ckFaturamentoAutorizado.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ckFaturamentoAutorizado.AutoSize = true;
            this.ckFaturamentoAutorizado.Location = new System.Drawing.Point(3, 49);
            this.ckFaturamentoAutorizado.Name = "ckFaturamentoAutorizado";
            this.ckFaturamentoAutorizado.Size = new System.Drawing.Size(142, 17);
            this.ckFaturamentoAutorizado.TabIndex = 2;
            this.ckFaturamentoAutorizado.Text = "Faturamento autorizado";
            this.ckFaturamentoAutorizado.UseVisualStyleBackColor = true;
            // 
            // ckFaturado
            // 
            this.ckFaturado.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ckFaturado.AutoSize = true;
            this.ckFaturado.Location = new System.Drawing.Point(3, 95);
            this.ckFaturado.Name = "ckFaturado";
            this.ckFaturado.Size = new System.Drawing.Size(70, 17);
            this.ckFaturado.TabIndex = 4;
            this.ckFaturado.Text = "Faturado";
            this.ckFaturado.UseVisualStyleBackColor = true;
            // 
            // ckCancelado
            // 
            this.ckCancelado.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ckCancelado.AutoSize = true;
            this.ckCancelado.Location = new System.Drawing.Point(3, 118);
            this.ckCancelado.Name = "ckCancelado";
            this.ckCancelado.Size = new System.Drawing.Size(76, 17);
            this.ckCancelado.TabIndex = 5;
            this.ckCancelado.Text = "Cancelado";
            this.ckCancelado.UseVisualStyleBackColor = true;
            // 
            // ckCompensado
            // 
            this.ckCompensado.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ckCompensado.AutoSize = true;
            this.ckCompensado.Location = new System.Drawing.Point(3, 141);
            this.ckCompensado.Name = "ckCompensado";
            this.ckCompensado.Size = new System.Drawing.Size(88, 17);
            this.ckCompensado.TabIndex = 6;
            this.ckCompensado.Text = "Compensado";
            this.ckCompensado.UseVisualStyleBackColor = true;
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
            this.panelExterno.Size = new System.Drawing.Size(205, 224);
            this.panelExterno.TabIndex = 0;
            // 
            // panelBotoes
            // 
            this.panelBotoes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBotoes.Controls.Add(this.btCancelar);
            this.panelBotoes.Controls.Add(this.btOk);
            this.panelBotoes.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.panelBotoes.Location = new System.Drawing.Point(4, 187);
            this.panelBotoes.Margin = new System.Windows.Forms.Padding(0);
            this.panelBotoes.Name = "panelBotoes";
            this.panelBotoes.Size = new System.Drawing.Size(197, 33);
            this.panelBotoes.TabIndex = 1;
            // 
            // panelDados
            // 
            this.panelDados.AutoSize = true;
            this.panelDados.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelDados.BackColor = System.Drawing.Color.White;
            this.panelDados.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDados.Controls.Add(this.panelLayout);
            this.panelDados.Location = new System.Drawing.Point(4, 4);
            this.panelDados.Margin = new System.Windows.Forms.Padding(0);
            this.panelDados.Name = "panelDados";
            this.panelDados.Padding = new System.Windows.Forms.Padding(10);
            this.panelDados.Size = new System.Drawing.Size(197, 183);
            this.panelDados.TabIndex = 0;
            // 
            // panelLayout
            // 
            this.panelLayout.AutoSize = true;
            this.panelLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelLayout.ColumnCount = 1;
            this.panelLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.panelLayout.Controls.Add(this.ckRecebidoPorAdiantamento, 0, 3);
            this.panelLayout.Controls.Add(this.ckCompensado, 0, 6);
            this.panelLayout.Controls.Add(this.ckCancelado, 0, 5);
            this.panelLayout.Controls.Add(this.ckFaturado, 0, 4);
            this.panelLayout.Controls.Add(this.ckFaturamentoAutorizado, 0, 2);
            this.panelLayout.Controls.Add(this.ckAguardandoAutorizacao, 0, 1);
            this.panelLayout.Controls.Add(this.ckAguardandoEncaminhamento, 0, 0);
            this.panelLayout.Location = new System.Drawing.Point(10, 10);
            this.panelLayout.Margin = new System.Windows.Forms.Padding(0);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.RowCount = 7;
            this.panelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.panelLayout.Size = new System.Drawing.Size(175, 161);
            this.panelLayout.TabIndex = 0;
            // 
            // ckRecebidoPorAdiantamento
            // 
            this.ckRecebidoPorAdiantamento.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ckRecebidoPorAdiantamento.AutoSize = true;
            this.ckRecebidoPorAdiantamento.Location = new System.Drawing.Point(3, 72);
            this.ckRecebidoPorAdiantamento.Name = "ckRecebidoPorAdiantamento";
            this.ckRecebidoPorAdiantamento.Size = new System.Drawing.Size(158, 17);
            this.ckRecebidoPorAdiantamento.TabIndex = 3;
            this.ckRecebidoPorAdiantamento.Text = "Recebido por adiantamento";
            this.ckRecebidoPorAdiantamento.UseVisualStyleBackColor = true;
            // 
            // SituacoesDeFaturaveisView
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btCancelar;
            this.ClientSize = new System.Drawing.Size(205, 224);
            this.Controls.Add(this.panelExterno);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SituacoesDeFaturaveisView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "122 - Situações";
            this.Load += new System.EventHandler(this.SituacoesDeFaturaveisView_Load);
            this.panelExterno.ResumeLayout(false);
            this.panelExterno.PerformLayout();
            this.panelBotoes.ResumeLayout(false);
            this.panelDados.ResumeLayout(false);
            this.panelDados.PerformLayout();
            this.panelLayout.ResumeLayout(false);
            this.panelLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
