/*
 * Edits a filter period in place; each end has a date picker whose checkbox maps to the period's
 * matching Considerar flag. The constructor copies the DTO's dates and flags into the pickers. The
 * OK handler checks the order and then writes all four values back into the same object before
 * Fecha(true). Cancel leaves the object untouched, and an unchecked end still has its picker date
 * written back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.selecao;

namespace GRBase.generico {
  /// <summary>Edita um período de filtro: cada ponta pode ficar em branco (caixa desmarcada = não considerar).
  /// O período só é alterado ao confirmar.</summary>
  public class FEditaPeriodo : GenericFormModal {
    internal DateTimePicker dtInicial;
    internal DateTimePicker dtFinal;
    internal Button btOk;
    internal Button btCancelar;

    /// <summary>
    /// The same instance the caller passed in, kept by reference; it is written only in btOk_Click.
    /// </summary>
    private readonly BasicPeriodoDTO periodo;

    public FEditaPeriodo(BasicPeriodoDTO periodo) {
      this.periodo = periodo ?? throw new ArgumentNullException(nameof(periodo));

      Text = "Período";
      ClientSize = new Size(300, 120);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MinimizeBox = false;
      MaximizeBox = false;

      var lbInicial = new Label { Text = "De:", Location = new Point(12, 18), AutoSize = true };
      dtInicial = new DateTimePicker {
        Format = DateTimePickerFormat.Short, ShowCheckBox = true, Location = new Point(70, 14), Width = 140
      };
      var lbFinal = new Label { Text = "Até:", Location = new Point(12, 50), AutoSize = true };
      dtFinal = new DateTimePicker {
        Format = DateTimePickerFormat.Short, ShowCheckBox = true, Location = new Point(70, 46), Width = 140
      };
      dtInicial.Value = data(periodo.DataInicial);
      dtInicial.Checked = periodo.ConsiderarDataInicial;
      dtFinal.Value = data(periodo.DataFinal);
      dtFinal.Checked = periodo.ConsiderarDataFinal;

      Controls.Add(lbInicial);
      Controls.Add(dtInicial);
      Controls.Add(lbFinal);
      Controls.Add(dtFinal);
      ControlesDeDialogo.PoeOkCancelar(this, out btOk, out btCancelar);

      btOk.Click += btOk_Click;
    }

    /// <summary>Aceita a data do período seja ela DateTime ou DateTime?; sem data, hoje.</summary>
    private static DateTime data(DateTime? valor) {
      // Null becomes today, and the day is kept inside the range DateTimePicker supports. A date
      // below the minimum becomes the day after the minimum's date, and one above the maximum
      // becomes the maximum's date.
      var d = (valor ?? DateTime.Today).Date;
      if (d < DateTimePicker.MinimumDateTime) return DateTimePicker.MinimumDateTime.Date.AddDays(1);
      if (d > DateTimePicker.MaximumDateTime) return DateTimePicker.MaximumDateTime.Date;
      return d;
    }

    private void btOk_Click(object sender, EventArgs e) {
      var inicial = dtInicial.Value.Date;
      var final = dtFinal.Value.Date;
      // The order check runs only when both ends are checked. A start on the 20th with an end on
      // the 10th is rejected only with both boxes ticked.
      if (dtInicial.Checked && dtFinal.Checked && inicial > final) {
        showMessage("A data inicial não pode ser posterior à data final.");
        return;
      }
      periodo.ConsiderarDataInicial = dtInicial.Checked;
      periodo.ConsiderarDataFinal = dtFinal.Checked;
      periodo.DataInicial = inicial;
      periodo.DataFinal = final;
      Fecha(true);
    }
  }
}
