using System.Collections.Generic;

namespace Domain.selectable {
  /// <summary>Lista de opções (id, legenda) feita a partir de DTOs.</summary>
  public class ExtendedSelectableList : List<ExtendedSelectableItem> {
  }
}
