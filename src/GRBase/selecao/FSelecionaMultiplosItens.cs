using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Domain.selectable;

namespace GRBase.selecao {
  /// <summary>Marca vários itens de uma lista (clientes do filtro...). Nenhum marcado é uma resposta válida ("qualquer").</summary>
  public class FSelecionaMultiplosItens : FMarcaItens {
    private readonly ExtendedSelectableList itens;

    /// <summary>Os ids marcados, na ordem da lista; preenchido ao confirmar.</summary>
    public List<int> IdsSelecionados { get; private set; }

    public FSelecionaMultiplosItens(string titulo, ExtendedSelectableList itens, List<int> idsSelecionados)
      : base(string.IsNullOrEmpty(titulo) ? "Selecionar itens" : titulo, new Size(360, 420),
          (itens ?? new ExtendedSelectableList()).Select(i => i.Caption), marcacoes(itens, idsSelecionados), tudoSeVazio: false) {
      this.itens = itens ?? new ExtendedSelectableList();
    }

    /// <summary>Com ids, marca os itens deles; sem, mantém as marcas dos itens.</summary>
    private static IEnumerable<bool> marcacoes(ExtendedSelectableList itens, List<int> idsSelecionados) {
      var ids = new HashSet<int>(idsSelecionados ?? new List<int>());
      return (itens ?? new ExtendedSelectableList()).Select(i => idsSelecionados != null ? ids.Contains(i.Id) : i.Selected);
    }

    protected override void Confirma() {
      for (var i = 0; i < itens.Count; i++)
        itens[i].Selected = marcados[i];
      IdsSelecionados = itens.Where(i => i.Selected).Select(i => i.Id).Distinct().ToList();
      Fecha(true);
    }
  }
}
