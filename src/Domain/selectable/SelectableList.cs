using System.Collections.Generic;

namespace Domain.selectable {
  /// <summary>Lista de opções marcáveis (auto-filtro, origens...).</summary>
  public class SelectableList : List<SelectableItem> {
  }
}
