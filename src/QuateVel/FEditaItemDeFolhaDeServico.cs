/*
 * Edits one service-sheet item in a modal dialog, binding each field straight to Item and
 * recomputing quantity and total as the user leaves fields. On Load the units list is attached
 * before the bindings, so the combo's SelectedValue binding can find its value. Visibility and
 * enabled rules, taken from the parent sheet and the login permissions, are applied next.
 * Read-only mode comes last. Choosing a client, contract or service writes into Item and then
 * calls ReadValue on the affected bindings so the controls show the new values. OK sets
 * DialogResult only when validation collects no message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Domain.entity;
using Constants;
using DataTransfer.DTO;
using Domain.classes;
using Domain.entity.extension;
using GRBase;
using GRBase.generico;

namespace QuateVel
{
    public partial class FEditaItemDeFolhaDeServico : GenericFormModal
    {
        /// <summary>
        /// Parent sheet; any of its client, unit or description that is already filled hides the
        /// matching panel, and its unit name decides whether the time fields appear.
        /// </summary>
        private readonly FolhaDeServicos folha;
        /// <summary>
        /// When true, Load ends by switching the form to read-only mode.
        /// </summary>
        private readonly bool modoConsulta;

        /// <summary>
        /// Only stores its arguments; data sources, bindings and permissions are applied later, in
        /// Load.
        /// </summary>
        public FEditaItemDeFolhaDeServico(FolhaDeServicos folha, ItemDeFolhaDeServicos item, bool modoConsulta)
        {
            InitializeComponent();
            Item        = item;
            this.folha  = folha;
            this.modoConsulta = modoConsulta;
        }

        public override void AtribuiDataSources()
        {
            // The designer sets DisplayMember to Abreviatura and ValueMember to Id, so the bound
            // IdUnidade is matched against the unit Id.
            cbUnidades.DataSource = Facilities.Caches.Cache.UnidadeDeMedidaCache.UnidadesAtivas;
        }

        /// <summary>
        /// Every binding writes into this object as the user types (OnPropertyChanged), and the
        /// handlers below also assign to it directly.
        /// </summary>
        public ItemDeFolhaDeServicos Item { get; }

        /// <summary>
        /// Each control receives exactly one binding here, which is why other methods can refresh
        /// it through DataBindings[0]. On the numeric boxes, "0,00" is what a null source value
        /// shows, and "#,##0.00" is the display format.
        /// </summary>
        public override void AtribuiDataBindings()
        {
            tbDataDeExecucao    .DataBindings.Add("Text"    , Item, "DataDeExecucao"        , true, DataSourceUpdateMode.OnPropertyChanged, null, "dd/MM/yyyy");
            tbNomeCliente       .DataBindings.Add("Text"    , Item, "NomeDoCliente"         , true, DataSourceUpdateMode.OnPropertyChanged);
            tbContrato          .DataBindings.Add("Text"    , Item, "CaptionDoContrato"     , true, DataSourceUpdateMode.OnPropertyChanged);
            tbDescricaoServicos .DataBindings.Add("Text"    , Item, "DescricaoDosServicos"  , true, DataSourceUpdateMode.OnPropertyChanged);
            
            tbHoraInicial       .DataBindings.Add("Text"    , Item, "DataHoraDeExecucaoInicial", true, DataSourceUpdateMode.OnPropertyChanged, null, "HH:mm");
            tbHoraFinal         .DataBindings.Add("Text"    , Item, "DataHoraDeExecucaoFinal"  , true, DataSourceUpdateMode.OnPropertyChanged, null, "HH:mm");
            tbQuantidade        .DataBindings.Add("Text"    , Item, "Quantidade"            , true, DataSourceUpdateMode.OnPropertyChanged, "0,00", "#,##0.00");
            cbUnidades          .DataBindings.Add("SelectedValue", Item, "IdUnidade"        , true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorUnitario     .DataBindings.Add("Text"    , Item, "ValorUnitario"         , true, DataSourceUpdateMode.OnPropertyChanged, "0,00", "#,##0.00");
            tbValorTotal        .DataBindings.Add("Text"    , Item, "Valor"                 , true, DataSourceUpdateMode.OnPropertyChanged, "0,00", "#,##0.00");
        }

        /// <summary>
        /// Unit price and total appear only with permission 373, and the price can be edited only
        /// with both 373 and 506. The unit combo is locked when a contract item is set, because the
        /// contract supplies the unit.
        /// </summary>
        public override void AtribuiPermissoes()
        {
            panelCliente      .Visible = !folha.IdCliente.HasValue;
            panelHorario      .Visible = Constants.Constants.UnidadesParaHorasTrabalhadas.Contains(folha.NomeDaUnidade);
            panelUnidade      .Visible = !folha.IdUnidade.HasValue;
            panelTextoDescricao.Visible = string.IsNullOrEmpty(folha.DescricaoDosServicos);
            panelValorUnitario.Visible = Facilities.classes.Login.PodeAcessar(373); 
            panelValorTotal   .Visible = Facilities.classes.Login.PodeAcessar(373); 
            tbValorUnitario   .Enabled = Facilities.classes.Login.PodeAcessar(373) && Facilities.classes.Login.PodeAcessar(506);
            tbValorTotal      .Enabled = false;
            cbUnidades        .Enabled = !Item.IdItemDeContrato.HasValue;
            
        }

        /// <summary>
        /// After the shared read-only pass, the cancel button is shown again and relabelled so the
        /// dialog can still be closed.
        /// </summary>
        public override void AplicaModoConsulta()
        {
            AplicaModoConsulta(this);
            btCancelar.Visible = true;
            btCancelar.Text    = "Fechar";
        }

        /// <summary>
        /// Every failed rule adds one line, and a single Exception carrying all the lines is
        /// thrown. Client, contract, description and unit are required only while their controls
        /// are visible, so values already fixed by the sheet are not asked for again.
        /// </summary>
        private void valida()
        {
            StringBuilder sb = new StringBuilder();

            if (tbNomeCliente.Visible && !Item.IdCliente.HasValue) sb.AppendLine("É necessário informar o nome do cliente!");
            if (tbNomeCliente.Visible && !Item.IdItemDeContrato.HasValue) sb.AppendLine("É necessário informar o contrato!");
            if(Item.IdItemDeContrato.HasValue && !Item.IdUnidade.HasValue) sb.AppendLine("O contrato escolhido não possui uma unidade de medida definida!");
            if (panelTextoDescricao.Visible && (Item.DescricaoDosServicos == null || Item.DescricaoDosServicos.Trim().Length == 0)) sb.AppendLine("É necessário informar a descrição dos serviços!");

            bool hasInicio = Item.DataHoraDeExecucaoInicial.HasValue;
            bool hasFim    = Item.DataHoraDeExecucaoFinal.HasValue;

            if (hasFim && !hasInicio ) sb.AppendLine("É necessário informar o horário de início!");
            if (hasInicio && !hasFim ) sb.AppendLine("É necessário informar o horário de término!");
            // Only TimeOfDay is compared, so 08:00 to 08:00 fails, and so does 22:00 to 02:00.
            if (hasInicio && hasFim && Item.DataHoraDeExecucaoInicial.Value.TimeOfDay >= Item.DataHoraDeExecucaoFinal.Value.TimeOfDay)
                sb.AppendLine("O horário de término deve ser posterior ao horário de início!");
            // An entered quantity is required only when no times are given; otherwise calculaHoras
            // derives it.
            if (!hasFim && !hasInicio && Item.Quantidade <= 0) sb.AppendLine("É necessário informar a quantidade!");
            if (Item.ValorUnitario <= 0) sb.AppendLine("É necessário informar o valor unitário!");
            if (panelUnidade.Visible && !Item.IdUnidade.HasValue) sb.AppendLine("É necessário informar a unidade!");

            if (sb.Length > 0) throw new Exception(sb.ToString());
        }

        /// <summary>
        /// When either time is missing, quantity becomes editable again. With both times, quantity
        /// is the span in hours: 08:00 to 10:30 gives 2.5. The box is then disabled so a typed
        /// value cannot replace the derived one.
        /// </summary>
        private void calculaHoras()
        {
            if (!Item.DataHoraDeExecucaoInicial.HasValue || !Item.DataHoraDeExecucaoFinal.HasValue)
            {
                tbQuantidade.Enabled = true;
                return;
            }

            TimeSpan inicio = Item.DataHoraDeExecucaoInicial.Value.TimeOfDay;
            TimeSpan fim    = Item.DataHoraDeExecucaoFinal.Value.TimeOfDay;
       
            Item.Quantidade = Convert.ToDecimal((fim - inicio).TotalHours);
            // Re-reads the new quantity into the box, since it was set on Item rather than typed.
            tbQuantidade.DataBindings[0].ReadValue();
            tbQuantidade.Enabled = false;
            btOk.Focus();
            calculaValor();
        }

        /// <summary>
        /// Total is unit price times quantity, for example 40.00 × 2.5 = 100.00, then re-read into
        /// the disabled total box.
        /// </summary>
        private void calculaValor()
        {
            Item.Valor = Item.ValorUnitario * Item.Quantidade;
            tbValorTotal.DataBindings[0].ReadValue();
        }

        private void FEditaItemDeFolhaDeServico_Load(object sender, EventArgs e)
        {
            AtribuiDataSources();
            AtribuiDataBindings();
            AtribuiPermissoes();

            // Runs last, after permissions have set visibility and enabled states.
            if (modoConsulta) AplicaModoConsulta();
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            try
            {
                // A validation failure jumps to the catch, so DialogResult stays unset and the
                // dialog remains open.
                valida();
                btOk.Focus(); // faz commit
                // Takes the text the combo is showing (the abbreviation), so the unit name matches
                // the unit chosen.
                Item.NomeDaUnidade = cbUnidades.Text;
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                showMessage(ex);
            }

        }

        /// <summary>
        /// Choosing a client clears the contract, unit price and IdSacado taken from any earlier
        /// client, and unlocks the unit combo. The contract fields are filled in automatically only
        /// when this client has exactly one matching contract item.
        /// </summary>
        private void btSelecionarCliente_Click(object sender, EventArgs e)
        {
            try
            {
                var clientes = Facilities.Caches.Cache.ClienteFornecedorCache.ClientesAtivos;
                var frm = new GRBase.selecao.FSelecionaClienteFornecedor(clientes);

                if (frm.ShowDialog() != DialogResult.OK) return;

                Item.IdCliente = frm.ClienteFornecedorSelecionado.Id;
                Item.NomeDoCliente = frm.ClienteFornecedorSelecionado.Nome;
                tbNomeCliente.DataBindings[0].ReadValue();

                // The finally block restores the cursor, even after an early return or a failed
                // service call.
                showWaitCursor();
                var contratos = WebserviceClients.Services.Servicos.ListaItensDeContratosComRemuneracaoVariavel(Facilities.classes.Login.SessionId, Item.IdCliente.Value).ToList();

                Item.IdItemDeContrato    = null;
                Item.CaptionDoContrato   = null;
                Item.ValorUnitario       = 0;
                Item.IdSacado            = null;
                tbContrato.DataBindings[0].ReadValue();
                tbValorUnitario.DataBindings[0].ReadValue();
                cbUnidades.Enabled       = true;
                calculaValor();

                // With none or several contract items, the contract stays empty and the user picks
                // one through the contract button.
                if (contratos.Count != 1) return;

                var contrato = contratos.First();
                Item.IdItemDeContrato        = contrato.Id;
                Item.CaptionDoContrato   = contrato.NumeroContrato;

                Item.DiaDeVencimento     = contrato.DiaDeVencimento;
                Item.DescricaoParaNF     = contrato.DescricaoParaNF;
                // The contract item's ValorTotal becomes the unit price.
                Item.ValorUnitario       = contrato.ValorTotal;
                Item.IdUnidade           = contrato.IdUnidadeDeMedida;
                Item.IdSacado            = contrato.IdSacado;

                tbContrato.DataBindings[0].ReadValue();
                tbValorUnitario.DataBindings[0].ReadValue();
                cbUnidades.DataBindings[0].ReadValue();
                cbUnidades.Enabled       = false;

                calculaValor();

            }
            catch (Exception ex)
            {
                showMessage(ex);
            }
            finally
            {
                showDefaultCursor();
            }

           
        }

        /// <summary>
        /// Does nothing until a client with a positive id is set. Otherwise it lists that client's
        /// contract items and copies the chosen item's due day, NF description, price, unit and
        /// IdSacado, the same way as the single-contract case in client selection.
        /// </summary>
        private void btSelecionarContrato_Click(object sender, EventArgs e)
        {
            try
            {
                if (!Item.IdCliente.HasValue || Item.IdCliente.Value <= 0) return;

                List<ContratoDeServicosDTO.ItemDTO> itens = WebserviceClients.Services.Servicos.ListaItensDeContratosComRemuneracaoVariavel(Facilities.classes.Login.SessionId, Item.IdCliente.Value).ToList();
                FSelecionaItemDeContratoDeServico frm = new FSelecionaItemDeContratoDeServico(itens);

                if (frm.ShowDialog() != DialogResult.OK) return;

                Item.IdItemDeContrato      = frm.ItemSelecionado.Id;
                Item.CaptionDoContrato = frm.ItemSelecionado.NumeroContrato;

                Item.DiaDeVencimento   = frm.ItemSelecionado.DiaDeVencimento;
                Item.DescricaoParaNF   = frm.ItemSelecionado.DescricaoParaNF;
                Item.ValorUnitario     = frm.ItemSelecionado.ValorTotal;
                Item.IdUnidade         = frm.ItemSelecionado.IdUnidadeDeMedida;
                Item.IdSacado          = frm.ItemSelecionado.IdSacado;

                tbContrato.DataBindings[0].ReadValue();
                tbValorUnitario.DataBindings[0].ReadValue();
                cbUnidades.DataBindings[0].ReadValue();
                cbUnidades.Enabled     = false;

                calculaValor();

            }

            catch (Exception ex)
            {
                showMessage(ex);
            }
            finally
            {
                showDefaultCursor();
            }
        }

        private void numericTextBox_Enter(object sender, EventArgs e)
        {
            var tb = (sender as GRBase.components.NumericTextBox);
            tb.SelectAll();
        }
        private void numericTextBox_Validating(object sender, CancelEventArgs e)
        {
            var tb = (sender as GRBase.components.NumericTextBox);
            // An empty box becomes "0", so the binding receives a number instead of blank text.
            if(tb.Text == null || tb.Text.Trim().Length == 0) tb.Text = "0";
        }

        /// <summary>
        /// Pads both parts of the hour mask to two digits, so "8:5" becomes "08:05" and ":30"
        /// becomes "00:30". A missing part counts as 0, and a fully blank field is left unchanged.
        /// </summary>
        private void tbHora_Validating(object sender, CancelEventArgs e)
        {
            var tb = sender as System.Windows.Forms.MaskedTextBox;

            char[] arr              = {':'};
            string[] part           = tb.Text.Split(arr);
            string strPart1        = part[0].Trim();
            string strPart2        = part[1].Trim();

           if (string.IsNullOrEmpty(strPart1) && string.IsNullOrEmpty(strPart2)) return;

            int part1 = string.IsNullOrEmpty(strPart1) ? 0 : Convert.ToInt32(strPart1);
            int part2 = string.IsNullOrEmpty(strPart2) ? 0 : Convert.ToInt32(strPart2);

            tb.Text = string.Format("{0:00}:{1:00}", part1, part2);
        }

        /// <summary>
        /// Only active services are offered. The chosen service supplies the description, unit,
        /// unit name and unit price, and the total is recomputed before the controls are refreshed.
        /// </summary>
        private void btSelecionarServico_Click(object sender, EventArgs e)
        {
            var servicos = Facilities.Caches.CacheLocal.Servicos.Where(s => s.Ativo).ToList();
            var frm      = new FSelecionaServico(servicos);

            if (frm.ShowDialog() != DialogResult.OK) return;

            Item.DescricaoDosServicos                 = frm.ServicoSelecionado.Nome;
            Item.IdUnidade                            = frm.ServicoSelecionado.IdUnidadeDeMedida;
            Item.NomeDaUnidade                        = frm.ServicoSelecionado.AbreviaturaDaUnidadeDeMedida;
            Item.ValorUnitario                        = frm.ServicoSelecionado.ValorUnitario;
            calculaValor();

            tbDescricaoServicos.DataBindings[0].ReadValue();
            cbUnidades         .DataBindings[0].ReadValue();
            tbValorUnitario    .DataBindings[0].ReadValue();
        }

        private void tbHoraInicial_Validated(object sender, EventArgs e)
        {
            // A mask holding no digits sets the time to null, so calculaHoras switches back to
            // manual quantity.
            if (string.IsNullOrEmpty(tbHoraInicial.Text.Replace(":", "").Trim()))
            {
                Item.DataHoraDeExecucaoInicial = null;
                tbHoraInicial.DataBindings[0].ReadValue();
            }
            calculaHoras();
            
        }

        /// <summary>
        /// Mirrors the start-time handler for the end time.
        /// </summary>
        private void tbHoraFinal_Validated(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(tbHoraFinal.Text.Replace(":", "").Trim()))
            {
                Item.DataHoraDeExecucaoFinal = null;
                tbHoraFinal.DataBindings[0].ReadValue();
            }

            calculaHoras();
            
        }

        /// <summary>
        /// Keeps the total current after the user edits the quantity.
        /// </summary>
        private void tbQuantidade_Validated(object sender, EventArgs e)
        {
            calculaValor();
        }

        /// <summary>
        /// Keeps the total current after the user edits the unit price.
        /// </summary>
        private void tbValorUnitario_Validated(object sender, EventArgs e)
        {
            calculaValor();
        }

        private void maskedTextBox_Enter(object sender, EventArgs e)
        {
            // Deferred so the selection happens after the Enter event finishes, rather than being
            // replaced by the caret the focusing click places.
            BeginInvoke(new MethodInvoker(() =>
            {
                (sender as MaskedTextBox).SelectAll();
            }));
        }
    } // class
}
