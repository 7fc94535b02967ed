/*
 * Blocks keystrokes that the options and the current culture's number format don't allow, in a
 * right-aligned text box.
 */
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
      // Selected text is left out, so typing over a selection is judged on what would remain.
      var restante = Text.Remove(SelectionStart, SelectionLength);
      var separador = restante.IndexOf(f.NumberDecimalSeparator, System.StringComparison.Ordinal);
      // A digit after the decimal separator needs a free decimal place: with a comma separator and
      // two places, "12,34" refuses a digit at the end but takes one before the comma; a second
      // separator is refused.
      var aceita = (char.IsDigit(e.KeyChar) && (separador < 0 || SelectionStart <= separador || restante.Length - separador - 1 < AllowedDecimalPlaces))
                   || char.IsControl(e.KeyChar)
                   || (AllowedDecimalPlaces > 0 && c == f.NumberDecimalSeparator && separador < 0)
                   || (AllowGroupSeparator && c == f.NumberGroupSeparator)
                   || (AllowNegative && c == f.NegativeSign)
                   || (AllowSpace && e.KeyChar == ' ');
      if (!aceita) e.Handled = true;
    }
  }
}
