/*
 * Edits one service-receipt item in a modal dialog. The constructor wraps the item in a view model
 * and binds the four text boxes to viewModel.Item, so both typing and choices from the lookup
 * dialogs end up in that item. Ok hands saving to the view model and closes the dialog only if
 * that call does not throw. In consultation mode the form is passed through AplicaModoConsulta and
 * the Fechar button is shown.
 */
using GRBase.components;
using GRBase.generico;
using GRBase.selecao.Views;
using static DataTransfer.DTO.ReciboDeServicosDTO;
using GRBase.selecao;
using QuateVel.ViewModels;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuateVel.Views
{
    public partial class ItemDeReciboDeServicosView : GenericFormModal
    {
        private readonly ItemDeReciboDeServicosViewModel viewModel;

        public ItemDeReciboDeServicosView(Item item, bool modoConsulta)
        {
            InitializeComponent();
            viewModel = new ItemDeReciboDeServicosViewModel(item, modoConsulta);
            conectaViewModel();
        }

        private void conectaViewModel()
        {
            // OnPropertyChanged writes each edit back to viewModel.Item as it is typed, rather
            // than when the box loses focus.
            tbNomeDaContaDeCredito.DataBindings.Add("Text", viewModel.Item, "NomeDaContaDeCredito", true, DataSourceUpdateMode.OnPropertyChanged);
            tbNomeDaUnidadeDeNegocio.DataBindings.Add("Text", viewModel.Item, "NomeDaUnidadeDeNegocio", true, DataSourceUpdateMode.OnPropertyChanged);
            tbDescricao.DataBindings.Add("Text", viewModel.Item, "Descricao", true, DataSourceUpdateMode.OnPropertyChanged);
            // A null Valor displays as "0.00". Other values use "#,##0.00", so 1234.5 shows as
            // 1,234.50 under a culture with comma grouping.
            tbValor.DataBindings.Add("Text", viewModel.Item, "Valor", true, DataSourceUpdateMode.OnPropertyChanged, "0.00", "#,##0.00");

            // Edit mode stops here. Only consultation mode reveals Fechar, which, like Cancelar,
            // returns Cancel.
            if (!viewModel.ModoConsulta)
                return;
            AplicaModoConsulta(this);
            btFechar.Visible = true;
        }
        private void numericTextBox_Enter(object sender, EventArgs e)
        {
            (sender as TextBox).SelectAll();
        }

        /// <summary>
        /// An emptied box is set to "0", so the bound Valor receives zero rather than blank text.
        /// </summary>
        private void numericTextBox_Validating(object sender, CancelEventArgs e)
        {
            var tb = sender as NumericTextBox;
            if (tb.Text == null || tb.Text.Trim().Length == 0)
                tb.Text = "0";
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            try
            {
                // If Salva throws, DialogResult stays unset, so the dialog remains open and the
                // error is shown.
                viewModel.Salva();
                DialogResult = DialogResult.OK;
            }
            catch (Exception exc)
            {
                showMessage(exc);
            }
        }

        private void btSelecionarConta_Click(object sender, EventArgs e)
        {
            // The finally block restores the cursor on every exit, including the early return.
            try
            {
                showWaitCursor();
                using var form = new SelecaoDeContaContabilView(viewModel.Contas);
                form.ShowDialog();
                // Any result other than OK leaves the current credit account unchanged.
                if (form.DialogResult != DialogResult.OK)
                    return;
                viewModel.AlteraContaDeCredito(form.ContaSelecionada);
            }
            catch (Exception exc) { showMessage(exc); }
            finally { showDefaultCursor(); }
        }

        private void btSelecionarUnidadeDeNegocio_Click(object sender, EventArgs e)
        {
            using var form = new FSelecionaUnidadeDeNegocio(viewModel.UnidadesDeNegocio);
            // Cancelling the picker keeps the current business unit.
            if (form.ShowDialog() != DialogResult.OK)
                return;
            viewModel.AlteraUnidadeDeNegocio(form.UnidadeSelecionada);
        }

        private void btSelecionarDescricao_Click(object sender, EventArgs e)
        {
            try
            {
                showWaitCursor();
                using var form = new FSelecionaServico(viewModel.Servicos);
                form.ShowDialog();
                if (form.DialogResult != DialogResult.OK)
                    return;
                viewModel.AlteraDescricao(form.ServicoSelecionado);

            }
            catch (Exception exc) { showMessage(exc); }
            finally { showDefaultCursor(); }
        }
    }
}
