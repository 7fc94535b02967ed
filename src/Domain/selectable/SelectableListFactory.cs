/*
 * Wraps each caption, in order and duplicates included, in a new item of a fresh SelectableList. A
 * null sequence throws.
 */
using System.Collections.Generic;
using System.Linq;

namespace Domain.selectable {
  public class SelectableListFactory {
    public SelectableList Cria(IEnumerable<string> captions) {
      var lista = new SelectableList();
      lista.AddRange(captions.Select(c => new SelectableItem { Caption = c }));
      return lista;
    }
  }
}
