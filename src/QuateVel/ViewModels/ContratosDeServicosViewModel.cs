/*
 * Backs a contracts-of-services list screen: it fetches contracts over REST, wraps each in a
 * ContratoVM row and appends one SumarioVM row holding the column totals. The Contratos list keeps
 * that summary as its last element; Sumario, the summary's own totals, the index checks and every
 * rebuild depend on this. Reloads are driven by the include-active and include-inactive flags, by
 * AtualizaView and by the constructor, and always run recuperaContratos followed by
 * carregaContratos. Row actions take the first selected index, ask the view to edit, confirm or
 * show data, then patch the affected row and refresh the totals.
 */
using Domain.service;
using Facilities.Caches;
using Facilities.classes;
using GRBase.generico;
using GRBase.servicos;
using GRBase.viewModel;
using QuateVel.Interfaces;
using Infra.Service;
using Infra.Type;
using DataTransfer;
using DataTransfer.DTO;
using DataTransfer.Proxy;
using Presentation.Infra.Images;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using EDomain = Domain.entity;
using GRBase.dataBind;
using Domain.selectable;
using WebserviceClients.Rest;

namespace QuateVel.ViewModels {
  /// <summary>
  /// Each action reports exceptions through the view and resets the cursor, so failures are shown
  /// to the user instead of propagating to the caller.
  /// </summary>
  public class ContratosDeServicosViewModel : VmBase {
    private readonly IContratosDeServicosView view;
    private string textoBusca;
    /// <summary>
    /// The last server response; carregaContratos rebuilds the rows from it. It stays null if the
    /// first fetch fails.
    /// </summary>
    private ContratosDeServicosDTO contratos;
    private bool isIncluirContratosAtivos;
    private bool isIncluirContratosInativos;

    public string TextoBusca {
      get { return textoBusca; }
      set {
        // An ordinal comparison means a case-only change still counts as new text and triggers a
        // search.
        if (String.Equals(textoBusca, value, StringComparison.Ordinal))
          return;
        textoBusca = value;
        notify(nameof(TextoBusca));
        // Runs the search over the current rows. The backing field is reused by carregaContratos
        // to repeat the search after a reload.
        Contratos.Search(textoBusca, 1);
      }
    }

    public bool IncluirContratosAtivos {
      get { return isIncluirContratosAtivos; }
      set {
        if (isIncluirContratosAtivos == value) return;
        isIncluirContratosAtivos = value;
        notify(nameof(IncluirContratosAtivos));
        // Any change refetches from the server with both flags and then rebuilds every row, so the
        // server does the active/inactive filtering.
        recuperaContratos();
        carregaContratos();
      }
    }

    public bool IncluirContratosInativos {
      get { return isIncluirContratosInativos; }
      set {
        if (isIncluirContratosInativos == value) return;
        isIncluirContratosInativos = value;
        notify(nameof(IncluirContratosInativos));
        recuperaContratos();
        carregaContratos();
      }
    }

    /// <summary>
    /// This cast only holds while the summary row is the last item; every method that rebuilds or
    /// edits the list appends or keeps a SumarioVM at the end.
    /// </summary>
    public SumarioVM Sumario => (SumarioVM)Contratos.Last();

    /// <summary>
    /// A single grid row. The related company, business unit, client and representative are looked
    /// up from caches and kept beside the contract item; the other columns are read directly from
    /// the item.
    /// </summary>
    public class ContratoVM : VmBase {
      public DataTransfer.DTO.ContratosDeServicosDTO.Item Contrato { get; }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private DataTransfer.DTO.EmpresaDTO empresa;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private DataTransfer.DTO.UnidadeDeNegocioDTO unidadeDeNegocio;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private DataTransfer.DTO.ClienteFornecedorDTO cliente;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private DataTransfer.DTO.ClienteFornecedorDTO representante;

      /// <summary>
      /// Each related-entity setter also raises change events for the display columns derived from
      /// it, so the grid refreshes names and the formatted CNPJ/CPF.
      /// </summary>
      public EmpresaDTO Empresa {
        get => empresa;
        set {
          if(Equals(empresa, value)) return;
          empresa = value;
          notify(nameof(NomeDaEmpresa));
          notify(nameof(Empresa));
        }
      }

      public UnidadeDeNegocioDTO UnidadeDeNegocio {
        get => unidadeDeNegocio;
        set {
          if(Equals(unidadeDeNegocio, value)) return;
          unidadeDeNegocio = value;
          notify(nameof(NomeDaUnidadeDeNegocio));
          notify(nameof(UnidadeDeNegocio));
        }
      }

