using System.Collections.Generic;
using System.Linq;

namespace Domain.selectable {
  /// <summary>Lista de opções marcáveis (auto-filtro, origens...).</summary>
  public class SelectableList : List<SelectableItem> {
    /// <summary>Marca só as opções cujos textos estão na lista (nula ou vazia: nenhuma).</summary>
    public void ApplySelectedCaptions(List<string> captions) {
      foreach (var i in this) i.Selected = captions != null && captions.Contains(i.Caption);
    }

    public List<string> SelectedCaptions() => this.Where(i => i.Selected).Select(i => i.Caption).ToList();
  }
}
