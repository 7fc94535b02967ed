using System;
using System.Globalization;
using System.Windows.Forms;
using Infra.TypeExtension;

namespace GRBase.components {
  /// <summary>Campo de data (dd/MM/yyyy): uma caixa de texto que ocupa o controle, aceita dígitos e barras
  /// e, ao sair, completa o que foi digitado ("010225", "1/2/25", "01/02") como dd/MM/yyyy.</summary>
  public class DateTextBox : UserControl {
    public TextBox TextBox { get; }

    public DateTextBox() {
      TextBox = new TextBox { Dock = DockStyle.Fill, MaxLength = 10 };
      TextBox.KeyPress += (s, e) => {
        if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && e.KeyChar != '/') e.Handled = true;
      };
      TextBox.Leave += (s, e) => CompletaData();
      Controls.Add(TextBox);
      Size = new System.Drawing.Size(104, 21);
    }

    /// <summary>Reescreve o texto digitado como dd/MM/yyyy quando ele é uma data; deixa-o como está quando não é.</summary>
    private void CompletaData() {
      var texto = TextBox.Text;
      if (string.IsNullOrWhiteSpace(texto)) return;
      var data = texto.FormatAndParse();
      if (data == DateTime.MinValue) return;
      var completo = data.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
      if (completo != texto) TextBox.Text = completo;
    }
  }
}