      public ClienteFornecedorDTO Cliente {
        get => cliente;
        set {
          if(Equals(cliente, value)) return;
          cliente = value;
          notify(nameof(NomeDoCliente));
          notify(nameof(CnpjCpfDoCliente));
          notify(nameof(Cliente));
        }
      }

      public ClienteFornecedorDTO Representante {
        get => representante;
        set {
          if(Equals(representante, value)) return;
          representante = value;
          notify(nameof(NomeDoRepresentante));
          notify(nameof(Representante));
        }
      }

      public virtual int? Id => Contrato.Id;
      public virtual DateTime? DataContratacao => Contrato.DataContratacao;
      public virtual string NomeDaEmpresa => Empresa?.Nome;
      public virtual string NumeroContrato => Contrato.NumeroContrato;
      public virtual string NomeDaUnidadeDeNegocio => UnidadeDeNegocio?.Nome;
      public virtual string NomeDoCliente => Cliente?.Nome;

      private static readonly FormatadorDeCnpjCpf formatador = new FormatadorDeCnpjCpf();
      public virtual string CnpjCpfDoCliente => formatador.Formata(Cliente?.CpfCnpj);
      public virtual string NomeDoRepresentante => Representante?.Nome;
      public virtual DateTime? DataInicio => Contrato.DataInicio;
      public virtual DateTime? DataTermino => Contrato.DataTermino;
      public virtual string FormaDeCobranca => Contrato.FormaDeCobranca;
      public virtual string NomeDoIndiceDeReajuste => Contrato.NomeDoIndiceDeReajuste;
      public virtual DateTime? DataDoUltimoReajuste => Contrato.DataDoUltimoReajuste;
      public virtual string NomeDoProjeto => Contrato.NomeDoProjeto;
      public virtual string Situacao => Contrato.Ativo ? "Ativo" : "Inativo";
      public virtual string FormaDeRemuneracao => Contrato.FormaDeRemuneracao;
      public virtual decimal? Valor => Contrato.Valor;
      public virtual decimal ValorFaturado => Contrato.ValorFaturado;
      /// <summary>
      /// A null Valor counts as zero. For example, Valor 100 with 40 invoiced gives 60, and Valor
      /// null with 30 invoiced gives -30.
      /// </summary>
      public virtual decimal ValorAFaturar => Contrato.Valor.GetValueOrDefault() - Contrato.ValorFaturado;
      public virtual decimal ValorRecebido => Contrato.ValorRecebido;
      public virtual decimal ValorAReceber => Contrato.Valor.GetValueOrDefault() - Contrato.ValorRecebido;

      /// <summary>
      /// Shows the attachment icon when the item has at least one file, and a transparent bitmap
      /// otherwise. The count of 0 is the threshold.
      /// </summary>
      public virtual Image Imagem => Contrato.NumeroDeArquivos > 0 ? GRBase.Properties.Resources.attach : TransparentBitmap.Bitmap;

      /// <summary>
      /// Used by SumarioVM. Contrato stays null there, which is why the summary overrides every
      /// property that reads it.
      /// </summary>
      public ContratoVM() { }

      public ContratoVM(DataTransfer.DTO.ContratosDeServicosDTO.Item item, EmpresaDTO empresa, DataTransfer.DTO.UnidadeDeNegocioDTO unidadeDeNegocio, DataTransfer.DTO.ClienteFornecedorDTO cliente, DataTransfer.DTO.ClienteFornecedorDTO representante) {
        Contrato = item;
        Empresa = empresa;
        UnidadeDeNegocio = unidadeDeNegocio;
        Cliente = cliente;
        Representante = representante;
      }

