/*
 * A modal dialog that lets the user tick billing situations for a SituacoesDeFaturaveisDTO through
 * a SituacoesDeFaturaveisViewModel. The constructor builds the controls, then creates the view
 * model from the DTO. The Load handler attaches the bindings, and the Ok click hands control back
 * to the view model.
 */
using System;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.generico;
using QuateVel.ViewModels;

namespace QuateVel.Views
{
    public partial class SituacoesDeFaturaveisView : GenericFormModal
    {
        private readonly SituacoesDeFaturaveisViewModel viewModel;

        private Button btCancelar;
        private Button btOk;
        private CheckBox ckAguardandoEncaminhamento;
        private CheckBox ckAguardandoAutorizacao;
        private CheckBox ckFaturamentoAutorizado;
        private CheckBox ckFaturado;
        private CheckBox ckCancelado;
        private CheckBox ckCompensado;
        private TableLayoutPanel panelExterno;
        private FlowLayoutPanel panelBotoes;
        private Panel panelDados;
        private TableLayoutPanel panelLayout;
        private CheckBox ckRecebidoPorAdiantamento;

        public SituacoesDeFaturaveisView(SituacoesDeFaturaveisDTO situacoes)
        {
            InitializeComponent();
            // Created after InitializeComponent so the checkboxes exist. It gets this form as well
            // as the DTO.
            viewModel = new SituacoesDeFaturaveisViewModel(this, situacoes);
        }

        /// <summary>
        /// Runs from the Load handler. WinForms rejects a second binding to the same control
        /// property, so this must run only once per form instance.
        /// </summary>
        public override void AtribuiDataBindings()
        {
            // Binding with OnPropertyChanged sends every tick straight to the view model, without
            // waiting for the checkbox to lose focus.
            ckAguardandoEncaminhamento.DataBindings.Add("Checked",
                viewModel,
                "AguardandoEncaminhamento",
                true,
                DataSourceUpdateMode.OnPropertyChanged);

            ckAguardandoAutorizacao.DataBindings.Add("Checked",
                viewModel,
                "AguardandoAutorizacao",
                true,
                DataSourceUpdateMode.OnPropertyChanged);

            ckFaturamentoAutorizado.DataBindings.Add("Checked",
                viewModel,
                "FaturamentoAutorizado",
                true,
                DataSourceUpdateMode.OnPropertyChanged);

            ckRecebidoPorAdiantamento.DataBindings.Add("Checked",
                viewModel,
                "RecebidoPorAdiantamento",
                true,
                DataSourceUpdateMode.OnPropertyChanged);

            ckFaturado.DataBindings.Add("Checked",
                viewModel,
                "Faturado",
                true,
                DataSourceUpdateMode.OnPropertyChanged);

            ckCancelado.DataBindings.Add("Checked",
                viewModel,
                "Cancelado",
                true,
                DataSourceUpdateMode.OnPropertyChanged);

            ckCompensado.DataBindings.Add("Checked",
                viewModel,
                "Compensado",
                true,
                DataSourceUpdateMode.OnPropertyChanged);

            // Only these two checkboxes have their visibility driven by the view model; the other
            // five stay visible as the designer sets them.
            ckAguardandoEncaminhamento.DataBindings.Add("Visible",
                viewModel,
                "AguardandoEncaminhamentoVisivel");

            ckCompensado.DataBindings.Add("Visible",
                viewModel,
                "CompensadoVisivel");
        }

        private void SituacoesDeFaturaveisView_Load(object sender, EventArgs e)
        {
            AtribuiDataBindings();
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // The Ok button sets no DialogResult, so this click does nothing except ask the view
            // model to apply the changes.
            viewModel.AplicaAlteracoes();
        }
    }
}
