using System.Windows.Forms;

namespace GRBase.selecao {
  /// <summary>Peças comuns dos diálogos montados em código.</summary>
  public static class ControlesDeDialogo {
    /// <summary>Grade somente leitura que ocupa o diálogo, uma linha inteira selecionada por vez;
    /// cada coluna é (nome, título, peso na largura).</summary>
    public static DataGridView GradeSomenteLeitura(params (string nome, string titulo, float peso)[] colunas) {
      var grid = new DataGridView {
        Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
        AllowUserToResizeRows = false, RowHeadersVisible = false, MultiSelect = false,
        SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
      };
      foreach (var c in colunas)
        grid.Columns[grid.Columns.Add(c.nome, c.titulo)].FillWeight = c.peso;
      return grid;
    }

    /// <summary>Barra de botões no rodapé, alinhados à direita: o primeiro fica na ponta direita.</summary>
    public static FlowLayoutPanel BarraDeBotoes(params Button[] botoes) {
      var barra = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
      foreach (var b in botoes)
        barra.Controls.Add(b);
      return barra;
    }

    /// <summary>Põe no rodapé do diálogo os botões OK (Enter) e Cancelar (Esc). Chamar depois de pôr os outros controles,
    /// para o rodapé ficar embaixo deles.</summary>
    public static void PoeOkCancelar(Form dialogo, out Button ok, out Button cancelar) {
      ok = new Button { Text = "OK" };
      cancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel };
      dialogo.Controls.Add(BarraDeBotoes(cancelar, ok));
      dialogo.AcceptButton = ok;
      dialogo.CancelButton = cancelar;
    }
  }
}
