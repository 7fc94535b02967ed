/*
 * Asks for a single date in a modal dialog, optionally limited to a range. The constructor clamps
 * the starting date into the picker's limits and stores it in Data. The OK handler overwrites Data
 * with the picked day, time stripped, and calls Fecha(true), so after Cancel Data still holds the
 * clamped start.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GRBase.selecao;

namespace GRBase.generico {
  /// <summary>Pede uma data, opcionalmente entre uma mínima e uma máxima.</summary>
  public class FEditaData : GenericFormModal {
    internal DateTimePicker dtData;
    internal Button btOk;
    internal Button btCancelar;

    /// <summary>A data escolhida (sem hora); vale depois de confirmar.</summary>
    public DateTime Data { get; private set; }

    public FEditaData(DateTime data, DateTime? dataMinima, DateTime? dataMaxima) {
      Text = "Data";
      ClientSize = new Size(260, 90);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MinimizeBox = false;
      MaximizeBox = false;

      var lbData = new Label { Text = "Data:", Location = new Point(12, 18), AutoSize = true };
      dtData = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(70, 14), Width = 140 };
      if (dataMinima.HasValue) dtData.MinDate = dataMinima.Value.Date;
      if (dataMaxima.HasValue) dtData.MaxDate = dataMaxima.Value.Date;
      // Clamping is needed because DateTimePicker throws when Value lies outside MinDate..MaxDate;
      // for example, a start on the 10th with a minimum on the 15th opens on the 15th.
      var valor = data.Date;
      if (valor < dtData.MinDate) valor = dtData.MinDate;
      if (valor > dtData.MaxDate) valor = dtData.MaxDate.Date;
      dtData.Value = valor;
      Data = valor;

      Controls.Add(lbData);
      Controls.Add(dtData);
      ControlesDeDialogo.PoeOkCancelar(this, out btOk, out btCancelar);

      btOk.Click += btOk_Click;
    }

    private void btOk_Click(object sender, EventArgs e) {
      Data = dtData.Value.Date;
      Fecha(true);
    }
  }
}
