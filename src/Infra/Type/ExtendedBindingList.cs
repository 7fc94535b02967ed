/*
 * A BindingList for grids that adds text search and property sorting while keeping trailing rows
 * of another runtime type, such as totals, at the end. During a search, semBusca holds every row
 * and the visible list is a filtered copy. AddItem, InsertNewItem and RemoveItem update both
 * lists, so the rows are still there when the search is cleared. Search, Sort and Replace rebuild
 * the list with ListChanged events off, then raise one reset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Infra.Type {
  /// <summary>BindingList das grades: busca por texto e ordenação por propriedade.</summary>
  public class ExtendedBindingList<T> : BindingList<T>, ITypedList {
    /// <summary>
    /// Null when no search is active; otherwise it holds the full, unfiltered rows.
    /// </summary>
    private List<T> semBusca;
    private string propriedadeOrdenada;
    private ListSortDirection direcaoOrdenada;

    public ExtendedBindingList() { }

    /// <summary>
    /// The items are copied, so later changes to the caller's list do not reach this one.
    /// </summary>
    public ExtendedBindingList(IList<T> itens) : base(new List<T>(itens)) { }

    public int LastIndex => Count - 1;

    /// <summary>As colunas da grade vêm de T, não do tipo do primeiro item (sob o Mono, a linha de totais sozinha mudaria as colunas).</summary>
    public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) => TypeDescriptor.GetProperties(typeof(T));

    public string GetListName(PropertyDescriptor[] listAccessors) => typeof(T).Name;

    public void AddItem(T item) {
      Add(item);
      semBusca?.Add(item);
    }

    public void InsertNewItem(int indice, T item) {
      // The snapshot position is computed before Insert changes Count, counting from the end. With
      // 10 rows saved, 4 visible and index 3, the item goes to snapshot position 9, just before
      // the last row.
      semBusca?.Insert(semBusca.Count - (Count - indice), item);
      Insert(indice, item);
    }

    public void RemoveItem(T item) {
      semBusca?.Remove(item);
      Remove(item);
    }

    public void ClearAll() {
      semBusca = null;
      Clear();
    }

    public void Replace(List<T> itens) {
      var raise = RaiseListChangedEvents;
      RaiseListChangedEvents = false;
      ClearAll();
      foreach (var i in itens) Add(i);
      RaiseListChangedEvents = raise;
      if (raise) ResetBindings();
    }

    /// <summary>Mantém as linhas que contêm o texto em alguma coluna; as últimas <paramref name="itensIgnoradosNoFinal"/> ficam sempre
    /// (sem indicação, as linhas finais de outro tipo, os totais, como na ordenação).</summary>
    public void Search(string texto, int itensIgnoradosNoFinal = 0) {
      // Later searches filter from the saved rows, not from the rows left by the previous search.
      if (semBusca == null) semBusca = this.ToList();
      var todos = semBusca;
      // Counts the trailing rows whose runtime type differs from the first row's, so five item
      // rows followed by one totals row yield 1. A null row ends the count.
      if (itensIgnoradosNoFinal == 0 && todos.Count > 0 && todos[0] != null)
        while (itensIgnoradosNoFinal < todos.Count && todos[todos.Count - 1 - itensIgnoradosNoFinal] is T fim && fim.GetType() != todos[0].GetType())
          itensIgnoradosNoFinal++;
      var corpo = todos.Take(todos.Count - itensIgnoradosNoFinal);
      if (!string.IsNullOrWhiteSpace(texto)) corpo = corpo.Where(i => contem(i, texto.Trim())).ToList();
      var raise = RaiseListChangedEvents;
      RaiseListChangedEvents = false;
      Clear();
      foreach (var i in corpo.Concat(todos.Skip(todos.Count - itensIgnoradosNoFinal))) Add(i);
      // Blank text ends the search and drops the snapshot, leaving the full list visible.
      semBusca = string.IsNullOrWhiteSpace(texto) ? null : todos;
      RaiseListChangedEvents = raise;
      if (raise) ResetBindings();
    }

    /// <summary>Ordena pela propriedade; repetir a mesma propriedade inverte a direção. Linhas finais de outro tipo (totais) ficam no fim.</summary>
    public void Sort(string nomeDaPropriedade, ListSortDirection direcao = ListSortDirection.Ascending) {
      if (Count == 0 || string.IsNullOrEmpty(nomeDaPropriedade)) return;
      // Repeating the last property ignores direcao and flips the stored direction.
      if (nomeDaPropriedade == propriedadeOrdenada)
        direcao = direcaoOrdenada == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
      propriedadeOrdenada = nomeDaPropriedade;
      direcaoOrdenada = direcao;

      var tipo = this[0].GetType();
      var fim = Count;
      while (fim > 0 && this[fim - 1] != null && this[fim - 1].GetType() != tipo) fim--;
      var corpo = this.Take(fim).ToList();
      var rodape = this.Skip(fim).ToList();
      // Looked up on the first row's runtime type. An unknown name leaves the rows in place,
      // although the name and direction are already stored.
      var prop = tipo.GetProperty(nomeDaPropriedade);
      if (prop == null) return;
      Func<T, object> chave = i => prop.GetValue(i);
      // Compared with Comparer<object>.Default, so nulls come first in ascending order and
      // non-null values must implement IComparable.
      corpo = (direcao == ListSortDirection.Ascending
                 ? corpo.OrderBy(chave, Comparer<object>.Default)
                 : corpo.OrderByDescending(chave, Comparer<object>.Default)).ToList();
      var raise = RaiseListChangedEvents;
      RaiseListChangedEvents = false;
      Clear();
      foreach (var i in corpo.Concat(rodape)) Add(i);
      RaiseListChangedEvents = raise;
      if (raise) ResetBindings();
    }

    /// <summary>
    /// Only non-indexed properties of string, primitive, decimal or DateTime types (nullable
    /// included) are tested. Dates match as dd/MM/yyyy and other values as current-culture text, so
    /// 3.5 matches "3,5" under a culture that uses comma decimals.
    /// </summary>
    private static bool contem(T item, string texto) {
      if (item == null) return false;
      foreach (var p in item.GetType().GetProperties()) {
        if (p.GetIndexParameters().Length > 0) continue;
        var t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
        if (!(t == typeof(string) || t.IsPrimitive || t == typeof(decimal) || t == typeof(DateTime))) continue;
        var v = p.GetValue(item);
        if (v == null) continue;
        var s = v is DateTime d ? d.ToString("dd/MM/yyyy") : Convert.ToString(v, CultureInfo.CurrentCulture);
        if (s.IndexOf(texto, StringComparison.CurrentCultureIgnoreCase) >= 0) return true;
      }
      return false;
    }
  }
}
