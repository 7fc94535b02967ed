/*
 * Lets the user tick companies for a filter. The constructor drops null entries and adds one check
 * item per company in the same order, ticked when its Id is in idsSelecionados. "(Selecionar
 * tudo)" starts ticked only when every company is preselected. On OK, EmpresasSelecionadas is
 * rebuilt from the ticked items and Fecha(true) is called, even when the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.generico;

namespace GRBase.selecao {
  /// <summary>Marca as empresas de um filtro. Nenhuma marcada é uma resposta válida ("qualquer").</summary>
  public class FSelecionaEmpresas : GenericFormModal {
    internal CheckBox cbTudo;
    internal CheckedListBox lista;
    internal Button btOk;
    internal Button btCancelar;

    private readonly List<EmpresaDTO> empresas;

    /// <summary>As empresas marcadas, na ordem da lista; preenchido ao confirmar.</summary>
    public List<EmpresaDTO> EmpresasSelecionadas { get; private set; }

    public FSelecionaEmpresas(List<EmpresaDTO> empresas, List<int> idsSelecionados) {
      // Null arguments become empty lists, and removing nulls keeps list item i and empresas[i]
      // the same company.
      this.empresas = (empresas ?? new List<EmpresaDTO>()).Where(e => e != null).ToList();
      var ids = new HashSet<int>(idsSelecionados ?? new List<int>());

      Text = "Selecionar empresas";
      ClientSize = new Size(360, 360);
      MinimizeBox = false;
      MaximizeBox = false;

      lista = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
      foreach (var empresa in this.empresas)
        lista.Items.Add(empresa.Nome ?? "", ids.Contains(empresa.Id));
      cbTudo = new CheckBox {
        Dock = DockStyle.Top, Text = "(Selecionar tudo)",
        Checked = this.empresas.Count > 0 && this.empresas.All(e => ids.Contains(e.Id))
      };

      Controls.Add(lista);
      Controls.Add(cbTudo);
      ControlesDeDialogo.PoeOkCancelar(this, out btOk, out btCancelar);

      cbTudo.CheckedChanged += cbTudo_CheckedChanged;
      btOk.Click += btOk_Click;
    }

    /// <summary>
    /// Ticking or unticking the box sets every item, but ticking items by hand does not change the
    /// box.
    /// </summary>
    private void cbTudo_CheckedChanged(object sender, EventArgs e) {
      for (var i = 0; i < lista.Items.Count; i++)
        lista.SetItemChecked(i, cbTudo.Checked);
    }

    private void btOk_Click(object sender, EventArgs e) {
      EmpresasSelecionadas = new List<EmpresaDTO>();
      for (var i = 0; i < empresas.Count; i++)
        if (lista.GetItemChecked(i)) EmpresasSelecionadas.Add(empresas[i]);
      Fecha(true);
    }
  }
}
