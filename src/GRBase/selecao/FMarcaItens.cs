using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GRBase.generico;

namespace GRBase.selecao {
  /// <summary>Marca itens de uma lista com busca e "(Selecionar tudo)". As marcas ficam em <see cref="marcados"/>
  /// (uma por item, inclusive dos escondidos pela busca); o OK as passa a <see cref="Confirma"/>.</summary>
  public abstract class FMarcaItens : GenericFormModal {
    internal TextBox tbBusca;
    internal CheckBox cbTudo;
    internal CheckedListBox lista;
    internal Button btOk;
    internal Button btCancelar;

    private readonly string[] legendas;
    protected readonly bool[] marcados;
    private readonly List<int> visiveis = new List<int>();
    private bool preenchendo;

    /// <param name="tudoSeVazio">Se "(Selecionar tudo)" começa marcado quando não há itens.</param>
    protected FMarcaItens(string titulo, Size tamanho, IEnumerable<string> legendas, IEnumerable<bool> marcados, bool tudoSeVazio) {
      this.legendas = legendas.Select(l => l ?? "").ToArray();
      this.marcados = marcados.ToArray();

      Text = titulo;
      ClientSize = tamanho;
      MinimizeBox = false;
      MaximizeBox = false;

      lista = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
      tbBusca = new TextBox { Dock = DockStyle.Top };
      cbTudo = new CheckBox {
        Dock = DockStyle.Top, Text = "(Selecionar tudo)", Checked = (tudoSeVazio || this.marcados.Length > 0) && this.marcados.All(m => m)
      };

      Controls.Add(lista);
      Controls.Add(cbTudo);
      Controls.Add(tbBusca);
      ControlesDeDialogo.PoeOkCancelar(this, out btOk, out btCancelar);

      tbBusca.TextChanged += (s, e) => preenche();
      cbTudo.CheckedChanged += cbTudo_CheckedChanged;
      btOk.Click += btOk_Click;
      preenche();
    }

    /// <summary>Aplica as marcas e fecha o diálogo (ou avisa e o deixa aberto).</summary>
    protected abstract void Confirma();

    /// <summary>Guarda as marcas dos itens mostrados e mostra os que contêm o texto buscado.</summary>
    private void preenche() {
      guardaMarcacoes();
      preenchendo = true;
      lista.BeginUpdate();
      lista.Items.Clear();
      visiveis.Clear();
      var busca = tbBusca.Text.Trim();
      for (var i = 0; i < legendas.Length; i++) {
        if (busca.Length > 0 && legendas[i].IndexOf(busca, StringComparison.CurrentCultureIgnoreCase) < 0) continue;
        visiveis.Add(i);
        lista.Items.Add(legendas[i], marcados[i]);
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
      Confirma();
    }
  }
}
