/*
 * Modal dialog for editing one service item of a contract, where the view holds no state of its
 * own and hands every value and action to an ItemDeContratoDeServicosViewModel built in the
 * constructor. On Load, data sources are set first, then the two-way bindings that carry field
 * values and panel visibility to and from the view model, and then the context-menu handlers are
 * attached. Grid, link and menu events turn the current or selected row into a row index and pass
 * it to the view model's parcel operations. The view model can in turn use the public selection
 * methods to open the service and payer pickers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Domain.entity;

using DataTransfer.DTO;
using static DataTransfer.DTO.ContratoDeServicosDTO;

using Facilities.Caches;

using GRBase.generico;
using GRBase.selecao;

using QuateVel.Interfaces;
using QuateVel.ViewModels;

namespace QuateVel.Views {
    public partial class ItemDeContratoDeServicosView : GenericFormModal, IItemDeContratoDeServicosView {
        /// <summary>
        /// Built in the constructor after InitializeComponent and never replaced; Item and every
        /// handler read through it.
        /// </summary>
        private readonly ItemDeContratoDeServicosViewModel viewModel;

        #region Atributos

        /// <summary>
        /// Returns the view model's item rather than a copy held by the form, so edits made in the
        /// dialog are read from it after it closes.
        /// </summary>
        public ItemDTO Item {
            get {
                return this.viewModel.Item;
            }
        }
        #endregion

        public ItemDeContratoDeServicosView(ContratoDeServicosDTO contrato, ItemDTO item, bool modoConsulta) :
            base() {
            this.InitializeComponent();

            // The view model gets a reference to this form, which is how it can reach the
            // selection methods below; the consulta flag is kept there and read back in Load and
            // in the context menu.
            this.viewModel = new ItemDeContratoDeServicosViewModel(this, contrato, item, modoConsulta);

            return;
        }

        #region Métodos públicos

        public override void AtribuiDataSources() {
            this.cbFormaDeRemuneracao.DataSource = this.viewModel.FormasDeRemuneracao;
            this.cbContaDeReceita.DataSource = this.viewModel.ContasDeReceita;
            // This replaces the design-time parcelasBindingSource as the grid's source; the
            // designer columns still match by DataPropertyName, so the parcel type must keep
            // VencimentoFormatado, Situacao, NumeroDaNotaFiscal and Valor.
            this.gridParcelas.DataSource = this.viewModel.Parcelas;

            return;
        }

        public override void AtribuiDataBindings() {
            // OnValidation fields push to the view model only when focus leaves them, while
            // OnPropertyChanged fields push on every change; for the numeric boxes "0.00" or "0"
            // is shown for a null value and "#,##0.00" formats the text, e.g. 1234.5 displays as
            // 1,234.50.
            this.tbIdServico.DataBindings.Add("Text", this.viewModel, "IdServico", true, DataSourceUpdateMode.OnValidation);
            this.tbNomeDoServico.DataBindings.Add("Text", this.viewModel, "NomeDoServico", true, DataSourceUpdateMode.OnPropertyChanged);
            this.tbDescricaoParaNF.DataBindings.Add("Text", this.viewModel, "DescricaoParaNF", true, DataSourceUpdateMode.OnPropertyChanged);
            this.lbAbreviaturaDaUnidadeDeMedida.DataBindings.Add("Text", this.viewModel, "AbreviaturaDaUnidadeDeMedida");
            this.tbValorTotal.DataBindings.Add("Text", this.viewModel, "ValorTotal", true, DataSourceUpdateMode.OnValidation, "0.00", "#,##0.00");
            this.tbComissao.DataBindings.Add("Text", this.viewModel, "Comissao", true, DataSourceUpdateMode.OnPropertyChanged, "0.00", "#,##0.00");
            this.tbDiaDeVencimento.DataBindings.Add("Text", this.viewModel, "DiaDeVencimento", true, DataSourceUpdateMode.OnValidation, "0", "#0");
            this.tbVencimentoPrimeiraFatura.DataBindings.Add("Value", this.viewModel, "VencimentoPrimeiraFatura", true, DataSourceUpdateMode.OnValidation);
            this.cbFormaDeRemuneracao.DataBindings.Add("SelectedItem", this.viewModel, "FormaDeRemuneracao", true, DataSourceUpdateMode.OnPropertyChanged);
            this.lbValorTotalDasParcelas.DataBindings.Add("Text", this.viewModel, "ValorTotalDasParcelas", true, DataSourceUpdateMode.OnPropertyChanged, "0.00", "#,##0.00");
            this.tbNomeDoSacado.DataBindings.Add("Text", this.viewModel, "NomeDoSacado", true, DataSourceUpdateMode.OnPropertyChanged);
            this.cbContaDeReceita.DataBindings.Add("SelectedValue", this.viewModel, "IdContaDeReceita", true, DataSourceUpdateMode.OnPropertyChanged);

            // The Visible bindings let the view model show or hide whole panels as the form of
            // payment changes; a label and its box share one property so they always appear
            // together.
            this.lbValorTotal.DataBindings.Add("Visible", this.viewModel, "IsValorTotalVisivel", true, DataSourceUpdateMode.OnPropertyChanged);
            this.tbValorTotal.DataBindings.Add("Visible", this.viewModel, "IsValorTotalVisivel", true, DataSourceUpdateMode.OnPropertyChanged);
            this.lbBarra.DataBindings.Add("Visible", this.viewModel, "IsUnidadeDeMedidaVisivel", true, DataSourceUpdateMode.OnPropertyChanged);
            this.lbAbreviaturaDaUnidadeDeMedida.DataBindings.Add("Visible", this.viewModel, "IsUnidadeDeMedidaVisivel", true, DataSourceUpdateMode.OnPropertyChanged);
            this.pnDiaDeVencimento.DataBindings.Add("Visible", this.viewModel, "IsDiaDeVencimentoVisivel", true, DataSourceUpdateMode.OnPropertyChanged);
            this.btGerarParcelas.DataBindings.Add("Visible", this.viewModel, "IsGerarParcelasVisivel", true, DataSourceUpdateMode.OnPropertyChanged);
            this.lbVencimentoPrimeiraFatura.DataBindings.Add("Visible", this.viewModel, "IsVencimentoPrimeiraFaturaVisivel", true, DataSourceUpdateMode.OnPropertyChanged);
            this.pnTituloCronogramaDePagamentos.DataBindings.Add("Visible", this.viewModel, "IsCronogramaDePagamentosVisivel", true, DataSourceUpdateMode.OnPropertyChanged);
            this.pnCronogramaPagamentos.DataBindings.Add("Visible", this.viewModel, "IsCronogramaDePagamentosVisivel", true, DataSourceUpdateMode.OnPropertyChanged);
            this.pnInstrucoesParaFaturamento.DataBindings.Add("Visible", this.viewModel, "IsInstrucoesParaFaturamentoVisiveis", true, DataSourceUpdateMode.OnPropertyChanged);
            this.pnComissaoRepresentante.DataBindings.Add("Visible", this.viewModel, "IsComissaoRepresentanteVisivel", true, DataSourceUpdateMode.OnPropertyChanged);

            return;
        }

        public override void AplicaModoConsulta() {
            // Passes this form to the base so it can switch the controls to read-only; the Cancel
            // button is then forced visible and renamed so the dialog can still be closed.
            base.AplicaModoConsulta(this);

            this.btCancelar.Visible = true;
            this.btCancelar.Text = "Fechar";

            return;
        }

        /// <summary>
        /// Shows the service picker over the locally cached services and returns null when the user
        /// closes it without OK.
        /// </summary>
        public Servico SelecionaServico() {
            using FSelecionaServico f = new FSelecionaServico(CacheLocal.Servicos);

            return f.ShowDialog() != DialogResult.OK ? null : f.ServicoSelecionado;
        }

        /// <summary>
        /// Returns null when the picker is closed without OK, so callers must treat null as no
        /// change.
        /// </summary>
        public ClienteFornecedorDTO SelecionaSacado(List<ClienteFornecedorDTO> clientes) {
            using FSelecionaClienteFornecedor f = new FSelecionaClienteFornecedor(clientes);

            return f.ShowDialog() != DialogResult.OK ? null : f.ClienteFornecedorSelecionado;
        }
        #endregion

        #region Eventos
        private void ItemDeContratoDeServicosView_Load(object sender, EventArgs e) {
            // Sources must be set before bindings so the SelectedItem and SelectedValue bindings
            // of the combo boxes find their lists already filled.
            this.AtribuiDataSources();
            this.AtribuiDataBindings();

            // The menu items get their Click handlers here rather than in the designer, so each is
            // attached once per Load.
            this.mnAutorizarFaturamento.Click += this.mnAutorizarFaturamento_Click;
            this.mnDesautorizarFaturamento.Click += this.mnDesautorizarFaturamento_Click;
            this.mnIncluirParcela.Click += this.mnIncluirParcela_Click;
            this.mnExcluirParcela.Click += this.mnExcluirParcela_Click;
            this.mnCancelarParcela.Click += this.mnCancelarParcela_Click;

            if(this.viewModel.ModoConsulta)
                this.AplicaModoConsulta();

            return;
        }

        private void ItemDeContratoDeServicosView_Shown(object sender, EventArgs e) {
            // Sent on Shown rather than Load because focus cannot be set before the form is
            // visible.
            this.tbIdServico.Focus();

            return;
        }

        private void btOk_Click(object sender, EventArgs e) {
            // Saves through the view model; the OK button has no DialogResult of its own, so
            // closing the dialog depends on what this call does.
            this.viewModel.AplicaAlteracoes();

            return;
        }

        private void btSelecionarServico_Click(object sender, EventArgs e) {
            this.viewModel.SelecionaServico();

            return;
        }

        /// <summary>
        /// Selecting all text on entry lets a typed value replace the old one instead of being
        /// appended to it.
        /// </summary>
        private void numericTextBox_Enter(object sender, EventArgs e) {
            (sender as GRBase.components.NumericTextBox).SelectAll();

            return;
        }

        private void numericTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            GRBase.components.NumericTextBox textBox = sender as GRBase.components.NumericTextBox;

            // A blank numeric box is set to "0" so the bound property receives zero instead of an
            // empty string that cannot be converted.
            if(textBox.Text == null || textBox.Text.Trim().Length == 0) 
                textBox.Text = "0";

            return;
        }

        private void gridParcelas_DataError(object sender, DataGridViewDataErrorEventArgs e) {
            // Conversion errors in grid cells are swallowed so the grid does not raise its default
            // error dialog.
            e.ThrowException = false;

            return;
        }

        /// <summary>
        /// Switches to a strong highlight while the grid has focus; Leave restores the WhiteSmoke
        /// and Black colors set in the designer.
        /// </summary>
        private void gridParcelas_Enter(object sender, EventArgs e) {
            (sender as DataGridView).DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
            (sender as DataGridView).DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;

            return;
        }

        private void gridParcelas_KeyDown(object sender, KeyEventArgs e) {
            switch(e.KeyCode) {
                case Keys.Insert:
                    // Insert reuses the link handler so keyboard, menu and link all add a parcel
                    // the same way; the null event args are not read there.
                    this.lkIncluirParcela_LinkClicked(this.lkIncluirParcela, null);

                    break;
                case Keys.Delete:
                    // While a cell is being edited, Delete must edit the text, not remove the row.
                    if (this.gridParcelas.IsCurrentCellInEditMode) return;

                    this.viewModel.ExcluiParcela(Facilities.classes.DataGridFacilities.SelectedIndex(this.gridParcelas));

                    break;
            }

            return;
        }

        private void gridParcelas_Leave(object sender, EventArgs e) {
            (sender as DataGridView).DefaultCellStyle.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
            (sender as DataGridView).DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black; 

            return;
        }

        private void menuDeContexto_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
            // The menu is not shown at all in read-only mode or when the item's form is "Apuração
            // mensal".
            if(this.viewModel.ModoConsulta || this.Item.FormaDeRemuneracao == "Apuração mensal") {
                e.Cancel = true;
            } else {
                // Null when no cell is current or the row is not bound to a ParcelaDTO, and then
                // both billing items are disabled.
                ParcelaDTO parcela = this.gridParcelas.CurrentCell?.OwningRow.DataBoundItem as ParcelaDTO;

                // Authorizing is allowed from "Aguardando autorização" or "Cancelado", and
                // removing authorization only from "Faturamento autorizado"; the other menu items
                // are left as they are.
                this.mnAutorizarFaturamento.Enabled = (parcela != null)
                                                   && (parcela.Situacao == "Aguardando autorização" || parcela.Situacao == "Cancelado");

                this.mnDesautorizarFaturamento.Enabled = (parcela != null) && parcela.Situacao == "Faturamento autorizado";
            }

            return;
        }

        private void mnCancelarParcela_Click(object sender, EventArgs e) {
            // Each menu action works on the current cell's row and does nothing when there is no
            // current cell.
            if(this.gridParcelas.CurrentCell == null)
                return;

            // Unlike the other menu actions, focus is not returned to the grid after cancelling.
            this.viewModel.CancelaParcela(this.gridParcelas.CurrentCell.RowIndex);

            return;
        }

        private void mnExcluirParcela_Click(object sender, EventArgs e) {
            if(this.gridParcelas.CurrentCell == null)
                return;

            this.viewModel.ExcluiParcela(this.gridParcelas.CurrentCell.RowIndex);
            this.gridParcelas.Focus();

            return;
        }

        private void mnIncluirParcela_Click(object sender, EventArgs e) {
            this.lkIncluirParcela_LinkClicked(this.lkIncluirParcela, null);

            return;
        }

        private void mnDesautorizarFaturamento_Click(object sender, EventArgs e) {
            if(this.gridParcelas.CurrentCell == null)
                return;

            this.viewModel.DesautorizaFaturamento(this.gridParcelas.CurrentCell.RowIndex);
            this.gridParcelas.Focus();

            return;
        }

        private void mnAutorizarFaturamento_Click(object sender, EventArgs e) {
            if(this.gridParcelas.CurrentCell == null)
                return;

            this.viewModel.AutorizaFaturamento(this.gridParcelas.CurrentCell.RowIndex);
            this.gridParcelas.Focus();

            return;
        }

        private void btSelecionarSacado_Click(object sender, EventArgs e) {
            this.viewModel.SelecionaSacado();

            return;
        }

        private void gridParcelas_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) {
            // Reads the current cell's row, not e.RowIndex, which is the same row when editing
            // starts from the current cell.
            ParcelaDTO parcela = this.gridParcelas.CurrentCell.OwningRow.DataBoundItem as ParcelaDTO;

            // Parcels already "Faturado", "Compensado" or "Cancelado" cannot be edited; every
            // other status can.
            e.Cancel = (parcela.Situacao == "Faturado") || (parcela.Situacao == "Compensado") || (parcela.Situacao == "Cancelado");

            return;
        }

        private void btGerarParcelas_Click(object sender, EventArgs e) {
            this.viewModel.GeraParcelas();

            return;
        }

        private void cbFormaDeRemuneracao_SelectedValueChanged(object sender, EventArgs e) {
            // The SelectedItem binding is the only one on this combo, so index 0 is it; writing at
            // once updates the view model and its visibility flags as soon as the choice changes,
            // and the count check skips the change raised while the data source is set before
            // bindings exist.
            if (this.cbFormaDeRemuneracao.DataBindings.Count > 0)
                this.cbFormaDeRemuneracao.DataBindings[0].WriteValue();

            return;
        }

        #region IncluiParcela
        private void lkIncluirParcela_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                this.viewModel.IncluiParcela();

                this.gridParcelas.Focus();

                // Assumes the new parcel is the last row, e.g. with 3 rows the cursor moves to row
                // 2, column 0.
                int rowIndex = this.gridParcelas.RowCount - 1;
                // With no rows rowIndex is -1 and the row lookup throws an out-of-range exception,
                // which is ignored; any other error is shown to the user.
                this.gridParcelas.CurrentCell = this.gridParcelas.Rows[rowIndex].Cells[0];
            } catch (ArgumentOutOfRangeException) { } catch (Exception ex) { showMessage(ex); }

            return;
        }
        #endregion

        private void lkExcluirParcela_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Deletes the row of the first selected cell; MultiSelect is off, so at most one cell
            // is selected.
            if (this.gridParcelas.SelectedCells.Count == 0) return;

            this.viewModel.ExcluiParcela(this.gridParcelas.SelectedCells[0].RowIndex);

            return;
        }
        #endregion
    }
}
