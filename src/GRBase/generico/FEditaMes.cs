/*
 * Asks for a month and a year and reduces the answer to the first day of that month. The
 * constructor normalizes the incoming date into Data and positions the month list and the year
 * spinner from it. The OK handler rebuilds Data from the two controls and calls Fecha(true), so
 * after Cancel Data keeps the normalized start.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GRBase.selecao;

namespace GRBase.generico {
  /// <summary>Pede um mês e ano (por exemplo, o mês de competência); a data devolvida é o primeiro dia do mês.</summary>
  public class FEditaMes : GenericFormModal {
    internal ComboBox cbMes;
    internal NumericUpDown nuAno;
    internal Button btOk;
    internal Button btCancelar;

    /// <summary>O primeiro dia do mês escolhido; vale depois de confirmar.</summary>
    public DateTime Data { get; private set; }

    public FEditaMes(DateTime data) {
      // DateTime.MinValue counts as no date and falls back to today; any day is then moved to day
      // 1, so the 17th of March becomes the 1st of March of the same year.
      var valor = data == DateTime.MinValue ? DateTime.Today : data;
      Data = new DateTime(valor.Year, valor.Month, 1);

      Text = "Mês";
      ClientSize = new Size(280, 90);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MinimizeBox = false;
      MaximizeBox = false;

      var lbMes = new Label { Text = "Mês:", Location = new Point(12, 18), AutoSize = true };
      cbMes = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(50, 14), Width = 120 };
      // Month names come from the Brazilian Portuguese culture and are title-cased, so list index
      // 0 is January and index + 1 is the month number used on OK.
      var nomes = CultureInfo.GetCultureInfo("pt-BR").DateTimeFormat.MonthNames;
      for (var m = 0; m < 12; m++)
        cbMes.Items.Add(CultureInfo.GetCultureInfo("pt-BR").TextInfo.ToTitleCase(nomes[m]));
      cbMes.SelectedIndex = Data.Month - 1;
      // Data.Year must lie in 1900–2999, because NumericUpDown throws on a Value outside
      // Minimum..Maximum, which are set first in this initializer.
      nuAno = new NumericUpDown { Minimum = 1900, Maximum = 2999, Location = new Point(180, 14), Width = 80, Value = Data.Year };

      Controls.Add(lbMes);
      Controls.Add(cbMes);
      Controls.Add(nuAno);
      ControlesDeDialogo.PoeOkCancelar(this, out btOk, out btCancelar);

      btOk.Click += btOk_Click;
    }

    private void btOk_Click(object sender, EventArgs e) {
      if (cbMes.SelectedIndex < 0) {
        showMessage("Informe o mês!");
        return;
      }
      Data = new DateTime((int)nuAno.Value, cbMes.SelectedIndex + 1, 1);
      Fecha(true);
    }
  }
}
