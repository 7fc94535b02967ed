/*
 * Holds the state behind a screen that lists invoiced services. The services come from a
 * web-service call that is filtered by invoicing and due date ranges, and also by a payment-status
 * choice. The rows are wrapped as Detalhe items in a bindable list whose last element is always a
 * Rodape totals row. Changing Situacao reloads the list. Changing AgruparPorFatura re-sorts the
 * list by invoice and rebuilds a lookup that the rows themselves query, so that the invoice
 * amounts appear only on the last row of each invoice. Column sorting, auto-filters and a text
 * search all act on the same list, and each of them preserves the footer.
 */
using Domain.service;
using Facilities.classes;
using GRBase.viewModel;
using QuateVel.Interfaces;
using Infra.Type;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using WebserviceClients.Services;

namespace QuateVel.ViewModels
{
  public class ServicosFaturadosViewModel : VmBase
  {
    #region CONTANTES

    /// <summary>
    /// These three labels are the only values that Situacoes offers, and carregaServicosFaturados
    /// compares Situacao against them by equality.
    /// </summary>
    public const string Qualquer = "Qualquer";
    public const string ComSaldoAReceber = "Com saldo a receber";
    public const string Recebidos = "Recebidos";

    #endregion

    #region ATRIBUTOS INJETADOS VIA CONSTRUTOR

    private readonly IServicosFaturadosView view;

    #endregion

    #region ATRIBUTOS GETSET

    private string textoBusca;
    /// <summary>
    /// Changing the text re-runs the search on Detalhes and rebuilds detalhesLookup from it, so
    /// RecuperaUltimoDetalhe keeps answering for the current contents. Assigning the same text
    /// again does nothing.
    /// </summary>
    public string TextoBusca
    {
      get { return textoBusca; }
      set
      {
        if (string.Equals(textoBusca, value, StringComparison.Ordinal)) return;
        textoBusca = value;
        notify();
        Detalhes.Search(textoBusca);
        detalhesLookup = Detalhes.ToLookup(d => d.IdFatura);
        Detalhes.Search(textoBusca);
      }
    }

    /// <summary>
    /// The four date bounds have no backing field; they are read from and written to Login
    /// preferences under fixed keys. Each setter also raises change notification for the matching
    /// description so that the label refreshes.
    /// </summary>
    public DateTime? DataInicialDeFaturamento
    {
      get { return Login.GetPreferenciaAsNullableDateTime("ServicosFaturadosDataInicialDeFaturamento"); }
      set
      {
        if (DataInicialDeFaturamento == value) return;
        Login.SetPreferencia("ServicosFaturadosDataInicialDeFaturamento", value);
        notify("DescricaoDoPeriodoDeFaturamento");
        notify();
      }
    }

    public DateTime? DataFinalDeFaturamento
    {
      get { return Login.GetPreferenciaAsNullableDateTime("ServicosFaturadosDataFinalDeFaturamento"); }
      set
      {
        if (DataFinalDeFaturamento == value) return;
        Login.SetPreferencia("ServicosFaturadosDataFinalDeFaturamento", value);
        notify("DescricaoDoPeriodoDeFaturamento");
        notify();
      }
    }

    public DateTime? DataInicialDeVencimento
    {
      get { return Login.GetPreferenciaAsNullableDateTime("ServicosFaturadosDataInicialDeVencimento"); }
      set
      {
        if (DataInicialDeVencimento == value) return;
        Login.SetPreferencia("ServicosFaturadosDataInicialDeVencimento", value);
        notify("DescricaoDoPeriodoDeVencimento");
        notify();
      }
    }

    public DateTime? DataFinalDeVencimento
    {
      get { return Login.GetPreferenciaAsNullableDateTime("ServicosFaturadosDataFinalDeVencimento"); }
      set
      {
        if (DataFinalDeVencimento == value) return;
        Login.SetPreferencia("ServicosFaturadosDataFinalDeVencimento", value);
        notify("DescricaoDoPeriodoDeVencimento");
        notify();
      }
    }