      /// <summary>
      /// Copies the edited DTO field by field into the existing item, not into a new one, so the
      /// same Contrato object continues to back the row. NotifyAll is called because the
      /// item-derived properties raise no change events on their own.
      /// </summary>
      public void Adapta(ContratoDeServicosDTO contratoDTO) {
        Contrato.Ativo = contratoDTO.Ativo;
        Contrato.DataContratacao = contratoDTO.DataContratacao;
        Contrato.DataInicio = contratoDTO.DataInicio;
        Contrato.DataTermino = contratoDTO.DataTermino;
        Contrato.Id = contratoDTO.Id;
        Contrato.IdUnidadeDeNegocio = contratoDTO.IdUnidadeDeNegocio;
        Contrato.IdEmpresa = contratoDTO.IdEmpresa;
        Contrato.NumeroContrato = contratoDTO.NumeroContrato;
        Contrato.NomeDoProjeto = contratoDTO.NomeDoProjeto;
        Contrato.SituacaoDoProjeto = contratoDTO.SituacaoDoProjeto;
        Contrato.NomeDoIndiceDeReajuste = contratoDTO.NomeDoIndiceDeReajuste;
        Contrato.DataDoUltimoReajuste = contratoDTO.DataDoUltimoReajuste;
        Contrato.FormaDeCobranca = contratoDTO.FormaDeCobranca;
        Contrato.FormaDeRemuneracao = contratoDTO.FormaDeRemuneracao;
        Contrato.IdCliente = contratoDTO.IdCliente;
        Contrato.IdRepresentante = contratoDTO.IdRepresentante;
        Contrato.Valor = contratoDTO.Valor;
        Contrato.ValorFaturado = contratoDTO.ValorFaturado;
        Contrato.ValorRecebido = contratoDTO.ValorRecebido;
        base.NotifyAll();
      }
    }

    /// <summary>
    /// The totals row. It blanks every descriptive column and sums the money columns over all rows
    /// except itself.
    /// </summary>
    public class SumarioVM : ContratoVM {
      private readonly ExtendedBindingList<ContratoVM> contratos;

      /// <summary>
      /// Every item except the last is taken, which excludes this row on the assumption that it
      /// sits at the end. For example, with rows A (Valor 100, faturado 40), B (Valor null,
      /// faturado 0) and the summary, Valor is 100 and ValorAFaturar is 60.
      /// </summary>
      private List<DataTransfer.DTO.ContratosDeServicosDTO.Item> baseDeCalculo =>
        contratos.Take(contratos.Count - 1).Select(c => c.Contrato).ToList();

      public override int? Id => null;
      public override DateTime? DataContratacao => null;
      public override string NomeDaEmpresa => null;
      public override string NumeroContrato => null;
      public override string NomeDaUnidadeDeNegocio => null;
      public override string NomeDoCliente => null;
      public override string CnpjCpfDoCliente => null;
      public override string NomeDoRepresentante => null;
      public override DateTime? DataInicio => null;
      public override DateTime? DataTermino => null;
      public override string FormaDeCobranca => null;
      public override string NomeDoIndiceDeReajuste => null;
      public override DateTime? DataDoUltimoReajuste => null;
      public override string NomeDoProjeto => null;
      public override string Situacao => null;
      public override string FormaDeRemuneracao => null;
      /// <summary>
      /// The totals are recomputed on every read, so callers only need to raise change events
      /// (NotifyAll) after the list changes.
      /// </summary>
      public override decimal? Valor => baseDeCalculo.Sum(b => b.Valor.GetValueOrDefault());
      public override decimal ValorFaturado => baseDeCalculo.Sum(b => b.ValorFaturado);
      public override decimal ValorAFaturar => baseDeCalculo.Sum(b => b.Valor.GetValueOrDefault() - b.ValorFaturado);
      public override decimal ValorRecebido => baseDeCalculo.Sum(b => b.ValorRecebido);
      public override decimal ValorAReceber => baseDeCalculo.Sum(b => b.Valor.GetValueOrDefault() - b.ValorRecebido);
      public override Image Imagem => TransparentBitmap.Bitmap;

      /// <summary>
      /// Keeps a reference to the live list, not a snapshot, so later inserts and removals show up
      /// in the totals.
      /// </summary>
      public SumarioVM(ExtendedBindingList<ContratoVM> contratos) {
        this.contratos = contratos;
      }
    }

    /// <summary>
    /// Starts from the contract rows handed over in carregaContratos, before the summary is added.
    /// </summary>
    private readonly FilterManager<ContratoVM> filterManager = new FilterManager<ContratoVM>();

    public ExtendedBindingList<ContratoVM> Contratos { get; } = new ExtendedBindingList<ContratoVM>();

    public ContratosDeServicosViewModel(IContratosDeServicosView view) {
      this.view = view;
      // Assigned through the property so its setter runs the first fetch and load. The view must
      // already be set at that point, because loading uses it for the cursor and for messages.
      IncluirContratosAtivos = true;
    }

