/*
 * Exposes one service contract DTO to a bound editing screen and handles its item list and saving.
 * Each property reads and writes the wrapped DTO directly, turning dates into "dd/MM/yyyy" text
 * and raising a change notification only when the value really differs. Adding or editing an item
 * goes through the view's item editor, and the contract changes only when the editor is confirmed.
 * Saving first checks the contract and every item, then posts the DTO to the REST service and
 * copies the server's id and timestamp back into the same object before closing the view. Failures
 * are reported through the view's showMessage.
 */
using System;
using System.ComponentModel;
using DataTransfer.DTO;
using Facilities.classes;
using Facilities.Caches;
using Constants;
using WebserviceClients.Rest;
using GRBase.viewModel;
using QuateVel.Interfaces;
using System.Linq;
using System.Text;
using Infra.TypeExtension;

namespace QuateVel.ViewModels
{
    /// <summary>
    /// Any error in the item and save operations is shown to the user through the view and is not
    /// rethrown to the caller.
    /// </summary>
    public class ContratoDeServicosViewModel : VmBase
    {
        /// <summary>
        /// Used to open the item editor, show messages, switch the wait and default cursors, and
        /// close the screen after a successful save.
        /// </summary>
        private readonly IContratoDeServicosView view;
        /// <summary>
        /// The caller's DTO is edited in place, so the object the caller passed in holds every
        /// change made here, including the id set after saving.
        /// </summary>
        private readonly ContratoDeServicosDTO contrato;

        /// <summary>
        /// Set only in the constructor and passed unchanged to the item editor on every add or
        /// edit.
        /// </summary>
        public bool IsModoConsulta { get; }

        public bool Ativo
        {
            get
            {
                return contrato.Ativo;
            }
            set
            {
                // Returning early when the value is unchanged keeps bound controls from getting
                // change events that do nothing.
                if (Ativo == value)
                    return;

                contrato.Ativo = value;
                NotifyPropertyChanged(nameof(Ativo));
            }
        }

        public int Id
        {
            get
            {
                return contrato.Id;
            }
        }

        public string DataContratacao
        {
            get
            {
                // DateTime.MinValue means the date was never set and is shown as empty text; any
                // other date is shown day first, then month, then a four-digit year.
                return contrato.DataContratacao == DateTime.MinValue ? string.Empty : contrato.DataContratacao.ToString("dd/MM/yyyy");
            }
            set
            {
                // The stored date is compared through its formatted text, so entering the same
                // text again neither parses nor notifies.
                if (string.Equals(DataContratacao, value, StringComparison.Ordinal))
                    return;

                contrato.DataContratacao = value.FormatAndParse();
                NotifyPropertyChanged(nameof(DataContratacao));
            }
        }

        public int IdEmpresa
        {
            get
            {
                return contrato.IdEmpresa;
            }
            set
            {
                if (IdEmpresa == value)
                    return;

                contrato.IdEmpresa = value;
                NotifyPropertyChanged(nameof(IdEmpresa));
            }
        }

        public int IdUnidadeDeNegocio
        {
            get
            {
                return contrato.IdUnidadeDeNegocio;
            }
            set
            {
                if (IdUnidadeDeNegocio == value)
                    return;

                contrato.IdUnidadeDeNegocio = value;
                NotifyPropertyChanged(nameof(IdUnidadeDeNegocio));
            }
        }

        public string NumeroContrato
        {
            get
            {
                return contrato.NumeroContrato;
            }
            set
            {
                if (string.Equals(NumeroContrato, value, StringComparison.Ordinal))
                    return;

                contrato.NumeroContrato = value;
                NotifyPropertyChanged(nameof(NumeroContrato));
            }
        }

        public string DataInicio
        {
            get
            {
                return contrato.DataInicio == DateTime.MinValue ? string.Empty : contrato.DataInicio.ToString("dd/MM/yyyy");
            }
            set
            {
                if (string.Equals(DataInicio, value, StringComparison.Ordinal))
                    return;

                contrato.DataInicio = value.FormatAndParse();
                NotifyPropertyChanged(nameof(DataInicio));
            }
        }

        public string DataTermino
        {
            get
            {
                return contrato.DataTermino == DateTime.MinValue ? string.Empty : contrato.DataTermino.ToString("dd/MM/yyyy");
            }
            set
            {
                if (string.Equals(DataTermino, value, StringComparison.Ordinal))
                    return;

                contrato.DataTermino = value.FormatAndParse();
                NotifyPropertyChanged(nameof(DataTermino));
            }
        }

        public int IdCliente
        {
            get
            {
                return contrato.IdCliente;
            }
            set
            {
                if (IdCliente == value)
                    return;

                contrato.IdCliente = value;
                NotifyPropertyChanged(nameof(IdCliente));
            }
        }

