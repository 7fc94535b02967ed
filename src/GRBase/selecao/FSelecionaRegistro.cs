using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GRBase.generico;

namespace GRBase.selecao {
  /// <summary>Busca e seleção de um registro numa grade: a busca filtra, enquanto se digita, pelos textos da linha;
  /// Enter, clique duplo ou OK confirmam a linha atual. Todo seletor tem uma coluna "Nome", onde fica o cursor.</summary>
  public abstract class FSelecionaRegistro<T> : GenericFormModal where T : class {
    internal TextBox tbBusca;
    internal DataGridView grid;
    internal Button btOk;
    internal Button btCancelar;

    private readonly List<T> registros;

    /// <summary>O aviso quando se confirma sem linha selecionada.</summary>
    protected string mensagemSemSelecao = "Selecione um registro.";

    /// <summary>O registro escolhido; vale depois de confirmar.</summary>
    protected T Selecionado { get; private set; }

    protected FSelecionaRegistro(string titulo, Size tamanho, IEnumerable<T> registros, params (string nome, string titulo, float peso)[] colunas) {
      this.registros = registros?.ToList() ?? new List<T>();

      Text = titulo;
      ClientSize = tamanho;
      MinimizeBox = false;
      MaximizeBox = false;

      grid = ControlesDeDialogo.GradeSomenteLeitura(colunas);
      tbBusca = new TextBox { Dock = DockStyle.Top };

      Controls.Add(grid);
      Controls.Add(tbBusca);
      ControlesDeDialogo.PoeOkCancelar(this, out btOk, out btCancelar);

      tbBusca.TextChanged += (s, e) => preenche();
      grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) confirma(); };
      btOk.Click += (s, e) => confirma();
      preenche();
    }

    /// <summary>Os valores das colunas para o registro, na ordem delas.</summary>
    protected abstract object[] Linha(T registro);

    /// <summary>Um texto que a busca também encontra sem estar na linha (nulo: nenhum).</summary>
    protected virtual string TextoOculto(T registro) => null;

    private void preenche() {
      var busca = tbBusca.Text.Trim();
      grid.Rows.Clear();
      foreach (var r in registros) {
        var valores = Linha(r);
        if (busca.Length > 0 && !valores.Select(v => v?.ToString()).Append(TextoOculto(r)).Any(t => contem(t, busca)))
          continue;
        grid.Rows[grid.Rows.Add(valores)].Tag = r;
      }
      if (grid.Rows.Count > 0)
        grid.CurrentCell = grid.Rows[0].Cells["Nome"];
    }

    private static bool contem(string texto, string busca) =>
      texto != null && texto.IndexOf(busca, StringComparison.CurrentCultureIgnoreCase) >= 0;

    private void confirma() {
      var linha = grid.CurrentRow ?? (grid.SelectedRows.Count > 0 ? grid.SelectedRows[0] : null);
      if (!(linha?.Tag is T registro)) {
        showInfo(mensagemSemSelecao);
        return;
      }
      Selecionado = registro;
      Fecha(true);
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
      if (keyData == Keys.Enter && (grid.ContainsFocus || tbBusca.Focused)) {
        confirma();
        return true;
      }
      if (keyData == Keys.Escape) {
        Fecha(false);
        return true;
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }
  }
}