    public void AtualizaView() {
      try {
        view.showWaitCursor();
        // Cached reference data is refreshed first so the rebuilt rows pick up current names.
        Cache.Atualiza(new List<CacheBase> {
          Cache.EmpresaCache,
          Cache.UnidadeDeMedidaCache,
          Cache.UnidadeDeNegocioCache,
          Cache.ClienteFornecedorCache});
        CacheLocal.Servicos = null;
        recuperaContratos();
        carregaContratos();
      }
      catch(Exception ex) {
        view.showMessage(ex);
      }
      finally {
        view.showDefaultCursor();
      }
    }

    public void IncluiContrato() {
      try {
        // The company preference defaults to the first active company when no preference is
        // stored.
        var idEmpresa = Login.GetPreferenciaAsInt("ID_EMPRESA",
                                                  Cache.EmpresaCache.EmpresasAtivas.FirstOrDefault().Id);
        var contratoDTO =
          new ContratoDeServicosDTO {
            Ativo = true,
            DataContratacao = DateTime.Today,
            DataInicio = DateTime.Today,
            DataTermino = DateTime.Today.AddYears(1),
            FormaDeCobranca = "Boleto",
            IdEmpresa = idEmpresa,
            NomeDaEmpresa = Cache.EmpresaCache.Consulta(idEmpresa).Nome
          };

        var retorno = view.EditaContrato(contratoDTO, false);
        // A cancelled dialog leaves the list untouched.
        if (!retorno)
          return;
        var item = new ContratosDeServicosDTO.Item();
        var empresa = Cache.EmpresaCache.Consulta(contratoDTO.IdEmpresa);
        var unidadeDeNegocio = Cache.UnidadeDeNegocioCache.Consulta(contratoDTO.IdUnidadeDeNegocio);
        var cliente = Cache.ClienteFornecedorCache.Consulta(contratoDTO.IdCliente);
        var representante = Cache.ClienteFornecedorCache.Consulta(contratoDTO.IdRepresentante);
        // The row is built from an empty item and filled by Adapta. Related entities come from the
        // ids chosen in the dialog.
        var contratoVM = new ContratoVM(item, empresa, unidadeDeNegocio, cliente, representante);
        contratoVM.Adapta(contratoDTO);
        // Inserting at LastIndex places the new row ahead of the summary, so the summary stays
        // last.
        Contratos.InsertNewItem(Contratos.LastIndex, contratoVM);
        // Clearing this cached list forces its next consumer to reload active contracts after an
        // add, edit or delete.
        CacheLocal.ContratosDeServicosAtivos = null;
        Sumario.NotifyAll();
      }
      catch (Exception ex) {
        view.showMessage(ex);
      }
      finally {
        view.showDefaultCursor();
      }
    }

    public void AlteraContrato(IEnumerable<int> indices) {
      try {
        // Passing LastIndex - 1 as the bound keeps the trailing summary row, whose Contrato is
        // null, from being chosen. An invalid selection raises ArgumentOutOfRangeException, which
        // the empty catch below ignores silently.
        Facilities.classes.ValidadorDeIndices.Valida(indices, Contratos.LastIndex - 1, true);
        var contratoVM = Contratos[indices.First()];
        view.showWaitCursor();
        // The grid item is only a summary projection, so the full contract is fetched before
        // editing.
        var contratoDTO = RestClient.Get<ContratoDeServicosDTO>("ServicosAPI/ContratosDeServicos/Contrato",
                                                                 contratoVM.Contrato.Id);
        contratoDTO.VinculaItens();
        var retorno = view.EditaContrato(contratoDTO, false);
        if (!retorno)
          return;
        // Related entities are reassigned before Adapta so their setters refresh the name columns.
        contratoVM.Empresa = Cache.EmpresaCache.Consulta(contratoDTO.IdEmpresa);
        contratoVM.UnidadeDeNegocio = Cache.UnidadeDeNegocioCache.Consulta(contratoDTO.IdUnidadeDeNegocio);
        contratoVM.Cliente = Cache.ClienteFornecedorCache.Consulta(contratoDTO.IdCliente);
        contratoVM.Representante = Cache.ClienteFornecedorCache.Consulta(contratoDTO.IdRepresentante);
        contratoVM.Adapta(contratoDTO);
        CacheLocal.ContratosDeServicosAtivos = null;
        Sumario.NotifyAll();
      }
      catch(ArgumentOutOfRangeException) {}
      catch(Exception ex) {
        view.showMessage(ex);
      }
      finally {
        view.showDefaultCursor();
      }
    }