        public string NomeDoCliente
        {
            get
            {
                return contrato.NomeDoCliente;
            }
            set
            {
                if (string.Equals(NomeDoCliente, value, StringComparison.Ordinal))
                    return;

                contrato.NomeDoCliente = value;
                NotifyPropertyChanged(nameof(NomeDoCliente));
            }
        }

        public int? IdRepresentante
        {
            get
            {
                return contrato.IdRepresentante;
            }
            set
            {
                // Null and 0 count as the same value here, so moving between them writes nothing
                // and raises no notification, and the DTO keeps whichever of the two it already
                // held.
                if ((IdRepresentante ?? 0) == (value ?? 0))
                    return;

                contrato.IdRepresentante = value;
                NotifyPropertyChanged(nameof(IdRepresentante));
            }
        }

        public string NomeDoRepresentante
        {
            get
            {
                return contrato.NomeDoRepresentante;
            }
            set
            {
                if (string.Equals(NomeDoRepresentante, value, StringComparison.Ordinal))
                    return;

                contrato.NomeDoRepresentante = value;
                NotifyPropertyChanged(nameof(NomeDoRepresentante));
            }
        }

        public string Observacao
        {
            get
            {
                return contrato.Observacao;
            }
            set
            {
                if (string.Equals(Observacao, value, StringComparison.Ordinal))
                    return;

                contrato.Observacao = value;
                NotifyPropertyChanged(nameof(Observacao));
            }
        }

        public string FormaDeCobranca
        {
            get
            {
                return contrato.FormaDeCobranca;
            }
            set
            {
                if (string.Equals(FormaDeCobranca, value, StringComparison.Ordinal))
                    return;

                contrato.FormaDeCobranca = value;
                NotifyPropertyChanged(nameof(FormaDeCobranca));
            }
        }

        public string NomeDoIndiceDeReajuste
        {
            get
            {
                return contrato.NomeDoIndiceDeReajuste;
            }
            set
            {
                if (string.Equals(NomeDoIndiceDeReajuste, value, StringComparison.Ordinal))
                    return;

                contrato.NomeDoIndiceDeReajuste = value;
                NotifyPropertyChanged(nameof(NomeDoIndiceDeReajuste));
            }
        }

        public string NomeDoProjeto
        {
            get
            {
                return contrato.NomeDoProjeto;
            }
            set
            {
                if (string.Equals(NomeDoProjeto, value, StringComparison.Ordinal))
                    return;

                contrato.NomeDoProjeto = value;
                NotifyPropertyChanged(nameof(NomeDoProjeto));
            }
        }

        public string SituacaoDoProjeto
        {
            get
            {
                return contrato.SituacaoDoProjeto;
            }
            set
            {
                if (string.Equals(SituacaoDoProjeto, value, StringComparison.Ordinal))
                    return;

                contrato.SituacaoDoProjeto = value;
                NotifyPropertyChanged(nameof(SituacaoDoProjeto));
            }
        }

        public string DataDoUltimoReajuste
        {
            get
            {
                // A missing date is shown as empty text instead of being treated as
                // DateTime.MinValue.
                return !contrato.DataDoUltimoReajuste.HasValue ? string.Empty : contrato.DataDoUltimoReajuste.Value.ToString("dd/MM/yyyy");
            }
            set
            {
                if (string.Equals(DataDoUltimoReajuste, value, StringComparison.Ordinal))
                    return;

                // Blank or whitespace-only text clears the date to null; any other text goes
                // through FormatAndParse.
                contrato.DataDoUltimoReajuste = string.IsNullOrWhiteSpace(value) ? (DateTime?)null : value.FormatAndParse();
                NotifyPropertyChanged(nameof(DataDoUltimoReajuste));
            }
        }

        /// <summary>
        /// Returns the DTO's own BindingList, so items added or removed through the DTO also show
        /// up in any grid bound to this property.
        /// </summary>
        public BindingList<ContratoDeServicosDTO.ItemDTO> Itens
        {
            get
            {
                return contrato.Itens;
            }
        }

        public ContratoDeServicosViewModel(IContratoDeServicosView view, ContratoDeServicosDTO contrato, bool isModoConsulta)
        {
            this.view = view;
            this.contrato = contrato;
            IsModoConsulta = isModoConsulta;
        }

