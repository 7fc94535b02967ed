/*
 * Column auto-filter dialog: the option captions are shown with their current Selected flags as
 * check marks, and only on confirmation are the marks copied back into the same SelectableList,
 * index by index. When isSelecaoObrigatoria is set, an empty selection is refused.
 */
using System.Drawing;
using System.Linq;
using Domain.selectable;

namespace GRBase.selecao {
  /// <summary>Auto-filtro de coluna: marca as opções que ficam visíveis. Só altera a lista ao confirmar.</summary>
  public class FSelecionaOpcoes : FMarcaItens {
    private readonly SelectableList opcoes;
    private readonly bool isSelecaoObrigatoria;

    public FSelecionaOpcoes(SelectableList opcoes, bool isSelecaoObrigatoria)
      : base("Selecionar opções", new Size(320, 400), opcoes.Select(o => o.Caption), opcoes.Select(o => o.Selected), tudoSeVazio: true) {
      this.opcoes = opcoes;
      this.isSelecaoObrigatoria = isSelecaoObrigatoria;
    }

    protected override void Confirma() {
      // Refusing here returns before any flag is written, so the list keeps its previous selection
      // and the dialog stays open.
      if (isSelecaoObrigatoria && !marcados.Any(m => m)) {
        showMessage("Selecione ao menos uma opção.");
        return;
      }
      // marcados[i] belongs to opcoes[i] because the base received both sequences from this same
      // list, in this order.
      for (var i = 0; i < opcoes.Count; i++)
        opcoes[i].Selected = marcados[i];
      Fecha(true);
    }
  }
}