    public void ExcluiContrato(IEnumerable<int> indices) {
      try {
        Facilities.classes.ValidadorDeIndices.Valida(indices, Contratos.LastIndex - 1, true);
        var contratoVM = Contratos[indices.First()];
        // The server is only called after the user confirms.
        var ok = view.Confirma("Confirma exclusão?");
        if (!ok)
          return;
        view.showWaitCursor();
        RestClient.Post("ServicosAPI/ContratosDeServicos/ExcluiContrato", contratoVM.Contrato.Id);
        // The row is removed locally after the post succeeds. If the post throws, the row stays
        // and the error is shown.
        Contratos.RemoveItem(contratoVM);
        CacheLocal.ContratosDeServicosAtivos = null;
        Sumario.NotifyAll();
      }
      catch(ArgumentOutOfRangeException) {}
      catch(Exception ex) {
        view.showMessage(ex);
      }
      finally {
        view.showDefaultCursor();
      }
    }

    public void ConsultaContrato(IEnumerable<int> indices) {
      try {
        Facilities.classes.ValidadorDeIndices.Valida(indices, Contratos.LastIndex - 1, true);
        var contratoVM = Contratos[indices.First()];
        view.showWaitCursor();
        var contratoDTO = RestClient.Get<ContratoDeServicosDTO>("ServicosAPI/ContratosDeServicos/Contrato",
                                                                 contratoVM.Contrato.Id);
        contratoDTO.VinculaItens();
        // Passing true opens the same editor for viewing only. Its result is ignored and nothing
        // is updated afterwards.
        view.EditaContrato(contratoDTO, true);
      }
      catch(ArgumentOutOfRangeException) {}
      catch(Exception ex) {
        view.showMessage(ex);
      }
      finally {
        view.showDefaultCursor();
      }
    }

    public void ConsultaHistoricoDeAlteracoes(IEnumerable<int> indices) {
      try {
        Facilities.classes.ValidadorDeIndices.Valida(indices, Contratos.LastIndex - 1, true);
        var contratoVM = Contratos[indices.First()];
        var idContratoDeServicos = contratoVM.Contrato.Id;
        // The history key combines a fixed label with the id; for id 42 it becomes "Contrato de
        // serviços 42".
        var chaveHistorico = $"Contrato de serviços {idContratoDeServicos}";
        view.ApresentaHistoricoDeTransacoes("CONTRATOS DE SERVIÇOS", idContratoDeServicos, chaveHistorico);
      }
      catch(ArgumentOutOfRangeException) {}
      catch(Exception ex) {
        view.showMessage(ex);
      }
    }

    public void OrdenaContratos(string nomeDaPropriedade) {
      view.showWaitCursor();
      // Sorting uses the grid column's property name.
      Contratos.Sort(nomeDaPropriedade);
      view.showDefaultCursor();
    }

    public void FiltraContratos(string nomeDaPropriedade) {
      try {
        var options = filterManager.GetOptions(nomeDaPropriedade);
        // The user edits a clone, so cancelling the dialog leaves the filter options unchanged.
        var clonedOptions = CloneObject<SelectableList>.Clone(options);
        var ok = view.SelecionaOpcoesDeAutoFiltro(clonedOptions);
        if (!ok)
          return;
        // The summary is taken out before the filtered rows replace the list and is re-created
        // afterwards, so it ends up last again.
        Contratos.RemoveItem(Sumario);
        // On confirmation the edited clone is copied back into the manager's own options before
        // the filters are applied.
        CloneObject<SelectableList>.Clone(clonedOptions, ref options);
        filterManager.ApplyFilters();
        Contratos.Replace(filterManager.FilteredData.ToList());
        // Only the backing field is cleared: no change event is raised and no search runs, so the
        // filtered rows are shown unsearched and a later reload does not reapply the old text.
        textoBusca = string.Empty;
        Contratos.AddItem(new SumarioVM(Contratos));
      }
      catch(Exception ex) {
        view.showMessage(ex);
      }
      finally {
        view.showDefaultCursor();
      }
    }

    /// <summary>
    /// Lets the view mark columns that currently have a filter.
    /// </summary>
    public bool FiltroAtivado(string nomeDaPropriedade) => filterManager != null && filterManager.IsFiltered(nomeDaPropriedade);

