using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Presentation.Infra.Lookup {
  /// <summary>Cria os itens de escolha de uma lista de registros: o id da propriedade Id e o texto da primeira de
  /// Caption, NomeESiglaDoEstado, Nome ou Descricao que tiver valor (ou do ToString).</summary>
  public class LookupItemsFactory {
    private static readonly string[] legendas = { "Caption", "NomeESiglaDoEstado", "Nome", "Descricao" };

    public List<LookupItem> Cria(IEnumerable<object> itens) =>
      (itens ?? Enumerable.Empty<object>()).Where(i => i != null).Select(i => new LookupItem(idDe(i), legendaDe(i), i)).ToList();

    private static int idDe(object item) {
      var valor = propriedade(item, "Id")?.GetValue(item);
      return valor == null ? 0 : Convert.ToInt32(valor);
    }

    private static string legendaDe(object item) {
      foreach (var nome in legendas) {
        var p = propriedade(item, nome);
        if (p == null || p.PropertyType != typeof(string)) continue;
        var texto = (string)p.GetValue(item);
        if (!string.IsNullOrWhiteSpace(texto)) return texto;
      }
      return item.ToString();
    }

    private static PropertyInfo propriedade(object item, string nome) =>
      item.GetType().GetProperty(nome, BindingFlags.Public | BindingFlags.Instance);
  }
}
