/*
 * A modal dialog showing a faturável's free-text observations through its view model, editable
 * only when the view model reports EdicaoHabilitada. In read mode the binding never writes back,
 * and the form switches to consultation mode with a Fechar button. Otherwise OK validates, which
 * pushes the text into the view model, and then calls Salva.
 */
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.generico;
using QuateVel.ViewModels;

namespace QuateVel.Views {
  /// <summary>"Observações" de um faturável: o texto livre; só quem tem a permissão 700 o altera.</summary>
  public class ObservacoesDeFaturavelView : GenericFormModal {
    private readonly ObservacoesDeFaturavelViewModel viewModel;
    internal readonly TextBox tbObservacoes = new TextBox {
      Dock = DockStyle.Fill, Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, MaxLength = 4000
    };
    internal readonly Button btOk = new Button { Text = "OK", Width = 90 };
    internal readonly Button btCancelar = new Button { Text = "Cancelar", Width = 90, DialogResult = DialogResult.Cancel };

    public ObservacoesDeFaturavelView(ObservacoesDeFaturavelDTO observacoes) {
      viewModel = new ObservacoesDeFaturavelViewModel(this, observacoes);
      Text = "Observações do faturável";
      ClientSize = new System.Drawing.Size(480, 300);
      MinimizeBox = false;
      MaximizeBox = false;
      CancelButton = btCancelar;

      var texto = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8, 8, 8, 0) };
      texto.Controls.Add(tbObservacoes);
      var rodape = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
      rodape.Controls.AddRange(new Control[] { btCancelar, btOk });
      Controls.Add(texto);
      Controls.Add(rodape);

      btOk.Click += (s, e) => { ValidateChildren(); viewModel.Salva(); };
      Load += (s, e) => {
        AtribuiDataBindings();
        if (!viewModel.EdicaoHabilitada) AplicaModoConsulta();
      };
    }

    public override void AtribuiDataBindings() {
      // OnValidation sends the text to the view model when the box validates, which the
      // ValidateChildren before Salva forces.
      var gravacao = viewModel.EdicaoHabilitada ? DataSourceUpdateMode.OnValidation : DataSourceUpdateMode.Never;
      tbObservacoes.DataBindings.Add("Text", viewModel, "Observacoes", true, gravacao);
    }

    public override void AplicaModoConsulta() {
      AplicaModoConsulta(this);
      btCancelar.Text = "Fechar";
    }
  }
}