    public void AnexaDocumentos(IEnumerable<int> indices) {
      try {
        Facilities.classes.ValidadorDeIndices.Valida(indices, Contratos.LastIndex - 1, true);
        var contratoVM = Contratos[indices.First()];
        // The description is the client name, plus " - CONTRATO " and the number when one exists.
        // For example, client X with number 12 gives "X - CONTRATO 12".
        var descricao = contratoVM.NomeDoCliente + (contratoVM.NumeroContrato != null ? " - CONTRATO " + contratoVM.NumeroContrato : "");
        var retorno = new ImportadorDeDocumentosCompartilhados(view).Importa(descricao, "Contrato de Serviços", contratoVM.Contrato.Id);
        if (!retorno)
          return;
        // A null count becomes 1. Any count above zero switches Imagem to the attachment icon.
        contratoVM.Contrato.NumeroDeArquivos = contratoVM.Contrato.NumeroDeArquivos.GetValueOrDefault() + 1;
        // A full reset is needed because changing the item's file count raises no event on the
        // row.
        Contratos.ResetBindings();
      }
      catch(ArgumentOutOfRangeException) {}
      catch(Exception ex) {
        view.showMessage(ex);
      }
      finally {
        view.showDefaultCursor();
      }
    }

    public void ConsultaAnexos(IEnumerable<int> indices) {
      try {
        Facilities.classes.ValidadorDeIndices.Valida(indices, Contratos.LastIndex - 1, true);
        var contratoVM = Contratos[indices.First()];
        var titulo = $"Contrato de Servicos {contratoVM.NumeroContrato} - {contratoVM.NomeDoCliente}";
        // Shows the documents linked to this contract, using a title built from the contract
        // number and the client name.
        view.ConsultaDocumentosVinculados(titulo, "Contrato de Serviços", contratoVM.Contrato.Id);
      }
      catch(ArgumentOutOfRangeException) {}
      catch(Exception ex) {
        view.showMessage(ex);
      }
      finally {
        view.showDefaultCursor();
      }
    }

    private void recuperaContratos() {
      try {
        view.showWaitCursor();
        // The two flags become arguments of the request, so the response already contains only the
        // requested kinds.
        contratos = RestClient.Get<ContratosDeServicosDTO>("ServicosAPI/ContratosDeServicos", IncluirContratosAtivos,
                                                            IncluirContratosInativos);
      }
      catch (Exception ex) {
        // On failure, contratos keeps its previous value (null on the first call), and the
        // following carregaContratos works from that.
        view.showMessage(ex);
      }
      finally {
        view.showDefaultCursor();
      }
    }

    private void carregaContratos() {
      try {
        view.showWaitCursor();
        // List events are turned off after clearing so the rows below are added without one
        // notification per item. A single ResetBindings follows at the end.
        Contratos.ClearAll();
        Contratos.RaiseListChangedEvents = false;
        foreach (var contratoDTO in contratos.Itens) {
          var empresa = Cache.EmpresaCache.Consulta(contratoDTO.IdEmpresa);
          var unidadeDeNegocio = Cache.UnidadeDeNegocioCache.Consulta(contratoDTO.IdUnidadeDeNegocio);
          var cliente = Cache.ClienteFornecedorCache.Consulta(contratoDTO.IdCliente);
          var representante = Cache.ClienteFornecedorCache.Consulta(contratoDTO.IdRepresentante);
          // Related entities are resolved from the caches at load time. If an id is missing from a
          // cache, the row simply shows empty names.
          Contratos.AddItem(new ContratoVM(contratoDTO, empresa, unidadeDeNegocio, cliente, representante));
        }
        // The filter manager receives only the contract rows; the summary is added after this, so
        // filtering never includes it.
        filterManager.ReplaceOriginalData(Contratos);
        Contratos.AddItem(new SumarioVM(Contratos));
        if (!string.IsNullOrEmpty(textoBusca))
          Contratos.Search(textoBusca, 1);
        Contratos.RaiseListChangedEvents = true;
        Contratos.ResetBindings();
      } catch (Exception ex) {
        view.showMessage(ex);
        // If loading failed partway, the summary is added only when it is not already last, so
        // Sumario stays valid. Events are re-enabled so the grid keeps updating.
        if (!(Contratos.LastOrDefault() is SumarioVM)) Contratos.AddItem(new SumarioVM(Contratos));
        Contratos.RaiseListChangedEvents = true;
        Contratos.ResetBindings();
      }
      finally {
        view.showDefaultCursor();
      }
    }
  }
}
