/*
 * Lets the user choose which columns of a grid stay visible. The constructor snapshots the columns
 * into an array and adds one check item per column in the same order, checked when the column is
 * visible. On OK, item i sets colunas[i].Visible, and the whole collection is saved as preferences
 * under nomeDaTela before Fecha(true). Columns are touched only on OK, so Cancel changes nothing.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Facilities.classes;
using GRBase.generico;

namespace GRBase.selecao {
  /// <summary>Escolha das colunas visíveis de uma grade; a escolha fica nas preferências do usuário.</summary>
  public class FSelecionaColunas : GenericFormModal {
    internal CheckedListBox lista;
    internal Button btOk;
    internal Button btCancelar;

    private readonly string nomeDaTela;
    /// <summary>
    /// Index i here matches list item i; the original collection is kept separately because the
    /// preferences are saved from it.
    /// </summary>
    private readonly DataGridViewColumn[] colunas;
    private readonly DataGridViewColumnCollection colecao;

    public FSelecionaColunas(string nomeDaTela, DataGridViewColumnCollection colunas) {
      this.nomeDaTela = nomeDaTela;
      colecao = colunas;
      this.colunas = colunas.Cast<DataGridViewColumn>().ToArray();

      Text = "Selecionar colunas";
      ClientSize = new Size(320, 420);
      MinimizeBox = false;
      MaximizeBox = false;

      lista = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
      btOk = new Button { Text = "OK" };
      btCancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel };
      var botoes = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
      botoes.Controls.Add(btCancelar);
      botoes.Controls.Add(btOk);

      Controls.Add(lista);
      Controls.Add(botoes);
      AcceptButton = btOk;
      CancelButton = btCancelar;

      foreach (var c in this.colunas) {
        // A blank header falls back to the column name, and line breaks are removed so that a
        // two-line header shows as one line.
        var titulo = string.IsNullOrWhiteSpace(c.HeaderText) ? c.Name : c.HeaderText;
        lista.Items.Add((titulo ?? "").Replace("\r", "").Replace("\n", " "), c.Visible);
      }
      btOk.Click += btOk_Click;
    }

    private void btOk_Click(object sender, EventArgs e) {
      // At least one column must stay visible; with none checked, the dialog stays open.
      if (lista.CheckedIndices.Count == 0) {
        showMessage("Selecione ao menos uma coluna.");
        return;
      }
      // If saving fails, the visibility already applied to the grid stays, and the dialog remains
      // open showing the error.
      try {
        for (var i = 0; i < colunas.Length; i++)
          colunas[i].Visible = lista.GetItemChecked(i);
        PreferenciasDeColunasCache.SalvaPreferencias(nomeDaTela, colecao);
        Fecha(true);
      }
      catch (Exception ex) {
        showMessage(ex);
      }
    }
  }
}
