/*
 * Opens a modal dialog showing, for the DTO it is given, which billing requirements are met. A
 * view model built from that DTO feeds a grid of detail rows, paired ok/error icons, requirement
 * labels and a justification text. Nothing is bound in the constructor; the Load handler attaches
 * the grid source, then the property bindings, then the column visibility.
 */
using Facilities.classes;
using GRBase.generico;
using QuateVel.ViewModels;
using System;
using System.Windows.Forms;

namespace QuateVel.Views
{
    public partial class VerificacaoDeFaturavelView : GenericFormModal
    {
        /// <summary>
        /// Built once in the constructor and read by every binding and visibility rule in this
        /// form.
        /// </summary>
        readonly VerificacaoDeFaturavelViewModel viewModel;

        public VerificacaoDeFaturavelView(DataTransfer.DTO.VerificacaoDeFaturavelDTO verificacao)
        {
            InitializeComponent();
            // Created after InitializeComponent; the Load handler is what first reads it, once all
            // controls exist.
            viewModel = new VerificacaoDeFaturavelViewModel(verificacao);
        }

        public override void AtribuiDataSources()
        {
            // Replaces the designer's bindingSource. With AutoGenerateColumns off, rows fill only
            // the designer's columns, matched through their DataPropertyName.
            grid.DataSource = viewModel.Detalhes;
        }

        public override void AtribuiDataBindings()
        {
            picturePecasOk.DataBindings.Add(nameof(picturePecasOk.Visible), viewModel, nameof(viewModel.PecasOk));
            pictureErroPecas.DataBindings.Add(nameof(pictureErroPecas.Visible), viewModel, nameof(viewModel.ErroPecas));

            pictureServicosOk.DataBindings.Add(nameof(pictureServicosOk.Visible), viewModel, nameof(viewModel.ServicosOk));
            pictureErroServicos.DataBindings.Add(nameof(pictureErroServicos.Visible), viewModel, nameof(viewModel.ErroServicos));

            picturePdfsOk.DataBindings.Add(nameof(picturePdfsOk.Visible), viewModel, nameof(viewModel.PdfsOk));
            pictureErroPdfs.DataBindings.Add(nameof(pictureErroPdfs.Visible), viewModel, nameof(viewModel.ErroPdfs));

            pictureXmlsOk.DataBindings.Add(nameof(pictureXmlsOk.Visible), viewModel, nameof(viewModel.XmlsOk));
            pictureErroXmls.DataBindings.Add(nameof(pictureErroXmls.Visible), viewModel, nameof(viewModel.ErroXmls));

            pictureRSEOk.DataBindings.Add(nameof(pictureRSEOk.Visible), viewModel, nameof(viewModel.RSEOk));
            pictureErroRSE.DataBindings.Add(nameof(pictureErroRSE.Visible), viewModel, nameof(viewModel.ErroRSE));

            lbPdfs.DataBindings.Add(nameof(lbPdfs.Visible), viewModel, nameof(viewModel.ExigeNotaFiscalEmPdf));
            lbXmls.DataBindings.Add(nameof(lbXmls.Visible), viewModel, nameof(viewModel.ExigeNotaFiscalEmXml));
            lbRse.DataBindings.Add(nameof(lbRse.Visible), viewModel, nameof(viewModel.ExigeRequisicaoDeServicoExterno));

            lbTextoJustificativas.DataBindings.Add(nameof(lbTextoJustificativas.Visible), viewModel, nameof(viewModel.IsTextoJustificativasVisivel));
            lbTextoJustificativas.DataBindings.Add(nameof(lbTextoJustificativas.Text), viewModel, nameof(viewModel.TextoJustificativas));
        }

        public override void AtribuiPermissoes()
        {
            // The names must equal the designer's column Name values. An unknown name gives null
            // from the indexer, and this assignment then throws.
            grid.Columns["IdArquivoPdf"].Visible = viewModel.ExigeNotaFiscalEmPdf;
            grid.Columns["IdArquivoXml"].Visible = viewModel.ExigeNotaFiscalEmXml;
            grid.Columns["IdArquivoRSE"].Visible = viewModel.ExigeRequisicaoDeServicoExterno;
        }

        private void VerificacaoDeFaturavelView_Load(object sender, EventArgs e)
        {
            DataGridFacilities.WrapColumnHeaders(grid);

            // Sources come first so the grid has its columns and rows before bindings and column
            // visibility are applied.
            this.AtribuiDataSources();
            this.AtribuiDataBindings();
            this.AtribuiPermissoes();
        }
    }
}
