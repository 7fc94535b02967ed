/*
 * Dialog that shows a service invoice's tax lines in a grid, recalculates the amounts owed and
 * withheld, and keeps a total row. The constructor stores the invoice, the tax list and a
 * read-only flag. On Load the grid and checkbox are bound and values computed. Every finished cell
 * edit recomputes, and toggling the checkbox writes the flag to the invoice, recolours the
 * retention-base column, rebuilds retention bases and recomputes. Ok closes with OK only when no
 * messages are pending.
 */
using Domain.entity;
using GRBase.generico;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;


namespace QuateVel
{
    public class FEditaImpostosSobreNoteFiscal : GenericFormModal
    {
        /// <summary>
        /// Invoice whose totals feed the retention bases and whose BaseDeCalculoPersonalizada flag
        /// is bound to the checkbox.
        /// </summary>
        private readonly NotaFiscalDeServicosDTO nota;
        /// <summary>
        /// When true, inicializa calls AplicaModoConsulta and relabels the cancel button "Fechar".
        /// </summary>
        private readonly bool modoConsulta;
        /// <summary>
        /// Created on the first paint of the total row and reused afterwards.
        /// </summary>
        private Font fonteNegrito;

        private Button btCancelar;
        private Button btOk;
        private ToolTip ToolTip;
        private BindingSource PartidasBindingSource;
        private BindingSource impostosBindingSource;
        private DataGridView gridImpostos;
        private CheckBox ckBaseDeCalculoPersonalizada;
        private DataGridViewTextBoxColumn NomeDoImposto;
        private DataGridViewTextBoxColumn Aliquota;
        private DataGridViewTextBoxColumn BaseDeCalculoDoImposto;
        private DataGridViewTextBoxColumn ValorDevido;
        private DataGridViewTextBoxColumn PercentagemRetencao;
        private DataGridViewTextBoxColumn BaseDeCalculoDaRetencao;
        private DataGridViewTextBoxColumn ValorRetido;

        private IContainer components = null;

        #region binding

        private BindingList<NotaFiscalDeServicosDTO.Imposto> impostos;

        public BindingList<NotaFiscalDeServicosDTO.Imposto> Impostos
        {
            get => impostos;
            set
            {
                // Skips the assignment and the notification when the same list is passed again.
                if (Equals(impostos, value)) return;
                impostos = value;
                NotifyPropertyChanged("Impostos");
            }
        }
        #endregion

        public FEditaImpostosSobreNoteFiscal(NotaFiscalDeServicosDTO nota,BindingList<NotaFiscalDeServicosDTO.Imposto> impostos, bool modoConsulta)
        {
            // Must run first so the grid and checkbox exist before inicializa binds them on Load.
            InitializeComponent();
            Impostos = impostos;
            this.nota = nota;
            this.modoConsulta = modoConsulta;
        }

        private void inicializa()
        {
            // Replaces the designer's binding source with the list itself, so edits in the grid
            // change these objects directly.
            gridImpostos.DataSource = Impostos;
            ckBaseDeCalculoPersonalizada.DataBindings.Add("Checked", nota,
                "BaseDeCalculoPersonalizada", true, DataSourceUpdateMode.OnPropertyChanged);
            // Hidden when there are no non-total rows, e.g. an empty list or one holding only the
            // total.
            ckBaseDeCalculoPersonalizada.Visible = Impostos.Any(imposto => !imposto.IsTotal);

            gridImpostos.Columns["BaseDeCalculoDaRetencao"].DefaultCellStyle.ForeColor =
                nota.BaseDeCalculoPersonalizada ? Color.Black : Color.DarkGray;

            // In edit mode the method ends here and the cancel button keeps its default text.
            if (!modoConsulta) return;
            AplicaModoConsulta(this);
            btCancelar.Visible = true;
            btCancelar.Text = "Fechar";
        }

        private bool valida()
        {
            // Returns true only when hasMessages reports nothing; otherwise shows the messages and
            // keeps the dialog open.
            if (!hasMessages())
                return true;

            showMessages();
            return false;
        }
        
