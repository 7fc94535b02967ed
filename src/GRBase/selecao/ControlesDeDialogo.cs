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

    /// <summary>Põe no painel de campos o rótulo e o seu controle, que ocupa a célula ao lado.</summary>
    public static void AdicionaCampo(TableLayoutPanel campos, string rotulo, Control controle) {
      campos.Controls.Add(new Label { Text = rotulo, AutoSize = true, Anchor = AnchorStyles.Left });
      controle.Dock = DockStyle.Fill;
      campos.Controls.Add(controle);
    }

    /// <summary>A caixa de texto com os seus botões à direita (selecionar, limpar...).</summary>
    public static Control CaixaComBotoes(TextBox caixa, params Button[] botoes) {
      var painel = new TableLayoutPanel { ColumnCount = botoes.Length + 1, Height = caixa.Height + 6, Margin = new Padding(0) };
      painel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
      caixa.Dock = DockStyle.Fill;
      painel.Controls.Add(caixa);
      foreach (var b in botoes) {
        painel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
        painel.Controls.Add(b);
      }
      return painel;
    }
  }
}
