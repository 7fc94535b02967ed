using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.Caches;
using GRBase.components;
using GRBase.generico;
using GRBase.selecao;
using QuateVel.Interfaces;
using QuateVel.ViewModels;
using static GRBase.selecao.ControlesDeDialogo;

namespace QuateVel.Views {
  /// <summary>"092 - Nota fiscal de serviços": o editor de uma nota (RPS) — cliente, serviço (ISS), município de
  /// prestação, número, série e datas, natureza de tributação, discriminação, valores e as contas de receita;
  /// os impostos e os reembolsos em diálogos próprios. OK grava pelo view model; em consulta, tudo só leitura.</summary>
  public class NotaFiscalDeServicosView : GenericFormModal, INotaFiscalDeServicosView {
    private readonly NotaFiscalDeServicosViewModel viewModel;
    private readonly Dictionary<Control, Label> rotulos = new Dictionary<Control, Label>();
    private readonly Dictionary<int, ContaContabilDTO> contasDeReceita = new Dictionary<int, ContaContabilDTO>();
    private readonly Dictionary<int, UnidadeDeNegocioDTO> unidadesDeNegocio = new Dictionary<int, UnidadeDeNegocioDTO>();

    private readonly TableLayoutPanel campos = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 4, Padding = new Padding(8, 8, 8, 0) };
    private readonly TableLayoutPanel valores = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 8, Padding = new Padding(8, 4, 8, 0) };

    internal readonly TextBox tbNomeDaEmpresa = new TextBox { ReadOnly = true, TabStop = false };
    internal readonly NumericTextBox tbNumeroDaNota = new NumericTextBox { AllowedDecimalPlaces = 0 };
    internal readonly TextBox tbSerie = new TextBox { MaxLength = 5, CharacterCasing = CharacterCasing.Upper };
    internal readonly TextBox tbCodigoDeVerificacao = new TextBox();
    internal readonly DateTextBox tbDataDeEmissao = new DateTextBox();
    internal readonly DateTextBox tbDataDeReferencia = new DateTextBox();
    internal readonly DateTextBox tbDataDeVencimento = new DateTextBox();
    internal readonly ComboBox cbNaturezaTributacaoMunicipal = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

    internal readonly TextBox tbNomeDoCliente = new TextBox { ReadOnly = true };
    internal readonly Button btSelecionarCliente = new Button { Text = "...", Width = 30 };
    internal readonly TextBox tbNomeFantasiaDoCliente = new TextBox { ReadOnly = true, TabStop = false };
    internal readonly TextBox tbCnpjCpfDoCliente = new TextBox { ReadOnly = true, TabStop = false };
    internal readonly TextBox tbInscricaoMunicipalDoCliente = new TextBox { ReadOnly = true, TabStop = false };
    internal readonly TextBox tbInscricaoEstadualDoCliente = new TextBox { ReadOnly = true, TabStop = false };
    internal readonly TextBox tbMunicipioDoCliente = new TextBox { ReadOnly = true, TabStop = false };
    internal readonly TextBox tbEnderecoCompletoDoCliente = new TextBox { ReadOnly = true, TabStop = false };

    internal readonly ComboBox cbServicoISS = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
    internal readonly TextBox tbCodigoEDescricaoDoServicoISS = new TextBox { ReadOnly = true, TabStop = false, Dock = DockStyle.Fill, Visible = false };
    internal readonly ComboBox cbMunicipioDePrestacao = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
    internal readonly TextBox tbNomeDoMunicipioDePrestacao = new TextBox { ReadOnly = true, TabStop = false, Dock = DockStyle.Fill, Visible = false };

    internal readonly TextBox tbDiscriminacaoDosServicos = new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, Height = 84 };
    internal readonly TextBox tbDescricaoResumida = new TextBox();

    internal readonly NumericTextBox tbValorTotalDosServicos = new NumericTextBox { AllowedDecimalPlaces = 2, AllowGroupSeparator = true };
    internal readonly NumericTextBox tbValorDeducoes = new NumericTextBox { AllowedDecimalPlaces = 2, AllowGroupSeparator = true };
    internal readonly NumericTextBox tbValorDescontoIncondicionado = new NumericTextBox { AllowedDecimalPlaces = 2, AllowGroupSeparator = true };
    internal readonly NumericTextBox tbValorDescontoCondicionado = new NumericTextBox { AllowedDecimalPlaces = 2, AllowGroupSeparator = true };
    internal readonly NumericTextBox tbValorDoReembolso = new NumericTextBox { ReadOnly = true, TabStop = false };
    internal readonly NumericTextBox tbValorTotalDaNota = new NumericTextBox { ReadOnly = true, TabStop = false };
    internal readonly NumericTextBox tbValorImpostosRetidos = new NumericTextBox { ReadOnly = true, TabStop = false };
    internal readonly NumericTextBox tbValorTotalLiquido = new NumericTextBox { ReadOnly = true, TabStop = false };

    internal readonly Button btGerarDiscriminacao = new Button { Text = "Gerar discriminação", AutoSize = true };
    internal readonly Button btImpostos = new Button { Text = "Impostos...", AutoSize = true };
    internal readonly Button btReembolsos = new Button { Text = "Reembolsos...", AutoSize = true };
    internal readonly Button btRecalcular = new Button { Text = "Recalcular", AutoSize = true };

    internal readonly DataGridView gridReceitas = new DataGridView {
      Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
      AllowUserToResizeRows = false, RowHeadersVisible = false, MultiSelect = false,
      SelectionMode = DataGridViewSelectionMode.CellSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
    };
    internal readonly DataGridViewTextBoxColumn colunaContaContabil = new DataGridViewTextBoxColumn {
      DataPropertyName = "NomeDaContaContabil", Name = "NomeDaContaContabil", HeaderText = "Conta de receita", FillWeight = 45, ReadOnly = true
    };
    internal readonly DataGridViewTextBoxColumn colunaUnidadeDeNegocio = new DataGridViewTextBoxColumn {
      DataPropertyName = "NomeDaUnidadeDeNegocio", Name = "NomeDaUnidadeDeNegocio", HeaderText = "Unidade de negócio", FillWeight = 35, ReadOnly = true
    };
    internal readonly DataGridViewTextBoxColumn colunaValor = new DataGridViewTextBoxColumn {
      DataPropertyName = "Valor", Name = "Valor", HeaderText = "Valor", FillWeight = 20
    };
    internal readonly ComboBox cbContaDeReceita = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
    internal readonly ComboBox cbUnidadeDeNegocio = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };

    internal readonly Button btOk = new Button { Text = "OK", Width = 90 };
    internal readonly Button btCancelar = new Button { Text = "Cancelar", Width = 90, DialogResult = DialogResult.Cancel };

    public NotaFiscalDeServicosView(NotaFiscalDeServicosDTO nota, EmpresaDTO empresa, bool isModoConsulta) {
      viewModel = new NotaFiscalDeServicosViewModel(this, nota, empresa, isModoConsulta);
      Text = "092 - Nota fiscal de serviços";
      ClientSize = new System.Drawing.Size(900, 700);
      MinimizeBox = false;
      KeyPreview = true;
      AcceptButton = btOk;
      CancelButton = btCancelar;

      // Columns alternate between a 16% label and a 34% field, so two label/field pairs add up to
      // 100%.
      for (var i = 0; i < 4; i++) campos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, i % 2 == 0 ? 16 : 34));
      adiciona("Empresa", tbNomeDaEmpresa, "Número da nota", tbNumeroDaNota);
      adiciona("Série", tbSerie, "Código de verificação", tbCodigoDeVerificacao);
      adiciona("Data de emissão", tbDataDeEmissao, "Competência", tbDataDeReferencia);
      adiciona("Vencimento", tbDataDeVencimento, "Natureza de tributação", cbNaturezaTributacaoMunicipal);
      adiciona("Cliente", CaixaComBotoes(tbNomeDoCliente, btSelecionarCliente), "Nome fantasia", tbNomeFantasiaDoCliente);
      adiciona("CNPJ/CPF", tbCnpjCpfDoCliente, "Inscrição municipal", tbInscricaoMunicipalDoCliente);
      adiciona("Inscrição estadual", tbInscricaoEstadualDoCliente, "Município do cliente", tbMunicipioDoCliente);
      adicionaLargo("Endereço", tbEnderecoCompletoDoCliente);
      adicionaLargo("Serviço (ISS)", sobrepostos(cbServicoISS, tbCodigoEDescricaoDoServicoISS));
      adicionaLargo("Município de prestação", sobrepostos(cbMunicipioDePrestacao, tbNomeDoMunicipioDePrestacao));
      adicionaLargo("Discriminação dos serviços", tbDiscriminacaoDosServicos);
      adicionaLargo("Descrição resumida", tbDescricaoResumida);

      // Four label/value pairs at 13% and 12% also add up to 100%.
      for (var i = 0; i < 8; i++) valores.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, i % 2 == 0 ? 13 : 12));
      adicionaValor("Valor dos serviços", tbValorTotalDosServicos);
      adicionaValor("Deduções", tbValorDeducoes);
      adicionaValor("Desconto incondicionado", tbValorDescontoIncondicionado);
      adicionaValor("Desconto condicionado", tbValorDescontoCondicionado);
      adicionaValor("Reembolsos", tbValorDoReembolso);
      adicionaValor("Valor total da nota", tbValorTotalDaNota);
      adicionaValor("Impostos retidos", tbValorImpostosRetidos);
      adicionaValor("Valor líquido", tbValorTotalLiquido);

      colunaValor.DefaultCellStyle.Format = "#,##0.00";
      colunaValor.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
      gridReceitas.Columns.AddRange(new DataGridViewColumn[] { colunaContaContabil, colunaUnidadeDeNegocio, colunaValor });

      var botoes = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(8, 4, 8, 0) };
      botoes.Controls.AddRange(new Control[] { btGerarDiscriminacao, btImpostos, btReembolsos, btRecalcular });
      var receita = new TableLayoutPanel { Dock = DockStyle.Bottom, ColumnCount = 4, Height = 30 };
      receita.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
      receita.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55));
      receita.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
      receita.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45));
      receita.Controls.Add(new Label { Text = "Conta de receita", AutoSize = true, Anchor = AnchorStyles.Left });
      receita.Controls.Add(cbContaDeReceita);
      receita.Controls.Add(new Label { Text = "Unidade de negócio", AutoSize = true, Anchor = AnchorStyles.Left });
      receita.Controls.Add(cbUnidadeDeNegocio);
      // The same rule applies here. The "Receitas" label docks at the top, the account and unit
      // bar at the bottom, and the grid, added first, fills the middle.
      var receitas = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8, 0, 8, 0) };
      receitas.Controls.Add(gridReceitas);
      receitas.Controls.Add(receita);
      receitas.Controls.Add(new Label { Text = "Receitas", Dock = DockStyle.Top, Height = 18 });
      var rodape = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
      rodape.Controls.AddRange(new Control[] { btCancelar, btOk });
      // Docking is laid out from the last added control back to the first. rodape takes the
      // bottom, then campos, valores and botoes stack downward from the top in that order, and
      // receitas, added first, fills the rest. Changing the order of these Add calls changes the
      // screen.
      Controls.Add(receitas);
      Controls.Add(botoes);
      Controls.Add(valores);
      Controls.Add(campos);
      Controls.Add(rodape);

      // These boxes bind on validation, and a blank box is turned into "0" before its value is
      // used.
      tbValorTotalDosServicos.Validating += numericTextBox_Validating;
      tbValorDeducoes.Validating += numericTextBox_Validating;
      tbValorDescontoIncondicionado.Validating += numericTextBox_Validating;
      tbValorDescontoCondicionado.Validating += numericTextBox_Validating;
      tbNumeroDaNota.Validating += numericTextBox_Validating;
      btSelecionarCliente.Click += (s, e) => selecionaCliente();
      btGerarDiscriminacao.Click += (s, e) => viewModel.GeraDiscriminacaoDosServicos();
      btImpostos.Click += (s, e) => editaImpostos();
      // This pushes pending field edits into the view model before the reimbursements are edited.
      btReembolsos.Click += (s, e) => { ValidateChildren(); viewModel.EditaReembolsos(); };
      btRecalcular.Click += (s, e) => recalcula();
      // ValidateChildren pushes the fields bound on validation, and EndEdit commits a pending grid
      // cell, before Salva reads the note.
      btOk.Click += (s, e) => { ValidateChildren(); gridReceitas.EndEdit(); viewModel.Salva(); };
      gridReceitas.CellBeginEdit += gridReceitas_CellBeginEdit;
      gridReceitas.CurrentCellChanged += (s, e) => mostraReceitaAtual();
      // Grid data errors never throw. A message appears only when the text being edited is not a
      // decimal in the current culture; other data errors pass silently.
      gridReceitas.DataError += (s, e) => {
        e.ThrowException = false;
        if (!(gridReceitas.EditingControl is TextBox t && decimal.TryParse(t.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out _))) showMessage("Valor incorreto!");
      };
      cbContaDeReceita.SelectedIndexChanged += (s, e) => aplicaContaDeReceita();
      cbUnidadeDeNegocio.SelectedIndexChanged += (s, e) => aplicaUnidadeDeNegocio();
      viewModel.PropertyChanged += viewModel_PropertyChanged;
      // Apresenta runs on Load, after the constructor has wired every handler above.
      Load += (s, e) => viewModel.Apresenta();
    }

    #region INotaFiscalDeServicosView

    public override void AtribuiDataSources() {
      cbNaturezaTributacaoMunicipal.DisplayMember = "Descricao";
      cbNaturezaTributacaoMunicipal.ValueMember = "Codigo";
      cbNaturezaTributacaoMunicipal.DataSource = viewModel.NaturezasTributacaoMunicipal;
      cbServicoISS.DisplayMember = "Descricao";
      cbServicoISS.ValueMember = "Id";
      cbServicoISS.DataSource = viewModel.ServicosISS;
      cbMunicipioDePrestacao.DisplayMember = "Descricao";
      cbMunicipioDePrestacao.ValueMember = "Id";
      cbMunicipioDePrestacao.DataSource = viewModel.Municipios;
      // DisplayMember and ValueMember are set before carregaOpcoesDasReceitas assigns the
      // DataSource.
      cbContaDeReceita.DisplayMember = cbUnidadeDeNegocio.DisplayMember = "Descricao";
      cbContaDeReceita.ValueMember = cbUnidadeDeNegocio.ValueMember = "Id";
      carregaOpcoesDasReceitas();
      gridReceitas.DataSource = viewModel.Nota.Receitas;
    }

    public override void AtribuiDataBindings() {
      tbNomeDaEmpresa.DataBindings.Add("Text", viewModel, "NomeDaEmpresa");
      // With OnValidation the view model receives a value only when the field is validated, either
      // on leaving it or through ValidateChildren, not on each keystroke. The combos below use
      // OnPropertyChanged and update as soon as the selection changes.
      tbNumeroDaNota.DataBindings.Add("Text", viewModel, "NumeroDaNota", true, DataSourceUpdateMode.OnValidation);
      tbSerie.DataBindings.Add("Text", viewModel, "Serie", true, DataSourceUpdateMode.OnValidation);
      tbCodigoDeVerificacao.DataBindings.Add("Text", viewModel, "CodigoDeVerificacao", true, DataSourceUpdateMode.OnValidation);
      tbDataDeEmissao.TextBox.DataBindings.Add("Text", viewModel, "DataDeEmissao", true, DataSourceUpdateMode.OnValidation);
      tbDataDeReferencia.TextBox.DataBindings.Add("Text", viewModel, "DataDeReferencia", true, DataSourceUpdateMode.OnValidation);
      tbDataDeVencimento.TextBox.DataBindings.Add("Text", viewModel, "DataDeVencimento", true, DataSourceUpdateMode.OnValidation);
      cbNaturezaTributacaoMunicipal.DataBindings.Add("SelectedValue", viewModel, "NaturezaTributacaoMunicipal", true, DataSourceUpdateMode.OnPropertyChanged);

      tbNomeDoCliente.DataBindings.Add("Text", viewModel, "NomeDoCliente");
      tbNomeFantasiaDoCliente.DataBindings.Add("Text", viewModel, "NomeFantasiaDoCliente");
      tbCnpjCpfDoCliente.DataBindings.Add("Text", viewModel, "CnpjCpfDoCliente");
      tbInscricaoMunicipalDoCliente.DataBindings.Add("Text", viewModel, "InscricaoMunicipalDoCliente");
      tbInscricaoEstadualDoCliente.DataBindings.Add("Text", viewModel, "InscricaoEstadualDoCliente");
      tbMunicipioDoCliente.DataBindings.Add("Text", viewModel, "MunicipioDoCliente");
      tbEnderecoCompletoDoCliente.DataBindings.Add("Text", viewModel, "EnderecoCompletoDoCliente");

      cbServicoISS.DataBindings.Add("SelectedValue", viewModel, "IdServicoISS", true, DataSourceUpdateMode.OnPropertyChanged);
      tbCodigoEDescricaoDoServicoISS.DataBindings.Add("Text", viewModel, "CodigoEDescricaoDoServicoISS");
      cbMunicipioDePrestacao.DataBindings.Add("SelectedValue", viewModel, "IdMunicipioDePrestacao", true, DataSourceUpdateMode.OnPropertyChanged);
      tbNomeDoMunicipioDePrestacao.DataBindings.Add("Text", viewModel, "NomeDoMunicipioDePrestacao");

      tbDiscriminacaoDosServicos.DataBindings.Add("Text", viewModel, "DiscriminacaoDosServicos", true, DataSourceUpdateMode.OnValidation);
      tbDescricaoResumida.DataBindings.Add("Text", viewModel, "DescricaoResumida", true, DataSourceUpdateMode.OnValidation);

      tbValorTotalDosServicos.DataBindings.Add("Text", viewModel, "ValorTotalDosServicos", true, DataSourceUpdateMode.OnValidation, null, "#,##0.00");
      tbValorDeducoes.DataBindings.Add("Text", viewModel, "ValorDeducoes", true, DataSourceUpdateMode.OnValidation, null, "#,##0.00");
      tbValorDescontoIncondicionado.DataBindings.Add("Text", viewModel, "ValorDescontoIncondicionado", true, DataSourceUpdateMode.OnValidation, null, "#,##0.00");
      tbValorDescontoCondicionado.DataBindings.Add("Text", viewModel, "ValorDescontoCondicionado", true, DataSourceUpdateMode.OnValidation, null, "#,##0.00");
      // Never: these totals are computed by the view model and flow only into the boxes, never
      // back.
      tbValorDoReembolso.DataBindings.Add("Text", viewModel, "ValorDoReembolso", true, DataSourceUpdateMode.Never, null, "#,##0.00");
      tbValorTotalDaNota.DataBindings.Add("Text", viewModel, "ValorTotalDaNota", true, DataSourceUpdateMode.Never, null, "#,##0.00");
      tbValorImpostosRetidos.DataBindings.Add("Text", viewModel, "ValorImpostosRetidos", true, DataSourceUpdateMode.Never, null, "#,##0.00");
      tbValorTotalLiquido.DataBindings.Add("Text", viewModel, "ValorTotalLiquido", true, DataSourceUpdateMode.Never, null, "#,##0.00");

      atribuiEstados();
    }

    /// <summary>Tudo só leitura; os impostos e os reembolsos continuam abrindo (em consulta). Os combos de serviço e de
    /// município ficam vazios em consulta (o view model não os carrega): em seu lugar aparecem as descrições.</summary>
    public override void AplicaModoConsulta() {
      AplicaModoConsulta(this);
      cbServicoISS.Visible = false;
      tbCodigoEDescricaoDoServicoISS.Visible = true;
      cbMunicipioDePrestacao.Visible = false;
      tbNomeDoMunicipioDePrestacao.Visible = true;
      // AplicaModoConsulta(this) makes everything read-only. These two buttons are enabled again
      // so taxes and reimbursements can still be viewed.
      btImpostos.Enabled = true;
      btReembolsos.Enabled = true;
      btCancelar.Text = "Fechar";
    }

    public bool EditaReembolsos(List<NotaFiscalDeServicosDTO.Reembolso> reembolsos, bool isModoConsulta) {
      try {
        // The dialog is read-only if either the caller or this form is in consultation.
        return abreJanelaDeReembolsos(reembolsos, isModoConsulta || viewModel.ModoConsulta);
      } catch (Exception ex) when (ex is System.IO.FileNotFoundException || ex is TypeLoadException) {
        showMessage("A edição de reembolsos usa uma janela WPF, que não está disponível neste ambiente.");
        return false;
      } catch (Exception ex) {
        showMessage(ex);
        return false;
      }
    }

    #endregion

    /// <summary>A janela de reembolsos é WPF: só este método toca os tipos WPF (o Mono não os tem; a falha de
    /// carregá-los é tratada por quem chama).</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool abreJanelaDeReembolsos(List<NotaFiscalDeServicosDTO.Reembolso> reembolsos, bool isModoConsulta) {
      var janela = new ReembolsosDeNotaDeServicosView(reembolsos, isModoConsulta);
      // This form becomes the owner of the WPF window, so the dialog stays in front of it.
      new System.Windows.Interop.WindowInteropHelper(janela).Owner = Handle;
      // ShowDialog returns a nullable bool; only an explicit true counts as confirmed, and false
      // or null do not.
      return janela.ShowDialog() == true;
    }

    /// <summary>Habilitação e visibilidade dos campos conforme a plataforma de NFS-e da empresa e as permissões.</summary>
    private void atribuiEstados() {
      tbNumeroDaNota.Enabled = viewModel.IsNumeroDaNotaHabilitado;
      mostra(tbSerie, viewModel.IsSerieVisivel);
      tbSerie.Enabled = viewModel.IsSerieHabilitada;
      tbCodigoDeVerificacao.Enabled = viewModel.IsCodigoDeVerificacaoHabilitado;
      tbDataDeEmissao.Enabled = viewModel.IsDataDeEmissaoHabilitada;
      mostra(tbDataDeReferencia, viewModel.IsDataDeReferenciaVisivel);
      tbDataDeReferencia.Enabled = viewModel.IsDataDeReferenciaHabilitada;
      mostra(cbNaturezaTributacaoMunicipal, viewModel.IsNaturezaTributacaoMunicipalVisivel);
      mostra(tbDescricaoResumida, viewModel.IsDescricaoResumidaVisivel);
      mostra(tbValorDescontoCondicionado, viewModel.IsValorDescontoCondicionadoVisivel);
      btReembolsos.Visible = viewModel.IsReembolsoVisivel;
    }

    private void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
      switch (e.PropertyName) {
        case "NumeroDaNota":
          // Whether the series is enabled depends on the note number, so it is re-evaluated
          // whenever the number changes. In consultation it stays read-only.
          if (!viewModel.ModoConsulta) tbSerie.Enabled = viewModel.IsSerieHabilitada;
          break;
        case "IdCliente":
          // A new client rebuilds the account and unit options outside consultation. The grid and
          // the combos are refreshed in both modes.
          if (!viewModel.ModoConsulta) carregaOpcoesDasReceitas();
          gridReceitas.Refresh();
          mostraReceitaAtual();
          break;
      }
    }

    private void selecionaCliente() {
      using (var f = new FSelecionaClienteFornecedor(Cache.ClienteFornecedorCache.ClientesAtivos)) {
        // Cancelling, or confirming with no client selected, leaves the client unchanged.
        if (f.ShowDialog(this) != DialogResult.OK || f.ClienteFornecedorSelecionado == null) return;
        viewModel.IdCliente = f.ClienteFornecedorSelecionado.Id;
      }
    }

    /// <summary>Os impostos e retenções da nota: o diálogo altera os próprios impostos do DTO (numa lista sua, para que a
    /// sua grade, já fechada, não continue ligada à lista da nota); ao fechar, a nota é recalculada.</summary>
    private void editaImpostos() {
      try {
        ValidateChildren();
        // The dialog gets a new list holding the same tax objects. Edits therefore change the
        // note's taxes, but the dialog's grid is never bound to the note's own list.
        var impostos = new BindingList<NotaFiscalDeServicosDTO.Imposto>(viewModel.Nota.Impostos.ToList());
        using (var f = new FEditaImpostosSobreNoteFiscal(viewModel.Nota, impostos, viewModel.ModoConsulta))
          f.ShowDialog(this);
        // In consultation nothing can have changed, so the note is not recalculated.
        if (viewModel.ModoConsulta) return;
        viewModel.CalculaNota();
      } catch (Exception ex) {
        showMessage(ex);
      }
    }

    /// <summary>Refaz o valor dos serviços pelos itens (numa nota sem itens, o valor digitado fica), as bases das
    /// retenções, o total e os impostos.</summary>
    private void recalcula() {
      try {
        if (viewModel.ModoConsulta) return;
        ValidateChildren();
        // When the note has no items, the typed services value is kept. Otherwise it is recomputed
        // from the items, and the withholding bases, the total and the taxes follow in that order.
        if (viewModel.Nota.Itens != null && viewModel.Nota.Itens.Any()) viewModel.CalculaValorTotalDosServicos();
        viewModel.Calculator.CalculaBaseDasRetencoes(viewModel.Plataforma, viewModel.Nota, viewModel.ValorMinimoRetencaoPisCofinsCsll);
        viewModel.CalculaValorTotalDaNota();
        viewModel.CalculaNota();
      } catch (Exception ex) {
        showMessage(ex);
      }
    }

    #region RECEITAS

    /// <summary>A receita da linha atual da grade (a primeira, se nenhuma).</summary>
    private NotaFiscalDeServicosDTO.Receita ReceitaAtual {
      get {
        var receitas = viewModel.Nota.Receitas;
        if (receitas == null || receitas.Count == 0) return null;
        // When there is no current cell, row 0 is used. An index outside the list falls back to
        // the first line, and an empty or null list gives null.
        var indice = gridReceitas.CurrentCell?.RowIndex ?? 0;
        return indice >= 0 && indice < receitas.Count ? receitas[indice] : receitas[0];
      }
    }

    /// <summary>As opções da conta e da unidade da receita: as contas de receita e as unidades ativas, mais as que a nota
    /// já usa e não estejam entre elas (por exemplo a conta de reembolso da gestão de frotas). A conta e a unidade são
    /// escolhidas nos combos abaixo da grade (o Mono falha ao reler uma grade cuja coluna combo foi editada).</summary>
    private void carregaOpcoesDasReceitas() {
      // A null list counts as empty, null entries are skipped, and for repeated ids the first
      // entry wins.
      contasDeReceita.Clear();
      foreach (var c in viewModel.ContasDeReceita ?? new List<ContaContabilDTO>())
        if (c != null && !contasDeReceita.ContainsKey(c.Id)) contasDeReceita.Add(c.Id, c);
      unidadesDeNegocio.Clear();
      foreach (var u in viewModel.UnidadesDeNegocio ?? new List<UnidadeDeNegocioDTO>())
        if (u != null && !unidadesDeNegocio.ContainsKey(u.Id)) unidadesDeNegocio.Add(u.Id, u);

      var contas = contasDeReceita.Values.Select(c => new Opcao(c.Id, $"{c.CodigoReduzido} - {c.Nome}")).ToList();
      // Id 0 is the "none" option, which aplicaUnidadeDeNegocio turns into a null unit. A unit
      // whose real id is 0 would therefore be indistinguishable from none.
      var unidades = new List<Opcao> { new Opcao(0, "(nenhuma)") };
      unidades.AddRange(unidadesDeNegocio.Values.Select(u => new Opcao(u.Id, $"{u.Id} - {u.Nome}")));
      foreach (var r in viewModel.Nota.Receitas) {
        // Accounts and units already used by the note but missing from the active lists are added
        // with the name stored on the line, so the combos can still show them. An account id of 0
        // is never added.
        if (r.IdContaContabil != 0 && !contas.Any(o => o.Id == r.IdContaContabil)) contas.Add(new Opcao(r.IdContaContabil, r.NomeDaContaContabil ?? string.Empty));
        if (r.IdUnidadeDeNegocio.HasValue && !unidades.Any(o => o.Id == r.IdUnidadeDeNegocio.Value))
          unidades.Add(new Opcao(r.IdUnidadeDeNegocio.Value, r.NomeDaUnidadeDeNegocio ?? string.Empty));
      }
      // Assigning a DataSource selects an item and raises SelectedIndexChanged. The flag keeps
      // that selection from being written into the current revenue line.
      mostrandoReceita = true;
      cbContaDeReceita.DataSource = contas;
      cbUnidadeDeNegocio.DataSource = unidades;
      mostrandoReceita = false;
      mostraReceitaAtual();
    }

    private bool mostrandoReceita;

    /// <summary>Os combos mostram a conta e a unidade da receita atual.</summary>
    private void mostraReceitaAtual() {
      var receita = ReceitaAtual;
      // The same guard applies here, because showing the line's own values must not write them
      // back into it.
      mostrandoReceita = true;
      try {
        selecionaOpcao(cbContaDeReceita, receita?.IdContaContabil ?? 0);
        selecionaOpcao(cbUnidadeDeNegocio, receita?.IdUnidadeDeNegocio ?? 0);
      } finally {
        mostrandoReceita = false;
      }
    }

    private static void selecionaOpcao(ComboBox combo, int id) {
      var opcoes = combo.DataSource as List<Opcao>;
      // An id with no matching option gives -1 and leaves the combo with nothing selected. For
      // example, account id 0 has no option in the account combo.
      combo.SelectedIndex = opcoes == null ? -1 : opcoes.FindIndex(o => o.Id == id);
    }

    /// <summary>A conta escolhida vai para a receita atual, com o código reduzido e o nome.</summary>
    private void aplicaContaDeReceita() {
      if (mostrandoReceita || viewModel.ModoConsulta) return;
      var receita = ReceitaAtual;
      if (receita == null || !(cbContaDeReceita.SelectedItem is Opcao opcao)) return;
      receita.IdContaContabil = opcao.Id;
      // A listed account sets both the reduced code and a "code - name" label. An account that
      // came only from the note keeps the line's previous reduced code and takes the option text
      // as its name.
      if (contasDeReceita.TryGetValue(opcao.Id, out var conta)) {
        receita.CodigoReduzidoDaContaContabil = conta.CodigoReduzido;
        receita.NomeDaContaContabil = $"{conta.CodigoReduzido} - {conta.Nome}";
      } else {
        receita.NomeDaContaContabil = opcao.Descricao;
      }
      gridReceitas.Refresh();
    }

    /// <summary>A unidade escolhida (ou nenhuma) vai para a receita atual, com o nome.</summary>
    private void aplicaUnidadeDeNegocio() {
      if (mostrandoReceita || viewModel.ModoConsulta) return;
      var receita = ReceitaAtual;
      if (receita == null || !(cbUnidadeDeNegocio.SelectedItem is Opcao opcao)) return;
      // Option 0 clears both the unit id and its name.
      receita.IdUnidadeDeNegocio = opcao.Id == 0 ? (int?)null : opcao.Id;
      receita.NomeDaUnidadeDeNegocio = opcao.Id == 0 ? null : opcao.Descricao;
      gridReceitas.Refresh();
    }

    /// <summary>O valor da receita só se edita quando há mais de uma: com uma só, o cálculo da nota o define.</summary>
    private void gridReceitas_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) {
      if (viewModel.ModoConsulta) {
        e.Cancel = true;
        return;
      }
      // With zero or one line the value cell never opens. Values can be split by hand only when
      // there are two or more lines.
      if (gridReceitas.Columns[e.ColumnIndex] == colunaValor && viewModel.Nota.Receitas.Count <= 1) e.Cancel = true;
    }

    /// <summary>Uma opção dos combos de conta e de unidade.</summary>
    public class Opcao {
      public int Id { get; }
      public string Descricao { get; }

      public Opcao(int id, string descricao) {
        Id = id;
        Descricao = descricao;
      }
    }

    #endregion

    #region MONTAGEM

    private void numericTextBox_Validating(object sender, CancelEventArgs e) {
      var caixa = (NumericTextBox)sender;
      // Empty or whitespace-only text becomes "0".
      if (caixa.Text == null || caixa.Text.Trim().Length == 0) caixa.Text = "0";
    }

    /// <summary>Mostra ou esconde o campo e o seu rótulo.</summary>
    private void mostra(Control controle, bool visivel) {
      controle.Visible = visivel;
      if (rotulos.TryGetValue(controle, out var rotulo)) rotulo.Visible = visivel;
    }

    private void adiciona(string rotulo1, Control controle1, string rotulo2, Control controle2) {
      adicionaCampo(campos, rotulo1, controle1, 1);
      adicionaCampo(campos, rotulo2, controle2, 1);
    }

    private void adicionaLargo(string rotulo, Control controle) {
      adicionaCampo(campos, rotulo, controle, 3);
    }

    private void adicionaValor(string rotulo, Control controle) {
      adicionaCampo(valores, rotulo, controle, 1);
    }

    private void adicionaCampo(TableLayoutPanel painel, string rotulo, Control controle, int colunas) {
      var label = new Label { Text = rotulo, AutoSize = true, Anchor = AnchorStyles.Left };
      painel.Controls.Add(label);
      controle.Dock = DockStyle.Fill;
      painel.Controls.Add(controle);
      // A wide field spans all three columns after its label.
      if (colunas > 1) painel.SetColumnSpan(controle, colunas);
      // Each field remembers its label so that mostra can hide both together. A control added
      // twice keeps only its last label.
      rotulos[controle] = label;
    }

    /// <summary>Dois controles no mesmo lugar: o combo (edição) e a descrição (consulta).</summary>
    private static Control sobrepostos(Control edicao, Control consulta) {
      // Both controls share one panel, and AplicaModoConsulta shows one and hides the other. The
      // panel is as tall as the combo plus 4.
      var painel = new Panel { Height = edicao.Height + 4, Margin = new Padding(3) };
      painel.Controls.Add(consulta);
      painel.Controls.Add(edicao);
      return painel;
    }

    #endregion
  }
}
