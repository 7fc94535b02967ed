/*
 * Shows a modal dialog for the tax nature, the ISS service and the municipality of service, with
 * the company name read-only at the top. The constructor builds the layout and wires the events.
 * The combo lists and the bindings are set only on Load, lists first and bindings second. The two
 * labels below the service and municipality combos are not bound. They are filled by the view
 * model's PropertyChanged handler and once at the end of AtribuiDataBindings.
 */
using System;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.generico;
using QuateVel.Interfaces;
using QuateVel.ViewModels;

namespace QuateVel.Views {
  /// <summary>"092 - Parâmetros para notas fiscais de serviços": a natureza de tributação, o serviço (ISS) e o município
  /// de prestação das notas geradas da fila sem edição. OK aplica os valores no DTO recebido (o chamador os lê).</summary>
  public class ParametrosParaNotasFiscaisDeServicosView : GenericFormModal, IParametrosParaNotasFiscaisDeServicosView {
    private readonly ParametrosParaNotasFiscaisDeServicosViewModel viewModel;
    /// <summary>
    /// Two columns at 30% and 70%, so each adiciona call puts its caption in the left cell and its
    /// control in the right cell of the same row.
    /// </summary>
    private readonly TableLayoutPanel campos = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(8) };
    internal readonly TextBox tbNomeDaEmpresa = new TextBox { ReadOnly = true, TabStop = false };
    internal readonly ComboBox cbNaturezaTributacaoMunicipal = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
    internal readonly ComboBox cbServicoISS = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
    internal readonly Label lbDescricaoDoServicoISS = new Label { AutoSize = true };
    internal readonly ComboBox cbMunicipioDePrestacao = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
    internal readonly Label lbNomeDoMunicipioDePrestacao = new Label { AutoSize = true };
    internal readonly Button btOk = new Button { Text = "OK", Width = 90 };
    /// <summary>
    /// DialogResult.Cancel closes the modal form when this button is clicked, and CancelButton
    /// below makes Esc do the same.
    /// </summary>
    internal readonly Button btCancelar = new Button { Text = "Cancelar", Width = 90, DialogResult = DialogResult.Cancel };

    public ParametrosParaNotasFiscaisDeServicosView(ParametrosParaNotasFiscaisDeServicosDTO parametros, EmpresaDTO empresa) {
      viewModel = new ParametrosParaNotasFiscaisDeServicosViewModel(this, parametros, empresa);
      Text = "092 - Parâmetros para notas fiscais de serviços";
      ClientSize = new System.Drawing.Size(560, 230);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MinimizeBox = false;
      MaximizeBox = false;
      AcceptButton = btOk;
      CancelButton = btCancelar;

      campos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30));
      campos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70));
      adiciona("Empresa", tbNomeDaEmpresa);
      adiciona("Natureza de tributação", cbNaturezaTributacaoMunicipal);
      adiciona("Serviço (ISS)", cbServicoISS);
      adiciona("", lbDescricaoDoServicoISS);
      adiciona("Município de prestação", cbMunicipioDePrestacao);
      adiciona("", lbNomeDoMunicipioDePrestacao);

      var rodape = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
      rodape.Controls.AddRange(new Control[] { btCancelar, btOk });
      Controls.Add(rodape);
      Controls.Add(campos);

      // ValidateChildren runs validation on the child controls before AplicaAlteracoes, so any
      // value a control still holds is pushed to the view model first.
      btOk.Click += (s, e) => { ValidateChildren(); viewModel.AplicaAlteracoes(); };
      viewModel.PropertyChanged += (s, e) => {
        // The label follows both the id and the description, so choosing another service refreshes
        // it even when only the id is reported as changed.
        if (e.PropertyName == "DescricaoDoServicoISS" || e.PropertyName == "IdServicoISS") mostraDescricaoDoServicoISS();
        if (e.PropertyName == "NomeDoMunicipioDePrestacao" || e.PropertyName == "IdMunicipioDePrestacao") mostraNomeDoMunicipioDePrestacao();
      };
      Load += (s, e) => {
        // Data sources come before bindings, so a bound SelectedValue can already be matched
        // against the loaded list's ValueMember.
        AtribuiDataSources();
        AtribuiDataBindings();
      };
    }

    public override void AtribuiDataSources() {
      // DisplayMember and ValueMember are set before DataSource, so the list is bound once with
      // the right members and not first shown with raw objects.
      cbNaturezaTributacaoMunicipal.DisplayMember = "Descricao";
      cbNaturezaTributacaoMunicipal.ValueMember = "Codigo";
      cbNaturezaTributacaoMunicipal.DataSource = viewModel.NaturezasTributacaoMunicipal;
      cbServicoISS.DisplayMember = "Descricao";
      cbServicoISS.ValueMember = "Id";
      cbServicoISS.DataSource = viewModel.ServicosISS;
      cbMunicipioDePrestacao.DisplayMember = "Descricao";
      cbMunicipioDePrestacao.ValueMember = "Id";
      cbMunicipioDePrestacao.DataSource = viewModel.Municipios;
    }

    public override void AtribuiDataBindings() {
      tbNomeDaEmpresa.DataBindings.Add("Text", viewModel, "NomeDaEmpresa");
      cbNaturezaTributacaoMunicipal.DataBindings.Add("SelectedValue", viewModel, "NaturezaTributacaoMunicipal", true, DataSourceUpdateMode.OnPropertyChanged);
      cbServicoISS.DataBindings.Add("SelectedValue", viewModel, "IdServicoISS", true, DataSourceUpdateMode.OnPropertyChanged);
      cbMunicipioDePrestacao.DataBindings.Add("SelectedValue", viewModel, "IdMunicipioDePrestacao", true, DataSourceUpdateMode.OnPropertyChanged);
      // The description labels are not data-bound, so their first text must be set here;
      // afterwards only PropertyChanged refreshes them.
      mostraDescricaoDoServicoISS();
      mostraNomeDoMunicipioDePrestacao();
    }

    /// <summary>A descrição do serviço só existe com um serviço escolhido.</summary>
    private void mostraDescricaoDoServicoISS() {
      // The check is on the selected object, not on IdServicoISS, so an id with no matching
      // service leaves the label empty.
      lbDescricaoDoServicoISS.Text = viewModel.ServicoISS == null ? string.Empty : viewModel.DescricaoDoServicoISS;
    }

    private void mostraNomeDoMunicipioDePrestacao() {
      lbNomeDoMunicipioDePrestacao.Text = viewModel.MunicipioDePrestacao == null ? string.Empty : viewModel.NomeDoMunicipioDePrestacao;
    }

    private void adiciona(string rotulo, Control controle) {
      campos.Controls.Add(new Label { Text = rotulo, AutoSize = true, Anchor = AnchorStyles.Left });
      // Labels keep their natural size, while editors are docked to fill the 70% column. An empty
      // caption, as used for the description rows, places the label under the control of the
      // previous row.
      if (!(controle is Label)) controle.Dock = DockStyle.Fill;
      campos.Controls.Add(controle);
    }
  }
}
