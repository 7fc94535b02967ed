/*
 * Edits one item of a service contract in a dialog. Every change is written straight into the
 * shared ItemDTO, so the contract sees it without a copy step. Setters skip unchanged values and
 * raise notifications. The constructor hooks the view model's own PropertyChanged: a change of
 * FormaDeRemuneracao refreshes the visibility flags and can drop uninvoiced installments, and a
 * change of IdServico fills the service fields from the local cache. Changes to the installment
 * list re-announce their total. Commands are ignored in read-only mode and report failures through
 * the view, and AplicaAlteracoes closes the view only after valida accepts the item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Constants;
using DataTransfer.DTO;
using Facilities.Caches;
using GRBase.viewModel;
using QuateVel.Interfaces;
using Infra.TypeExtension;

namespace QuateVel.ViewModels
{
    public class ItemDeContratoDeServicosViewModel : VmBase
    {
        /// <summary>
        /// Dialog abstraction used for the pickers, messages, cursor reset and closing.
        /// </summary>
        readonly IItemDeContratoDeServicosView view;
        public readonly ContratoDeServicosDTO Contrato;
        public readonly ContratoDeServicosDTO.ItemDTO Item;

        /// <summary>
        /// The visibility flags derive from the payment form. propertyChanged re-announces all of
        /// them whenever the form changes.
        /// </summary>
        public bool IsValorTotalVisivel => Item.FormaDeRemuneracao != "Sem faturamento";

        public bool IsUnidadeDeMedidaVisivel => Item.FormaDeRemuneracao == "Apuração mensal";

        /// <summary>
        /// FormasComDiaDeVencimento drives both the due-day and the first-invoice fields, and
        /// FormasComValorFixo drives the installment generator. The schedule grid is also shown for
        /// "Orçamento".
        /// </summary>
        public bool IsDiaDeVencimentoVisivel => Constants.Constants.FormasDeRemuneracaoDeServicos.FormasComDiaDeVencimento.Contains(FormaDeRemuneracao);

        public bool IsGerarParcelasVisivel => Constants.Constants.FormasDeRemuneracaoDeServicos.FormasComValorFixo.Contains(FormaDeRemuneracao);

        public bool IsVencimentoPrimeiraFaturaVisivel => Constants.Constants.FormasDeRemuneracaoDeServicos.FormasComDiaDeVencimento.Contains(FormaDeRemuneracao);

        public bool IsCronogramaDePagamentosVisivel => Constants.Constants.FormasDeRemuneracaoDeServicos.FormasComValorFixo.Contains(FormaDeRemuneracao) || Item.FormaDeRemuneracao == "Orçamento";

        public bool IsInstrucoesParaFaturamentoVisiveis => Item.FormaDeRemuneracao != "Sem faturamento";

        public bool IsComissaoRepresentanteVisivel => Contrato.IdRepresentante != null;
       

        /// <summary>
        /// Setting a new id triggers propertyChanged, which replaces it with the cached service's
        /// id, or resets it to 0 when no cached service matches.
        /// </summary>
        public int IdServico
        {
            get => Item.IdServico;
            set
            {
                if (IdServico == value) return;

                Item.IdServico = value;

                notify("IdServico");
            }
        }

        public string NomeDoServico
        {
            get => Item.NomeDoServico;
            set
            {
                if (string.Equals(NomeDoServico, value, StringComparison.Ordinal)) return;

                Item.NomeDoServico = value;

                notify("NomeDoServico");
            }
        }

        public string DescricaoParaNF
        {
            get => Item.DescricaoParaNF;
            set
            {
                if (string.Equals(DescricaoParaNF, value, StringComparison.Ordinal)) return;

                Item.DescricaoParaNF = value;

                notify("DescricaoParaNF");
            }
        }

        public string AbreviaturaDaUnidadeDeMedida
        {
            get => Item.AbreviaturaDaUnidadeDeMedida;
            set
            {
                if (string.Equals(AbreviaturaDaUnidadeDeMedida, value, StringComparison.Ordinal)) return;

                Item.AbreviaturaDaUnidadeDeMedida = value;

                notify("AbreviaturaDaUnidadeDeMedida");
            }
        }

        public decimal ValorTotal
        {
            get => Item.ValorTotal;
            set
            {
                if (decimal.Equals(ValorTotal, value)) return;

                Item.ValorTotal = value;

                notify("ValorTotal");
            }
        }

        public decimal Comissao
        {
            get => Item.Comissao;
            set
            {
                if (decimal.Equals(Comissao, value)) return;

                Item.Comissao = value;

                notify("Comissao");
            }
        }

        public int DiaDeVencimento
        {
            get => Item.DiaDeVencimento;
            set
            {
                if (DiaDeVencimento == value) return;

                Item.DiaDeVencimento = value;

                notify("DiaDeVencimento");
            }
        }

        public DateTime? VencimentoPrimeiraFatura
        {
            get => Item.VencimentoPrimeiraFatura;
            set
            {
                // The comparison works on the boxed nullable values, so two nulls count as equal
                // and clearing an already empty date raises nothing.
                if (DateTime.Equals(VencimentoPrimeiraFatura, value)) return;

                Item.VencimentoPrimeiraFatura = value;

                notify("VencimentoPrimeiraFatura");
            }
        }

        public string FormaDeRemuneracao
        {
            get => Item.FormaDeRemuneracao;
            set
            {
                if (string.Equals(this.FormaDeRemuneracao, value, StringComparison.Ordinal)) return;

                Item.FormaDeRemuneracao = value;

                // Four visibility flags are announced here. The FormaDeRemuneracao notice then
                // makes propertyChanged announce all seven flags and, for "Sem faturamento",
                // remove the uninvoiced installments.
                notify("IsDiaDeVencimentoVisivel");
                notify("IsGerarParcelasVisivel");
                notify("IsVencimentoPrimeiraFaturaVisivel");
                notify("IsCronogramaDePagamentosVisivel");
                notify("FormaDeRemuneracao");
            }
        }

        /// <summary>
        /// Summed from the live list on each read. parcelas_ListChanged and ExcluiParcela raise its
        /// notice so bound totals refresh.
        /// </summary>
        public decimal ValorTotalDasParcelas => Item.Parcelas.Sum(p => p.Valor);

        public string NomeDoSacado
        {
            get => Item.NomeDoSacado;
            set
            {
                if (string.Equals(NomeDoSacado, value, StringComparison.Ordinal)) return;

                Item.NomeDoSacado = value;

                notify("NomeDoSacado");
            }
        }

        public int IdContaDeReceita
        {
            get => Item.IdContaDeReceita;
            set
            {
                if (IdContaDeReceita == value) return;

                Item.IdContaDeReceita = value;

                notify("IdContaDeReceita");
            }
        }

        /// <summary>
        /// Read-only flag fixed at construction. The commands below return early when it is set;
        /// the property setters and AplicaAlteracoes do not check it.
        /// </summary>
        public bool ModoConsulta { get; }

        public List<string> FormasDeRemuneracao => Constants.Constants.FormasDeRemuneracaoDeServicos.Formas;

        public List<ContaContabilDTO> ContasDeReceita => Cache.ContaContabilCache.ContasDeReceita;

        public BindingList<ContratoDeServicosDTO.ParcelaDTO> Parcelas => Item.Parcelas;

        public ItemDeContratoDeServicosViewModel(IItemDeContratoDeServicosView view, ContratoDeServicosDTO contrato, ContratoDeServicosDTO.ItemDTO item, bool modoConsulta)
        {
            this.view = view;
            Contrato = contrato;
            Item = item;
            ModoConsulta = modoConsulta;

            // Subscribing to its own event routes every notify through propertyChanged, where the
            // cascading updates live.
            PropertyChanged += propertyChanged;
            // Any change the installment list reports re-announces the total.
            Item.Parcelas.ListChanged += parcelas_ListChanged;
        }

        /// <summary>
        /// Runs valida first. On any failure the view shows the combined message and stays open;
        /// otherwise the view closes with true.
        /// </summary>
        public void AplicaAlteracoes()
        {
            try
            {
                valida();

                view.Fecha(true);
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        public void SelecionaServico()
        {
            try
            {
                if (ModoConsulta)
                    return;

                // The id is set first, so propertyChanged fills the name, the unit and, only if it
                // is empty, the description. The assignments after it then force DescricaoParaNF
                // to the service name, even when the item already had one. The explicit notices
                // cover values whose setters skipped because nothing changed.
                var servico = view.SelecionaServico();
                if (servico == null)
                    return;

                IdServico = servico.Id;
                NomeDoServico = servico.NomeEUnidade;
                AbreviaturaDaUnidadeDeMedida = servico.AbreviaturaDaUnidadeDeMedida;
                DescricaoParaNF = servico.Nome;

                notify("NomeDoServico");
                notify("DescricaoParaNF");
                notify("AbreviaturaDaUnidadeDeMedida");
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
            finally
            {
                // The cursor is reset on every exit path, including the early returns.
                view.showDefaultCursor();
            }
        }

        public void SelecionaSacado()
        {
            try
            {
                if (ModoConsulta)
                    return;

                // Only active clients are offered. The choice is written to Item directly, so only
                // NomeDoSacado is announced, and IdSacado becomes the default payer for new
                // installments.
                var sacado = view.SelecionaSacado(Cache.ClienteFornecedorCache.ClientesAtivos);

                if (sacado == null)
                    return;

                Item.IdSacado = sacado.Id;
                Item.NomeDoSacado = sacado.Nome;

                notify("NomeDoSacado");
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public void IncluiParcela()
        {
            try
            {
                if (ModoConsulta)
                    return;

                // A new installment starts authorized and bound to the item's payer. Its date and
                // value are left for the user; valida rejects a MinValue date or a value of zero
                // or less.
                var parcela = new ContratoDeServicosDTO.ParcelaDTO
                {
                    Situacao = "Faturamento autorizado",
                    IdSacado = Item.IdSacado
                };

                Item.AdicionaParcela(parcela);
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        public void CancelaParcela(int indice)
        {
            try
            {
                if (ModoConsulta)
                    return;

                // An index outside the list, such as -1 with no row selected, makes the indexer
                // throw ArgumentOutOfRangeException. The handler below swallows it, so nothing
                // happens.
                var parcela = Item.Parcelas[indice];

                // Faturado, Compensado and Cancelado installments are refused with a notice. Any
                // other status becomes Cancelado, and the installment stays in the list.
                switch (parcela.Situacao)
                {
                    case "Faturado":
                        view.showInfo("Parcela já faturada. Cancelamento não permitido!");
                        return;
                    case "Compensado":
                        view.showInfo("Parcela já compensada. Cancelamento não permitido!");
                        return;
                    case "Cancelado":
                        view.showInfo("Parcela já cancelada!");
                        return;
                    default:
                        parcela.Situacao = "Cancelado";
                        break;
                }
            }
            catch (ArgumentOutOfRangeException) { }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        /// <summary>
        /// Unlike cancelling, exclusion removes the installment from the item and also accepts
        /// cancelled ones. Only invoiced or compensated installments are protected. Bad indexes are
        /// ignored as in CancelaParcela.
        /// </summary>
        public void ExcluiParcela(int indice)
        {
            try
            {
                if (ModoConsulta)
                    return;

                var parcela = Item.Parcelas[indice];

                switch (parcela.Situacao)
                {
                    case "Faturado":
                        view.showInfo("Parcela já faturada. Exclusão não permitida!");
                        return;
                    case "Compensado":
                        view.showInfo("Parcela já compensada. Exclusão não permitida!");
                        return;
                    default:
                        Item.ExcluiParcela(parcela);

                        notify("ValorTotalDasParcelas");

                        break;
                }
            }
            catch (ArgumentOutOfRangeException) { }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        /// <summary>
        /// Sets the status whatever its current value is. Bad indexes are ignored as in
        /// CancelaParcela.
        /// </summary>
        public void AutorizaFaturamento(int indice)
        {
            try
            {
                if (ModoConsulta)
                    return;

                var parcela = Item.Parcelas[indice];

                parcela.Situacao = "Faturamento autorizado";
            }
            catch (ArgumentOutOfRangeException) { }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        /// <summary>
        /// Puts the installment back to awaiting authorization, with the same index handling.
        /// </summary>
        public void DesautorizaFaturamento(int indice)
        {
            try
            {
                if (ModoConsulta)
                    return;

                var parcela = Item.Parcelas[indice];

                parcela.Situacao = "Aguardando autorização";
            }
            catch (ArgumentOutOfRangeException) { }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        public void GeraParcelas()
        {
            try
            {
                if (ModoConsulta)
                    return;

                geraParcelasRecorrentes();
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        /// <summary>
        /// Collects every rule failure as a line and throws them together at the end, so the user
        /// sees every problem at once. A null item is the only case that throws immediately.
        /// </summary>
        void valida()
        {
            var sb = new StringBuilder();

            if (Item == null)
                throw new Exception("Item nulo!");

            if (Item.IdServico == 0)
                sb.AppendLine("Código de serviço inválido!");

            if (Item.DescricaoParaNF == null || Item.DescricaoParaNF.Trim().Length == 0)
                sb.AppendLine("Descrição para NF inválida!");

            if (Item.FormaDeRemuneracao == null || !Constants.Constants.FormasDeRemuneracaoDeServicos.Formas.Contains(Item.FormaDeRemuneracao))
                sb.AppendLine("Forma de remuneração inválida!");

            // Fixed-value forms need a positive total. The due day must be between 1 and 31, but
            // only for forms that use one.
            if (Constants.Constants.FormasDeRemuneracaoDeServicos.FormasComValorFixo.Contains(Item.FormaDeRemuneracao) && Item.ValorTotal <= 0)
                sb.AppendLine("Valor incorreto!");

            if (Item.Comissao < 0 || Item.Comissao > 100)
                sb.AppendLine("A comissão deve estar entre 0 e 100%!");

            if (Constants.Constants.FormasDeRemuneracaoDeServicos.FormasComDiaDeVencimento.Contains(Item.FormaDeRemuneracao) && (Item.DiaDeVencimento < 1 || Item.DiaDeVencimento > 31))
                sb.AppendLine("Dia de vencimento inválido!");

            if (Item.IdContaDeReceita == 0)
                sb.AppendLine("Conta de receita não informada!");

            // For "Orçamento" the installments must add up exactly to the contracted total: 300 +
            // 200 against 500 passes, while 300 + 150 fails.
            if (Item.FormaDeRemuneracao == "Orçamento")
            {
                if (Item.ValorTotalDasParcelas != Item.ValorTotal)
                    sb.AppendLine("Valor total das parcelas não corresponde ao valor contratado!");
            }

            // Every other form except monthly assessment and no billing needs each installment
            // dated, where MinValue means unset, and priced above zero. Cancelled installments
            // still in the list are checked too.
            if (Item.FormaDeRemuneracao != "Apuração mensal" && Item.FormaDeRemuneracao != "Sem faturamento")
            {
                var parcelasComDataIncorreta = Item.Parcelas.Where(p => p.DataDeVencimento == DateTime.MinValue);
                if (parcelasComDataIncorreta.Any())
                    sb.AppendLine("Há uma ou mais parcelas com vencimento incorreto!");

                var parcelasComValorIncorreto = Item.Parcelas.Where(p => p.Valor <= 0);
                if (parcelasComValorIncorreto.Any())
                    sb.AppendLine("Há uma ou mais parcelas com valor incorreto!");
            }

            if (sb.Length > 0)
                throw new Exception(sb.ToString());
        }

        /// <summary>
        /// Fills the schedule from the first invoice month up to the contract end date. It does
        /// nothing when there is no contract, first-invoice date, total or due day.
        /// </summary>
        void geraParcelasRecorrentes()
        {
            if (Contrato == null)
                return;

            if (VencimentoPrimeiraFatura == null)
                return;

            if (ValorTotal == 0)
                return;

            if (DiaDeVencimento == 0)
                return;

            // Only the year and month of the first invoice date are used. The day is
            // DiaDeVencimento clamped to the month's length: day 31 in a 30-day month gives 30,
            // and in a leap-year February it gives 29.
            var vencimento = new DateTime(VencimentoPrimeiraFatura.Value.Year, VencimentoPrimeiraFatura.Value.Month, Math.Min(DiaDeVencimento, DateTime.DaysInMonth(VencimentoPrimeiraFatura.Value.Year, VencimentoPrimeiraFatura.Value.Month)));

            // A due date equal to DataTermino still gets an installment.
            while (DateTime.Compare(vencimento, Contrato.DataTermino) <= 0)
            {
                // A month that already has any installment, whatever its status or value, is
                // skipped. Running the generator again therefore adds installments only for months
                // that have none.
                var parcela = Parcelas.Where(p => p.DataDeVencimento.Year == vencimento.Year && p.DataDeVencimento.Month == vencimento.Month).FirstOrDefault();

                if (parcela != null)
                {
                    // The next date comes from MyDate.ProximoVencimento, with the step in months
                    // taken from numeroDeMeses.
                    vencimento = MyDate.ProximoVencimento(DiaDeVencimento, vencimento, numeroDeMeses());

                    continue;
                }

                // Each generated installment copies the item's payer and gets the whole ValorTotal
                // rather than a share of it.
                parcela = new ContratoDeServicosDTO.ParcelaDTO
                {
                    IdSacado = Item.IdSacado,
                    NomeDoSacado = NomeDoSacado,
                    DataDeVencimento = vencimento,
                    Situacao = "Faturamento autorizado",
                    Valor = ValorTotal
                };

                vencimento = MyDate.ProximoVencimento(DiaDeVencimento, vencimento, numeroDeMeses());

                Item.AdicionaParcela(parcela);
            }
        }

        /// <summary>
        /// Maps the fixed-value forms to their period in months (1, 2, 3, 6 or 12). Any other form
        /// yields 0.
        /// </summary>
        int numeroDeMeses()
        {
            if (Item.FormaDeRemuneracao == "Mensalidade fixa")
                return 1;
            if (Item.FormaDeRemuneracao == "Valor fixo - bimestral")
                return 2;
            if (Item.FormaDeRemuneracao == "Valor fixo - trimestral")
                return 3;
            if (Item.FormaDeRemuneracao == "Valor fixo - semestral")
                return 6;
            if (Item.FormaDeRemuneracao == "Valor fixo - anual")
                return 12;

            return 0;
        }

        /// <summary>
        /// Reacts to this view model's own notices; only FormaDeRemuneracao and IdServico cause
        /// further work.
        /// </summary>
        void propertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "FormaDeRemuneracao":
                    notify("IsValorTotalVisivel");
                    notify("IsUnidadeDeMedidaVisivel");
                    notify("IsDiaDeVencimentoVisivel");
                    notify("IsGerarParcelasVisivel");
                    notify("IsVencimentoPrimeiraFaturaVisivel");
                    notify("IsCronogramaDePagamentosVisivel");
                    notify("IsInstrucoesParaFaturamentoVisiveis");

                    // Switching to "Sem faturamento" makes the DTO remove the installments not yet
                    // invoiced.
                    if (Item.FormaDeRemuneracao == "Sem faturamento")
                        Item.ExcluiParcelasNaoFaturadas();

                    break;
                case "IdServico":
                    // Checks the id against the local service cache. The writes below go to Item
                    // directly and bypass the setters, so this handler is not re-entered for
                    // IdServico.
                    var servico = Facilities.Caches.CacheLocal.Servicos.FirstOrDefault(c => c.Id == IdServico);
                    if (servico == null)
                    {
                        // An unknown id resets the item to no service and clears its name and
                        // description.
                        Item.IdServico = 0;
                        Item.NomeDoServico = string.Empty;
                        Item.DescricaoParaNF = string.Empty;
                        break;
                    }

                    Item.IdServico = servico.Id;
                    Item.NomeDoServico = servico.NomeEUnidade;
                    Item.AbreviaturaDaUnidadeDeMedida = servico.AbreviaturaDaUnidadeDeMedida;
                    // An existing description is kept; only an empty one takes the service name.
                    Item.DescricaoParaNF = string.IsNullOrEmpty(Item.DescricaoParaNF) ? servico.Nome : Item.DescricaoParaNF;
                    notify("NomeDoServico");
                    notify("DescricaoParaNF");
                    notify("AbreviaturaDaUnidadeDeMedida");

                    break;
            }
        }

        void parcelas_ListChanged(object sender, ListChangedEventArgs e)
        {
            notify("ValorTotalDasParcelas");
        }
    }
}
