/*
 * Builds a fixed-size modal dialog where the user sets a period, a file-split option and an output
 * folder for the faturáveis report, then passes the work to its view model. The view model is
 * created first, with this form, the company and the faturáveis. Data sources and bindings are
 * attached only on Load, so the combo list is filled before its SelectedItem binding is added. OK
 * validates the child controls, which pushes the values of the bindings that write on validation,
 * and then calls EmiteRelatorio.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.generico;
using QuateVel.ViewModels;
using static GRBase.selecao.ControlesDeDialogo;

namespace QuateVel.Views {
  /// <summary>"Relatório de faturáveis": período, quebra de arquivo e pasta onde os PDFs são gravados.</summary>
  public class DialogoDoRelatorioDeFaturaveisView : GenericFormModal {
    private readonly DialogoDoRelatorioDeFaturaveisViewModel viewModel;
    /// <summary>
    /// Two columns split 30/70, label then editor; AdicionaCampo fills them in the constructor.
    /// </summary>
    private readonly TableLayoutPanel campos = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(8) };
    internal readonly TextBox tbPeriodo = new TextBox();
    internal readonly ComboBox cbQuebraDeArquivo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
    internal readonly TextBox tbPastaDeSaida = new TextBox();
    internal readonly Button btSelecionarPasta = new Button { Text = "...", Width = 30 };
    internal readonly Button btOk = new Button { Text = "OK", Width = 90 };
    /// <summary>
    /// DialogResult.Cancel together with CancelButton lets Esc or this button close the dialog
    /// without a handler.
    /// </summary>
    internal readonly Button btCancelar = new Button { Text = "Cancelar", Width = 90, DialogResult = DialogResult.Cancel };

    public DialogoDoRelatorioDeFaturaveisView(EmpresaDTO empresa, IEnumerable<FaturaveisViewModel.Detalhe> faturaveis) {
      viewModel = new DialogoDoRelatorioDeFaturaveisViewModel(this, empresa, faturaveis);
      Text = "Relatório de faturáveis";
      ClientSize = new System.Drawing.Size(480, 150);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MinimizeBox = false;
      MaximizeBox = false;
      AcceptButton = btOk;
      CancelButton = btCancelar;

      campos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30));
      campos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70));
      AdicionaCampo(campos, "Período", tbPeriodo);
      AdicionaCampo(campos, "Quebra de arquivo por", cbQuebraDeArquivo);
      AdicionaCampo(campos, "Pasta de saída", CaixaComBotoes(tbPastaDeSaida, btSelecionarPasta));

      var rodape = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
      rodape.Controls.AddRange(new Control[] { btCancelar, btOk });
      Controls.Add(rodape);
      Controls.Add(campos);

      // A ComboBox não tem evento SelectedItemChanged: a escolha vai para o view model quando muda.
      cbQuebraDeArquivo.SelectedIndexChanged += (s, e) => cbQuebraDeArquivo.DataBindings["SelectedItem"]?.WriteValue();
      btSelecionarPasta.Click += (s, e) => selecionaPasta();
      // ValidateChildren must run first, because Periodo and NomeDaPastaDeSaida are written only
      // on validation and EmiteRelatorio reads them.
      btOk.Click += (s, e) => { ValidateChildren(); viewModel.EmiteRelatorio(); };
      Load += (s, e) => {
        AtribuiDataSources();
        AtribuiDataBindings();
      };
    }

    public override void AtribuiDataSources() {
      cbQuebraDeArquivo.DataSource = viewModel.OpcoesDeQuebraDeArquivo;
    }

    public override void AtribuiDataBindings() {
      tbPeriodo.DataBindings.Add("Text", viewModel, "Periodo", true, DataSourceUpdateMode.OnValidation);
      cbQuebraDeArquivo.DataBindings.Add("SelectedItem", viewModel, "OpcaoDeQuebraDeArquivo", true, DataSourceUpdateMode.OnPropertyChanged);
      tbPastaDeSaida.DataBindings.Add("Text", viewModel, "NomeDaPastaDeSaida", true, DataSourceUpdateMode.OnValidation);
    }

    private void selecionaPasta() {
      // Browsing starts at the current folder; a null folder becomes an empty path.
      using (var dialogo = new FolderBrowserDialog { Description = "Pasta onde os relatórios serão gravados", SelectedPath = viewModel.NomeDaPastaDeSaida ?? string.Empty }) {
        // Cancel leaves both the view model and the text box unchanged.
        if (dialogo.ShowDialog(this) != DialogResult.OK) return;
        // The property and the box are both set because the box binding writes only on validation.
        // Setting only the text would leave the view model stale until the box validates.
        viewModel.NomeDaPastaDeSaida = dialogo.SelectedPath;
        tbPastaDeSaida.Text = dialogo.SelectedPath;
      }
    }
  }
}
