/*
 * Checks that RegisterAutocomplete leaves all items listed below three typed letters, filters them
 * by substring from three letters on, and widens the list again when the text gets shorter.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace QuateVel.Tests {
  public class ComboBoxFacilitiesTests {
    [Fact]
    public void SugereOsItensQueContemOTextoAPartirDeTresLetrasEEstreitaAoDigitarMais() {
      var fonte = new[] { "Mensalidade fixa", "Valor fixo - anual", "Valor fixo - trimestral", "Orçamento" };
      var combo = new ComboBox { Text = "fi" };
      ComboBoxFacilities.RegisterAutocomplete(combo, fonte);
      // "fi" has two letters, so all four items stay, including "Orçamento", which does not
      // contain "fi".
      Assert.Equal(4, combo.Items.Count);
      combo.Text = "fixo";
      ComboBoxFacilities.RegisterAutocomplete(combo, fonte);
      Assert.Equal(2, combo.Items.Count);
      combo.Text = "fixo - tri";
      ComboBoxFacilities.RegisterAutocomplete(combo, fonte);
      Assert.Equal(new[] { "Valor fixo - trimestral" }, combo.Items.Cast<string>());
      combo.Text = "fix";
      ComboBoxFacilities.RegisterAutocomplete(combo, fonte);
      // "fix" matches "Mensalidade fixa" and both "Valor fixo" items, so the list grows from one
      // back to three.
      Assert.Equal(3, combo.Items.Count);
    }
  }
}
