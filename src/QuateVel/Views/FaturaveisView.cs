/*
 * Runs the billable-items queue screen: a read-only grid over the rows of a FaturaveisViewModel,
 * plus filter labels, a toolbar and a context menu. The form creates the view model with itself as
 * the IFaturaveisView, and the view model calls back into the modal-dialog methods here when it
 * needs the user to choose or edit something. On load, the form binds data, applies permissions
 * (which also removes columns), then builds the filter menu from the remaining columns and applies
 * saved column preferences. Nearly every handler collects the selected row indexes and passes them
 * to a view-model method. Search text reaches the view model only after a timer-based pause.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DataTransfer.DTO;
using Domain.selectable;
using ExcelUtility;
using Facilities.classes;
using GRBase.generico;
using GRBase.selecao;
using QuateVel.Interfaces;
using QuateVel.ViewModels;
using PdfUtility;
using Presentation.Infra.Context;

namespace QuateVel.Views
{
    public partial class FaturaveisView : GenericFormChild, IFaturaveisView
    {
        /// <summary>
        /// Created once in the constructor. Its Detalhes list is both the grid's data source and
        /// the list that the image columns and every row-index call rely on.
        /// </summary>
        private readonly FaturaveisViewModel viewModel;

        public FaturaveisView()
        {
            InitializeComponent();
            viewModel = new FaturaveisViewModel(this);
        }

        public override void AtribuiDataSources()
        {
            // This replaces the bindingSource assigned in the designer. Grid row positions are
            // therefore positions in viewModel.Detalhes, and the image formatting and all
            // SelectedIndexes calls depend on that match.
            grid.DataSource = viewModel.Detalhes;
        }

        public override void AtribuiDataBindings()
        {
            // Each clickable filter label shows a description held by the view model. Clicking a
            // label asks the view model to open the matching selection, and these bindings carry
            // the new text back.
            lkNomesDasEmpresas.DataBindings.Add("Text", viewModel, "NomesDasEmpresas");
            lkDescricaoDoPeriodoDeCriacao.DataBindings.Add("Text", viewModel, "DescricaoDoPeriodoDeCriacao");
            lkDescricaoDoPeriodoDeVencimento.DataBindings.Add("Text", viewModel, "DescricaoDoPeriodoDeVencimento");
            lkDescricaoDasSituacoes.DataBindings.Add("Text", viewModel, "DescricaoDasSituacoes");
            lkNomesDosClientes.DataBindings.Add("Text", viewModel, "NomesDosClientes");
            lkNomesDasOrigens.DataBindings.Add("Text", viewModel, "NomesDasOrigens");

            // The creation-period and origin filters appear only under the fleet customization
            // flag. The company filter has its own visibility flag.
            lbDescricaoDoPeriodoDeCriacao.DataBindings.Add("Visible", viewModel, "IsCustomizacaoFrotas");
            lkDescricaoDoPeriodoDeCriacao.DataBindings.Add("Visible", viewModel, "IsCustomizacaoFrotas");
            lbNomesDasEmpresas.DataBindings.Add("Visible", viewModel, "IsFiltroDeEmpresasVisivel");
            lkNomesDasEmpresas.DataBindings.Add("Visible", viewModel, "IsFiltroDeEmpresasVisivel");
            lbNomesDasOrigens.DataBindings.Add("Visible", viewModel, "IsCustomizacaoFrotas");
            lkNomesDasOrigens.DataBindings.Add("Visible", viewModel, "IsCustomizacaoFrotas");
        }

        public override void AtribuiPermissoes()
        {
            // Context-menu items are hidden when Login.PodeAcessar denies the given code. Some
            // items depend only on flags from the view model, and one needs both.
            miAplicarSituacaoAguardandoEncaminhamento.Visible = Login.PodeAcessar(630);
            miAplicarSituacaoAguardandoAutorizacao.Visible = Login.PodeAcessar(439);
            miAutorizarFaturamento.Visible = Login.PodeAcessar(438);
            miAplicarSituacaoRecebidoPorAdiantamento.Visible = Login.PodeAcessar(763);
            miAplicarSituacaoFaturado.Visible = viewModel.IsAplicarSituacaoFaturadoVisivel;                
            miCancelar.Visible = Login.PodeAcessar(441);
            miCompensar.Visible = viewModel.IsCompensarVisivel && Login.PodeAcessar(459);
            miVerificarRequisitosParaFaturamento.Visible = viewModel.IsCustomizacaoFrotas;
            miAlterarSacado.Visible = Login.PodeAcessar(455);
            miAlterarVencimento.Visible = Login.PodeAcessar(481);
            miAlterarValor.Visible = Login.PodeAcessar(699);
            miEmitirRelatorio.Visible = viewModel.IsCustomizacaoFrotas;
            miConsolidarFaturaveis.Visible = viewModel.IsCustomizacaoFrotas;
            miDefinirRequisitosParaFaturamento.Visible = viewModel.IsCustomizacaoFrotas;
            miSegmentar.Visible = viewModel.IsSegmentarVisivel;
            // This second assignment to the same item replaces the IsCustomizacaoFrotas value set
            // above, so IsUnirVisivel alone decides whether the item shows.
            miConsolidarFaturaveis.Visible = viewModel.IsUnirVisivel;
            miAjustarValor.Visible = viewModel.IsAjustarValorVisivel;

            // Toolbar and drop-down items stay visible but are disabled when the permission is
            // missing, while the context menu hides them instead. mnCompensar is hidden by a
            // view-model flag and disabled by permission separately.
            btAutorizarFaturamento.Enabled = Login.PodeAcessar(438);
            mnCancelar.Enabled = Login.PodeAcessar(441);
            mnAlterarSacado.Enabled = Login.PodeAcessar(455);
            mnAlterarVencimento.Enabled = Login.PodeAcessar(481);
            mnCompensar.Visible = viewModel.IsCompensarVisivel;
            mnCompensar.Enabled = Login.PodeAcessar(459);
            mnDefinirRequisitosParaFaturamento.Enabled = viewModel.IsDefinirRequisitosParaFaturamentoHabilitado;
            miDefinirRequisitosParaFaturamento.Enabled = viewModel.IsDefinirRequisitosParaFaturamentoHabilitado;
            miAplicarSituacaoFaturado.Enabled = viewModel.IsAplicarSituacaoFaturadoHabilitada;
            miSegmentar.Enabled = viewModel.IsSegmentarHabilitado;
            miConsolidarFaturaveis.Enabled = viewModel.IsUnirHabilitado;
            miAjustarValor.Enabled = viewModel.IsAjustarValorHabilitado;
            
            btVerificarRequisitosParaFaturamento.Visible = viewModel.IsCustomizacaoFrotas;
            mnDefinirRequisitosParaFaturamento.Visible = viewModel.IsCustomizacaoFrotas;
            mnEmitirRelatorio.Visible = viewModel.IsCustomizacaoFrotas;

            // Columns are removed here, so this method must run once and before view_Load builds
            // the filter menu and applies preferences. A second call would look up names that are
            // already gone and get null.
            if (viewModel.IsCustomizacaoFrotas)
            {
                // Under the fleet customization, the two value columns take their header text from
                // the view model instead of the designer labels.
                grid.Columns["ValorMateriais"].HeaderText = viewModel.RotuloValorDaOC;
                grid.Columns["ValorServicos"].HeaderText = viewModel.RotuloValorDaOS;

                // When OC is separated from OS, the combined OS column is dropped and the separate
                // OS and OC columns stay. Otherwise the two separate columns are dropped.
                if (viewModel.IsSepararOcDeOs)
                {
                    grid.Columns.Remove(grid.Columns["NumeroDaOS"]);
                }
                else
                {
                    grid.Columns.Remove(grid.Columns["NumeroDaOSSeparada"]);
                    grid.Columns.Remove(grid.Columns["NumeroDaOCSeparada"]);
                }
            }
            else
            {
                // Without the fleet customization, this keeps only the two image columns plus due
                // date, company, client, drawee, origin, description, total value, situation, NFSe
                // number and emission date, contract and the advance-billing balance.
                grid.Columns.Remove(grid.Columns["DataDeCriacao"]);
                grid.Columns.Remove(grid.Columns["NumeroDaOS"]);
                grid.Columns.Remove(grid.Columns["NumeroDaOSSeparada"]);
                grid.Columns.Remove(grid.Columns["NumeroDaOCSeparada"]);
                grid.Columns.Remove(grid.Columns["NumeroDaNotaFiscalDeEntrada"]);
                grid.Columns.Remove(grid.Columns["Medicao"]);
                grid.Columns.Remove(grid.Columns["NumeroDaNotaDeEmpenho"]);
                grid.Columns.Remove(grid.Columns["NumeroDaDotacao"]);
                grid.Columns.Remove(grid.Columns["ValorMateriais"]);
                grid.Columns.Remove(grid.Columns["ValorServicos"]);
                grid.Columns.Remove(grid.Columns["NomeDoDepartamento"]);
                grid.Columns.Remove(grid.Columns["NomeDaUnidade"]);
                grid.Columns.Remove(grid.Columns["NomeDoCentroDeCustos"]);
                grid.Columns.Remove(grid.Columns["PlacaOuIdentificacao"]);           
                grid.Columns.Remove(grid.Columns["NumeroNFPecas"]);
                grid.Columns.Remove(grid.Columns["NumeroNFServicos"]);
                grid.Columns.Remove(grid.Columns["ValorNFPecas"]);
                grid.Columns.Remove(grid.Columns["ValorNFServicos"]);
                grid.Columns.Remove(grid.Columns["ValorTotalBrutoNFs"]);
                grid.Columns.Remove(grid.Columns["ValorRetencoes"]);
                grid.Columns.Remove(grid.Columns["ValorTotalLiquidoNFs"]);
                grid.Columns.Remove(grid.Columns["AptoParaFaturamento"]);
                grid.Columns.Remove(grid.Columns["NumerosNFsCanceladas"]);
                grid.Columns.Remove(grid.Columns["Obervacoes"]);
                grid.Columns.Remove(grid.Columns["NomeDoFornecedor"]);
                grid.Columns.Remove(grid.Columns["CnpjDoFornecedor"]);
                grid.Columns.Remove(grid.Columns["NumeroDoOrcamento"]);
                grid.Columns.Remove(grid.Columns["ValorAjuste"]);
            }
        }

        /// <summary>
        /// The view model calls this to pick a drawee from the supplied list. It returns null when
        /// the dialog is not closed with OK.
        /// </summary>
        public ClienteFornecedorDTO SelecionaSacado(List<ClienteFornecedorDTO> clientes)
        {
            var form = new FSelecionaClienteFornecedor(clientes);
            form.ShowDialog();

            if (form.DialogResult != DialogResult.OK)
                return null;

            return form.ClienteFornecedorSelecionado;
        }

        /// <summary>
        /// Only shows the report dialog modally. Nothing is returned to the view model.
        /// </summary>
        public void EmiteRelatorioDeFaturaveis(EmpresaDTO empresa, IEnumerable<FaturaveisViewModel.Detalhe> faturaveis)
        {
            var form = new DialogoDoRelatorioDeFaturaveisView(empresa, faturaveis);
            form.ShowDialog();
        }

        /// <summary>
        /// The caller gets back only whether the dialog ended with OK. Any edited input can reach
        /// it only through the DTO it passed in, and the dialog methods below follow the same
        /// pattern.
        /// </summary>
        public bool AlteraValoresDeFaturavel(ValoresDeFaturavelDTO valores)
        {
            var form = new ValoresDeFaturavelView(valores);
            form.ShowDialog();
            return form.DialogResult == DialogResult.OK;
        }

        public bool SelecionaSituacoes(SituacoesDeFaturaveisDTO situacoes)
        {
            var form = new SituacoesDeFaturaveisView(situacoes);
            form.ShowDialog();

            return form.DialogResult == DialogResult.OK;
        }

        public bool VerificaRequisitosParaFaturamento(VerificacaoDeFaturavelDTO verificacao)
        {
            var form = new VerificacaoDeFaturavelView(verificacao);
            form.ShowDialog();

            return form.DialogResult == DialogResult.OK;
        }

        public bool DefineRequisitosParaFaturamento(RequisitosParaFaturamentoDTO requisitos)
        {
            var form = new DefinicaoDeRequisitosParaFaturamentoView(requisitos);
            form.ShowDialog();

            // This dialog exposes its result as a nullable bool. A null result counts as false,
            // the same as a cancel.
            return form.DialogResult.GetValueOrDefault();
        }

        public bool EditaObservacoes(ObservacoesDeFaturavelDTO observacoes)
        {
            var form = new ObservacoesDeFaturavelView(observacoes);
            form.ShowDialog();

            return form.DialogResult == DialogResult.OK;
        }

        public List<FaturavelDTO> SegmentaFaturavel(SegmentosDeFaturavelDTO segmentos)
        {
            var form = new SegmentosDeFaturavelView(segmentos);
            form.ShowDialog();

            // Returns the segments produced by the dialog on OK, and null on cancel. The caller
            // must treat null as "do nothing".
            return form.DialogResult == DialogResult.OK ? form.Faturaveis : null;
        }

        public bool AjustaValorDeFaturavel(AjusteDeValorDeFaturavelDTO ajuste)
        {
            var form = new AjusteDeValorDeFaturavelView(ajuste);
            form.ShowDialog();

            return form.DialogResult == DialogResult.OK;
        }

        /// <summary>
        /// isSelecaoObrigatoria is passed straight to the selection dialog, which decides whether
        /// an empty choice is accepted.
        /// </summary>
        public bool SelecionaOrigens(SelectableList opcoes, bool isSelecaoObrigatoria)
        {
            var form = new FSelecionaOpcoes(opcoes, isSelecaoObrigatoria);
            form.ShowDialog();

            return form.DialogResult == DialogResult.OK;
        }

        /// <summary>
        /// Picks the row's icon by the index the detail row provides. If either the row lookup or
        /// the image lookup throws, the catch falls back to image 1, the entry keyed
        /// "bullet_white.png" in the designer.
        /// </summary>
        private void atribuiImagemAptoParaFaturamento(DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                var detalhe = viewModel.Detalhes[e.RowIndex];
                e.Value = imageList.Images[detalhe.IndiceDaImagemAptoParaFaturamento];
            }
            catch
            {
                e.Value = imageList.Images[1];
            }
        }

        /// <summary>
        /// Uses the same fallback as the eligibility icon, but the normal index comes from
        /// IndiceDaImagemPossuiObservacoes.
        /// </summary>
        private void atribuiImagemObservacoes(DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                var detalhe = viewModel.Detalhes[e.RowIndex];
                e.Value = imageList.Images[detalhe.IndiceDaImagemPossuiObservacoes];
            }
            catch
            {
                e.Value = imageList.Images[1];
            }
        }

        #region Eventos do form

        /// <summary>
        /// The order matters. Binding comes first, then permissions remove columns, and only then
        /// are headers wrapped, the filter menu built and preferences applied, so those steps see
        /// only the surviving columns.
        /// </summary>
        private void view_Load(object sender, EventArgs e)
        {
            AtribuiDataSources();
            AtribuiDataBindings();
            AtribuiPermissoes();

            DataGridFacilities.WrapColumnHeaders(grid);

            // Adds one filter entry per remaining column. Columns with empty headers (the two
            // image columns) are skipped.
            foreach (DataGridViewColumn c in grid.Columns)
            {
                if (string.IsNullOrEmpty(c.HeaderText))
                    continue;

                // Line breaks in header text become spaces so the menu label stays on one line.
                // The Tag holds the bound property name that FiltroAtivado and FiltraFaturaveis
                // receive.
                var i = btFiltrar.DropDownItems.Add(c.HeaderText.Replace("\n", " "));
                i.Tag = c.DataPropertyName;
            }

            // Saved column preferences are keyed by the form's type name, the same key
            // mnSelecionarColunas_Click uses.
            PreferenciasDeColunasCache.AplicaPreferencias(GetType().Name, grid.Columns);
        }

        #endregion

        #region Eventos dos componentes

        /// <summary>
        /// Reloads the list through the view model. F5 on the grid and the context-menu refresh
        /// item both end up here.
        /// </summary>
        private void btAtualizar_Click(object sender, EventArgs e)
        {
            viewModel.AtualizaView();
        }

        /// <summary>
        /// Hover feedback for the link-style labels: red under the mouse, and MouseLeave restores
        /// the designer's blue.
        /// </summary>
        private void label_MouseEnter(object sender, EventArgs e)
        {
            var label = sender as Label;
            label.ForeColor = System.Drawing.Color.Red;
        }

        private void label_MouseLeave(object sender, EventArgs e)
        {
            var label = sender as Label;
            label.ForeColor = System.Drawing.Color.Blue;
        }

        private void lkNomesDasEmpresas_Click(object sender, EventArgs e)
        {
            viewModel.SelecionaEmpresas();
        }

        private void lkDescricaoDoPeriodoDeCriacao_Click(object sender, EventArgs e)
        {
            viewModel.SelecionaPeriodoDeCriacao();
        }

        private void lkDescricaoDoPeriodoDeVencimento_Click(object sender, EventArgs e)
        {
            viewModel.SelecionaPeriodoDeVencimento();
        }

        private void lkDescricaoDasSituacoes_Click(object sender, EventArgs e)
        {
            viewModel.SelecionaSituacoes();
        }

        private void lkNomesDosClientes_Click(object sender, EventArgs e)
        {
            viewModel.SelecionaClientes();
        }

        private void lkNomesDasOrigens_Click(object sender, EventArgs e)
        {
            viewModel.SelecionaOrigens();
        }
                
        /// <summary>
        /// Header cells (RowIndex -1) are skipped. Only the two image columns are handled, because
        /// they have no bound property and their value is set here on each format pass.
        /// </summary>
        private void grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0) return;

            switch (grid.Columns[e.ColumnIndex].Name)
            {
                case "ImagemAptoParaFaturamento":
                    atribuiImagemAptoParaFaturamento(e);
                    break;
                case "ImagemPossuiObservacoes":
                    atribuiImagemObservacoes(e);
                    break;
            }            
        }

        /// <summary>
        /// Setting ThrowException to false stops the grid from raising its default data-error
        /// exception, so formatting or conversion failures show no dialog.
        /// </summary>
        private void grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }

        private void grid_KeyUp(object sender, KeyEventArgs e)
        {
            // F5 while the grid has focus acts like the refresh button. The designer also shows F5
            // in the context-menu label.
            if (e.KeyCode == Keys.F5) btAtualizar_Click(btAtualizar, null);
        }

        private void grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicks on image-column headers are ignored because those columns have no property to
            // sort by. The designer marks the other columns NotSortable, so ordering is done by
            // the view model using the column's bound property name.
            if (grid.Columns[e.ColumnIndex].CellType == typeof(DataGridViewImageCell)) return;

            viewModel.OrdenaFaturaveis(grid.Columns[e.ColumnIndex].DataPropertyName);
        }

        private void btAutorizarFaturamento_Click(object sender, EventArgs e)
        {
            // The selected row positions are captured before the action and reselected afterwards,
            // because the action may rebuild the list. Rows are reselected by position, so if the
            // order changes, different items end up selected.
            var selecao = DataGridFacilities.SelectedIndexes(grid);
            viewModel.AutorizaFaturamento(DataGridFacilities.SelectedIndexes(grid));

            // Restaura a selecao apos a ação
            DataGridFacilities.SelectRows(grid, selecao);
        }

        private void miAutorizarFaturamento_Click(object sender, EventArgs e)
        {
            // Context-menu handlers reuse the toolbar handlers, passing the toolbar item and null
            // arguments, which those handlers never read.
            btAutorizarFaturamento_Click(btAutorizarFaturamento, null);
        }

        private void miAplicarSituacaoAguardandoEncaminhamento_Click(object sender, EventArgs e)
        {
            var selecao = DataGridFacilities.SelectedIndexes(grid);
            viewModel.AplicaSituacaoAguardandoEncaminhamento(DataGridFacilities.SelectedIndexes(grid));

            // Restaura a selecao apos a ação
            DataGridFacilities.SelectRows(grid, selecao);
        }

        private void miAplicarSituacaoAguardandoAutorizacao_Click(object sender, EventArgs e)
        {
            var selecao = DataGridFacilities.SelectedIndexes(grid);
            viewModel.AplicaSituacaoAguardandoAutorizacao(DataGridFacilities.SelectedIndexes(grid));

            // Restaura a selecao apos a ação
            DataGridFacilities.SelectRows(grid, selecao);
        }

        private void miAplicarSituacaoRecebidoPorAdiantamento_Click(object sender, EventArgs e)
        {
            var selecao = DataGridFacilities.SelectedIndexes(grid);
            viewModel.AplicaSituacaoRecebidoPorAdiantamento(DataGridFacilities.SelectedIndexes(grid));

            // Restaura a selecao apos a ação
            DataGridFacilities.SelectRows(grid, selecao);
        }

        private void miAplicarSituacaoFaturado_Click(object sender, EventArgs e)
        {
            var selecao = DataGridFacilities.SelectedIndexes(grid);
            viewModel.AplicaSituacaoFaturado(DataGridFacilities.SelectedIndexes(grid));

            // Restaura a selecao apos a ação
            DataGridFacilities.SelectRows(grid, selecao);
        }

        private void miCancelar_Click(object sender, EventArgs e)
        {
            mnCancelar_Click(mnCancelar, null);
        }

        private void miAlterarSacado_Click(object sender, EventArgs e)
        {
            mnAlterarSacado_Click(mnAlterarSacado, null);
        }

        private void miAlterarVencimento_Click(object sender, EventArgs e)
        {
            mnAlterarVencimento_Click(mnAlterarVencimento, null);
        }

        private void miAlterarValor_Click(object sender, EventArgs e)
        {
            // Unlike the situation and date actions, this handler does not restore the selection
            // afterwards.
            viewModel.AlteraValores(DataGridFacilities.SelectedIndexes(grid));
        }

        private void miCompensar_Click(object sender, EventArgs e)
        {
            mnCompensar_Click(mnCompensar, null);
        }

        private void miVerificar_Click(object sender, EventArgs e)
        {
            viewModel.VerificaRequisitosParaFaturamento(DataGridFacilities.SelectedIndexes(grid));
        }

        private void miEditarObservacoes_Click(object sender, EventArgs e)
        {
            viewModel.EditaObservacoes(DataGridFacilities.SelectedIndexes(grid));
            // RefreshEdit re-reads the current cell from the data source, so edited observations
            // show without a full reload.
            grid.RefreshEdit();
        }

        private void miConsultarLog_Click(object sender, EventArgs e)
        {
            mnConsultarLog_Click(mnConsultarLog, null);
        }

        private void miAtualizar_Click(object sender, EventArgs e)
        {
            btAtualizar_Click(btAtualizar, null);
        }

        private void miExportarParaExcel_Click(object sender, EventArgs e)
        {
            mnExportarParaExcel_Click(mnExportarParaExcel, null);
        }

        private void miPrepararImpressao_Click(object sender, EventArgs e)
        {
            // Print preparation is the same flow as PDF export.
            mnExportarParaPdf_Click(mnExportarParaPdf, null);
        }

        private void tbLocalizar_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke restarts the timer, so the search runs only once typing pauses for
            // the timer interval (750 ms in the designer).
            timer.Stop();
            timer.Start();
        }

        private void tbLocalizar_KeyDown(object sender, KeyEventArgs e)
        {
            // Arrow keys in the search box move the grid selection by focusing the grid and
            // replaying the key. With no rows, the keys are left alone.
            if (grid.RowCount == 0) return;

            switch (e.KeyCode)
            {
                case Keys.Down:
                    grid.Focus();
                    SendKeys.Send("{DOWN}");
                    break;

                case Keys.Up:
                    grid.Focus();
                    SendKeys.Send("{UP}");
                    break;
            }

            // Handled stays false, so the key still gets its normal processing as well.
            e.Handled = false;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                showWaitCursor();

                // The timer is stopped first, so one pause triggers exactly one search. Setting
                // TextoBusca hands the text to the view model, and any exception is shown to the
                // user.
                timer.Stop();
                viewModel.TextoBusca = tbLocalizar.Text;
            }
            catch (Exception error)
            {
                showMessage(error);
            }
            finally
            {
                showDefaultCursor();
            }
        }

        private void btFiltrar_DropDownOpening(object sender, EventArgs e)
        {
            foreach (ToolStripItem i in btFiltrar.DropDownItems)
            {
                // Image 0 (keyed "filter.png") marks columns whose property the view model reports
                // as filtered. The icon is recomputed every time the menu opens.
                i.Image = viewModel.FiltroAtivado(i.Tag as string) ? imageList.Images[0] : null;
            }
        }

        private void btFiltrar_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The clicked item's Tag is the property name stored when the menu was built in
            // view_Load.
            var propriedade = e.ClickedItem.Tag as string;
            viewModel.FiltraFaturaveis(propriedade);
        }

        private void btVerificarRequisitosParaFaturamento_Click(object sender, EventArgs e)
        {
            viewModel.VerificaRequisitosParaFaturamento(DataGridFacilities.SelectedIndexes(grid));
        }

        private void miDefinirRequisitosParaFaturamento_Click(object sender, EventArgs e)
        {
            viewModel.DefineRequisitosParaFaturamento(DataGridFacilities.SelectedIndexes(grid));
        }

        private void miSegmentar_Click(object sender, EventArgs e)
        {
            viewModel.SegmentaFaturavel(DataGridFacilities.SelectedIndexes(grid));
        }

        private void miConsolidar_Click(object sender, EventArgs e)
        {
            viewModel.ConsolidaFaturaveis(DataGridFacilities.SelectedIndexes(grid));
        }

        private void miAjustarValor_Click(object sender, EventArgs e)
        {
            viewModel.AjustaValor(DataGridFacilities.SelectedIndexes(grid));
        }

        private void mnExportarParaExcel_Click(object sender, EventArgs e)
        {
            try
            {
                showWaitCursor();
                // Exports the grid itself, so only the columns still present after permissions and
                // preferences are written.
                XlsViewer.View(grid, Context.NomeDoAplicativo, Text);
            }
            catch (Exception error)
            {
                showMessage(error);
            }
            finally
            {
                showDefaultCursor();
            }
        }

        private void mnExportarParaPdf_Click(object sender, EventArgs e)
        {
            try
            {
                // The print-settings dialog is disposed when the method exits. Cancelling returns
                // before the wait cursor appears, and the finally block still resets the cursor.
                using var form = new FConfiguraImpressao();
                if (form.ShowDialog() != DialogResult.OK) return;

                showWaitCursor();

                var index = form.cbPapel.SelectedIndex;
                // Orientation is chosen by comparing the combo box text with the literal
                // "Paisagem". Any other text produces a non-landscape PDF.
                var isLandscape = form.cbOrientacao.Text == "Paisagem";
                var stream = PdfBuilder.Build(index, grid, Text, null, Context.NomeDoAplicativo, isLandscape);
                // The built stream is written to a file, and that file path is what the viewer
                // opens.
                var path = FileWriter.Write(stream);

                PdfViewer.View(path);
            }
            catch (Exception error)
            {
                showMessage(error);
            }
            finally
            {
                showDefaultCursor();
            }
        }

        private void mnAlterarVencimento_Click(object sender, EventArgs e)
        {
            var selecao = DataGridFacilities.SelectedIndexes(grid);
            viewModel.AlteraDataDeVencimento(DataGridFacilities.SelectedIndexes(grid));

            // Restaura a selecao apos a ação
            DataGridFacilities.SelectRows(grid, selecao);
        }

        private void mnAlterarSacado_Click(object sender, EventArgs e)
        {
            var selecao = DataGridFacilities.SelectedIndexes(grid);
            viewModel.AlteraSacado(DataGridFacilities.SelectedIndexes(grid));

            // Restaura a selecao apos a ação
            DataGridFacilities.SelectRows(grid, selecao);
        }

        private void mnCancelar_Click(object sender, EventArgs e)
        {
            var selecao = DataGridFacilities.SelectedIndexes(grid);
            viewModel.CancelaFaturaveis(DataGridFacilities.SelectedIndexes(grid));

            // Restaura a selecao apos a ação
            DataGridFacilities.SelectRows(grid, selecao);
        }

        private void mnCompensar_Click(object sender, EventArgs e)
        {
            var selecao = DataGridFacilities.SelectedIndexes(grid);
            viewModel.CompensaFaturamentoAntecipado(DataGridFacilities.SelectedIndexes(grid));

            // Restaura a selecao apos a ação
            DataGridFacilities.SelectRows(grid, selecao);
        }

        private void mnDefinirRequisitosParaFaturamento_Click(object sender, EventArgs e)
        {
            viewModel.DefineRequisitosParaFaturamento(DataGridFacilities.SelectedIndexes(grid));
        }

        private void mnSelecionarColunas_Click(object sender, EventArgs e)
        {
            // The column-selection dialog works on the live column collection under the same
            // type-name key as the load-time preferences. The grid is repainted only on OK.
            var form = new FSelecionaColunas(GetType().Name, grid.Columns);
            if (form.ShowDialog() != DialogResult.OK) return;

            grid.Refresh();
        }

        private void mnConsultarLog_Click(object sender, EventArgs e)
        {
            // Passes the selected row positions to the view model, which decides whose log to
            // show.
            viewModel.ConsultaLog(DataGridFacilities.SelectedIndexes(grid));
        }

        private void mnEmitirRelatorio_Click(object sender, EventArgs e)
        {
            viewModel.EmiteRelatorio(DataGridFacilities.SelectedIndexes(grid));
        }


        #endregion
    }
}