        private void calculaValoresDevidosERetencoes()
        {
            foreach (NotaFiscalDeServicosDTO.Imposto imposto in Impostos)
            {
                // Example: base 1000.00 at rate 5 gives 50.00. Banker's rounding sends a midpoint
                // such as 0.125 to 0.12.
                imposto.ValorDevido = Math.Round(imposto.BaseDeCalculoDoImposto * imposto.Aliquota / 100,2, MidpointRounding.ToEven);
                imposto.ValorRetido = Math.Round(imposto.BaseDeCalculoDaRetencao * imposto.PercentagemRetencao / 100, 2, MidpointRounding.ToEven);

                // Retentions below the minimum are dropped, e.g. 8.50 computed against a minimum
                // of 10 becomes 0.
                if (imposto.ValorRetido < imposto.ValorMinimoRetencao)
                    imposto.ValorRetido = decimal.Zero;

                imposto.ValorFormacaoDePreco = Math.Round(imposto.BaseDeCalculoDoImposto * imposto.AliquotaFormacaoDePreco / 100, 2, MidpointRounding.ToEven);
            }

            // If no total row exists, one is appended at the end, which is the last row that the
            // edit and formatting handlers treat as the total.
            NotaFiscalDeServicosDTO.Imposto totais = Impostos.Where(imposto => imposto.IsTotal).FirstOrDefault();

            if (totais == null)
            {
                totais = new NotaFiscalDeServicosDTO.Imposto { NomeDoImposto = "TOTAL", IsTotal = true };
                Impostos.Add(totais);
            }

            // The total row is excluded so its own earlier sums are not counted again.
            totais.ValorDevido = Impostos.Where(imposto => !imposto.IsTotal).Select(imposto => imposto.ValorDevido).Sum();
            totais.ValorRetido = Impostos.Where(imposto => !imposto.IsTotal).Select(imposto => imposto.ValorRetido).Sum();
            totais.ValorFormacaoDePreco = Impostos.Where(imposto => !imposto.IsTotal).Select(imposto => imposto.ValorFormacaoDePreco).Sum();

            // Values were changed in place, so the grid is told to reread every row.
            Impostos.ResetBindings();
            gridImpostos.ClearSelection();
        }

        private void calculaBaseDasRetencoes()
        {
            foreach (NotaFiscalDeServicosDTO.Imposto imposto in Impostos)
            {
                if (imposto.NomeDoImposto == "ISS")
                {
                    // ISS always uses services minus deductions minus unconditional discount, e.g.
                    // 1000 - 100 - 50 = 850, even when the custom-base flag is set.
                    imposto.BaseDeCalculoDaRetencao = nota.ValorTotalDosServicos - nota.ValorDeducoes - nota.ValorDescontoIncondicionado;
                    continue;
                }

                // With a custom base, the values the user typed for the other taxes are kept.
                if (nota.BaseDeCalculoPersonalizada)
                    continue;

                imposto.BaseDeCalculoDaRetencao = nota.ValorTotalDosServicos;
            }

            Impostos.ResetBindings();
        }

        private void view_Load(object sender, EventArgs e)
        {
            // Binding has to come before the calculation, which reads Impostos and clears the grid
            // selection.
            inicializa();
            calculaValoresDevidosERetencoes();
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (!valida()) return;
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Errors are shown and DialogResult stays unset, so the dialog remains open.
                showMessage(ex);
            }
        }

        private void gridImpostos_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Cancels edits on the last row, the total row.
            if (e.RowIndex == gridImpostos.RowCount - 1)
                e.Cancel = true;

            DataGridViewColumn column = gridImpostos.Columns[e.ColumnIndex];
            NotaFiscalDeServicosDTO.Imposto imposto = gridImpostos.Rows[e.RowIndex].DataBoundItem as NotaFiscalDeServicosDTO.Imposto;
                
            // ISS retention base is always derived in calculaBaseDasRetencoes.
            if (column.Name == "BaseDeCalculoDaRetencao" && imposto.NomeDoImposto == "ISS")
            {
                showMessage("A base de cálculo para retenção do ISS é calculada automaticamente pelo sistema!", MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
            else if (column.Name == "BaseDeCalculoDaRetencao" && !nota.BaseDeCalculoPersonalizada)
            {
                showMessage("A base de cálculo para retenção dos impostos federais é calculada automaticamente pelo sistema. Para informá-la manualmente é necessário marcar a caixa de seleção logo abaixo da planilha!", MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
        }

        private void gridImpostos_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Any committed edit recomputes all owed and withheld values and the totals.
            calculaValoresDevidosERetencoes();
        }

        private void gridImpostos_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Negative row index is the header row, which has no bound item.
            if (e.RowIndex < 0) return;
            var imposto = (NotaFiscalDeServicosDTO.Imposto)gridImpostos.Rows[e.RowIndex].DataBoundItem;
            if (imposto.IsTotal && !e.CellStyle.Font.Bold)
                e.CellStyle.Font = fonteNegrito ?? (fonteNegrito = new Font(gridImpostos.DefaultCellStyle.Font.Name, gridImpostos.DefaultCellStyle.Font.Size, FontStyle.Bold));
        }

        private void gridImpostos_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only the last row, the total row, is blanked in these columns, since only the summed
            // values mean something there.
            if (e.RowIndex != gridImpostos.RowCount - 1)
                return;

            DataGridViewColumn col = gridImpostos.Columns[e.ColumnIndex];

            if (col.DataPropertyName == "Aliquota" || col.DataPropertyName == "BaseDeCalculoDaRetencao" || col.DataPropertyName == "BaseDeCalculoDoImposto" || col.DataPropertyName == "PercentagemRetencao")
                e.Value = "";
        }

