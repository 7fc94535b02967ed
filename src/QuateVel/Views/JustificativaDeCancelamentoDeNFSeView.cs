/*
 * A modal dialog for typing the cancellation reason of an NFS-e, bound to a view model that
 * supplies the character count shown below the text. The text binding writes on every change, so
 * the count follows typing. OK validates, shows the wait cursor and calls Finaliza, and the caller
 * reads Justificativa after the dialog closes.
 */
using System.Drawing;
using System.Windows.Forms;
using GRBase.generico;
using QuateVel.ViewModels;

namespace QuateVel.Views {
  /// <summary>Justificativa do cancelamento de uma NFS-e na prefeitura (IPM): de 15 a 100 caracteres.</summary>
  public class JustificativaDeCancelamentoDeNFSeView : GenericFormModal {
    private readonly JustificativaDeCancelamentoDeNFSeViewModel viewModel;
    /// <summary>
    /// With AcceptsReturn false, Enter triggers the OK button instead of inserting a line break.
    /// </summary>
    internal readonly TextBox tbJustificativa = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = false, Dock = DockStyle.Fill };
    internal readonly Label lbNumeroDeCaracteres = new Label { AutoSize = true, Anchor = AnchorStyles.Right };
    internal readonly Button btOk = new Button { Text = "OK", Width = 90 };
    internal readonly Button btCancelar = new Button { Text = "Cancelar", Width = 90, DialogResult = DialogResult.Cancel };

    /// <summary>O texto informado (sem os espaços das pontas), lido pelo chamador depois do OK.</summary>
    public string Justificativa => viewModel.Justificativa?.Trim();

    public JustificativaDeCancelamentoDeNFSeView() {
      viewModel = new JustificativaDeCancelamentoDeNFSeViewModel(this);
      Text = "Justificativa do cancelamento da NFS-e";
      ClientSize = new Size(460, 190);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MinimizeBox = false;
      MaximizeBox = false;
      AcceptButton = btOk;
      CancelButton = btCancelar;

      // Three rows: the label, the text box taking the remaining height, and the counter line. The
      // second column sizes itself to the counter.
      var campos = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3, Padding = new Padding(8) };
      campos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
      campos.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
      campos.RowStyles.Add(new RowStyle(SizeType.AutoSize));
      campos.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
      campos.RowStyles.Add(new RowStyle(SizeType.AutoSize));
      var rotulo = new Label { Text = "Motivo do cancelamento (de 15 a 100 caracteres):", AutoSize = true, Anchor = AnchorStyles.Left };
      campos.Controls.Add(rotulo, 0, 0);
      // The label and the text box span both columns so they use the full width.
      campos.SetColumnSpan(rotulo, 2);
      campos.Controls.Add(tbJustificativa, 0, 1);
      campos.SetColumnSpan(tbJustificativa, 2);
      campos.Controls.Add(new Label { Text = "Caracteres:", AutoSize = true, Anchor = AnchorStyles.Right }, 0, 2);
      campos.Controls.Add(lbNumeroDeCaracteres, 1, 2);

      var rodape = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
      rodape.Controls.AddRange(new Control[] { btCancelar, btOk });
      Controls.Add(campos);
      Controls.Add(rodape);

      btOk.Click += (s, e) => {
        ValidateChildren();
        showWaitCursor();
        viewModel.Finaliza();
      };
      Load += (s, e) => AtribuiDataBindings();
    }

    public override void AtribuiDataBindings() {
      tbJustificativa.DataBindings.Add("Text", viewModel, "Justificativa", true, DataSourceUpdateMode.OnPropertyChanged);
      // Never: the label only displays the count and never writes back.
      lbNumeroDeCaracteres.DataBindings.Add("Text", viewModel, "NumeroDeCaracteres", true, DataSourceUpdateMode.Never);
    }
  }
}