        /// <summary>
        /// Returns true only when the user confirms the editor and the item is added. It needs at
        /// least one revenue account in the cache and uses the first one as the default. The first
        /// invoice is set to day 1 of the month of DataInicio, so a start date on the 17th gives
        /// the 1st of that same month.
        /// </summary>
        public bool IncluiItem()
        {
            try
            {
                if (!Cache.ContaContabilCache.ContasDeReceita.Any())
                    throw new Exception("Nenhuma conta de receita encontrada!");

                var idContaDeReceitaPadrao = Cache.ContaContabilCache.ContasDeReceita.First().Id;

                ContratoDeServicosDTO.ItemDTO item = new ContratoDeServicosDTO.ItemDTO()
                {
                    Contrato = contrato,
                    FormaDeRemuneracao = "Mensalidade fixa",
                    AbreviaturaDaUnidadeDeMedida = "/ mês",
                    VencimentoPrimeiraFatura = new DateTime(contrato.DataInicio.Year, contrato.DataInicio.Month, 1),
                    IdSacado = contrato.IdCliente,
                    NomeDoSacado = contrato.NomeDoCliente,
                    IdContaDeReceita = idContaDeReceitaPadrao
                };

                // The new item already refers to the contract, but it is added to the list only
                // after the editor returns true, so cancelling leaves Itens unchanged.
                var ok = view.EditaItemDeContrato(contrato, item, IsModoConsulta);

                if (!ok)
                    return false;

                contrato.AdicionaItem(item);

                return true;
            }
            catch (Exception e)
            {
                view.showMessage(e);
                return false;
            }
        }

