using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.generico;
using Infra.Service;

namespace GRBase.selecao {
  /// <summary>Busca e seleção de um cliente ou fornecedor.</summary>
  public class FSelecionaClienteFornecedor : GenericFormModal {
    internal TextBox tbBusca;
    internal DataGridView grid;
    internal Button btOk;
    internal Button btCancelar;

    private readonly List<ClienteFornecedorDTO> clientes;
    private readonly FormatadorDeCnpjCpf formatador = new FormatadorDeCnpjCpf();

    public ClienteFornecedorDTO ClienteFornecedorSelecionado { get; private set; }

    public FSelecionaClienteFornecedor(List<ClienteFornecedorDTO> clientes) {
      this.clientes = clientes ?? new List<ClienteFornecedorDTO>();

      Text = "Selecionar cliente/fornecedor";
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
      grid.Columns.Add("CpfCnpj", "CPF/CNPJ");
      grid.Columns["Id"].FillWeight = 15;
      grid.Columns["Nome"].FillWeight = 60;
      grid.Columns["CpfCnpj"].FillWeight = 25;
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
      foreach (var c in clientes) {
        var documento = formatador.Formata(c.CpfCnpj);
        if (busca.Length > 0 && !contem(c.Nome, busca) && !contem(c.CpfCnpj, busca) && !contem(documento, busca) && !contem(c.Id.ToString(), busca))
          continue;
        var i = grid.Rows.Add(c.Id, c.Nome, documento);
        grid.Rows[i].Tag = c;
      }
      if (grid.Rows.Count > 0)
        grid.CurrentCell = grid.Rows[0].Cells["Nome"];
    }

    private static bool contem(string texto, string busca) =>
      texto != null && texto.IndexOf(busca, StringComparison.CurrentCultureIgnoreCase) >= 0;

    private void confirma() {
      var linha = grid.CurrentRow ?? (grid.SelectedRows.Count > 0 ? grid.SelectedRows[0] : null);
      if (linha == null || !(linha.Tag is ClienteFornecedorDTO cliente)) {
        showInfo("Selecione um registro.");
        return;
      }
      ClienteFornecedorSelecionado = cliente;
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