    /// <summary>
    /// Renders the range as "De dd/MM/yyyy a dd/MM/yyyy", using "indefinido" for an unset side.
    /// With no bounds set, the result is "De indefinido a indefinido".
    /// </summary>
    public string DescricaoDoPeriodoDeFaturamento
    {
      get
      {
        string inicial = DataInicialDeFaturamento.HasValue ? DataInicialDeFaturamento.Value.Date.ToString("dd/MM/yyyy") : "indefinido";
        string final = DataFinalDeFaturamento.HasValue ? DataFinalDeFaturamento.Value.Date.ToString("dd/MM/yyyy") : "indefinido";
        return string.Format("De {0} a {1}", inicial, final);
      }
    }

    public string DescricaoDoPeriodoDeVencimento
    {
      get
      {
        string inicial = DataInicialDeVencimento.HasValue ? DataInicialDeVencimento.Value.Date.ToString("dd/MM/yyyy") : "indefinido";
        string final = DataFinalDeVencimento.HasValue ? DataFinalDeVencimento.Value.Date.ToString("dd/MM/yyyy") : "indefinido";
        return string.Format("De {0} a {1}", inicial, final);
      }
    }

    /// <summary>
    /// A new list is built on every read.
    /// </summary>
    public List<string> Situacoes { get { return new List<string> { Qualquer, ComSaldoAReceber, Recebidos }; } }

    private string situacao;
    public string Situacao
    {
      get { return situacao; }
      set
      {
        if (string.Equals(situacao, value, StringComparison.Ordinal)) return;
        situacao = value;
        notify();
      }
    }

    private bool agruparPorFatura;
    public bool AgruparPorFatura
    {
      get { return agruparPorFatura; }
      set
      {
        if (agruparPorFatura == value) return;
        agruparPorFatura = value;
        notify();
      }
    }

    /// <summary>
    /// After a load, the list contains the filtered service rows followed by exactly one Rodape,
    /// and Rodape relies on being the last item.
    /// </summary>
    private ExtendedBindingList<Detalhe> detalhes;

    public ExtendedBindingList<Detalhe> Detalhes
    {
      get { return detalhes; }
      private set
      {
        if (Equals(detalhes, value)) return;
        detalhes = value;
        notify();
      }
    }

    #endregion

    #region ATRIBUTOS LOCAIS

    /// <summary>
    /// The manager is created in carregaServicosFaturados from the rows before the footer is added,
    /// so filtering never includes the footer. It is null until the first load.
    /// </summary>
    private Facilities.classes.FilterManager<Detalhe> filterManager;
    /// <summary>
    /// Groups rows by the formatted IdFatura string. It has to be rebuilt whenever Detalhes
    /// changes, because the Detalhe amount getters read it in grouped mode.
    /// </summary>
    private ILookup<string, Detalhe> detalhesLookup;

    #endregion

    #region CONSTRUTOR

    public ServicosFaturadosViewModel(IServicosFaturadosView view)
    {
      this.view = view;
      Detalhes = new ExtendedBindingList<Detalhe>();
      // Situacao is set before propertyChanged is attached, so construction does not trigger a
      // load; AtualizaView has to be called for that.
      Situacao = Qualquer;
      PropertyChanged += propertyChanged;
    }

    #endregion

    #region METODOS PUBLICOS

