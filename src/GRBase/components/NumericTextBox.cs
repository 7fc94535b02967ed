using System.Globalization;
using System.Windows.Forms;

namespace GRBase.components {
  /// <summary>Caixa de texto que só aceita números (dígitos, separadores e sinal, conforme as opções).</summary>
  public class NumericTextBox : TextBox {
    public int AllowedDecimalPlaces { get; set; }
    public bool AllowGroupSeparator { get; set; }
    public bool AllowNegative { get; set; }
    public bool AllowSpace { get; set; }
    public string CustomFormat { get; set; }

    public NumericTextBox() {
      TextAlign = HorizontalAlignment.Right;
    }

    protected override void OnKeyPress(KeyPressEventArgs e) {
      base.OnKeyPress(e);
      var f = CultureInfo.CurrentCulture.NumberFormat;
      var c = e.KeyChar.ToString();
      var aceita = char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar)
                   || (AllowedDecimalPlaces > 0 && c == f.NumberDecimalSeparator)
                   || (AllowGroupSeparator && c == f.NumberGroupSeparator)
                   || (AllowNegative && c == f.NegativeSign)
                   || (AllowSpace && e.KeyChar == ' ');
      if (!aceita) e.Handled = true;
    }
  }
}