        /// <summary>
        /// The editor works on a clone, so cancelling throws away every change. An index outside
        /// the list, for example -1 when no row is selected, makes the indexer throw
        /// ArgumentOutOfRangeException, and that exception is ignored without any message.
        /// </summary>
        public void AlteraItem(int indice)
        {
            try
            {
                var item = contrato.Itens[indice];
                var clon = item.Clona();

                var ok = view.EditaItemDeContrato(contrato, clon, IsModoConsulta);

                if (!ok)
                    return;

                // Copia receives the edited clone and the original only after confirmation, so the
                // item instance held by the list stays the same.
                ContratoDeServicosDTO.ItemDTO.Copia(clon, item);
            }
            catch (ArgumentOutOfRangeException) { }
            catch (Exception e)
            {
                view.showMessage(e);
            }
            finally
            {
                // Runs on success, cancel and error alike, so the cursor is always reset.
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// An invalid index is ignored without a message, the same as in AlteraItem; otherwise the
        /// removal is left to the DTO's ExcluiItem.
        /// </summary>
        public void ExcluiItem(int indice)
        {
            try
            {
                var item = contrato.Itens[indice];
                contrato.ExcluiItem(item);
            }
            catch (ArgumentOutOfRangeException) { }
            catch (Exception e)
            {
                view.showMessage(e);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Validation runs before the wait cursor appears and before any network call, so a
        /// rejected contract never reaches the service. On any failure the message is shown and the
        /// screen stays open with the edits kept.
        /// </summary>
        public void SalvaContrato()
        {
            try
            {
                valida();

                view.showWaitCursor();

                // The server's response is not put in place of the local DTO; only selected fields
                // are copied from it below, so the caller's reference stays valid.
                ContratoDeServicosDTO contratoSalvo = RestClient.Post<ContratoDeServicosDTO>("ServicosAPI/ContratosDeServicos/SalvaContrato", contrato);

                // Stores the saved client and company as user preferences, taken from the server's
                // response.
                Login.SetPreferencia("ID_CLIENTE", contratoSalvo.IdCliente);
                Login.SetPreferencia("ID_EMPRESA", contratoSalvo.IdEmpresa);

                // The local DTO gets the id and timestamp the server assigned, so this object now
                // stands for the saved record.
                contrato.Id = contratoSalvo.Id;
                contrato.TimeStamp = contratoSalvo.TimeStamp;
                // If the cache lookup returns null, the null-conditional access leaves the name
                // null instead of throwing.
                contrato.NomeDaEmpresa = Cache.EmpresaCache.Consulta(contrato.IdEmpresa)?.RazaoSocial;
                contrato.NomeDaUnidadeDeNegocio = Cache.UnidadeDeNegocioCache.Consulta(contrato.IdUnidadeDeNegocio)?.Nome;

                view.Fecha(true);
            }
            catch (Exception e)
            {
                view.showMessage(e);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Collects every problem before failing, so the user sees all errors at once. If the date
        /// of hiring is missing and there are no items, the thrown message has both lines.
        /// </summary>
        private void valida()
        {
            var sb = new StringBuilder();

            if (contrato.DataContratacao == default(DateTime))
                sb.AppendLine("Data de contratação não informada!");

            // Only calendar dates are compared. An empty termination date is DateTime.MinValue, so
            // it fails this check whenever a start date is set.
            if (contrato.DataInicio.Date > contrato.DataTermino.Date)
                sb.AppendLine("Data de início superior à data de término!");

            if (contrato.IdUnidadeDeNegocio == 0)
                sb.AppendLine("Unidade de negócio não informada!");

            if (contrato.IdCliente == 0)
                sb.AppendLine("É necessário informar o cliente!");

            // When the value is null, the lifted comparison null > 20 is false, so a missing
            // number passes and only text that is too long is reported.
            if (contrato.NumeroContrato?.Length > 20)
                sb.AppendLine("O comprimento máximo do número do contrato é de 20 caracteres!");
                
            if (contrato.NomeDoProjeto?.Length > 100)
                sb.AppendLine("O comprimento máximo do nome do projeto é de 100 caracteres!");
                
            if (contrato.SituacaoDoProjeto?.Length > 100)
                sb.AppendLine("O comprimento máximo da situação do projeto é de 100 caracteres!");
                
            if (contrato.NomeDoIndiceDeReajuste?.Length > 60)
                sb.AppendLine("O comprimento máximo do nome do índice de reajuste é de 60 caracteres!");
            
            // The billing method must match one of the configured options exactly; null is
            // rejected here explicitly.
            if (contrato.FormaDeCobranca == null || !Constants.Constants.FormasDeCobranca.Opcoes.Contains(contrato.FormaDeCobranca))
                sb.AppendLine("Forma de cobrança inválida!");

            if (!contrato.Itens.Any())
                sb.AppendLine("É necessário informar os serviços contratados!");

            // Each item's errors are added with Append because item messages already end with the
            // line breaks that AppendLine put there.
            foreach (var item in contrato.Itens)
            {
                try
                {
                    valida(item);
                }
                catch (Exception e)
                {
                    sb.Append(e.Message);
                }
            }

            if (sb.Length > 0)
                throw new Exception(sb.ToString());
        }

        /// <summary>
        /// Throws immediately for a null item. Otherwise it collects all of the item's problems
        /// into one exception, which the contract check catches and merges into its own message.
        /// </summary>
        private void valida(ContratoDeServicosDTO.ItemDTO item)
        {
            var sb = new StringBuilder();

            if (item == null)
                throw new Exception("Item nulo!");

            if (item.IdServico == 0)
                sb.AppendLine("Código de serviço inválido!");

            if (item.DescricaoParaNF == null || item.DescricaoParaNF.Trim().Length == 0)
                sb.AppendLine("Descrição para NF inválida!");

            if (item.FormaDeRemuneracao == null || !Constants.Constants.FormasDeRemuneracaoDeServicos.Formas.Contains(item.FormaDeRemuneracao))
                sb.AppendLine("Forma de remuneração inválida!");

            // The total has to be positive only for payment methods in the fixed-value list. Other
            // methods may have a zero total.
            if (Constants.Constants.FormasDeRemuneracaoDeServicos.FormasComValorFixo.Contains(item.FormaDeRemuneracao) && item.ValorTotal <= 0)
                sb.AppendLine("Valor incorreto!");

            // Both ends are inclusive, so 0 and 100 are accepted and 100.01 is rejected.
            if (item.Comissao < 0 || item.Comissao > 100)
                sb.AppendLine("A comissão deve estar entre 0 e 100%!");

            // The due day is checked only for methods that use one; for those, 1 to 31 is accepted
            // without comparing it to the length of any month.
            if (Constants.Constants.FormasDeRemuneracaoDeServicos.FormasComDiaDeVencimento.Contains(item.FormaDeRemuneracao) && (item.DiaDeVencimento < 1 || item.DiaDeVencimento > 31))
                sb.AppendLine("Dia de vencimento inválido!");

            if (item.IdContaDeReceita == 0)
                sb.AppendLine("Conta de receita não informada!");

            // For "Orçamento" the sum of the installments must equal the contracted total exactly,
            // with no tolerance.
            if (item.FormaDeRemuneracao == "Orçamento" && item.ValorTotalDasParcelas != item.ValorTotal)
                sb.AppendLine("Valor total das parcelas não corresponde ao valor contratado!");

            // Installments are not checked for "Apuração mensal" or "Sem faturamento". For any
            // other method, each kind of installment error is reported once, no matter how many
            // installments have it.
            if (item.FormaDeRemuneracao != "Apuração mensal" && item.FormaDeRemuneracao != "Sem faturamento")
            {
                var parcelasComDataIncorreta = item.Parcelas.Where(p => p.DataDeVencimento == default(DateTime));

                if (parcelasComDataIncorreta.Any())
                    sb.AppendLine("Há uma ou mais parcelas com vencimento incorreto!");

                var parcelasComValorIncorreto = item.Parcelas.Where(p => p.Valor <= 0);

                if (parcelasComValorIncorreto.Any())
                    sb.AppendLine("Há uma ou mais parcelas com valor incorreto!");
            }

            // A valid item produces no exception, so the loop in the contract check adds nothing
            // for it.
            if (sb.Length > 0)
                throw new Exception(sb.ToString());
        }
    }
}