    public void AtualizaView()
    {
      try
      {
        view.showWaitCursor();
        carregaServicosFaturados();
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

    /// <summary>
    /// Grouped mode depends on the rows staying ordered by IdFatura, so a column sort is allowed
    /// only after the user agrees to switch grouping off. Turning it off itself triggers the
    /// IdFatura sort in propertyChanged before the requested sort runs.
    /// </summary>
    public void Ordena(string nomeDaPropriedade)
    {
      if (AgruparPorFatura)
      {
        bool confirma = view.Confirma("Não é possível reordenar quando o modo de agrupamento por fatura está ativado. Deseja desativá-lo?");
        if (!confirma) return;
        AgruparPorFatura = false;
      }

      view.showWaitCursor();
      Detalhes.Sort(nomeDaPropriedade);
      view.showDefaultCursor();
    }

    /// <summary>
    /// Shows the user a clone of the column's filter options, and copies the edited clone back into
    /// the original only if the user applies it, so a cancelled dialog leaves the filters
    /// untouched.
    /// </summary>
    public void Filtra(string nomeDaPropriedade)
    {
      try
      {
        var options = filterManager.GetOptions(nomeDaPropriedade);
        var cloned = CloneObject<Domain.selectable.SelectableList>.Clone(options);
        bool applied = view.SelecionaOpcoesDeAutoFiltro(cloned);
        if (!applied) return;

        CloneObject<Domain.selectable.SelectableList>.Clone(cloned, ref options);
        // The footer is kept aside because FilteredData never contains it; it is appended again
        // after the list is replaced, which keeps it last.
        var rodape = Detalhes.Last();
        filterManager.ApplyFilters(); //filtra
        Detalhes.Replace(filterManager.FilteredData.ToList()); //atualiza
        detalhesLookup = Detalhes.ToLookup(d => d.IdFatura);
        Detalhes.AddItem(rodape);
        // Clears any text search after filtering. The setter does not act if the text is already
        // empty.
        TextoBusca = string.Empty;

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

    /// <summary>
    /// Returns false before the first load, when there is no filter manager yet.
    /// </summary>
    public bool FiltroAtivado(string nomeDaPropriedade)
    {
      return filterManager != null && filterManager.IsFiltered(nomeDaPropriedade);
    }

    /// <summary>
    /// Returns the last row of the invoice, in the order Detalhes had when the lookup was built, or
    /// null for an unknown id.
    /// </summary>
    public Detalhe RecuperaUltimoDetalhe(string idFatura)
    {
      if (!detalhesLookup.Contains(idFatura)) return null;
      
      return detalhesLookup[idFatura].LastOrDefault();
    }

    #endregion

    #region METODOS PRIVADOS

    private void carregaServicosFaturados()
    {
      try
      {
        view.showWaitCursor();

        // Change events are suppressed while the rows are added one by one, and a single
        // ResetBindings refreshes the view at the end. The catch block restores this as well, so
        // that a failed load does not leave the list silent.
        Detalhes.ClearAll();
        Detalhes.RaiseListChangedEvents = false;

        var listaDTO = Servicos2.ListaServicosFaturados(Login.SessionId, DataInicialDeFaturamento, DataFinalDeFaturamento,
                                                                         DataInicialDeVencimento, DataFinalDeVencimento);
        foreach (var dto in listaDTO)
        {
          // Balance = total − received. For example, a total of 100 with 100 received gives 0:
          // that row is skipped under "Com saldo a receber" and kept under "Recebidos" and
          // "Qualquer".
          if (Situacao == ComSaldoAReceber && dto.ValorTotalDaFatura - dto.ValorRecebido == 0) continue;
          if (Situacao == Recebidos && dto.ValorTotalDaFatura - dto.ValorRecebido != 0) continue;

          Detalhes.AddItem(new Detalhe(dto, this));
        }

        detalhesLookup = Detalhes.ToLookup(d => d.IdFatura);

        filterManager = new Facilities.classes.FilterManager<Detalhe>(Detalhes.ToList());
        Detalhes.AddItem(new Rodape(Detalhes));
        // Re-applies an active search to the freshly loaded rows, including the footer that has
        // just been added.
        if (!string.IsNullOrEmpty(textoBusca)) Detalhes.Search(textoBusca);

        Detalhes.RaiseListChangedEvents = true;
        Detalhes.ResetBindings();

      }
      catch (Exception ex)
      {
        Detalhes.RaiseListChangedEvents = true;
        Detalhes.ResetBindings();
        view.showMessage(ex);
      }
      finally
      {
        view.showDefaultCursor();
      }
    }

    private void propertyChanged(object sender, PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        case "Situacao":
          carregaServicosFaturados();
          break;


        // Runs on both switching on and switching off: it rebuilds the lookup and sorts by invoice
        // id so that the rows of each invoice are contiguous.
        case "AgruparPorFatura":
          view.showWaitCursor();
          detalhesLookup = Detalhes.ToLookup(d => d.IdFatura);
          Detalhes.Sort("IdFatura");
          view.showDefaultCursor();
          break;
      }
    }

    #endregion

    #region INTERNAL CLASS

    /// <summary>
    /// Wraps one service DTO for display. In grouped mode, the invoice-level amounts return null on
    /// every row of an invoice except the last, as judged by owner.RecuperaUltimoDetalhe, so that
    /// each invoice total is shown once.
    /// </summary>
    public class Detalhe : INotifyPropertyChanged
    {
      private readonly DataTransfer.DTO.ServicoFaturadoDTO servicoFaturado;
      private readonly ServicosFaturadosViewModel owner;

      public event PropertyChangedEventHandler PropertyChanged;

      /// <summary>
      /// Used by Rodape, which has no DTO and so overrides every member that reads servicoFaturado.
      /// </summary>
      public Detalhe() { }
      public Detalhe(DataTransfer.DTO.ServicoFaturadoDTO servicoFaturado, ServicosFaturadosViewModel owner)
      {
        this.servicoFaturado = servicoFaturado;
        this.owner = owner;
      }

      public virtual string IdRecibo { get { return servicoFaturado.IdRecibo.ToString("#,000"); } }
      /// <summary>
      /// The id is formatted with "#,000" and used as the grouping key, so 7 becomes "007".
      /// </summary>
      public virtual string IdFatura { get { return servicoFaturado.IdFatura.ToString("#,000"); } }
      public virtual DateTime? DataDeFaturamento { get { return servicoFaturado.DataDeFaturamento; } }
      public virtual DateTime? DataDeVencimento { get { return servicoFaturado.DataDeVencimento; } }
      public virtual string NomeDoCliente { get { return servicoFaturado.NomeDoCliente; } }
      public virtual string DescricaoDoServico { get { return servicoFaturado.DescricaoDoServico; } }
      public virtual decimal ValorDoServico { get { return servicoFaturado.ValorDoServico; } }

      public virtual decimal? ValorTotalDaFatura
      {
        get 
        {
          if (!owner.AgruparPorFatura) return servicoFaturado.ValorTotalDaFatura;

          var ultimo = owner.RecuperaUltimoDetalhe(IdFatura);
          if (this != ultimo) return null;
          return servicoFaturado.ValorTotalDaFatura;
        }
      }
      public virtual decimal? ValorRecebido
      {
        get
        {
          if (!owner.AgruparPorFatura) return servicoFaturado.ValorRecebido;

          var ultimo = owner.RecuperaUltimoDetalhe(IdFatura);
          if (this != ultimo) return null;
          return servicoFaturado.ValorRecebido;
        }
      }
      public virtual decimal? SaldoAReceber
      {
        get
        {
          if (!owner.AgruparPorFatura) return servicoFaturado.ValorTotalDaFatura - servicoFaturado.ValorRecebido;

          var ultimo = owner.RecuperaUltimoDetalhe(IdFatura);
          if (this != ultimo) return null;
          return servicoFaturado.ValorTotalDaFatura - servicoFaturado.ValorRecebido;
        }
      }
      public virtual decimal? PercentagemRecebida
      {
        get
        {
          // A total of 0 yields 0 to avoid dividing by zero. Otherwise, for example, 50 received
          // of a total of 200 gives round(0.25 × 100, 2) = 25.
          if (!owner.AgruparPorFatura) return servicoFaturado.ValorTotalDaFatura == 0 ? 0 : Math.Round((servicoFaturado.ValorRecebido / servicoFaturado.ValorTotalDaFatura)*100, 2);

          var ultimo = owner.RecuperaUltimoDetalhe(IdFatura);
          if (this != ultimo) return null;
          return servicoFaturado.ValorTotalDaFatura == 0 ? 0 : Math.Round((servicoFaturado.ValorRecebido / servicoFaturado.ValorTotalDaFatura) * 100, 2);
        }
      }

      private string funcionarioContato;
      private string dataContato;

      /// <summary>
      /// FuncionarioContato and DataContato are the only editable fields on a row. They raise
      /// PropertyChanged only when the text actually changes.
      /// </summary>
      public virtual string FuncionarioContato { get { return funcionarioContato; } set { if (string.Equals(funcionarioContato, value, StringComparison.Ordinal)) return; funcionarioContato = value; notify(); } }
      public virtual string DataContato { get { return dataContato; } set { if (string.Equals(dataContato, value, StringComparison.Ordinal)) return; dataContato = value; notify(); } }

      protected void notify([CallerMemberName] string propertyName = null)
      {
        var handler = PropertyChanged;
        if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// Totals row: Take(Count - 1) excludes itself on the assumption that it is the last item in
    /// detalhes.
    /// </summary>
    public class Rodape : Detalhe
    {
      private readonly ExtendedBindingList<Detalhe> detalhes;
      public Rodape(ExtendedBindingList<Detalhe> detalhes) { this.detalhes = detalhes; }

      public override string IdRecibo { get { return string.Empty; } }
      public override string IdFatura { get { return string.Empty; } }
      public override DateTime? DataDeFaturamento { get { return null; } }
      public override DateTime? DataDeVencimento { get { return null; } }
      public override string NomeDoCliente { get { return string.Empty; } }
      public override string DescricaoDoServico { get { return "TOTAL"; } }
      /// <summary>
      /// Sums every service value, so each service counts once.
      /// </summary>
      public override decimal ValorDoServico { get { return detalhes.Take(detalhes.Count - 1).Select(d => d.ValorDoServico).Sum(); } }

      public override decimal? ValorTotalDaFatura
      {
        get
        {
          var detalhesSemRodape = detalhes.Take(detalhes.Count - 1);
          // Grouping on the pair (invoice, amount) counts each invoice total once even though
          // every service of that invoice carries it. Example: three rows of invoice "012" with a
          // total of 500 form one group, which adds 500. In grouped mode, the two non-last rows
          // yield (012, null), and Sum ignores nulls, so the result is still 500.
          var query = detalhesSemRodape.GroupBy(d => new { d.IdFatura, d.ValorTotalDaFatura });
          var ultimos = query.Select(grupo => new { grupo.Key.ValorTotalDaFatura });
          return ultimos.Sum(d => d.ValorTotalDaFatura);
        }
      }
      public override decimal? ValorRecebido
      {
        get
        {
          var detalhesSemRodape = detalhes.Take(detalhes.Count - 1);
          var query = detalhesSemRodape.GroupBy(d => new { d.IdFatura, d.ValorRecebido });
          var ultimos = query.Select(grupo => new { grupo.Key.ValorRecebido });
          return ultimos.Sum(d => d.ValorRecebido);
        }
      }
      public override decimal? SaldoAReceber { get { return ValorTotalDaFatura - ValorRecebido; } }
      /// <summary>
      /// Uses the aggregated totals. A zero total gives 0; otherwise the result is received/total ×
      /// 100, rounded to two places.
      /// </summary>
      public override decimal? PercentagemRecebida { get { return (ValorTotalDaFatura == 0) ? 0 : Math.Round(((decimal)ValorRecebido / (decimal)ValorTotalDaFatura) * 100, 2); } }
    }

    #endregion
  }
}
