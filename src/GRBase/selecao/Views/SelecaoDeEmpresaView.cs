using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.Caches;
using GRBase.generico;

namespace GRBase.selecao.Views {
  /// <summary>Busca e seleção de uma das empresas ativas.</summary>
  public class SelecaoDeEmpresaView : GenericFormModal {
    internal TextBox tbBusca;
    internal DataGridView grid;
    internal Button btOk;
    internal Button btCancelar;

    private readonly List<EmpresaDTO> empresas;

    public EmpresaDTO EmpresaSelecionada { get; private set; }

    public SelecaoDeEmpresaView() {
      empresas = Cache.EmpresaCache.EmpresasAtivas ?? new List<EmpresaDTO>();

      Text = "Selecionar empresa";
      ClientSize = new Size(560, 360);
      MinimizeBox = false;
      MaximizeBox = false;

      grid = new DataGridView {
        Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
        AllowUserToResizeRows = false, RowHeadersVisible = false, MultiSelect = false,
        SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
      };
      grid.Columns.Add("Id", "Código");
      grid.Columns.Add("Nome", "Nome");
      grid.Columns.Add("RazaoSocial", "Razão social");
      grid.Columns["Id"].FillWeight = 15;
      grid.Columns["Nome"].FillWeight = 40;
      grid.Columns["RazaoSocial"].FillWeight = 45;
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
      foreach (var empresa in empresas) {
        if (busca.Length > 0 && !contem(empresa.Nome, busca) && !contem(empresa.RazaoSocial, busca) && !contem(empresa.Id.ToString(), busca))
          continue;
        var i = grid.Rows.Add(empresa.Id, empresa.Nome, empresa.RazaoSocial);
        grid.Rows[i].Tag = empresa;
      }
      if (grid.Rows.Count > 0)
        grid.CurrentCell = grid.Rows[0].Cells["Nome"];
    }

    private static bool contem(string texto, string busca) =>
      texto != null && texto.IndexOf(busca, StringComparison.CurrentCultureIgnoreCase) >= 0;

    private void confirma() {
      var linha = grid.CurrentRow ?? (grid.SelectedRows.Count > 0 ? grid.SelectedRows[0] : null);
      if (linha == null || !(linha.Tag is EmpresaDTO empresa)) {
        showInfo("Selecione uma empresa.");
        return;
      }
      EmpresaSelecionada = empresa;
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
