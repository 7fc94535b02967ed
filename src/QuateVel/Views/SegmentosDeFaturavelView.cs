/*
 * A modal dialog for splitting a billable item into two parts. It shows the original due date,
 * status, parts value, services value and total as read-only labels, with two editable rows of the
 * same fields and a row of totals. The view model, built in the constructor with the incoming
 * segments, holds all of this state. On Load the combo lists are filled first, then every control
 * is bound to a view model property. OK calls the view model's Salva, and Faturaveis exposes the
 * view model's list.
 */
using DataTransfer.DTO;
using GRBase.generico;
using QuateVel.ViewModels;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuateVel.Views
{
    public partial class SegmentosDeFaturavelView : GenericFormModal
    {
        #region Propriedades
        /// <summary>
        /// Reads straight through to the view model, so callers get whatever list it holds at the
        /// time they read.
        /// </summary>
        public List<FaturavelDTO> Faturaveis => viewModel.Faturaveis;
        #endregion Propriedades

        #region Atributos
        private readonly SegmentosDeFaturavelViewModel viewModel;
        #endregion Atributos

        #region Construtores
        public SegmentosDeFaturavelView(SegmentosDeFaturavelDTO segmentos)
        {
            InitializeComponent();

            viewModel = new SegmentosDeFaturavelViewModel(this, segmentos);
        }
        #endregion Construtores

        #region Metodos
        public override void AtribuiDataSources()
        {
            cbSituacao1.DataSource = viewModel.Situacoes;
            // The second combo gets its own copy of the list. If both combos were bound to the
            // same list instance on one form, they would share a currency position, and picking a
            // status in one would move the other.
            cbSituacao2.DataSource = new List<string>(viewModel.Situacoes);
        }

        public override void AtribuiDataBindings()
        {
            lbDataDeVencimentoOriginal.DataBindings.Add("Text", viewModel, nameof(viewModel.DataDeVencimentoOriginal));
            lbSituacaoOriginal.DataBindings.Add("Text", viewModel, nameof(viewModel.SituacaoOriginal));
            // With formatting enabled, the decimal is shown through "#,##0.00". For example,
            // 1234.5 becomes "1,234.50", with the separators taken from the current culture.
            lbValorMateriaisOriginal.DataBindings.Add("Text", viewModel, nameof(viewModel.ValorMateriaisOriginal), true, DataSourceUpdateMode.OnPropertyChanged, null, "#,##0.00");
            lbValorServicosOriginal.DataBindings.Add("Text", viewModel, nameof(viewModel.ValorServicosOriginal), true, DataSourceUpdateMode.OnPropertyChanged, null, "#,##0.00");
            lbValorTotalOriginal.DataBindings.Add("Text", viewModel, nameof(viewModel.ValorTotalOriginal), true, DataSourceUpdateMode.OnPropertyChanged, null, "#,##0.00");

            // The binding targets the inner TextBox of the date control and formats the value as
            // day/month/year.
            this.tbDataDeVencimento1.TextBox.DataBindings.Add("Text", viewModel, nameof(viewModel.DataDeVencimento1), true, DataSourceUpdateMode.OnPropertyChanged, null, "dd/MM/yyyy");
            this.cbSituacao1.DataBindings.Add("Text", viewModel, nameof(viewModel.Situacao1), true, DataSourceUpdateMode.OnPropertyChanged);
            // A null property is shown as "0.00". OnPropertyChanged pushes every edit of the Text
            // into the view model at once, so the totals can update as the user types.
            this.tbValorMateriais1.DataBindings.Add("Text", viewModel, nameof(viewModel.ValorMateriais1), true, DataSourceUpdateMode.OnPropertyChanged, "0.00", "#,##0.00");
            this.tbValorServicos1.DataBindings.Add("Text", viewModel, nameof(viewModel.ValorServicos1), true, DataSourceUpdateMode.OnPropertyChanged, "0.00", "#,##0.00");
            lbValorTotal1.DataBindings.Add("Text", viewModel, nameof(viewModel.ValorTotal1), true, DataSourceUpdateMode.OnPropertyChanged, null, "#,##0.00");

            this.tbDataDeVencimento2.TextBox.DataBindings.Add("Text", viewModel, nameof(viewModel.DataDeVencimento2), true, DataSourceUpdateMode.OnPropertyChanged, null, "dd/MM/yyyy");
            this.cbSituacao2.DataBindings.Add("Text", viewModel, nameof(viewModel.Situacao2), true, DataSourceUpdateMode.OnPropertyChanged);
            this.tbValorMateriais2.DataBindings.Add("Text", viewModel, nameof(viewModel.ValorMateriais2), true, DataSourceUpdateMode.OnPropertyChanged, "0.00", "#,##0.00");
            this.tbValorServicos2.DataBindings.Add("Text", viewModel, nameof(viewModel.ValorServicos2), true, DataSourceUpdateMode.OnPropertyChanged, "0.00", "#,##0.00");
            lbValorTotal2.DataBindings.Add("Text", viewModel, nameof(viewModel.ValorTotal2), true, DataSourceUpdateMode.OnPropertyChanged, null, "#,##0.00");

            lbValorTotalMateriais.DataBindings.Add("Text", viewModel, nameof(viewModel.ValorTotalMateriais), true, DataSourceUpdateMode.OnPropertyChanged, null, "#,##0.00");
            lbValorTotalServicos.DataBindings.Add("Text", viewModel, nameof(viewModel.ValorTotalServicos), true, DataSourceUpdateMode.OnPropertyChanged, null, "#,##0.00");
            lbValorTotal.DataBindings.Add("Text", viewModel, nameof(viewModel.ValorTotal), true, DataSourceUpdateMode.OnPropertyChanged, null, "#,##0.00");
        }
        #endregion Metodos

        #region Eventos
        private void SegmentosDeFaturavelView_Load(object sender, System.EventArgs e)
        {
            // Data sources are assigned before bindings, so the combos already hold items when
            // their Text bindings attach.
            AtribuiDataSources();
            AtribuiDataBindings();
        }

        private void btOk_Click(object sender, System.EventArgs e)
        {
            viewModel.Salva();
        }

        private void numericTextBox_Validating(object sender, CancelEventArgs e)
        {
            GRBase.components.NumericTextBox box = sender as GRBase.components.NumericTextBox;
            
            // A blank box is set to "0" so the binding parses a number instead of an empty string.
            if (box.Text == null || box.Text.Trim().Length == 0) box.Text = "0";
        }

        private void comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            // Assigning DataSource raises this event before any binding exists, so the Count check
            // avoids indexing a missing "Text" binding. Once bound, the chosen text is written to
            // the view model as soon as the selection changes.
            if (comboBox.DataBindings.Count > 0) comboBox.DataBindings["Text"].WriteValue();
        }
        #endregion Eventos
    }
}