        private void gridImpostos_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            showMessage("Valor incorreto!");
            // Suppresses the exception the grid would otherwise raise for unparsable input.
            e.ThrowException = false;
        }

        private void gridImpostos_Leave(object sender, EventArgs e)
        {
            gridImpostos.ClearSelection();
        }

        private void ckBaseDeCalculoPersonalizada_CheckedChanged(object sender, EventArgs e)
        {
            // Pushes the new state to the invoice at once so the reads below see it. The guard
            // covers changes before inicializa has added the binding.
            if (ckBaseDeCalculoPersonalizada.DataBindings.Count > 0)
                ckBaseDeCalculoPersonalizada.DataBindings[0].WriteValue();

            // Black marks the column as editable; dark grey marks it as computed.
            gridImpostos.Columns["BaseDeCalculoDaRetencao"].DefaultCellStyle.ForeColor =
                nota.BaseDeCalculoPersonalizada ? Color.Black : Color.DarkGray;

            // Bases must be rebuilt before the values that depend on them are recomputed.
            calculaBaseDasRetencoes();
            calculaValoresDevidosERetencoes();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. AutoGenerateColumns is off, so only the seven declared columns appear.
        /// Aliquota, PercentagemRetencao and BaseDeCalculoDaRetencao are the ones not marked
        /// read-only.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle cabecalhoStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle padraoStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle nomeStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle aliquotaStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle baseImpostoStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle valorDevidoStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle percentagemStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle baseRetencaoStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle valorRetidoStyle = new DataGridViewCellStyle();
            btOk = new Button();
            btCancelar = new Button();
            ToolTip = new ToolTip(components);
            PartidasBindingSource = new BindingSource(components);
            impostosBindingSource = new BindingSource(components);
            gridImpostos = new DataGridView();
            NomeDoImposto = new DataGridViewTextBoxColumn();
            Aliquota = new DataGridViewTextBoxColumn();
            BaseDeCalculoDoImposto = new DataGridViewTextBoxColumn();
            ValorDevido = new DataGridViewTextBoxColumn();
            PercentagemRetencao = new DataGridViewTextBoxColumn();
            BaseDeCalculoDaRetencao = new DataGridViewTextBoxColumn();
            ValorRetido = new DataGridViewTextBoxColumn();
            ckBaseDeCalculoPersonalizada = new CheckBox();
            ((ISupportInitialize)PartidasBindingSource).BeginInit();
            ((ISupportInitialize)impostosBindingSource).BeginInit();
            ((ISupportInitialize)gridImpostos).BeginInit();
            SuspendLayout();
            // 
            // btOk
            // 
            btOk.Location = new Point(602, 275);
            btOk.Name = "btOk";
            btOk.Size = new Size(75, 23);
            btOk.TabIndex = 1;
            btOk.Text = "&Ok";
            btOk.UseVisualStyleBackColor = true;
            btOk.Click += new EventHandler(btOk_Click);
            // 
            // btCancelar
            // 
            btCancelar.DialogResult = DialogResult.Cancel;
            btCancelar.Location = new Point(683, 275);
            btCancelar.Name = "btCancelar";
            btCancelar.Size = new Size(75, 23);
            btCancelar.TabIndex = 2;
            btCancelar.Text = "&Cancelar";
            btCancelar.UseVisualStyleBackColor = true;
            // 
            // PartidasBindingSource
            // 
            PartidasBindingSource.DataSource = typeof(PartidaContabil);
            PartidasBindingSource.Filter = "";
            // 
            // impostosBindingSource
            // 
            impostosBindingSource.DataSource = typeof(NotaFiscalDeServicosDTO.Imposto);
            // 
            // gridImpostos
            // 
            gridImpostos.AllowUserToAddRows = false;
            gridImpostos.AllowUserToDeleteRows = false;
            gridImpostos.AllowUserToResizeColumns = false;
            gridImpostos.AllowUserToResizeRows = false;
            gridImpostos.AutoGenerateColumns = false;
            gridImpostos.BackgroundColor = Color.White;
            gridImpostos.BorderStyle = BorderStyle.Fixed3D;
            gridImpostos.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            cabecalhoStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            cabecalhoStyle.BackColor = Color.WhiteSmoke;
            cabecalhoStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cabecalhoStyle.ForeColor = SystemColors.WindowText;
            cabecalhoStyle.SelectionBackColor = SystemColors.Highlight;
            cabecalhoStyle.SelectionForeColor = SystemColors.HighlightText;
            cabecalhoStyle.WrapMode = DataGridViewTriState.True;
            gridImpostos.ColumnHeadersDefaultCellStyle = cabecalhoStyle;
            gridImpostos.ColumnHeadersHeight = 34;
            gridImpostos.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            gridImpostos.Columns.AddRange(new DataGridViewColumn[] { NomeDoImposto, Aliquota, BaseDeCalculoDoImposto, ValorDevido, PercentagemRetencao, BaseDeCalculoDaRetencao, ValorRetido });
            gridImpostos.DataSource = impostosBindingSource;
            padraoStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            padraoStyle.BackColor = SystemColors.Window;
            padraoStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            padraoStyle.ForeColor = SystemColors.ControlText;
            padraoStyle.SelectionBackColor = SystemColors.MenuHighlight;
            padraoStyle.SelectionForeColor = Color.White;
            padraoStyle.WrapMode = DataGridViewTriState.False;
            gridImpostos.DefaultCellStyle = padraoStyle;
            gridImpostos.EditMode = DataGridViewEditMode.EditOnKeystroke;
            gridImpostos.GridColor = SystemColors.ControlLight;
            gridImpostos.Location = new Point(12, 12);
            gridImpostos.MultiSelect = false;
            gridImpostos.Name = "gridImpostos";
            gridImpostos.RightToLeft = RightToLeft.No;
            gridImpostos.RowHeadersVisible = false;
            gridImpostos.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            gridImpostos.RowTemplate.Height = 18;
            gridImpostos.SelectionMode = DataGridViewSelectionMode.CellSelect;
            gridImpostos.ShowCellErrors = false;
            gridImpostos.ShowCellToolTips = false;
            gridImpostos.ShowEditingIcon = false;
            gridImpostos.ShowRowErrors = false;
            gridImpostos.Size = new Size(746, 247);
            gridImpostos.TabIndex = 0;
            gridImpostos.CellBeginEdit += new DataGridViewCellCancelEventHandler(gridImpostos_CellBeginEdit);
            gridImpostos.CellEndEdit += new DataGridViewCellEventHandler(gridImpostos_CellEndEdit);
            gridImpostos.CellFormatting += new DataGridViewCellFormattingEventHandler(gridImpostos_CellFormatting);
            gridImpostos.CellPainting += new DataGridViewCellPaintingEventHandler(gridImpostos_CellPainting);
            gridImpostos.DataError += new DataGridViewDataErrorEventHandler(gridImpostos_DataError);
            gridImpostos.Leave += new EventHandler(gridImpostos_Leave);
            // 
            // NomeDoImposto
            // 
            NomeDoImposto.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            NomeDoImposto.DataPropertyName = "NomeDoImposto";
            nomeStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            nomeStyle.ForeColor = Color.DarkGray;
            NomeDoImposto.DefaultCellStyle = nomeStyle;
            NomeDoImposto.HeaderText = "Imposto";
            NomeDoImposto.Name = "NomeDoImposto";
            NomeDoImposto.ReadOnly = true;
            // 
            // Aliquota
            // 
            Aliquota.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            Aliquota.DataPropertyName = "Aliquota";
            aliquotaStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            aliquotaStyle.Format = "N2";
            aliquotaStyle.NullValue = null;
            Aliquota.DefaultCellStyle = aliquotaStyle;
            Aliquota.HeaderText = "Aliquota";
            Aliquota.Name = "Aliquota";
            Aliquota.Width = 70;
            // 
            // BaseDeCalculoDoImposto
            // 
            BaseDeCalculoDoImposto.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            BaseDeCalculoDoImposto.DataPropertyName = "BaseDeCalculoDoImposto";
            baseImpostoStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            baseImpostoStyle.ForeColor = Color.DarkGray;
            baseImpostoStyle.Format = "N2";
            baseImpostoStyle.NullValue = null;
            BaseDeCalculoDoImposto.DefaultCellStyle = baseImpostoStyle;
            BaseDeCalculoDoImposto.HeaderText = "Base de Cálculo do Imposto";
            BaseDeCalculoDoImposto.Name = "BaseDeCalculoDoImposto";
            BaseDeCalculoDoImposto.ReadOnly = true;
            BaseDeCalculoDoImposto.Width = 110;
            // 
            // ValorDevido
            // 
            ValorDevido.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ValorDevido.DataPropertyName = "ValorDevido";
            valorDevidoStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            valorDevidoStyle.ForeColor = Color.DarkGray;
            valorDevidoStyle.Format = "N2";
            valorDevidoStyle.NullValue = null;
            ValorDevido.DefaultCellStyle = valorDevidoStyle;
            ValorDevido.HeaderText = "Valor Devido";
            ValorDevido.Name = "ValorDevido";
            ValorDevido.ReadOnly = true;
            ValorDevido.Width = 110;
            // 
            // PercentagemRetencao
            // 
            PercentagemRetencao.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            PercentagemRetencao.DataPropertyName = "PercentagemRetencao";
            percentagemStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            percentagemStyle.Format = "N2";
            percentagemStyle.NullValue = null;
            PercentagemRetencao.DefaultCellStyle = percentagemStyle;
            PercentagemRetencao.HeaderText = "% Retenção";
            PercentagemRetencao.Name = "PercentagemRetencao";
            PercentagemRetencao.Width = 70;
            // 
            // BaseDeCalculoDaRetencao
            // 
            BaseDeCalculoDaRetencao.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            BaseDeCalculoDaRetencao.DataPropertyName = "BaseDeCalculoDaRetencao";
            baseRetencaoStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            baseRetencaoStyle.ForeColor = Color.DarkGray;
            baseRetencaoStyle.Format = "N2";
            baseRetencaoStyle.NullValue = null;
            BaseDeCalculoDaRetencao.DefaultCellStyle = baseRetencaoStyle;
            BaseDeCalculoDaRetencao.HeaderText = "Base de Cálculo da Retenção";
            BaseDeCalculoDaRetencao.Name = "BaseDeCalculoDaRetencao";
            BaseDeCalculoDaRetencao.Width = 110;
            // 
            // ValorRetido
            // 
            ValorRetido.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ValorRetido.DataPropertyName = "ValorRetido";
            valorRetidoStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            valorRetidoStyle.ForeColor = Color.DarkGray;
            valorRetidoStyle.Format = "N2";
            valorRetidoStyle.NullValue = null;
            ValorRetido.DefaultCellStyle = valorRetidoStyle;
            ValorRetido.HeaderText = "Valor Retido";
            ValorRetido.Name = "ValorRetido";
            ValorRetido.ReadOnly = true;
            ValorRetido.Width = 110;
            // 
            // ckBaseDeCalculoPersonalizada
            // 
            ckBaseDeCalculoPersonalizada.AutoSize = true;
            ckBaseDeCalculoPersonalizada.Location = new Point(12, 265);
            ckBaseDeCalculoPersonalizada.Name = "ckBaseDeCalculoPersonalizada";
            ckBaseDeCalculoPersonalizada.Size = new Size(447, 17);
            ckBaseDeCalculoPersonalizada.TabIndex = 3;
            ckBaseDeCalculoPersonalizada.Text = "Desejo informar manualmente a base de cálculo da retenção de IR, PIS, COFINS e CSLL";
            ckBaseDeCalculoPersonalizada.UseVisualStyleBackColor = true;
            ckBaseDeCalculoPersonalizada.CheckedChanged += new EventHandler(ckBaseDeCalculoPersonalizada_CheckedChanged);
            // 
            // FEditaImpostosSobreNoteFiscal
            // 
            AcceptButton = btOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btCancelar;
            ClientSize = new Size(770, 310);
            Controls.Add(ckBaseDeCalculoPersonalizada);
            Controls.Add(gridImpostos);
            Controls.Add(btCancelar);
            Controls.Add(btOk);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FEditaImpostosSobreNoteFiscal";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "092 - Impostos e retenções sobre Nota Fiscal";
            Load += new EventHandler(view_Load);
            ((ISupportInitialize)PartidasBindingSource).EndInit();
            ((ISupportInitialize)impostosBindingSource).EndInit();
            ((ISupportInitialize)gridImpostos).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
