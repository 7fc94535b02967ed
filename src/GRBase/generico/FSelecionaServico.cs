using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Domain.entity;

namespace GRBase.generico {
  /// <summary>Busca e seleção de um serviço ativo.</summary>
  public class FSelecionaServico : GenericFormModal {
    internal TextBox tbBusca;
    internal DataGridView grid;
    internal Button btOk;
    internal Button btCancelar;

    private readonly List<Servico> servicos;

    public Servico ServicoSelecionado { get; private set; }

    public FSelecionaServico(List<Servico> servicos) {
      this.servicos = (servicos ?? new List<Servico>()).Where(s => s.Ativo).ToList();

      Text = "Selecionar serviço";
      ClientSize = new Size(620, 420);
      MinimizeBox = false;
      MaximizeBox = false;

      grid = new DataGridView {
        Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
        AllowUserToResizeRows = false, RowHeadersVisible = false, MultiSelect = false,
        SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
      };
      grid.Columns.Add("Id", "Código");
      grid.Columns.Add("Nome", "Nome");
      grid.Columns.Add("AbreviaturaDaUnidadeDeMedida", "Unidade");
      grid.Columns["Id"].FillWeight = 15;
      grid.Columns["Nome"].FillWeight = 65;
      grid.Columns["AbreviaturaDaUnidadeDeMedida"].FillWeight = 20;
      tbBusca = new TextBox { Dock = DockStyle.Top };
      btOk = new Button { Text = "OK" };
      btCancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel };
      var botoes = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
      botoes.Controls.Add(btCancelar);
      botoes.Controls.Add(btOk);

      Controls.Add(grid);
      Controls.Add(tbBusca);
      Controls.Add(botoes);
      AcceptButton = btOk;
      CancelButton = btCancelar;

      tbBusca.TextChanged += (s, e) => preenche();
      grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) confirma(); };
      btOk.Click += (s, e) => confirma();
      preenche();
    }

    private void preenche() {
      var busca = tbBusca.Text.Trim();
      grid.Rows.Clear();
      foreach (var s in servicos) {
        if (busca.Length > 0 && !contem(s.Nome, busca) && !contem(s.AbreviaturaDaUnidadeDeMedida, busca) && !contem(s.Id.ToString(), busca))
          continue;
        var i = grid.Rows.Add(s.Id, s.Nome, s.AbreviaturaDaUnidadeDeMedida);
        grid.Rows[i].Tag = s;
      }
      if (grid.Rows.Count > 0)
        grid.CurrentCell = grid.Rows[0].Cells["Nome"];
    }

    private static bool contem(string texto, string busca) =>
      texto != null && texto.IndexOf(busca, StringComparison.CurrentCultureIgnoreCase) >= 0;

    private void confirma() {
      var linha = grid.CurrentRow ?? (grid.SelectedRows.Count > 0 ? grid.SelectedRows[0] : null);
      if (linha == null || !(linha.Tag is Servico servico)) {
        showInfo("Selecione um registro.");
        return;
      }
      ServicoSelecionado = servico;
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
