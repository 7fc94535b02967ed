/*
 * Builds a selectable list by reflection from records of any type. Each non-null item yields one
 * entry. Its Id comes from a public "Id" property, or 0 when there is none. Its caption is the
 * first non-blank string among Caption, Nome and Descricao, then an overridden ToString, then the
 * id with a name. The entry is selected when its id is in the given set, or when the item is
 * itself a selected ExtendedSelectableItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Domain.selectable {
  /// <summary>Monta uma <see cref="ExtendedSelectableList"/> a partir de qualquer lista de registros que tenham Id:
  /// a legenda é o "Nome", senão a "Descricao", senão o ToString() do registro.</summary>
  public class ExtendedSelectableListFactory {
    public ExtendedSelectableList Create(IEnumerable<object> itens, IEnumerable<int> idsSelecionados = null) {
      // A null id sequence means nothing is preselected. Repeated ids collapse in the set.
      var selecionados = new HashSet<int>(idsSelecionados ?? Enumerable.Empty<int>());
      var lista = new ExtendedSelectableList();
      // A null source gives an empty list instead of an exception.
      if (itens == null) return lista;
      foreach (var item in itens) {
        if (item == null) continue;
        var id = idDe(item);
        lista.Add(new ExtendedSelectableItem {
          Id = id,
          Caption = legendaDe(item),
          Selected = selecionados.Contains(id) || (item as ExtendedSelectableItem)?.Selected == true
        });
      }
      return lista;
    }

    private static int idDe(object item) {
      var valor = propriedade(item, "Id")?.GetValue(item);
      // Convert.ToInt32 also accepts other numeric types and numeric strings. A value outside the
      // int range throws OverflowException.
      return valor == null ? 0 : Convert.ToInt32(valor);
    }

    private static string legendaDe(object item) {
      foreach (var nome in new[] { "Caption", "Nome", "Descricao" }) {
        var p = propriedade(item, nome);
        if (p != null && p.PropertyType == typeof(string)) {
          var texto = (string)p.GetValue(item);
          if (!string.IsNullOrWhiteSpace(texto)) return texto;
        }
      }
      var toString = item.GetType().GetMethod("ToString", Type.EmptyTypes);
      // Only an override declared below object counts, because object's own ToString would return
      // just the type name.
      if (toString != null && toString.DeclaringType != typeof(object)) return item.ToString();

      // Sem legenda própria (um proxy, por exemplo): o número seguido do primeiro nome que o registro tiver.
      var outroNome = item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
        .Where(p => p.PropertyType == typeof(string) && p.GetIndexParameters().Length == 0 && p.Name.StartsWith("Nome"))
        .Select(p => (string)p.GetValue(item))
        .FirstOrDefault(t => !string.IsNullOrWhiteSpace(t));
      var id = idDe(item).ToString();
      // Id 7 with a property NomeFantasia holding "Norte" gives "7 - Norte". With no non-blank
      // "Nome…" property it gives "7".
      return outroNome == null ? id : id + " - " + outroNome;
    }

    /// <summary>
    /// Indexers are skipped, so an item with an indexer and a same-named property still resolves to
    /// the property.
    /// </summary>
    private static PropertyInfo propriedade(object item, string nome) =>
      item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
        .FirstOrDefault(p => p.Name == nome && p.GetIndexParameters().Length == 0);
  }
}
