using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Domain.selectable;
using GRBase.generico;

namespace GRBase.selecao {
  /// <summary>Marca vários itens de uma lista (clientes do filtro...). Nenhum marcado é uma resposta válida ("qualquer").</summary>
  public class FSelecionaMultiplosItens : GenericFormModal {
    internal TextBox tbBusca;
    internal CheckBox cbTudo;
    internal CheckedListBox lista;
    internal Button btOk;
    internal Button btCancelar;

    private readonly ExtendedSelectableList itens;
    private readonly bool[] marcados;
    private readonly List<int> visiveis = new List<int>();
    private bool preenchendo;

    /// <summary>Os ids marcados, na ordem da lista; preenchido ao confirmar.</summary>
    public List<int> IdsSelecionados { get; private set; }

    public FSelecionaMultiplosItens(string titulo, ExtendedSelectableList itens, List<int> idsSelecionados) {
      this.itens = itens ?? new ExtendedSelectableList();
      var ids = new HashSet<int>(idsSelecionados ?? new List<int>());
      marcados = this.itens.Select(i => idsSelecionados != null ? ids.Contains(i.Id) : i.Selected).ToArray();

      Text = string.IsNullOrEmpty(titulo) ? "Selecionar itens" : titulo;
      ClientSize = new Size(360, 420);
      MinimizeBox = false;
      MaximizeBox = false;

      lista = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
      tbBusca = new TextBox { Dock = DockStyle.Top };
      cbTudo = new CheckBox { Dock = DockStyle.Top, Text = "(Selecionar tudo)", Checked = marcados.Length > 0 && marcados.All(m => m) };
      btOk = new Button { Text = "OK" };
      btCancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel };
      var botoes = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
      botoes.Controls.Add(btCancelar);
      botoes.Controls.Add(btOk);

      Controls.Add(lista);
      Controls.Add(cbTudo);
      Controls.Add(tbBusca);
      Controls.Add(botoes);
      AcceptButton = btOk;
      CancelButton = btCancelar;

      tbBusca.TextChanged += (s, e) => preenche();
      cbTudo.CheckedChanged += cbTudo_CheckedChanged;
      btOk.Click += btOk_Click;
      preenche();
    }

    /// <summary>Guarda as marcas dos itens mostrados e mostra os que contêm o texto buscado.</summary>
    private void preenche() {
      guardaMarcacoes();
      preenchendo = true;
      lista.BeginUpdate();
      lista.Items.Clear();
      visiveis.Clear();
      var busca = tbBusca.Text.Trim();
      for (var i = 0; i < itens.Count; i++) {
        var caption = itens[i].Caption ?? "";
        if (busca.Length > 0 && caption.IndexOf(busca, StringComparison.CurrentCultureIgnoreCase) < 0) continue;
        visiveis.Add(i);
        lista.Items.Add(caption, marcados[i]);
      }
      lista.EndUpdate();
      preenchendo = false;
    }

    private void guardaMarcacoes() {
      if (preenchendo) return;
      for (var i = 0; i < visiveis.Count && i < lista.Items.Count; i++)
        marcados[visiveis[i]] = lista.GetItemChecked(i);
    }

    private void cbTudo_CheckedChanged(object sender, EventArgs e) {
      for (var i = 0; i < lista.Items.Count; i++)
        lista.SetItemChecked(i, cbTudo.Checked);
    }

    private void btOk_Click(object sender, EventArgs e) {
      guardaMarcacoes();
      for (var i = 0; i < itens.Count; i++)
        itens[i].Selected = marcados[i];
      IdsSelecionados = itens.Where(i => i.Selected).Select(i => i.Id).Distinct().ToList();
      Fecha(true);
    }
  }
}
