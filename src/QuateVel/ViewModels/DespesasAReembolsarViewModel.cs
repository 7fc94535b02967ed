/*
 * Drives a screen of expenses to be reimbursed for one company and one client. It loads expense
 * rows from a service into the bindable Itens list. It lets the user add, edit, view, delete, move
 * and invoice debit-note items, create debit notes, generate a document and open a transaction
 * log. IdEmpresa and IdCliente must be set before CarregaDespesas, since a zero in either gives an
 * empty list. Most actions take selected grid indices, call a service with Login.SessionId, then
 * reload the list or patch rows in place and reset bindings. Each public action except
 * AtualizaView shows errors through the view and restores the default cursor in a finally block.
 */
using DataTransfer.DTO;
using DataTransfer.Proxy;
using Domain.selectable;
using Facilities.Caches;
using GRBase.facilities;
using GRBase.generico;
using GRBase.viewModel;
using QuateVel.Interfaces;
using Facilities.classes;
using Infra.Type;
using System.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.Filter;
using DataTransfer.Nfe;
using WebserviceClients.Services;

namespace QuateVel.ViewModels
{
    public class DespesasAReembolsarViewModel : VmBase
    {
        /// <summary>
        /// Window abstraction used for cursors, messages, dialogs and editors; every action depends
        /// on it, so it is set once in the constructor.
        /// </summary>
        private readonly IDespesasAReembolsarView view;
        /// <summary>
        /// Cached result of the hierarchy query; stays null until the first successful read of
        /// Hierarquia.
        /// </summary>
        private HierarquiaDeDespesasAReembolsarDTO hierarquia;
        /// <summary>
        /// The last loaded DTO. Its Itens are the same objects wrapped by the ItemVM rows, so edits
        /// made through a row are seen when CalculaSaldos runs on it.
        /// </summary>
        private DespesasAReembolsarDTO despesas;
        private string textoParaBusca;

        /// <summary>
        /// Each permission flag calls Login.PodeAcessar on every read, so a change in the login's
        /// rights shows up without rebuilding the view model.
        /// </summary>
        public bool IsInclusaoDeItensHabilitada => Login.PodeAcessar(889);
        public bool IsAlteracaoDeItensHabilitada => Login.PodeAcessar(890);
        public bool IsExclusaoDeItensHabilitada => Login.PodeAcessar(890);
        public bool IsInclusaoDeNotasHabilitada => Login.PodeAcessar(365);
        public bool IsFaturamentoHabilitado => Login.PodeAcessar(325);
        public bool IsGerenciamentoDeModelosHabilitado => Login.PodeAcessar(865);

        /// <summary>
        /// Read from the cache on every access; GeraDocumento and geraDocumentoAPartirDeModelo read
        /// it several times per call.
        /// </summary>
        public List<ModeloDeDocumentoDTO> ModelosDeNotas => Cache.ModeloDeDocumentoCache.Lista("NOTA DE DÉBITO");

        public HierarquiaDeDespesasAReembolsarDTO Hierarquia
        {
            get
            {
                try
                {
                    // Lazy load: after a successful query the cached object is returned without
                    // showing the wait cursor again.
                    if (hierarquia != null)
                        return hierarquia;

                    view.showWaitCursor();

                    hierarquia = Servicos2.ConsultaHierarquiaDeDespesasAReembolsar(Login.SessionId);
                    return hierarquia;
                }
                catch (Exception error)
                {
                    view.showMessage(error);
                    // A failed query returns null and leaves the field null, so the next read
                    // tries the service again.
                    return null;
                }
                finally
                {
                    view.showDefaultCursor();
                }
            }
        }

        public string TextoParaBusca
        {
            get
            {
                return textoParaBusca;
            }
            set
            {
                // Ordinal comparison skips the notification and the search when the text is
                // unchanged, including null to null.
                if (string.Equals(textoParaBusca, value, StringComparison.Ordinal))
                    return;

                textoParaBusca = value;
                RaisePropertyChanged(nameof(TextoParaBusca));
                // Each real change filters the grid at once, so typing triggers a search per
                // keystroke.
                pesquisaNotas();
            }
        }

