/*
 * Shows a fixed-size WinForms modal dialog for changing the materials and services values of a
 * billable item, backed by ValoresDeFaturavelViewModel. The bindings are attached only when the
 * form loads. The two editable boxes write into the view model on validation, and the total is a
 * read-only display. OK validates the boxes, so their values reach the view model, and then calls
 * SalvaAlteracao.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.components;
using GRBase.generico;
using QuateVel.ViewModels;
using static GRBase.selecao.ControlesDeDialogo;

namespace QuateVel.Views {
  /// <summary>"Alterar valores" de um faturável: materiais e serviços editáveis, total calculado.</summary>
  public class ValoresDeFaturavelView : GenericFormModal {
    private readonly ValoresDeFaturavelViewModel viewModel;
    private readonly TableLayoutPanel campos = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(8) };
    internal readonly NumericTextBox tbValorMateriais = new NumericTextBox { AllowedDecimalPlaces = 2, AllowGroupSeparator = true };
    internal readonly NumericTextBox tbValorServicos = new NumericTextBox { AllowedDecimalPlaces = 2, AllowGroupSeparator = true };
    /// <summary>
    /// Never typed into or tabbed to; only the binding fills it.
    /// </summary>
    internal readonly NumericTextBox tbValorTotal = new NumericTextBox { ReadOnly = true, TabStop = false };
    internal readonly Button btOk = new Button { Text = "OK", Width = 90 };
    /// <summary>
    /// Cancel closes the form with DialogResult.Cancel. OK has no DialogResult of its own, so it
    /// does not close the form by itself.
    /// </summary>
    internal readonly Button btCancelar = new Button { Text = "Cancelar", Width = 90, DialogResult = DialogResult.Cancel };

    public ValoresDeFaturavelView(ValoresDeFaturavelDTO valores) {
      viewModel = new ValoresDeFaturavelViewModel(this, valores);
      Text = "Alterar valores do faturável";
      ClientSize = new System.Drawing.Size(340, 150);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MinimizeBox = false;
      MaximizeBox = false;
      AcceptButton = btOk;
      CancelButton = btCancelar;

      campos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45));
      campos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55));
      AdicionaCampo(campos, "Valor dos materiais", tbValorMateriais);
      AdicionaCampo(campos, "Valor dos serviços", tbValorServicos);
      AdicionaCampo(campos, "Valor total", tbValorTotal);

      var rodape = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
      rodape.Controls.AddRange(new Control[] { btCancelar, btOk });
      Controls.Add(rodape);
      Controls.Add(campos);

      tbValorMateriais.Validating += numericTextBox_Validating;
      tbValorServicos.Validating += numericTextBox_Validating;
      // ValidateChildren runs first so the OnValidation bindings push the typed values into the
      // view model before SalvaAlteracao reads them. Pressing Enter through AcceptButton leaves
      // focus in the box, so no validation would happen otherwise.
      btOk.Click += (s, e) => { ValidateChildren(); viewModel.SalvaAlteracao(); };
      Load += (s, e) => AtribuiDataBindings();
    }

    public override void AtribuiDataBindings() {
      // Formatting is on: values show with two decimals and group separators in the current
      // culture, and the source is written only when the box validates.
      tbValorMateriais.DataBindings.Add("Text", viewModel, "ValorMateriais", true, DataSourceUpdateMode.OnValidation, null, "#,##0.00");
      tbValorServicos.DataBindings.Add("Text", viewModel, "ValorServicos", true, DataSourceUpdateMode.OnValidation, null, "#,##0.00");
      tbValorTotal.DataBindings.Add("Text", viewModel, "ValorTotal", true, DataSourceUpdateMode.Never, null, "#,##0.00");
    }

    private void numericTextBox_Validating(object sender, CancelEventArgs e) {
      var caixa = (NumericTextBox)sender;
      // A blank box becomes "0", so clearing a field gives zero rather than an empty text that
      // cannot be converted to a number.
      if (caixa.Text == null || caixa.Text.Trim().Length == 0) caixa.Text = "0";
    }
  }
}
