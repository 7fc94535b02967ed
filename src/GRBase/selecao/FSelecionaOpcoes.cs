using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Domain.selectable;
using GRBase.generico;

namespace GRBase.selecao {
  /// <summary>Auto-filtro de coluna: marca as opções que ficam visíveis. Só altera a lista ao confirmar.</summary>
  public class FSelecionaOpcoes : GenericFormModal {
    internal TextBox tbBusca;
    internal CheckBox cbTudo;
    internal CheckedListBox lista;
    internal Button btOk;
    internal Button btCancelar;

    private readonly SelectableList opcoes;
    private readonly bool isSelecaoObrigatoria;
    private readonly bool[] marcados;
    private readonly List<int> visiveis = new List<int>();
    private bool preenchendo;

    public FSelecionaOpcoes(SelectableList opcoes, bool isSelecaoObrigatoria) {
      this.opcoes = opcoes;
      this.isSelecaoObrigatoria = isSelecaoObrigatoria;
      marcados = opcoes.Select(o => o.Selected).ToArray();

      Text = "Selecionar opções";
      ClientSize = new Size(320, 400);
      MinimizeBox = false;
      MaximizeBox = false;

      lista = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
      tbBusca = new TextBox { Dock = DockStyle.Top };
      cbTudo = new CheckBox { Dock = DockStyle.Top, Text = "(Selecionar tudo)", Checked = marcados.All(m => m) };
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

    /// <summary>Guarda as marcas das opções mostradas e mostra as que contêm o texto buscado.</summary>
    private void preenche() {
      guardaMarcacoes();
      preenchendo = true;
      lista.BeginUpdate();
      lista.Items.Clear();
      visiveis.Clear();
      var busca = tbBusca.Text.Trim();
      for (var i = 0; i < opcoes.Count; i++) {
        var caption = opcoes[i].Caption ?? "";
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
      if (isSelecaoObrigatoria && !marcados.Any(m => m)) {
        showMessage("Selecione ao menos uma opção.");
        return;
      }
      for (var i = 0; i < opcoes.Count; i++)
        opcoes[i].Selected = marcados[i];
      Fecha(true);
    }
  }
}