        private int idEmpresa;
        public int IdEmpresa
        {
            get => idEmpresa;

            set
            {
                if (idEmpresa == value)
                    return;

                idEmpresa = value;
                RaisePropertyChanged(nameof(IdEmpresa));
            }
        }

        private int idCliente;
        public int IdCliente
        {
            get => idCliente;

            set
            {
                if (idCliente == value)
                    return;

                idCliente = value;
                RaisePropertyChanged(nameof(IdCliente));
            }
        }

        /// <summary>
        /// Rows bound to the grid; actions below address them by the indices the view passes in.
        /// </summary>
        public ExtendedBindingList<ItemVM> Itens { get; } = new ExtendedBindingList<ItemVM>();

        public DespesasAReembolsarViewModel(IDespesasAReembolsarView view)
        {
            this.view = view;
        }

        public void AtualizaView()
        {
            // Refreshes the caches that supply company, crop-year, business-unit and client names
            // before the rows are reloaded.
            Cache.Atualiza(new List<CacheBase>
            {
                Cache.EmpresaCache,
                Cache.AnoAgricolaCache,
                Cache.UnidadeDeNegocioCache,
                Cache.ClienteFornecedorCache
            });

            CarregaDespesas();
        }

        public void CarregaDespesas()
        {
            try
            {
                // List change events are switched off after clearing, so adding many rows raises a
                // single reset at the end instead of one event per row.
                Itens.ClearAll();
                Itens.RaiseListChangedEvents = false;

                view.showWaitCursor();

                // With no company or no client selected (either id 0), no service call is made and
                // an empty DTO is used, so despesas is never left null after a successful load.
                despesas = IdEmpresa != 0 && IdCliente != 0 ?
                    Servicos2.ListaDespesasAReembolsar(Login.SessionId, IdEmpresa, IdCliente) :
                    new DespesasAReembolsarDTO { Itens = new List<DespesasAReembolsarDTO.Item>() };

                foreach (var item in despesas.Itens)
                {
                    Itens.AddItem(new ItemVM(item));
                }

                Itens.RaiseListChangedEvents = true;
                Itens.ResetBindings();
            }
            catch (Exception error)
            {
                // Events are switched back on here too; otherwise a failed load would leave the
                // grid permanently unaware of list changes.
                Itens.RaiseListChangedEvents = true;
                Itens.ResetBindings();
                view.showMessage(error);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public void IncluiItem()
        {
            try
            {
                if (!IsInclusaoDeItensHabilitada)
                    return;

                view.showWaitCursor();

                var notaDeDebitoProxies = Servicos2.ListaNotasDeDebitoNaoFaturadas(Login.SessionId, IdEmpresa, IdCliente);

                // The cursor is restored before the selection dialog so the user does not pick the
                // note under a wait cursor.
                view.showDefaultCursor();

                if (!notaDeDebitoProxies.Any())
                {
                    view.showInfo("Não há notas de débito aptas à inclusão de despesas!");
                    return;
                }

                var factory = new ExtendedSelectableListFactory();
                var notaSel = factory.Create(notaDeDebitoProxies);

                var selecionada = view.SelecionaItem("Seleciona a nota de destino", notaSel);

                if (selecionada == null)
                    return;

                // The new item starts dated today and tied to the chosen note; the editor fills in
                // the remaining fields.
                var item = new NotaDeDebitoDTO.Item
                {
                    DataDoDocumento = DateTime.Today,
                    IdNota = selecionada.Id
                };

                var editou = view.EditaItem(item, false);

                if (!editou)
                    return;

                view.showWaitCursor();

                var resp = Servicos2.SalvaItemDeNotaDeDebito(Login.SessionId, item);

                // The saved id and timestamp are copied back onto the item, then the whole list is
                // reloaded because balances of other rows may change.
                item.Id = resp.Id;
                item.TimeStamp = resp.TimeStamp;

                CarregaDespesas();
            }

            catch (Exception error)
            {
                view.showMessage(error);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public void AlteraItem(IEnumerable<int> indices)
        {
            try
            {
                // Without edit permission the action falls back to a read-only view of the same
                // row.
                if (!IsAlteracaoDeItensHabilitada)
                {
                    ConsultaItem(indices);
                    return;
                }

                ValidadorDeIndices.Valida(indices, Itens.LastIndex, true);

                // Only the first selected index is used; any further selections are ignored.
                var item = Itens[indices.First()];

                // Rows without a debit-note id are not expense items and cannot be edited here.
                if (!item.IdNotaDeDebito.HasValue)
                {
                    view.showInfo("Para esta operação selecione apenas despesas!");
                    return;
                }

                // Items already invoiced open read-only instead of in the editor.
                if (item.IdFatura.HasValue)
                {
                    ConsultaItem(indices);
                    return;
                }

                view.showWaitCursor();

                var dto = Servicos2.ConsultaItemDeNotaDeDebito(Login.SessionId, item.Item.Id);

                view.showDefaultCursor();

                if (dto == null)
                    throw new Exception("Item não encontrado!");

                var editou = view.EditaItem(dto, false);

                if (!editou)
                    return;

                view.showWaitCursor();

                var resp = Servicos2.SalvaItemDeNotaDeDebito(Login.SessionId, dto);

                dto.Id = resp.Id;
                dto.TimeStamp = resp.TimeStamp;

                // Instead of reloading, the edited values are copied into the existing row's DTO,
                // balances are recomputed on the shared despesas object and the grid is refreshed.
                adapta(dto, item.Item);
                despesas.CalculaSaldos();
                Itens.ResetBindings();
            }
            catch (ArgumentOutOfRangeException)
            {
                
            }
            catch (Exception error)
            {
                view.showMessage(error);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public void ExcluiItens(IEnumerable<int> indices)
        {
            try
            {
                if (!IsExclusaoDeItensHabilitada)
                    return;

                ValidadorDeIndices.Valida(indices, Itens.LastIndex);

                // A lazy projection: each later Any and Select re-reads Itens at the given
                // indices.
                var itens = indices.Select(i => Itens[i]);

                // Every selected row must be an expense, and none may be invoiced, before
                // confirmation is asked.
                if (itens.Any(i => !i.IdNotaDeDebito.HasValue))
                {
                    view.showInfo("Para esta operação selecione apenas despesas!");
                    return;
                }

                if (itens.Any(i => i.IdFatura.HasValue))
                {
                    view.showInfo("Operação não permitida para itens já faturados!");
                    return;
                }

                if (!view.Confirma("Confirma exclusão?"))
                    return;

                // Each item is sent as a pair of its debit-note id and its own id.
                var pares = itens.Select(i => new IntegersPair(i.IdNotaDeDebito.Value, i.Item.Id)).ToList();

                view.showWaitCursor();
                Servicos2.ExcluiItensDeNotasDeDebito(Login.SessionId, pares);
                view.showDefaultCursor();

                CarregaDespesas();
            }
            catch (ArgumentOutOfRangeException)
            {

            }
            catch (Exception error)
            {
                view.showMessage(error);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public void ConsultaItem(IEnumerable<int> indices)
        {
            try
            {
                ValidadorDeIndices.Valida(indices, Itens.LastIndex, true);

                var item = Itens[indices.First()];

                if (!item.IdNotaDeDebito.HasValue)
                {
                    view.showInfo("Para esta operação selecione apenas despesas!");
                    return;
                }

                view.showWaitCursor();

                var dto = Servicos2.ConsultaItemDeNotaDeDebito(Login.SessionId, item.Item.Id);

                view.showDefaultCursor();

                if (dto == null)
                    throw new Exception("Item não encontrado!");
                
                view.EditaItem(dto, true);
            }
            catch (ArgumentOutOfRangeException)
            {
                
            }
            catch (Exception error)
            {
                view.showMessage(error);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public void IncluiNotaDeDebito()
        {
            try
            {
                if (!IsInclusaoDeNotasHabilitada)
                    return;

                // The credit account comes from a login preference (default 0); if no account is
                // found, the id falls back to 0 and the name to null.
                var conta = Cache.ContaContabilCache.ConsultaContaPorId(Login.GetPreferenciaAsInt("ID_CONTA_CREDITO_REEMBOLSO_DESPESAS", 0));
                var empresa = Cache.EmpresaCache.Consulta(IdEmpresa);
                var cliente = Cache.ClienteFornecedorCache.Consulta(IdCliente);

                var nota = new NotaDeDebitoDTO
                {
                    DataDeEmissao = DateTime.Today,
                    IdCliente = IdCliente,
                    IdEmpresa = IdEmpresa,
                    IdContaCredito = conta?.Id ?? 0,
                    NomeDaContaDeCredito = conta?.Nome,
                    NomeDaEmpresa = empresa?.Nome,
                    NomeDoCliente = cliente?.Nome,
                    Itens = new List<NotaDeDebitoDTO.Item>()
                };

                // Only a confirmed edit reaches the tree update; cancelling leaves everything
                // unchanged, and the item list is not reloaded either way.
                var editou = view.EditaNota(nota, false);

                if (!editou)
                    return;

                // The tree is told about the note's company and client, which the editor may have
                // changed from the screen's current selection.
                view.AtualizaTreeView(nota.IdEmpresa, nota.NomeDaEmpresa, nota.IdCliente, nota.NomeDoCliente);

            }
            catch (Exception error)
            {
                view.showMessage(error);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public void MoveItensParaOutraNota(IEnumerable<int> indices)
        {
            
            try
            {
                if (!IsAlteracaoDeItensHabilitada)
                    return;

                ValidadorDeIndices.Valida(indices, Itens.LastIndex);
                // Materialised with ToList, so the same row objects are used for the checks, the
                // note ids and the ids sent to the service.
                var itens = indices.Select(i => Itens[i]).ToList();

                if (itens.Any(i => !i.IdNotaDeDebito.HasValue))
                {
                    view.showInfo("Para esta operação selecione apenas despesas!");
                    return;
                }

                if (itens.Any(i => i.IdFatura.HasValue))
                {
                    view.showInfo("Operação não permitida para itens já faturados!");
                    return;
                }

                // Distinct source notes of the selected items. For rows from notes 4, 4 and 7 this
                // gives [4, 7].
                var idsNotas = itens.Select(i => i.IdNotaDeDebito.Value).Distinct().ToList();

                view.showWaitCursor();

                // Destination candidates are the uninvoiced notes of the same company and client
                // minus the source notes; with sources [4, 7], notes 4 and 7 are never offered.
                var notas = Servicos2.ListaNotasDeDebitoNaoFaturadas(Login.SessionId, IdEmpresa, IdCliente)
                    .Where(n => !idsNotas.Contains(n.Id)).ToList();

                view.showDefaultCursor();

                if (!notas.Any())
                {
                    view.showInfo("Não há notas de débito que possam receber a(s) despesa(s) selecionada(s)!");
                    return;
                }

                var factory = new ExtendedSelectableListFactory();
                var notaSel = factory.Create(notas);

                var selecionada = view.SelecionaItem("Seleciona a nota de destino", notaSel);

                if (selecionada == null)
                    return;

                view.showWaitCursor();

                // The service receives the source note ids, the moved item ids and the destination
                // note id, then the list is reloaded to reflect the new grouping.
                var idsInclusos = itens.Select(i => i.Item.Id).ToList();
                Servicos2.MoveDespesasEntreNotasDeDebito(Login.SessionId, idsNotas, idsInclusos, selecionada.Id);
                
                view.showDefaultCursor();
                CarregaDespesas();
            }
            catch (ArgumentOutOfRangeException)
            {

            }
            catch (Exception error)
            {
                view.showMessage(error);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public void FaturaNotas(IEnumerable<int> indices)
        {
            try
            {
                if (!IsFaturamentoHabilitado)
                    return;

                ValidadorDeIndices.Valida(indices, Itens.LastIndex);

                var itens = indices.Select(i => Itens[i]);

                if (itens.Any(i => !i.IdNotaDeDebito.HasValue))
                {
                    view.showInfo("Para esta operação selecione apenas despesas!");
                    return;
                }

                if (itens.Any(i => i.IdFatura.HasValue))
                {
                    view.showInfo("Operação não permitida para itens já faturados!");
                    return;
                }

                view.showWaitCursor();

                // One invoice is created covering every distinct note among the selected items.
                var idsNotas = itens.Select(i => i.IdNotaDeDebito.Value).Distinct().ToArray();
                var fatura = Vendas.CriaFaturaDeNotasDeDebito(Login.SessionId, idsNotas);
                // Observing is set before the invoice is handed to the editor.
                fatura.Observing = true;

                var editou = view.EditaFatura(fatura, false);

                if (!editou)
                    return;

                // Every loaded row of the invoiced notes gets the invoice id, not just the
                // selected rows. Selecting one item of note 4 marks all note 4 rows as invoiced.
                var itensAtualizados = Itens.Where(i => i.IdNotaDeDebito.HasValue && idsNotas.Contains(i.IdNotaDeDebito.Value)).Select(i => i.Item);

                foreach (var item in itensAtualizados)
                {
                    item.IdFatura = fatura.Id;
                }

                Itens.ResetBindings();
            }
            catch (ArgumentOutOfRangeException)
            {
                
            }
            catch (Exception error)
            {
                view.showMessage(error);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Copies the editor's values into the row's DTO. Company and client come from the screen's
        /// current selection, and the DTO's Valor becomes the row's debit value; credit and balance
        /// are left for CalculaSaldos.
        /// </summary>
        private void adapta(NotaDeDebitoDTO.Item dto, DespesasAReembolsarDTO.Item item)
        {
            item.DataDoDocumento = dto.DataDoDocumento;
            item.Descricao = dto.Descricao;
            item.Id = dto.Id;
            item.IdCliente = IdCliente;
            item.IdEmpresa = IdEmpresa;
            item.IdFornecedor = dto.IdFornecedor;
            item.IdNotaDeDebito = dto.IdNota;
            item.IdOrigem = dto.IdOrigem;
            item.NomeDoFornecedor = dto.NomeDoFornecedor;
            item.NumeroDoDocumento = dto.NumeroDoDocumento;
            item.Origem = dto.Origem;
            item.ValorDebito = dto.Valor;
        }

        public string GeraDocumento(IEnumerable<int> indices)
        {
            try
            {
                ValidadorDeIndices.Valida(indices, Itens.LastIndex, true);

                var item = Itens[indices.First()];

                if (!item.IdNotaDeDebito.HasValue)
                {
                    view.showInfo("Para esta operação selecione apenas despesas!");
                    return null;
                }

                // If any document model named "NOTA DE DÉBITO" exists, a model-based document is
                // produced for the row's invoice id, which may be null. Otherwise a standard PDF
                // is built from the row's debit note.
                return ModelosDeNotas.Any() ? geraDocumentoAPartirDeModelo(item.IdFatura) : geraDocumentoPadrao(item.IdNotaDeDebito.Value);
            }
            catch (ArgumentOutOfRangeException)
            {
                return null;
            }
            catch (Exception error)
            {
                // Errors from both generators, such as a missing note or company, end here and the
                // caller receives null.
                view.showMessage(error);
                return null;
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        private string geraDocumentoAPartirDeModelo(int? idFatura)
        {
            int idModelo = 0;

            // A single model is used without asking; with several, the user picks one.
            if (ModelosDeNotas.Count == 1)
                idModelo = ModelosDeNotas.First().Id;
            else
            {
                var factory = new ExtendedSelectableListFactory();
                var modelosSel = factory.Create(ModelosDeNotas);
                var opcao = view.SelecionaItem("Selecione o modelo", modelosSel);

                if (opcao == null)
                    return null;

                // The chosen option's id is looked up again in a fresh read of the model list, and
                // a miss cancels generation.
                var modelo = ModelosDeNotas.FirstOrDefault(m => m.Id == opcao.Id);

                if (modelo == null)
                    return null;

                idModelo = modelo.Id;

            }

            var parametros = new ParametrosParaEmissaoCartaDeCustasDTO
            {
                IdCliente = IdCliente,
                IdEmpresa = IdEmpresa,
                IdFatura = idFatura,
                idModeloDeDocumento = idModelo
            };

            view.showWaitCursor();

            // The server builds the document text from the client, company, invoice and model ids.
            var txt = WebserviceClients.Rest.RestClient.Post<string>("ServicosAPI/CartaDeCustas/GeraTexto", parametros);

            view.showDefaultCursor();

            var file = new TempFileFacilities().GenerateFileName("rtf");
            // A null response becomes an empty document; the text is encoded with Encoding.Default
            // into the stream.
            var stream = new MemoryStream(System.Text.Encoding.Default.GetBytes(txt ?? ""));

            // Only the file-name part of the generated rtf path is passed to the writer, while the
            // full generated path is returned to the caller.
            FileWriter.Write(stream, Path.GetFileName(file));

            return file;
        }

        private string geraDocumentoPadrao(int idNota)
        {
            // The wait cursor is not reset here; the finally block in GeraDocumento restores it,
            // including after the exceptions below.
            view.showWaitCursor();

            var nota = Servicos2.ConsultaNotaDeDebito(Login.SessionId, idNota);

            if (nota == null)
                throw new Exception("Nota não encontrada!");

            var empresa = Cache.EmpresaCache.Consulta(nota.IdEmpresa);

            if (empresa == null)
                throw new Exception("Empresa não encontrada!");

            // The company's current accounts for deposit are fetched to be included in the PDF
            // with the note and company data.
            var contas = Financeiro.ListaContasCorrentesParaDeposito(Login.SessionId, nota.IdEmpresa);

            var stream = NotaDeDebitoPdfBuilder.GeraPdf(nota, empresa, contas);
            var file = FileWriter.Write(stream);

            return file;
        }

        public void ConsultaLog(IEnumerable<int> indices)
        {
            try
            {
                ValidadorDeIndices.Valida(indices, Itens.LastIndex, true);

                var item = Itens[indices.First()];

                if (!item.IdNotaDeDebito.HasValue)
                {
                    view.showInfo("Para esta operação selecione apenas despesas!");
                    return;
                }

                // The history is keyed by the debit-note id of the first selected row, not by the
                // item id.
                var desc = $"Nota de débito {item.IdNotaDeDebito.Value}";
                view.ApresentaHistoricoDeTransacoes("NOTAS DE DÉBITOS", item.IdNotaDeDebito.Value, desc);
            }
            catch (ArgumentOutOfRangeException)
            {

            }
            catch (Exception error)
            {
                view.showMessage(error);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        private void pesquisaNotas()
        {
            try
            {
                view.showWaitCursor();

                // Events are suspended during the filter so the grid gets a single reset
                // afterwards.
                Itens.RaiseListChangedEvents = false;

                Itens.Search(TextoParaBusca);
            }
            catch (Exception error)
            {
                view.showMessage(error);
            }
            finally
            {
                // Done in finally so the grid is refreshed and events are switched back on even
                // when the search throws.
                Itens.RaiseListChangedEvents = true;
                Itens.ResetBindings();

                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Read-only grid row over a shared DTO item; changes to the item appear after the list's
        /// bindings are reset.
        /// </summary>
        public class ItemVM : VmBase
        {
            public DespesasAReembolsarDTO.Item Item;

            public DateTime? DataDoDocumento => Item.DataDoDocumento;

            public string NumeroDoDocumento => Item.NumeroDoDocumento;

            public string NomeDoFornecedor => Item.NomeDoFornecedor;

            public string Descricao => Item.Descricao;

            public int? IdNotaDeDebito => Item.IdNotaDeDebito;

            public int? IdFatura => Item.IdFatura;

            /// <summary>
            /// A zero debit or credit becomes null so the grid can show an empty cell instead of 0.
            /// </summary>
            public decimal? ValorDebito => Item.ValorDebito == 0 ? new decimal?() : Item.ValorDebito;

            public decimal? ValorCredito => Item.ValorCredito == 0 ? new decimal?() : Item.ValorCredito;

            public decimal ValorSaldo => Item.ValorSaldo;

            /// <summary>
            /// The origin and its id joined by a space, for example origin X with id 12 gives "X
            /// 12". The result is empty when the origin is null or the id is 0.
            /// </summary>
            public string TextoOrigem => (Item.Origem == null || Item.IdOrigem == 0) ? string.Empty : $"{Item.Origem} {Item.IdOrigem}";

            public ItemVM(DespesasAReembolsarDTO.Item item)
            {
                Item = item;
            }
        }
    }
}
