/*
 * Drives a billing queue screen. It keeps a filter made of companies, clients, origins, creation
 * and due periods and situation flags, and saves that filter as JSON in the user preferences. It
 * posts the filter to a REST endpoint and fills Detalhes with one Detalhe row per returned item,
 * then appends a Sumario totals row, which the index arithmetic expects to be the last row. Row
 * actions take grid row indices, check them against that layout, use the view for dialogs and
 * confirmations and Servicos2 for server calls, and then either patch the affected rows in place
 * or reload the whole list. A FilterManager holds the full loaded data and the column
 * auto-filters, and row inserts and removals are mirrored into it. Actions other than
 * OrdenaFaturaveis wrap their work in try/catch/finally, report errors through view.showMessage
 * and restore the default cursor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Constants;
using Constants.VO;
using DataTransfer.DTO;
using Domain.normalizer;
using Domain.selectable;
using Facilities.Caches;
using Facilities.classes;
using GRBase.generico;
using GRBase.viewModel;
using QuateVel.Interfaces;
using Infra.Service;
using Infra.Type;
using Infra.TypeExtension;
using Newtonsoft.Json;
using WebserviceClients.Rest;
using WebserviceClients.Services;
using ExtendedSelectableListFactory = Domain.selectable.ExtendedSelectableListFactory;

namespace QuateVel.ViewModels {
  public class FaturaveisViewModel : VmBase {
    private readonly IFaturaveisView                view;
    /// <summary>
    /// Cached tolerance parameter; null means it has not been read yet, and AtualizaView sets it
    /// back to null so the next read of Tolerancia goes to the parameter cache again.
    /// </summary>
    private          decimal?                       tolerancia;
    /// <summary>
    /// Current filter. It is created in inicializaFiltro before the first load, edited by the
    /// Seleciona methods, and serialized to preferences and posted to the server on each
    /// carregaFaturaveis.
    /// </summary>
    private          FiltroDeFaturaveisDTO          filtro;
    private          string                         textoBusca;
    /// <summary>
    /// Holds the full loaded rows plus the column auto-filters. It is created on the first load
    /// that reaches it, given the new data on later loads, and kept in step with the inserts and
    /// removals made by SegmentaFaturavel and ConsolidaFaturaveis.
    /// </summary>
    private          FilterManager<Detalhe>         filterManager;
    /// <summary>
    /// Backing field of Clientes; it stays null after a failed load, so the next access tries the
    /// server again.
    /// </summary>
    private          List<GenericoVO>               clientes;
    public string     TextoBusca {
      get { return textoBusca; }
      set {
        // Ordinal, case-sensitive comparison: changing "abc" to "ABC" counts as a change and runs
        // a new search, while setting the same text does nothing.
        if (string.Equals(textoBusca, value, StringComparison.Ordinal)) return;
        textoBusca = value;
        notify(nameof(TextoBusca));
        // The search runs on every change, including when FiltraFaturaveis resets the text to
        // empty after applying column filters.
        Detalhes.Search(textoBusca);
      }
    }
    public string     NomesDasEmpresas {
      get {
        // Names follow the order of the company cache, not the order of the selected ids, and
        // selected ids missing from the cache are ignored.
        var nomes = Cache.EmpresaCache.Empresas.Where(e => filtro.IdsEmpresas.Contains(e.Id)).Select(e => e.Nome).ToList();
        return nomes.Any() ? nomes.FromList(", ") : "Qualquer";
      }
    }
    public string     DescricaoDoPeriodoDeCriacao => filtro.PeriodoDeCriacao.Descricao;
    public string     DescricaoDoPeriodoDeVencimento => filtro.PeriodoDeVencimento.Descricao;
    public string     DescricaoDasSituacoes {
      get {
        var situacoes = new List<string>();
        if (filtro.ConsiderarAguardandoEncaminhamento) situacoes.Add("Aguardando encaminhamento");
        if (filtro.ConsiderarAguardandoAutorizacao) situacoes.Add("Aguardando autorização");
        if (filtro.ConsiderarFaturamentoAutorizado) situacoes.Add("Faturamento autorizado");
        if (filtro.ConsiderarFaturado) situacoes.Add("Faturado");
        if (filtro.ConsiderarRecebidoPorAdiantamento) situacoes.Add("Recebido por adiantamento");
        if (filtro.ConsiderarCancelado) situacoes.Add("Cancelado");
        if (filtro.ConsiderarCompensado) situacoes.Add("Compensado");
        // A null or empty joined text is shown as Qualquer.
        var texto = situacoes.FromList(", ");
        return string.IsNullOrEmpty(texto) ? "Qualquer" : texto;
      }
    }

    public string     NomesDosClientes {
      get {
        // Reading Clientes may call the server the first time; selected ids with no matching
        // client are left out of the count.
        var nomes = Clientes.Where(c => filtro.IdsClientes.Contains(c.Id)).Select(c => c.Nome).ToList();
        if(nomes.Count == 0) return "Qualquer";
        // More than one name collapses to the first plus a count, e.g. three matching clients give
        // "first name + 2"; exactly one gives that name alone.
        return nomes.Count > 1 ? $"{nomes.First()} + {nomes.Count - 1}" : nomes.FromList(", ");
      }}
    public string     NomesDasOrigens {
      // A null origin list and an empty one both read as Qualquer.
      get { return filtro.Origens != null && filtro.Origens.Any() ? filtro.Origens.ToSeparatedString() : "Qualquer"; }
    }
    public string     RotuloValorDaOS => Cache.ParametroDeSistemaCache.ValorDeParametro("ROTULO_VALOR_SERVICOS_FILA_FATURAMENTO");
    public string     RotuloValorDaOC => Cache.ParametroDeSistemaCache.ValorDeParametro("ROTULO_VALOR_PECAS_FILA_FATURAMENTO");
    /// <summary>
    /// Read once from the parameter cache and kept in tolerancia. Each Detalhe built afterwards
    /// gets this value fixed at construction, so rows already loaded keep their tolerance until
    /// they are rebuilt.
    /// </summary>
    public decimal     Tolerancia {
      get {
        if (tolerancia != null) return tolerancia.Value;
        tolerancia = Cache.ParametroDeSistemaCache.ValorDeParametroAsDecimal("DORNEVO_TOLERANCIA_DIFERENCAS_VALORES_COMPRAS");
        return tolerancia.Value;
      }
    }
    public ExtendedBindingList<Detalhe> Detalhes { get; }
    /// <summary>
    /// Fetched from Servicos2 on first use, with a wait cursor. On failure the error is shown and
    /// an empty list is returned without being stored, so the client dialog opens empty and the
    /// next access retries.
    /// </summary>
    private List<GenericoVO>  Clientes {
      get {
        if (clientes != null) return clientes;

        try {
          view.showWaitCursor();
          clientes = Servicos2.ListaClientesRelacionadosAFaturaveis(Login.SessionId);
        }
        catch(Exception excecao) {
          view.showMessage(excecao);
        }
        finally {
          view.showDefaultCursor();
        }

        return clientes ?? new List<GenericoVO>();
      }
    }
    /// <summary>
    /// Several visibility flags below derive from this parameter: the compensation controls are
    /// visible exactly when it is off, and the apply-Faturado, segment, join and adjust actions
    /// exactly when it is on.
    /// </summary>
    public bool       IsCustomizacaoFrotas => Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("DORNEVO_CUSTOMIZACAO_COMPRAS");
    public bool       IsSepararOcDeOs => Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("SEPARAR_OC_DE_OS_FILA_FATURAMENTO");
    public bool       IsConsiderarCompensadoVisivel => !IsCustomizacaoFrotas;
    /// <summary>
    /// The Habilitado flags add a Login.PodeAcessar check on top of the parameter.
    /// </summary>
    public bool       IsDefinirRequisitosParaFaturamentoHabilitado => IsCustomizacaoFrotas && Login.PodeAcessar(701);
    /// <summary>
    /// The company filter is offered only when the cache holds more than one company.
    /// </summary>
    public bool       IsFiltroDeEmpresasVisivel => Cache.EmpresaCache.Empresas.Count > 1;
    public bool       IsAplicarSituacaoFaturadoVisivel => IsCustomizacaoFrotas;
    public bool       IsAplicarSituacaoFaturadoHabilitada => IsAplicarSituacaoFaturadoVisivel && Login.PodeAcessar(710);
    public bool       IsCompensarVisivel => !IsCustomizacaoFrotas;
    public bool       IsSegmentarVisivel => IsCustomizacaoFrotas;
    public bool       IsSegmentarHabilitado => IsSegmentarVisivel && Login.PodeAcessar(711);
    public bool       IsUnirVisivel => IsCustomizacaoFrotas;
    public bool       IsUnirHabilitado => IsUnirVisivel && Login.PodeAcessar(712);
    public bool       IsAjustarValorVisivel => IsCustomizacaoFrotas;
    public bool       IsAjustarValorHabilitado => IsUnirVisivel && Login.PodeAcessar(713);
    /// <summary>
    /// Order matters here. Detalhes must exist and filtro must be initialized before
    /// carregaFaturaveis serializes and posts it, and the PropertyChanged handler is attached only
    /// after the first load.
    /// </summary>
    public FaturaveisViewModel(IFaturaveisView view) { 
      this.view = view;
      Detalhes = new ExtendedBindingList<Detalhe>();
      inicializaFiltro();
      carregaFaturaveis();
      PropertyChanged += propertyChanged;
    }
    public void AtualizaView() { 
      try {
        view.showWaitCursor();
        // Refreshes the company and client caches and clears the cached tolerance, so that the
        // reload uses fresh names and Tolerancia is read again from the parameter cache.
        Cache.Atualiza(new List<CacheBase> { Cache.EmpresaCache, Cache.ClienteFornecedorCache });
        tolerancia = null;
        carregaFaturaveis();
      }
      catch(Exception excecao) { 
        view.showMessage(excecao);
      }
      finally {
        view.showDefaultCursor();
      }
    }
    public void SelecionaEmpresas() {
      try {
        view.showWaitCursor();

        // The view gets the current selection and returns the chosen companies, or null when
        // cancelled, which leaves the filter and the list untouched.
        var empresas = view.SelecionaEmpresas(Cache.EmpresaCache.Empresas, filtro.IdsEmpresas);
        if (empresas == null) return;

        filtro.IdsEmpresas = empresas.Select(e => e.Id).ToList();
        notify("NomesDasEmpresas");
        carregaFaturaveis();
      } catch(Exception excecao) {
        view.showMessage(excecao);
      }
      finally {
        view.showDefaultCursor();
      }
    }
    public void SelecionaPeriodoDeCriacao() {
      try {
        // The filter's own period object is passed to the view; a false result means no change, so
        // there is no reload. No wait cursor is set here, but finally still resets it.
        var alterado = view.EditaPeriodo(filtro.PeriodoDeCriacao);
        if (!alterado) return;
        notify("DescricaoDoPeriodoDeCriacao");
        carregaFaturaveis();
      } catch(Exception excecao) {
        view.showMessage(excecao);
      }
      finally {
        view.showDefaultCursor();
      }
    }
    public void SelecionaPeriodoDeVencimento() {
      try {
        // Same flow as the creation period, applied to the due-date period.
        var alterado = view.EditaPeriodo(filtro.PeriodoDeVencimento);
        if (!alterado) return;
        notify("DescricaoDoPeriodoDeVencimento");
        carregaFaturaveis();
      } catch(Exception excecao) {
        view.showMessage(excecao);
      }
      finally {
        view.showDefaultCursor();
      }
    }
    public void SelecionaSituacoes() {
      try {
        view.showWaitCursor();
        // The flags go into a separate DTO so a cancelled dialog cannot alter the filter; they are
        // copied back only when the view reports a change.
        var situacoes = new SituacoesDeFaturaveisDTO();
        adapta(filtro, situacoes);
        var alteradas = view.SelecionaSituacoes(situacoes);
        if (!alteradas) return;
        adapta(situacoes, filtro);
        notify("DescricaoDasSituacoes");
        carregaFaturaveis();
      } catch(Exception excecao) {
        view.showMessage(excecao);
      }
      finally {
        view.showDefaultCursor();
      }
    }
    public void SelecionaClientes() {
      try {
        view.showWaitCursor();
        // Builds the selectable list from Clientes, which may fetch it, with the current ids
        // preselected; the view returns the new id list, or null on cancel.
        var itens = new ExtendedSelectableListFactory().Create(Clientes, filtro.IdsClientes);
        var idsClientesSelecionados = view.SelecionaMultiplosItens("Selecione o(s) cliente(s)", itens, filtro.IdsClientes);
        if (idsClientesSelecionados == null) return;
        filtro.IdsClientes = idsClientesSelecionados;
        notify("NomesDosClientes");
        carregaFaturaveis();
      } catch(Exception excecao) {
        view.showMessage(excecao);
      }
      finally {
        view.showDefaultCursor();
      }
    }
    public void SelecionaOrigens() {
      try {
        view.showWaitCursor();
        // Options come from the fixed origin constants. The current filter captions are marked
        // selected before the dialog and read back only on confirmation.
        var itens = new SelectableListFactory().Cria(Constants.Constants.OrigensDeFaturaveis.Origens);
        itens.ApplySelectedCaptions(filtro.Origens);
        var alteradas = view.SelecionaOrigens(itens, false);
        if (!alteradas) return;
        filtro.Origens = itens.SelectedCaptions();
        notify("NomesDasOrigens");
        carregaFaturaveis();
      } catch(Exception excecao) {
        view.showMessage(excecao);
      }
      finally {
        view.showDefaultCursor();
      }
    }  
    /// <summary>
    /// Each situation action passes a fixed label to alteraSituacao. The same literal texts are
    /// compared in AlteraValores, EmiteRelatorio, CompensaFaturamentoAntecipado and
    /// ConsolidaFaturaveis, so their spelling must stay identical.
    /// </summary>
    public void AutorizaFaturamento(IEnumerable<int> indices)    { alteraSituacao(indices,"Faturamento autorizado"); }
    public void AplicaSituacaoAguardandoEncaminhamento(IEnumerable<int> indices)    { alteraSituacao(indices,"Aguardando encaminhamento"); }
    public void AplicaSituacaoAguardandoAutorizacao(IEnumerable<int> indices)       { alteraSituacao(indices,"Aguardando autorização"); }
    public void AplicaSituacaoRecebidoPorAdiantamento(IEnumerable<int> indices)     { alteraSituacao(indices,"Recebido por adiantamento"); }
    public void AplicaSituacaoFaturado(IEnumerable<int> indices)                    { alteraSituacao(indices,"Faturado"); }
    public void CancelaFaturaveis(IEnumerable<int> indices)      { alteraSituacao(indices,"Cancelado"); }
    public void AlteraSacado(IEnumerable<int> indices) {
      try {
        // The bound passed is Detalhes.Count - 2, the last data row before the Sumario; e.g. 10
        // data rows plus the total give Count 11 and bound 9. Any ArgumentOutOfRangeException from
        // here on ends the method silently through its own catch.
        indices.Valida(Detalhes.Count - 2);

        // Only active clients are offered, and null means the user cancelled, before any server
        // call is made.
        var sacado = view.SelecionaSacado(Cache.ClienteFornecedorCache.ClientesAtivos);
        if (sacado == null) return;

        var alteracao = new AlteracaoDeSacadoDTO
        {
          IdSacado = sacado.Id,
          Identificadores = new List<IdentificadorDTO>()
        };

        // Each selected row is sent as its Id paired with its current TimeStamp.
        foreach(var i in indices) {
          var item = Detalhes[i].Item;
          var id = new IdentificadorDTO(item.Id, item.TimeStamp);
          alteracao.Identificadores.Add(id);
        }

        // The wait cursor starts only after the dialog, so it is not busy while the user is
        // choosing.
        view.showWaitCursor();
        // The response is keyed by Id; a duplicate Id in it makes ToDictionary throw, and the
        // general catch reports that.
        var identificadores = Servicos2.AlteraSacadoDeFaturaveis(Login.SessionId, alteracao).ToDictionary(i => i.Id);
        
        // Rows whose Id is missing from the response are skipped and keep their old sacado and
        // TimeStamp; e.g. 3 selected rows with 2 returned leave one row unchanged.
        foreach (var i in indices)
        {
          var detalhe = Detalhes[i];
          if (!identificadores.ContainsKey(detalhe.Item.Id)) continue;

          var identificador = identificadores[detalhe.Item.Id];
          detalhe.Item.TimeStamp = identificador.TimeStamp;
          // Only the displayed sacado name changes on the item; the chosen sacado Id is not stored
          // on the row.
          detalhe.AtualizaSacado(sacado);
        }

        // A single ResetBindings after the loop refreshes the grid for all changed rows at once.
        Detalhes.ResetBindings();
      }
      catch(ArgumentOutOfRangeException) {}
      catch(Exception excecao) {
        view.showMessage(excecao);
      } finally {
        view.showDefaultCursor();
      }
    }
    public void AlteraDataDeVencimento(IEnumerable<int> indices) {
      try {
        indices.Valida(Detalhes.Count - 2);

        // The date dialog opens on today, and a null result means cancel.
        var dataDeVencimento = view.EditaData(DateTime.Today, null, null);
        if (dataDeVencimento == null) return;
        
        var alteracao = new AlteracaoDeVencimentoDeFaturavelDTO
        {
          DataDeVencimento = dataDeVencimento.Value,
          Identificadores = new List<IdentificadorDTO>()
        };

        foreach (var i in indices)
        {
          var item = Detalhes[i].Item;
          var identificador = new IdentificadorDTO(item.Id, item.TimeStamp);
          alteracao.Identificadores.Add(identificador);
        }

        view.showWaitCursor();
        var identificadores = Servicos2.AlteraDataDeVencimentoDeFaturaveis(Login.SessionId, alteracao)
          .ToDictionary(i => i.Id);
        
        foreach (var i in indices) {
          var item = Detalhes[i].Item;
          if (!identificadores.ContainsKey(item.Id)) continue;

          var identificador = identificadores[item.Id];
          // Rows absent from the response keep both their old due date and their old TimeStamp.
          item.DataDeVencimento = dataDeVencimento.Value;
          item.TimeStamp = identificador.TimeStamp;
        }

        Detalhes.ResetBindings();
      }
      catch(ArgumentOutOfRangeException) {}
      catch(Exception excecao) {
        view.showMessage(excecao);
      } finally {
        view.showDefaultCursor();
      }
    }
    public void AlteraValores(IEnumerable<int> indices) {
      try {
        // Only the first selected index is acted on below.
        indices.Valida(Detalhes.Count - 2, true);

        // Selecting the total row, at index Count - 1, ends the action without a message.
        if(indices.Contains(Detalhes.Count - 1)) return;

        var item = Detalhes[indices.First()].Item;
        // Only rebate rows may change values. A Faturado row that has a note number, or a
        // Compensado row, is refused with an info message, while a Faturado row without a number
        // passes.
        if (item.Origem != "Rebate") {
          view.showInfo("Operação permitida apenas para rebates!");
          return;
        }
        if (item.Situacao == "Faturado" && !string.IsNullOrEmpty(item.NumeroDaNotaFiscal)) {
          view.showInfo("Operação não permitida para serviços já faturados!");
          return;
        }
        if (item.Situacao == "Compensado") {
          view.showInfo("Operação não permitida para serviços compensados com faturamento antecipado!");
          return;
        }

        // Null material or service values go to the dialog as 0.00; ValorTotal is non-nullable and
        // is copied as is.
        var dto = new ValoresDeFaturavelDTO
        {
          IdFaturavel = item.Id,
          TimeStamp   = item.TimeStamp,
          ValorMateriais     = item.ValorMateriais  ?? 0.00m,
          ValorServicos      = item.ValorServicos   ?? 0.00m,
          ValorTotal         = item.ValorTotal      
        };

        // The view works on the DTO. When it returns true, the DTO's TimeStamp and values, as the
        // view left them, overwrite the row's item.
        var alterado = view.AlteraValoresDeFaturavel(dto);
        if (!alterado) return;

        item.TimeStamp     = dto.TimeStamp;
        item.ValorMateriais       = dto.ValorMateriais;
        item.ValorServicos        = dto.ValorServicos;
        item.ValorTotal           = dto.ValorTotal;
        
        Detalhes.ResetBindings();
      }
      catch(ArgumentOutOfRangeException) {}
      catch(Exception excecao) {
        view.showMessage(excecao);
      } finally {
        view.showDefaultCursor();
      }
    }
    public void CompensaFaturamentoAntecipado(IEnumerable<int> indices) {
      try {
        // Requires exactly one selected row that is not the total row and that has a positive
        // advance-billing balance; each failed check shows its own message.
        if (!indices.Any()) {
          view.showInfo("Selecione um serviço a faturar!");
          return;
        }
        if (indices.Count() > 1) { 
          view.showInfo("Para esta operação selecione apenas um serviço a faturar!");
          return;
        }
        if(indices.Contains(Detalhes.Count - 1)) { 
          view.showInfo("A operação não pode ser executada com a linha de total selecionada!");
          return;
        }
        var item = Detalhes[indices.First()].Item;
        // A zero or negative balance, such as 0.00 or -10.00, is rejected.
        if (item.SaldoFaturamentoAntecipado <= 0) { 
          view.showInfo("Não há faturamento antecipado a compensar para este sacado!");
          return;
        }
        if(!view.Confirma("Confirma compensação?")) return;
        view.showWaitCursor();
        // The cursor is restored right after the server call so the reload below manages its own
        // cursor; finally restores it once more.
        Servicos2.CompensaFaturavel(Login.SessionId, item.Id);
        view.showDefaultCursor();

        // Compensado is switched on in the filter so the reload includes rows in that situation,
        // and the label is refreshed before reloading.
        filtro.ConsiderarCompensado = true;
        notify("DescricaoDasSituacoes");
        carregaFaturaveis();
      }
      catch(ArgumentOutOfRangeException) {}
      catch(Exception excecao) {
        view.showMessage(excecao);
      } 
      finally {
        view.showDefaultCursor();
      }
    }
    public void ConsultaLog(IEnumerable<int> indices) {
      try {
        indices.Valida(Detalhes.Count - 2, true);
        var idFaturavel = Detalhes[indices.First()].Item.Id;
        // History is requested under a fixed category text, with the item Id and a label built
        // from that Id.
        var descricao = $"Serviço a faturar {idFaturavel}";
        view.ApresentaHistoricoDeTransacoes("FILA DE FATURAMENTO", idFaturavel, descricao);
      }
      catch(ArgumentOutOfRangeException) {}
      catch(Exception excecao) {
        view.showMessage(excecao);
      } 
      finally {
        view.showDefaultCursor();
      }
    }
    /// <summary>
    /// Sorts the bound list in place by the given property name. This method has no try/catch, so
    /// exceptions reach the caller.
    /// </summary>
    public void OrdenaFaturaveis(string nomeDaPropriedade) { 
      view.showWaitCursor();
      Detalhes.Sort(nomeDaPropriedade);
      view.showDefaultCursor();
    }
    public void FiltraFaturaveis(string nomeDaPropriedade) {
      try {
        // Works on a clone so options toggled in the dialog are discarded on cancel; only a
        // confirmed change is copied back into filterManager.
        var temporario  = filterManager.Clone();
        var opcoes      = temporario.GetOptions(nomeDaPropriedade);

        var alterado    = view.SelecionaOpcoesDeAutoFiltro(opcoes);
        if (!alterado) return;

        FilterManager<Detalhe>.Copy(temporario, filterManager);
        // The current last row, the Sumario, is saved first. The filtered data then replaces the
        // list, and the same Sumario is appended again so it stays last.
        var total     = Detalhes.Last();
        filterManager.ApplyFilters();
        Detalhes.Replace(filterManager.FilteredData.ToList());
        Detalhes.AddItem(total);

        // A filter change clears any search text, and the setter then runs the search with empty
        // text.
        if (!string.IsNullOrEmpty(TextoBusca)) TextoBusca = string.Empty;
      } catch(Exception excecao) { 
        view.showMessage(excecao);
      }
      finally {
        view.showDefaultCursor();
      }
    }    
    /// <summary>
    /// Returns false while no filterManager exists, so the grid can ask before any data has loaded.
    /// </summary>
    public bool FiltroAtivado(string nomeDaPropriedade) { return filterManager != null && filterManager.IsFiltered(nomeDaPropriedade); }
    public void EmiteRelatorio(IEnumerable<int> indices) {
      try {
        // Checks the indices itself instead of calling Valida, and accepts any number of selected
        // rows.
        if (!indices.Any()) { 
          view.showInfo("Selecione os serviços a alterar!");
          return;
        }
        if(indices.Contains(Detalhes.Count - 1)) { 
          view.showInfo("A operação não pode ser executada com a linha de total selecionada!");
          return;
        }
        var selecionados  = indices.Select(i => Detalhes[i]).ToList();
        var compensados   = selecionados.Where(f => f.Situacao == "Compensado");
        // Rule violations are thrown as plain exceptions so the general catch shows them. The
        // checks run in order: compensated, then cancelled, then more than one company.
        if(compensados.Any()) throw new Exception("Operação não permitida para serviços compensados com faturamento antecipado!");
        var cancelados    = selecionados.Where(f => f.Situacao == "Cancelado");
        if(cancelados.Any()) throw new Exception("Operação não permitida para serviços cancelados!");
        var quantidadeDeEmpresas = selecionados.Select(f => f.Item.IdEmpresa).Distinct().Count();
        if (quantidadeDeEmpresas > 1) throw new Exception("Para esta operação selecione serviços de apenas uma empresa prestadora!");  
        // All selected rows share one company at this point, so the first row's IdEmpresa
        // identifies the company passed to the report.
        var empresa         = Cache.EmpresaCache.Consulta(selecionados.First().Item.IdEmpresa);
        view.EmiteRelatorioDeFaturaveis(empresa, selecionados);
      }
      catch(ArgumentOutOfRangeException) {}
      catch(Exception excecao) {
        view.showMessage(excecao);
      } 
      finally {
        view.showDefaultCursor();
      }
    }
    public void VerificaRequisitosParaFaturamento(IEnumerable<int> indices) { 
      try {
        indices.Valida(Detalhes.Count - 2, true);
        var selecionado = Detalhes[indices.First()].Item;
        view.showWaitCursor();
        // The verification data comes from the server. The row's notes become the justification
        // text, with each semicolon turned into a line break, so "a;b" becomes two lines; null
        // notes stay null.
        var dto = Servicos2.VerificaFaturavel(Login.SessionId, selecionado.Id);
        dto.TextoJustificativas = selecionado.Observacoes?.Replace(';', '\n');
        var aprovadoModificado = view.VerificaRequisitosParaFaturamento(dto);
        // The list reloads only when the view reports that the approval changed. There is no
        // separate ArgumentOutOfRangeException handler here, so such errors are shown as messages.
        if (!aprovadoModificado) return;
        carregaFaturaveis();
      }
      catch(Exception excecao) {
        view.showMessage(excecao);
      } 
      finally {
        view.showDefaultCursor();
      }
    }
    public void DefineRequisitosParaFaturamento(IEnumerable<int> indices) {
      try {
        // Returns quietly when the permission-backed flag is off, even though the action was
        // invoked.
        if (!IsDefinirRequisitosParaFaturamentoHabilitado) return;
        indices.Valida(Detalhes.Count - 2, true);
        var selecionado = Detalhes[indices.First()].Item;
        
        view.showWaitCursor();
        // Requirements are read per client, not per item. The DTO then gets the client id and name
        // from the row, and a confirmed change reloads the whole list.
        var dto = Servicos2.ConsultaRequisitosParaFaturamento(Login.SessionId, selecionado.IdCliente);
        dto.IdCliente = selecionado.IdCliente;
        dto.NomeDoCliente = selecionado.NomeDoCliente;
        var alterado = view.DefineRequisitosParaFaturamento(dto);
        if (!alterado) return;
        carregaFaturaveis();
      }
      catch(Exception excecao) {
        view.showMessage(excecao);
      } 
      finally {
        view.showDefaultCursor();
      }
    }
    public void EditaObservacoes(IEnumerable<int> indices) {
      try {
        indices.Valida(Detalhes.Count - 2, true);
        var indice  = indices.First();
        var idFaturavel = Detalhes[indice].Item.Id;  
        // The notes are read fresh from the server rather than from the row, and no wait cursor is
        // shown during this read.
        var dto = Servicos2.ConsultaObservacoesDeFaturavel(Login.SessionId, idFaturavel);  
        var editar  = view.EditaObservacoes(dto);
        if(!editar) return;
        view.showWaitCursor();
        // Saving returns the new TimeStamp, which is stored on the DTO before the DTO updates the
        // row's notes, flag and TimeStamp.
        dto.TimeStamp = Servicos2.SalvaObservacoesDeFaturavel(Login.SessionId, dto);
        Detalhes[indice].AtualizaObservacoes(dto);
        Detalhes.ResetBindings();
      }
      catch(ArgumentOutOfRangeException) {}
      catch(Exception excecao) {
        view.showMessage(excecao);
      } 
      finally {
        view.showDefaultCursor();
      }
    }
    public void SegmentaFaturavel(IEnumerable<int> indices) {
      try {
        indices.Valida(Detalhes.Count - 2, true);
        var detalhe = Detalhes[indices.First()];

        // The dialog starts with a two-way split proposal: one segment carries all materials and
        // no services, the other all services and no materials, both with the row's due date and
        // situation. For example, materials 300 and services 200 propose (300, 0) and (0, 200).
        var dto = new SegmentosDeFaturavelDTO
        {
          IdFaturavel           = detalhe.Item.Id,
          TimeStamp             = detalhe.Item.TimeStamp,
          SituacaoOriginal      = detalhe.Situacao,
          DataDeVencimentoOriginal = detalhe.DataDeVencimento.Value,
          ValorMateriaisOriginal = detalhe.ValorMateriais ?? 0m,
          ValorServicosOriginal  = detalhe.ValorServicos  ?? 0m,
          Segmentos = new List<SegmentosDeFaturavelDTO.Segmento>{
            new SegmentosDeFaturavelDTO.Segmento {
              // As with the due-date field above, a row with no due date makes .Value throw
              // InvalidOperationException, which the general catch reports.
              DataDeVencimento  = detalhe.DataDeVencimento.Value,
              Situacao          = detalhe.Situacao,
              ValorMateriais         = detalhe.ValorMateriais ?? 0m,
              ValorServicos          = 0m
            },
            new SegmentosDeFaturavelDTO.Segmento {
              DataDeVencimento  = detalhe.DataDeVencimento.Value,
              Situacao          = detalhe.Situacao,
              ValorMateriais         = 0m,
              ValorServicos          = detalhe.ValorServicos  ?? 0m
            }
          }
        };
        // The view returns the resulting segments, or null on cancel, before the list is touched.
        var segmentos = view.SegmentaFaturavel(dto);        
        if (segmentos == null) return;

        // The segmented row leaves both the bound list and filterManager before the segments are
        // added, so neither keeps a stale copy.
        Detalhes.RemoveItem(detalhe);
        filterManager.Remove(detalhe);
        foreach(var segmento in segmentos) {
          // Company, client and sacado names are looked up in the caches by the segment's ids;
          // adapta copies the remaining fields.
          var empresa       = Facilities.Caches.Cache.EmpresaCache.Consulta(segmento.IdEmpresa);
          var cliente       = Facilities.Caches.Cache.ClienteFornecedorCache.Consulta(segmento.IdCliente);
          var sacado        = Facilities.Caches.Cache.ClienteFornecedorCache.Consulta(segmento.IdSacado);
          var item          = new FilaDeFaturamentoDTO.Item();
          adapta(segmento,item,empresa.Nome,cliente.Nome,sacado.Nome);
          // Each segment becomes a new Detalhe with the current Tolerancia.
          detalhe = new Detalhe(item,Tolerancia);
          // Every segment is inserted at the segmented row's index, so each new one pushes the
          // earlier ones down: segments A then B end up in the order B, A.
          Detalhes.InsertNewItem(indices.First(),detalhe);
          filterManager.Insert(indices.First(),detalhe);
        }
        Detalhes.ResetBindings();
      }
      catch(ArgumentOutOfRangeException) {}
      catch(Exception excecao) {
        view.showMessage(excecao);
      } 
      finally {
        view.showDefaultCursor();
      }
    }
    public void ConsolidaFaturaveis(IEnumerable<int> indices) {
      try {
        indices.Valida(Detalhes.Count - 2);

        // Needs at least two rows; selecting one row shows the message.
        if (indices.Count() <= 1) {
          view.showInfo("Para esta operação selecione dois ou mais itens!");
          return;
        }

        var itens = indices.Select(i => Detalhes[i]).ToList();
        // All rows must come from service orders and share one IdOrigem and one IdCliente, and
        // none may be Faturado with a note number. Each failed check shows an info message and
        // stops.
        if (itens.Any(d => d.Origem != "Ordem de serviço"))  {
          view.showInfo("Para esta operação selecione apenas itens originados em ordens de serviços!");
          return;
        }

        var quantidadeDeOS = itens.Select(d => d.Item.IdOrigem).Distinct().Count();
        var quantidadeDeClientes = itens.Select(d => d.Item.IdCliente).Distinct().Count();
        if (quantidadeDeOS > 1 || quantidadeDeClientes > 1)  {
          view.showInfo("Operação não permitida para ordens de serviços diferentes!");
          return;
        }

        if (itens.Any(d => d.Situacao == "Faturado" && !string.IsNullOrEmpty(d.NumeroDaNotaFiscal)))  {
          view.showInfo("Operação não permitida para ordens faturadas!");
          return;
        }
        
        if(!view.Confirma("Confirma a consolidação?")) return;

        //Chama WS
        var wsItens = itens.Select(f => new IdentificadorDTO { Id = f.Item.Id, TimeStamp = f.Item.TimeStamp }).ToList();
        // The service receives each row's Id and TimeStamp and returns one consolidated record.
        var consolidado = Servicos2.ConsolidaFaturaveis(Login.SessionId, wsItens);

        //Converte resultado
        var empresa = Facilities.Caches.Cache.EmpresaCache.Consulta(consolidado.IdEmpresa);
        // Names for the new row are resolved from the caches using the returned ids.
        var cliente = Facilities.Caches.Cache.ClienteFornecedorCache.Consulta(consolidado.IdCliente);
        var sacado = Facilities.Caches.Cache.ClienteFornecedorCache.Consulta(consolidado.IdSacado);
        var item = new FilaDeFaturamentoDTO.Item();
        adapta(consolidado, item, empresa.Nome, cliente.Nome, sacado.Nome);
        // Supplier, invoice, retention, notes and requirement fields are taken from the first
        // selected row; null amounts from its display properties become 0 through
        // GetValueOrDefault.
        item.NomeDoFornecedor       = itens.First().NomeDoFornecedor;
        item.NumeroNFPecas          = itens.First().NumeroNFPecas;
        item.NumeroNFServicos       = itens.First().NumeroNFServicos;
        item.NumerosNFsCanceladas   = itens.First().NumerosNFsCanceladas;
        item.Observacoes            = itens.First().Obervacoes;
        item.PossuiObservacoes      = itens.First().Item.PossuiObservacoes;
        item.PossuiRSE              = itens.First().Item.PossuiRSE;
        item.ValorNFPecas           = itens.First().ValorNFPecas.GetValueOrDefault();
        item.ValorNFServicos        = itens.First().ValorNFServicos.GetValueOrDefault();
        item.ValorRetencoes         = itens.First().ValorRetencoes.GetValueOrDefault();
        item.CnpjDoFornecedor       = itens.First().CnpjDoFornecedor;
        item.ExigeNotaFiscalEmPdf   = itens.First().Item.ExigeNotaFiscalEmPdf;
        item.ExigeNotaFiscalEmXml   = itens.First().Item.ExigeNotaFiscalEmXml;
        item.ExigeRequisicaoDeServicoExterno = itens.First().Item.ExigeRequisicaoDeServicoExterno;

        //Exclui itens usados na consolidação
        var detalhe = new Detalhe(item, Tolerancia);
        // The new row is inserted at the first selected index before the old rows are removed.
        // Removal is by object, so the index shift caused by the insert does not matter.
        Detalhes.InsertNewItem(indices.First(), detalhe);
        filterManager.Insert(indices.First(), detalhe);
        // Each consolidated source row is also removed from filterManager, so a later filter
        // change cannot bring it back.
        foreach (var umItem in itens)
        {
          Detalhes.RemoveItem(umItem);
          filterManager.Remove(umItem);
        }
      }
      catch(ArgumentOutOfRangeException) {}
      catch(Exception excecao) {
        view.showMessage(excecao);
      } 
      finally {
        view.showDefaultCursor();
      }
    }
    /// <summary>
    /// Adjusts one row's values through the view; unlike AlteraValores, it does not check origin or
    /// situation.
    /// </summary>
    public void AjustaValor(IEnumerable<int> indices)
    {
      try
      {
        indices.Valida(Detalhes.Count - 2, true);

        var item = Detalhes[indices.First()].Item;

        // Null material and service values start at 0.00 in the dialog, and the current
        // ValorAjuste is passed as is.
        var dto = new AjusteDeValorDeFaturavelDTO
        {
          IdFaturavel = item.Id,
          TimeStamp = item.TimeStamp,
          ValorMateriais = item.ValorMateriais ?? 0.00m,
          ValorServicos = item.ValorServicos ?? 0.00m,
          ValorAjuste = item.ValorAjuste,
        };

        var alterado = view.AjustaValorDeFaturavel(dto);
        if (!alterado) return;

        item.TimeStamp = dto.TimeStamp;
        item.ValorMateriais = dto.ValorMateriais;
        item.ValorServicos = dto.ValorServicos;
        item.ValorTotal = dto.ValorTotal;
        item.ValorAjuste = dto.ValorAjuste;
        // The justification from the dialog replaces the row's notes, and PossuiObservacoes
        // follows whether that text is empty.
        item.Observacoes = dto.Justificativa;
        item.PossuiObservacoes = !string.IsNullOrEmpty(item.Observacoes);

        Detalhes.ResetBindings();
      }
      catch (ArgumentOutOfRangeException) { }
      catch (Exception excecao)
      {
        view.showMessage(excecao);
      }
      finally
      {
        view.showDefaultCursor();
      }
    }
    private void inicializaFiltro() {
      // The filter is stored as JSON under the FiltroDeFaturaveis preference, which each
      // carregaFaturaveis rewrites.
      var filtroSerializado = Login.GetPreferencia("FiltroDeFaturaveis");
      if (filtroSerializado == null) {
        // Without a saved filter, no company, client or origin is selected, and both periods run
        // from one month before today to today.
        filtro = new FiltroDeFaturaveisDTO {
          IdsEmpresas   = new List<int>(),
          IdsClientes   = new List<int>(),
          Origens       = new List<string>(),
          PeriodoDeCriacao    = new BasicPeriodoDTO(DateTime.Today.AddMonths(-1),DateTime.Today),
          PeriodoDeVencimento = new BasicPeriodoDTO(DateTime.Today.AddMonths(-1),DateTime.Today)
        };
      } else { 
        filtro      = JsonConvert.DeserializeObject<FiltroDeFaturaveisDTO>(filtroSerializado);  // carrega filtro das preferências
        // Fields that are null in the saved JSON fall back to the same defaults, so later code can
        // rely on non-null lists and periods.
        filtro.IdsEmpresas = filtro.IdsEmpresas ?? new List<int>();
        filtro.IdsClientes = filtro.IdsClientes ?? new List<int>();
        filtro.Origens      = filtro.Origens ?? new List<string>();
        filtro.PeriodoDeCriacao     = filtro.PeriodoDeCriacao ?? new BasicPeriodoDTO(DateTime.Today.AddMonths(-1),DateTime.Today);
        filtro.PeriodoDeVencimento  = filtro.PeriodoDeVencimento ?? new BasicPeriodoDTO(DateTime.Today.AddMonths(-1),DateTime.Today);
      }
      // Both date bounds of the creation period stay on only if they were saved as on and
      // IsCustomizacaoFrotas is true; otherwise they are switched off.
      filtro.PeriodoDeCriacao.ConsiderarDataInicial  = filtro.PeriodoDeCriacao.ConsiderarDataInicial && IsCustomizacaoFrotas;
      filtro.PeriodoDeCriacao.ConsiderarDataFinal    = filtro.PeriodoDeCriacao.ConsiderarDataFinal && IsCustomizacaoFrotas;
    }
    private void carregaFaturaveis() {
      try {                    
        // The filter is saved before loading, so the preference holds the last requested filter
        // even if the request fails.
        Login.SetPreferencia("FiltroDeFaturaveis",JsonConvert.SerializeObject(filtro)); // salva o filtro nas preferências
        Detalhes.ClearAll();
        // List change events are off while rows are added, so the grid is not refreshed per item;
        // the single ResetBindings at the end does that.
        Detalhes.RaiseListChangedEvents = false;
        view.showWaitCursor();

        // The filter is posted as the request body, and Denormalize runs on the response before
        // its items are read.
        var dto = RestClient.Post<FilaDeFaturamentoDTO>("ServicosAPI/ListaFilaDeFaturamento",filtro);
        FilaDeFaturamentoNormalizer.Denormalize(dto);

        foreach (var item in dto.Itens) {
          var detalhe = new Detalhe(item, Tolerancia);
          Detalhes.AddItem(detalhe);
        }

        // The first load builds the FilterManager from all rows. Later loads give it the new full
        // data and show only its filtered rows, so column filters chosen earlier survive a reload.
        if(filterManager == null) filterManager = new FilterManager<Detalhe>(Detalhes.ToList());
        else {
          filterManager.ReplaceOriginalData(Detalhes.ToList());
          Detalhes.Replace(filterManager.FilteredData.ToList());
        }

        // The stored search text is applied again to the new rows before the total row is
        // appended.
        if(!string.IsNullOrEmpty(textoBusca)) Detalhes.Search(textoBusca);
        // The Sumario goes last, and the row actions rely on this when they treat Count - 1 as the
        // total row and Count - 2 as the last data row.
        Detalhes.AddItem(new Sumario(this));
        Detalhes.RaiseListChangedEvents = true;
        Detalhes.ResetBindings();
      } catch(Exception excecao) {
        // On failure, the total row is added only if the last row is not already a Sumario. Events
        // are then turned back on and the grid refreshed, so the list stays usable with whatever
        // rows it has.
        if (!(Detalhes.LastOrDefault() is Sumario)) Detalhes.AddItem(new Sumario(this));
        Detalhes.RaiseListChangedEvents = true;
        Detalhes.ResetBindings();
        view.showMessage(excecao);
      } finally {
        view.showDefaultCursor();
      }
    }
    private void alteraSituacao(IEnumerable<int> indices, string situacao) {
      try {
        // The bound Count - 2 excludes the total row, and the confirmation comes before any data
        // is collected.
        indices.Valida(Detalhes.Count - 2);

        if(!view.Confirma("Confirma alteração?")) return;

        var dto = new AlteracaoDeSituacaoDTO();
        dto.Situacao      = situacao;
        dto.Identificadores      = new List<IdentificadorDTO>();

        foreach(var i in indices) {
          var item  = Detalhes[i].Item;
          var id    = new IdentificadorDTO(item.Id,item.TimeStamp);
          dto.Identificadores.Add(id);
        }
        view.showWaitCursor();
        // The response lists the ids the server changed; only those rows get the new situation and
        // TimeStamp, and the others stay as they were.
        var identificadores = Servicos2.AlteraSituacaoDeFaturaveis(Login.SessionId,dto).ToDictionary(i => i.Id);
        foreach(var i in indices) {
          var item = Detalhes[i].Item;
          if (!identificadores.ContainsKey(item.Id)) continue;
          item.Situacao = situacao;

          var identificador     = identificadores[item.Id];
          item.TimeStamp        = identificador.TimeStamp;
        }

        Detalhes.ResetBindings();
      }
      catch(ArgumentOutOfRangeException) {}
      catch(Exception excecao) {
        view.showMessage(excecao);
      } finally {
        view.showDefaultCursor();
      }
    }
    /// <summary>
    /// Copies a server record into a grid item, with names passed in because callers resolve them
    /// from the caches. ConsolidaFaturaveis sets further fields afterwards from its first source
    /// row.
    /// </summary>
    private void adapta(FaturavelDTO dto, FilaDeFaturamentoDTO.Item item, string nomeDaEmpresa, string nomeDoCliente, string nomeDoSacado) {
      item.DataDeCriacao                  = dto.DataDeCriacao;
      item.DataDeVencimento               = dto.DataDeVencimento;
      item.DataDeEmissaoNFSe              = dto.DataDeEmissaoNFSe;
      item.Descricao                      = dto.Descricao;
      item.Id                             = dto.Id;
      item.IdCliente                      = dto.IdCliente;
      item.IdEmpresa                      = dto.IdEmpresa;
      item.IdItemDeNotaFiscal             = dto.IdItemDeNotaFiscal;
      item.IdItemDeRecibo                 = dto.IdItemDeRecibo;
      item.IdOrigem                       = dto.IdOrigem;
      item.NomeDaEmpresa                  = nomeDaEmpresa;
      item.NomeDaUnidade                  = dto.NomeDaUnidade;
      item.NomeDoCentroDeCustos           = dto.NomeDoCentroDeCustos;
      item.NomeDoCliente                  = nomeDoCliente;
      item.NomeDoDepartamento             = dto.NomeDoDepartamento;
      item.NomeDoSacado                   = nomeDoSacado;
      item.NumeroDaDotacao                = dto.NumeroDaDotacao;
      item.NumeroDaNotaDeEmpenho          = dto.NumeroDaNotaDeEmpenho;
      item.NumeroDaNotaFiscal             = dto.NumeroDaNotaFiscal;
      item.NumeroDaOS                     = dto.NumeroDaOS;
      item.NumeroDoContrato               = dto.NumeroDoContrato;
      item.NumeroDoRecibo                 = dto.NumeroDoRecibo;
      item.NumeroOuIdDoContrato           = dto.NumeroOuIdDoContrato;
      item.Origem                         = dto.Origem;
      item.PlacaOuIdentificacao           = dto.PlacaOuIdentificacao;
      item.Quantidade                     = dto.Quantidade;
      item.SaldoFaturamentoAntecipado     = dto.SaldoFaturamentoAntecipado;
      item.Situacao                       = dto.Situacao;
      item.TimeStamp                      = dto.TimeStamp;
      item.UnidadeDeMedida                = dto.UnidadeDeMedida;
      item.ValorMateriais                       = dto.ValorMateriais;
      item.ValorServicos                        = dto.ValorServicos;
      item.ValorTotal                     = dto.ValorTotal;
      item.ValorUnitario                  = dto.ValorUnitario;
      item.ValorAjuste                    = dto.ValorAjuste;
    }
    /// <summary>
    /// Copies the seven situation flags from the filter into the dialog DTO; the overload below
    /// copies them back.
    /// </summary>
    private void adapta(FiltroDeFaturaveisDTO filtro, SituacoesDeFaturaveisDTO situacoes) {
      situacoes.AguardandoAutorizacao       = filtro.ConsiderarAguardandoAutorizacao;
      situacoes.AguardandoEncaminhamento    = filtro.ConsiderarAguardandoEncaminhamento;
      situacoes.Cancelado                   = filtro.ConsiderarCancelado;
      situacoes.Compensado                  = filtro.ConsiderarCompensado;
      situacoes.RecebidoPorAdiantamento     = filtro.ConsiderarRecebidoPorAdiantamento;
      situacoes.Faturado                    = filtro.ConsiderarFaturado;
      situacoes.FaturamentoAutorizado       = filtro.ConsiderarFaturamentoAutorizado;
    }    
    private void adapta(SituacoesDeFaturaveisDTO situacoes, FiltroDeFaturaveisDTO filtro) {
      filtro.ConsiderarAguardandoAutorizacao    = situacoes.AguardandoAutorizacao;
      filtro.ConsiderarAguardandoEncaminhamento = situacoes.AguardandoEncaminhamento;
      filtro.ConsiderarCancelado                = situacoes.Cancelado;
      filtro.ConsiderarCompensado               = situacoes.Compensado;
      filtro.ConsiderarRecebidoPorAdiantamento  = situacoes.RecebidoPorAdiantamento;
      filtro.ConsiderarFaturado                 = situacoes.Faturado;
      filtro.ConsiderarFaturamentoAutorizado    = situacoes.FaturamentoAutorizado;
    } 
    /// <summary>
    /// Reloads on change notifications carrying one of these names. Other names, including those
    /// this class raises through notify such as DescricaoDasSituacoes, are ignored, so refreshing a
    /// label does not start a second load.
    /// </summary>
    private void propertyChanged(object sender, PropertyChangedEventArgs e) { 
      switch(e.PropertyName) {
        case "ConsiderarSituacaoAguardandoEncaminhamento":
        case "ConsiderarSituacaoAguardandoAutorizacao":
        case "ConsiderarSituacaoFaturamentoAutorizado":
        case "ConsiderarSituacaoFaturado":
        case "ConsiderarSituacaoCancelado":
        case "ConsiderarSituacaoCompensado":
          carregaFaturaveis();
          break;
      }
    }
    /// <summary>
    /// Grid row over one FilaDeFaturamentoDTO.Item. Its members are virtual so Sumario can replace
    /// them with totals, and the tolerance is fixed when the row is built.
    /// </summary>
    public class Detalhe : VmBase {
      private readonly decimal tolerancia;
      public FilaDeFaturamentoDTO.Item Item { get; }
      public virtual DateTime?   DataDeCriacao      => Item.DataDeCriacao;
      public virtual DateTime?   DataDeVencimento   => Item.DataDeVencimento;
      public virtual DateTime?   DataDeEmissaoNFSe  => Item.DataDeEmissaoNFSe;
      public virtual string   NomeDaEmpresa => Item.NomeDaEmpresa;
      public virtual string   NomeDoCliente => Item.NomeDoCliente;
      public virtual string   NomeDoSacado => Item.NomeDoSacado;
      public virtual string   NumeroDoContrato => Item.NumeroOuIdDoContrato;
      public virtual string   Descricao => Item.Descricao;
      /// <summary>
      /// Department, unit and cost-centre names are trimmed for display; a null name stays null.
      /// </summary>
      public virtual string   NomeDoDepartamento => Item.NomeDoDepartamento?.Trim();
      public virtual string   NomeDaUnidade => Item.NomeDaUnidade?.Trim();
      public virtual string   NomeDoCentroDeCustos => Item.NomeDoCentroDeCustos?.Trim();
      public virtual string   NumeroDaNotaDeEmpenho => Item.NumeroDaNotaDeEmpenho;
      public virtual string   NumeroDaDotacao => Item.NumeroDaDotacao;  
      public virtual string   PlacaOuIdentificacao => Item.PlacaOuIdentificacao; 
      public virtual string   Origem => Item.Origem;
      public virtual int?     NumeroDaOS => Item.NumeroDaOS;
      /// <summary>
      /// The OS number appears in a separated column only for the part that has a value:
      /// NumeroDaOCSeparada when ValorMateriais is above zero, NumeroDaOSSeparada when
      /// ValorServicos is above zero. A null value compares as false, so the column is empty.
      /// </summary>
      public virtual int?     NumeroDaOCSeparada => Item.ValorMateriais > 0 ? Item.NumeroDaOS : (int?)null;
      public virtual int?     NumeroDaOSSeparada => Item.ValorServicos > 0 ? Item.NumeroDaOS : (int?)null;
      public virtual int?     Medicao => Item.Medicao;
      public virtual int?     NumeroDoOrcamento => Item.NumeroDoOrcamento;
      public virtual int?     NumeroDaNotaFiscalDeEntrada => Item.NumeroDaNotaFiscalDeEntrada;
      public virtual string   Situacao => Item.Situacao;
      public virtual string   NumeroDaNotaFiscal => Item.NumeroDaNotaFiscal;
      public virtual string   NomeDoFornecedor => Item.NomeDoFornecedor;
      /// <summary>
      /// Formatted again on every read from the raw item value.
      /// </summary>
      public virtual string   CnpjDoFornecedor => new FormatadorDeCnpjCpf().Formata(Item.CnpjDoFornecedor);
      public virtual decimal? ValorMateriais => Item.ValorMateriais;
      public virtual decimal? ValorServicos => Item.ValorServicos;
      public virtual decimal  ValorTotal => Item.ValorTotal;
      /// <summary>
      /// Zero amounts are returned as null here and in the NF amounts below, so the grid shows a
      /// blank cell instead of 0.00.
      /// </summary>
      public virtual decimal? ValorAjuste => Item.ValorAjuste == 0m ? (decimal?)null : Item.ValorAjuste;
      /// <summary>
      /// Uses the raw ValorAjuste, so a zero adjustment leaves the total unchanged; e.g. 100.00
      /// with -5.00 gives 95.00.
      /// </summary>
      public virtual decimal  ValorTotalAjustado => Item.ValorTotal + Item.ValorAjuste;
      public virtual string   NumeroNFPecas => Item.NumeroNFPecas;
      public virtual string   NumeroNFServicos => Item.NumeroNFServicos;
      public virtual decimal? ValorNFPecas => Item.ValorNFPecas == 0m ? (decimal?)null : Item.ValorNFPecas;
      public virtual decimal? ValorNFServicos => Item.ValorNFServicos == 0m ? (decimal?)null : Item.ValorNFServicos;
      public virtual decimal? ValorTotalBrutoNFs => Item.ValorTotalBrutoNFs == 0m ? (decimal?)null : Item.ValorTotalBrutoNFs;
      public virtual decimal? ValorRetencoes => Item.ValorRetencoes == 0m ? (decimal?)null : Item.ValorRetencoes;
      public virtual decimal? ValorTotalLiquidoNFs => Item.ValorTotalLiquidoNFs == 0m ? (decimal?)null : Item.ValorTotalLiquidoNFs;
      /// <summary>
      /// Null when the net NF amount is zero, even if there is an adjustment; otherwise it is the
      /// net amount plus the adjustment.
      /// </summary>
      public virtual decimal? ValorTotalLiquidoNFsAjustado => Item.ValorTotalLiquidoNFs == 0m ? (decimal?)null : Item.ValorTotalLiquidoNFs + Item.ValorAjuste;
      /// <summary>
      /// Evaluated on every read with the row's tolerance; the image index is 1 when apt and 2 when
      /// not.
      /// </summary>
      public virtual string   AptoParaFaturamento => Item.AptoParaFaturamento(tolerancia) ? "Sim" : "Não";
      public virtual int      IndiceDaImagemAptoParaFaturamento => Item.AptoParaFaturamento(tolerancia) ? 1 : 2;
      /// <summary>
      /// Image index 3 when the item has notes, otherwise 1.
      /// </summary>
      public virtual int    IndiceDaImagemPossuiObservacoes => Item.PossuiObservacoes ? 3 : 1;
      public virtual string   NumerosNFsCanceladas => Item.NumerosNFsCanceladas;
      public virtual string   Obervacoes => Item.Observacoes;
      public virtual decimal SaldoFaturamentoAntecipado => Item.SaldoFaturamentoAntecipado;
      
      /// <summary>
      /// Joins the trimmed department and unit with " - ", skipping empty parts. "Obras" and
      /// "Norte" give "Obras - Norte", only "Norte" gives "Norte", and both empty give an empty
      /// string.
      /// </summary>
      public string NomeDoDepartamentoEUnidade {
        get {
          var departamento  = NomeDoDepartamento?.Trim();
          var unidade       = NomeDaUnidade?.Trim();
          var texto         = string.Empty;

          if(!string.IsNullOrEmpty(departamento)) texto = departamento;
          if(!string.IsNullOrEmpty(unidade)) texto += texto.Length == 0 ? unidade : " - " + unidade;

          return texto;
        }
      }
      
      /// <summary>
      /// Same rule extended to the cost centre; with an empty department, unit "Norte" and centre
      /// "C1", the result is "Norte - C1".
      /// </summary>
      public string NomeDoDepartamentoUnidadeECentroDeCustos {
        get {
          var departamento  = NomeDoDepartamento?.Trim();
          var unidade       = NomeDaUnidade?.Trim();
          var centroCustos  = NomeDoCentroDeCustos?.Trim();
          var texto         = string.Empty;

          if (!string.IsNullOrEmpty(departamento)) texto  = departamento;
          if (!string.IsNullOrEmpty(unidade)) texto       += texto.Length == 0 ? unidade : " - " + unidade;
          if (!string.IsNullOrEmpty(centroCustos)) texto  += texto.Length == 0 ? centroCustos : " - " + centroCustos;

          return texto;
        }
      }
      /// <summary>
      /// Leaves Item null. Sumario uses this constructor and overrides every virtual member, so its
      /// displayed values never read Item.
      /// </summary>
      public Detalhe() {}
      public Detalhe(FilaDeFaturamentoDTO.Item item, decimal tolerancia) {
        Item           = item;
        this.tolerancia = tolerancia;
      }
      /// <summary>
      /// Updates only the sacado name on the item and raises the change for that column.
      /// </summary>
      public void AtualizaSacado(ClienteFornecedorDTO sacado) {
        Item.NomeDoSacado  = sacado.Nome;
        notify(nameof(NomeDoSacado));
      }
      /// <summary>
      /// Stores the saved text, sets PossuiObservacoes from whether that text is empty, and takes
      /// the new TimeStamp. Only the image column is notified; the caller's ResetBindings refreshes
      /// the rest.
      /// </summary>
      public void AtualizaObservacoes(ObservacoesDeFaturavelDTO observacoes) {
        Item.Observacoes      = observacoes.Texto;
        Item.PossuiObservacoes      = !string.IsNullOrEmpty(observacoes.Texto);
        Item.TimeStamp              = observacoes.TimeStamp;
        notify(nameof(IndiceDaImagemPossuiObservacoes));
      }
    }
    /// <summary>
    /// Total row kept last in Detalhes. Its text columns are null, and its amounts are sums over
    /// every row before it, computed on each read.
    /// </summary>
    public class Sumario : Detalhe {
      /// <summary>
      /// Back reference used to reach the owner's row list.
      /// </summary>
      public readonly FaturaveisViewModel owner;
      public override DateTime?   DataDeCriacao => null;
      public override DateTime?   DataDeVencimento => null;
      public override DateTime?   DataDeEmissaoNFSe => null;
      public override string   NomeDaEmpresa => null;
      public override string   NomeDoCliente => null;
      public override string   NomeDoSacado => null;
      public override string   NumeroDoContrato => null;
      public override string   Descricao => null;
      public override string   NomeDoDepartamento => null;
      public override string   NomeDaUnidade => null;
      public override string   NomeDoCentroDeCustos => null;
      public override string   NumeroDaNotaDeEmpenho => null;
      public override string   NumeroDaDotacao => null;  
      public override string   PlacaOuIdentificacao => null; 
      public override string   Origem => null;
      public override int?     NumeroDaOS => null;
      public override int?     NumeroDaOCSeparada => null;
      public override int?     NumeroDaOSSeparada => null;
      public override int?     Medicao => null;
      public override int?     NumeroDoOrcamento => null;
      public override int?     NumeroDaNotaFiscalDeEntrada => null;
      public override string   Situacao => null;
      public override string   NumeroDaNotaFiscal => null;
      public override string   NomeDoFornecedor => null;
      public override string   CnpjDoFornecedor => null;
      /// <summary>
      /// Take(Count - 1) leaves out the Sumario itself. Sum over nullable values skips nulls and
      /// yields 0 when all are null; e.g. adjustments of null, -5 and 2 total -3.
      /// </summary>
      public override decimal? ValorMateriais => owner.Detalhes.Take(owner.Detalhes.Count - 1).Sum(d => d.ValorMateriais);
      public override decimal? ValorServicos => owner.Detalhes.Take(owner.Detalhes.Count - 1).Sum(d => d.ValorServicos);
      public override decimal  ValorTotal => owner.Detalhes.Take(owner.Detalhes.Count - 1).Sum(d => d.ValorTotal);
      public override decimal? ValorAjuste => owner.Detalhes.Take(owner.Detalhes.Count - 1).Sum(d => d.ValorAjuste);
      public override decimal  ValorTotalAjustado => owner.Detalhes.Take(owner.Detalhes.Count - 1).Sum(d => d.ValorTotalAjustado);
      public override string   NumeroNFPecas => null;
      public override string   NumeroNFServicos => null;
      public override decimal? ValorNFPecas => owner.Detalhes.Take(owner.Detalhes.Count - 1).Sum(d => d.ValorNFPecas);
      public override decimal? ValorNFServicos => owner.Detalhes.Take(owner.Detalhes.Count - 1).Sum(d => d.ValorNFServicos);
      public override decimal? ValorTotalBrutoNFs => owner.Detalhes.Take(owner.Detalhes.Count - 1).Sum(d => d.ValorTotalBrutoNFs);
      public override decimal? ValorRetencoes => owner.Detalhes.Take(owner.Detalhes.Count - 1).Sum(d => d.ValorRetencoes);
      public override decimal? ValorTotalLiquidoNFs => owner.Detalhes.Take(owner.Detalhes.Count - 1).Sum(d => d.ValorTotalLiquidoNFs);
      public override decimal? ValorTotalLiquidoNFsAjustado => owner.Detalhes.Take(owner.Detalhes.Count - 1).Sum(d => d.ValorTotalLiquidoNFsAjustado);
      public override string   AptoParaFaturamento => null;
      /// <summary>
      /// Fixed image index 1, the same value a normal row uses for an apt item and for having no
      /// notes.
      /// </summary>
      public override int      IndiceDaImagemAptoParaFaturamento => 1;
      public override int    IndiceDaImagemPossuiObservacoes => 1;
      public override string   NumerosNFsCanceladas => null;
      public override string   Obervacoes => null;
      /// <summary>
      /// The advance-billing balances of all data rows, summed the same way.
      /// </summary>
      public override decimal SaldoFaturamentoAntecipado => owner.Detalhes.Take(owner.Detalhes.Count - 1).Sum(d => d.SaldoFaturamentoAntecipado);
      public Sumario(FaturaveisViewModel owner) { 
        this.owner = owner;
      }
    }
  }
}
