/*
 * Keeps a private copy of the source rows, plus one SelectableList of distinct display texts per
 * property name that has been asked for. FilteredData holds the rows whose text is checked in
 * every list that has at least one unchecked option. The caller gets options from GetOptions,
 * toggles them, then calls ApplyFilters. Remove and Insert edit both collections in place without
 * refiltering.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Domain.selectable;

namespace Facilities.classes {
  /// <summary>Auto-filtro por coluna, como o do Excel: cada propriedade tem a lista dos seus valores marcáveis.</summary>
  public class FilterManager<T> {
    private List<T> dadosOriginais;
    private readonly Dictionary<string, SelectableList> opcoes = new Dictionary<string, SelectableList>();

    public BindingList<T> FilteredData { get; private set; } = new BindingList<T>();

    public FilterManager() : this(new List<T>()) { }

    public FilterManager(List<T> dadosOriginais) {
      // Copying keeps later changes to the caller's list from reaching the manager.
      this.dadosOriginais = new List<T>(dadosOriginais);
      ApplyFilters();
    }

    public SelectableList GetOptions(string nomeDaPropriedade) {
      if (!opcoes.TryGetValue(nomeDaPropriedade, out var lista)) {
        lista = new SelectableList();
        opcoes[nomeDaPropriedade] = lista;
      }
      // The previous check states are kept before the list is rebuilt from the current data.
      var marcadas = lista.ToDictionary(o => o.Caption, o => o.Selected);
      // Texts sort as strings, so dates in dd/MM/yyyy order by day first.
      var captions = dadosOriginais.Select(d => Caption(d, nomeDaPropriedade)).Distinct().OrderBy(c => c).ToList();
      lista.Clear();
      // Old states {A: checked, B: unchecked} with data A, B, C give A checked, B unchecked and C
      // checked, because new values start checked.
      lista.AddRange(captions.Select(c => new SelectableItem { Caption = c, Selected = !marcadas.TryGetValue(c, out var s) || s }));
      return lista;
    }

    /// <summary>
    /// A null or never-requested property is never filtered.
    /// </summary>
    public bool IsFiltered(string nomeDaPropriedade) =>
      nomeDaPropriedade != null && opcoes.TryGetValue(nomeDaPropriedade, out var lista) && lista.Any(o => !o.Selected);

    public void ApplyFilters() {
      // Only lists with an unchecked option become filters. A list with every option unchecked
      // hides all rows.
      var filtros = opcoes.Where(o => o.Value.Any(i => !i.Selected))
                          .Select(o => new { Propriedade = o.Key, Marcadas = new HashSet<string>(o.Value.Where(i => i.Selected).Select(i => i.Caption)) })
                          .ToList();
      // FilteredData is replaced by a new BindingList, so anything bound to the old one must be
      // rebound.
      FilteredData = new BindingList<T>(dadosOriginais.Where(d => filtros.All(f => f.Marcadas.Contains(Caption(d, f.Propriedade)))).ToList());
    }

    public void ReplaceOriginalData(IEnumerable<T> dados) {
      dadosOriginais = dados.ToList();
      ApplyFilters();
    }

    public void Remove(T item) {
      dadosOriginais.Remove(item);
      // Only the first element equal to the item is removed from each collection.
      FilteredData.Remove(item);
    }

    public void Insert(int indice, T item) {
      dadosOriginais.Add(item);
      // The item is appended to the source rows but placed at the clamped position among the shown
      // rows. It is not checked against the filters until the next ApplyFilters.
      FilteredData.Insert(Math.Min(Math.Max(indice, 0), FilteredData.Count), item);
    }

    /// <summary>Uma cópia das opções marcadas, para desfazer uma filtragem que não deu certo.</summary>
    public FilterManager<T> Clone() {
      // The copy shares the row objects, but Copy gives it its own option lists, so toggling them
      // leaves this manager's filter unchanged.
      var copia = new FilterManager<T>(dadosOriginais);
      Copy(this, copia);
      return copia;
    }

    public static void Copy(FilterManager<T> origem, FilterManager<T> destino) {
      destino.opcoes.Clear();
      foreach (var o in origem.opcoes) {
        var lista = new SelectableList();
        lista.AddRange(o.Value.Select(i => new SelectableItem { Caption = i.Caption, Selected = i.Selected }));
        destino.opcoes[o.Key] = lista;
      }
      destino.ApplyFilters();
    }

    /// <summary>
    /// Stands for null values and values whose text is empty, so these rows can be filtered too.
    /// </summary>
    public const string Vazio = "(Vazio)";

    private static string Caption(T item, string nomeDaPropriedade) {
      // A missing property yields null here, so every row of that column reads as Vazio.
      var valor = item?.GetType().GetProperty(nomeDaPropriedade)?.GetValue(item);
      if (valor == null) return Vazio;
      // Dates are reduced to the day, so rows with different times on the same day share one
      // option.
      var texto = valor is DateTime d ? d.ToString("dd/MM/yyyy") : valor.ToString();
      return string.IsNullOrEmpty(texto) ? Vazio : texto;
    }
  }
}
