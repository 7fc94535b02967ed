/*
 * Builds a fixed-size modal dialog with two drop-down lists, paper and orientation, each starting
 * on its first entry. The caller reads the two public combo boxes after the dialog closes. OK is
 * given DialogResult.OK, so it closes the dialog with that result without any click handler.
 * Cancel gets its result from the shared footer.
 */
using System.Drawing;
using System.Windows.Forms;
using GRBase.selecao;

namespace GRBase.generico {
  /// <summary>Papel e orientação da impressão. O chamador lê <see cref="cbPapel"/> (índice: 0 A4, 1 Carta, 2 Ofício)
  /// e <see cref="cbOrientacao"/> (texto "Retrato"/"Paisagem") depois do OK.</summary>
  public class FConfiguraImpressao : GenericFormModal {
    public ComboBox cbPapel;
    public ComboBox cbOrientacao;
    internal Button btOk;
    internal Button btCancelar;

    public FConfiguraImpressao() {
      Text = "Configurar impressão";
      ClientSize = new Size(280, 110);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MinimizeBox = false;
      MaximizeBox = false;

      var lbPapel = new Label { Text = "Papel:", Location = new Point(12, 17), AutoSize = true };
      cbPapel = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 14), Width = 170 };
      cbPapel.Items.AddRange(new object[] { "A4", "Carta", "Ofício" });
      // DropDownList style forbids typed text, so after this line the selection is always one of
      // the three entries; leaving it untouched means A4.
      cbPapel.SelectedIndex = 0;
      var lbOrientacao = new Label { Text = "Orientação:", Location = new Point(12, 47), AutoSize = true };
      cbOrientacao = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 44), Width = 170 };
      cbOrientacao.Items.AddRange(new object[] { "Retrato", "Paisagem" });
      cbOrientacao.SelectedIndex = 0;

      Controls.Add(lbPapel);
      Controls.Add(cbPapel);
      Controls.Add(lbOrientacao);
      Controls.Add(cbOrientacao);
      ControlesDeDialogo.PoeOkCancelar(this, out btOk, out btCancelar);
      btOk.DialogResult = DialogResult.OK;
    }
  }
}
