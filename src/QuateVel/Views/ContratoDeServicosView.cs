/*
 * Edits or shows a service contract, with header fields bound to ContratoDeServicosViewModel and a
 * read-only grid of its items. The view model receives this form as IContratoDeServicosView and
 * calls back EditaItemDeContrato to open the item dialog. The item buttons pass the selected grid
 * row index, or -1 when no row is current. On Load the data sources are set before the bindings,
 * and query mode is applied after both.
 */
using System;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.Caches;
using GRBase.generico;
using GRBase.selecao;
using QuateVel.Interfaces;
using QuateVel.ViewModels;
using static GRBase.selecao.ControlesDeDialogo;

namespace QuateVel.Views {
  /// <summary>"GR100 - Manutenção de contratos de serviços": o cabeçalho do contrato e os seus itens.</summary>
  public class ContratoDeServicosView : GenericFormModal, IContratoDeServicosView {
    private readonly ContratoDeServicosViewModel viewModel;
    /// <summary>
    /// Docked to the top and auto-sized, holding two label/value pairs per row.
    /// </summary>
    private readonly TableLayoutPanel campos = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 4, Padding = new Padding(8) };
    internal readonly CheckBox ckAtivo = new CheckBox { Text = "Ativo", AutoSize = true };
    internal readonly TextBox tbId = new TextBox { ReadOnly = true, TabStop = false };
    internal readonly TextBox tbDataContratacao = new TextBox();
    internal readonly TextBox tbNumeroContrato = new TextBox();
    internal readonly ComboBox cbEmpresa = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
    internal readonly ComboBox cbUnidadeDeNegocio = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
    internal readonly TextBox tbDataInicio = new TextBox();
    internal readonly TextBox tbDataTermino = new TextBox();
    internal readonly TextBox tbNomeDoCliente = new TextBox { ReadOnly = true };
    internal readonly Button btSelecionarCliente = new Button { Text = "...", Width = 30 };
    internal readonly TextBox tbNomeDoRepresentante = new TextBox { ReadOnly = true };
    internal readonly Button btSelecionarRepresentante = new Button { Text = "...", Width = 30 };
    internal readonly Button btLimparRepresentante = new Button { Text = "X", Width = 30 };
    internal readonly ComboBox cbFormaDeCobranca = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
    internal readonly TextBox tbNomeDoIndiceDeReajuste = new TextBox();
    internal readonly TextBox tbDataDoUltimoReajuste = new TextBox();
    internal readonly TextBox tbNomeDoProjeto = new TextBox();
    internal readonly TextBox tbSituacaoDoProjeto = new TextBox();
    internal readonly TextBox tbObservacao = new TextBox { Multiline = true, Height = 40, ScrollBars = ScrollBars.Vertical };
    internal readonly DataGridView gridItens = new DataGridView {
      Dock = DockStyle.Fill, ReadOnly = true, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
      SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, RowHeadersVisible = false,
      AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
    };
    internal readonly Button btIncluirItem = new Button { Text = "Incluir item", AutoSize = true };
    internal readonly Button btAlterarItem = new Button { Text = "Alterar item", AutoSize = true };
    internal readonly Button btExcluirItem = new Button { Text = "Excluir item", AutoSize = true };
    internal readonly Button btOk = new Button { Text = "OK", Width = 90 };
    internal readonly Button btCancelar = new Button { Text = "Cancelar", Width = 90, DialogResult = DialogResult.Cancel };

    public ContratoDeServicosView(ContratoDeServicosDTO contrato, bool modoConsulta) {
      viewModel = new ContratoDeServicosViewModel(this, contrato, modoConsulta);
      Text = "GR100 - Manutenção de contratos de serviços";
      ClientSize = new System.Drawing.Size(820, 560);
      MinimizeBox = false;
      MaximizeBox = false;
      KeyPreview = true;
      AcceptButton = btOk;
      CancelButton = btCancelar;

      // Label columns get 18% and value columns 32%, with even indexes for labels.
      for (var i = 0; i < 4; i++) campos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, i % 2 == 0 ? 18 : 32));
      adiciona("Código", tbId, "Ativo", ckAtivo);
      adiciona("Data de contratação", tbDataContratacao, "Número do contrato", tbNumeroContrato);
      adiciona("Empresa", cbEmpresa, "Unidade de negócio", cbUnidadeDeNegocio);
      adiciona("Início", tbDataInicio, "Término", tbDataTermino);
      // Client and representative names are read-only here. They change only through
      // selecionaCliente or the X button.
      adiciona("Cliente", CaixaComBotoes(tbNomeDoCliente, btSelecionarCliente), "Representante", CaixaComBotoes(tbNomeDoRepresentante, btSelecionarRepresentante, btLimparRepresentante));
      adiciona("Forma de cobrança", cbFormaDeCobranca, "Índice de reajuste", tbNomeDoIndiceDeReajuste);
      adiciona("Último reajuste", tbDataDoUltimoReajuste, "Projeto", tbNomeDoProjeto);
      adiciona("Situação do projeto", tbSituacaoDoProjeto, "Observação", tbObservacao);

      // In Fill mode the widths follow the weights 30, 30, 20, 10 and 20, so Valor gets 10/110 of
      // the grid width.
      gridItens.Columns.Add(coluna("NomeDoServico", "Serviço", 30, null));
      gridItens.Columns.Add(coluna("DescricaoParaNF", "Descrição para NF", 30, null));
      gridItens.Columns.Add(coluna("FormaDeRemuneracao", "Forma de remuneração", 20, null));
      gridItens.Columns.Add(coluna("ValorTotal", "Valor", 10, "#,##0.00"));
      gridItens.Columns.Add(coluna("NomeDoSacado", "Sacado", 20, null));

      var botoesItens = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
      botoesItens.Controls.AddRange(new Control[] { btIncluirItem, btAlterarItem, btExcluirItem });
      var rodape = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
      rodape.Controls.AddRange(new Control[] { btCancelar, btOk });
      var itens = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8, 0, 8, 0) };
      itens.Controls.Add(gridItens);
      itens.Controls.Add(botoesItens);
      // Fill is added first because WinForms docks from the last added control backwards, so
      // campos and rodape claim the top and bottom edges first.
      Controls.Add(itens);
      Controls.Add(rodape);
      Controls.Add(campos);

      btSelecionarCliente.Click += (s, e) => selecionaCliente(false);
      btSelecionarRepresentante.Click += (s, e) => selecionaCliente(true);
      // Clearing sets both the id and the name on the view model, so no stale id is left behind
      // with a blank name.
      btLimparRepresentante.Click += (s, e) => { viewModel.IdRepresentante = null; viewModel.NomeDoRepresentante = null; };
      btIncluirItem.Click += (s, e) => viewModel.IncluiItem();
      // The view model receives -1 when there is no current row.
      btAlterarItem.Click += (s, e) => viewModel.AlteraItem(gridItens.CurrentRow?.Index ?? -1);
      btExcluirItem.Click += (s, e) => viewModel.ExcluiItem(gridItens.CurrentRow?.Index ?? -1);
      // A RowIndex of -1 means the header was double-clicked, and it is ignored.
      gridItens.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) viewModel.AlteraItem(e.RowIndex); };
      // ValidateChildren commits the date bindings, which write back only on validation. Without
      // it, a date the user typed but never left would not reach the view model before
      // SalvaContrato.
      btOk.Click += (s, e) => { ValidateChildren(); viewModel.SalvaContrato(); };
      // The combo lists must exist before SelectedValue is bound, and query mode acts on controls
      // that are already filled.
      Load += (s, e) => {
        AtribuiDataSources();
        AtribuiDataBindings();
        if (viewModel.IsModoConsulta) AplicaModoConsulta();
      };
    }

    public override void AtribuiDataSources() {
      cbEmpresa.DisplayMember = "Nome";
      cbEmpresa.ValueMember = "Id";
      // DisplayMember and ValueMember are set before DataSource so the list is built with them.
      cbEmpresa.DataSource = Cache.EmpresaCache.EmpresasAtivas;
      cbUnidadeDeNegocio.DisplayMember = "Nome";
      cbUnidadeDeNegocio.ValueMember = "Id";
      cbUnidadeDeNegocio.DataSource = Cache.UnidadeDeNegocioCache.UnidadesFilhasAtivas;
      // This combo has no ValueMember; it is bound through SelectedItem instead.
      cbFormaDeCobranca.DataSource = Constants.Constants.FormasDeCobranca.Opcoes;
      gridItens.DataSource = viewModel.Itens;
    }

    public override void AtribuiDataBindings() {
      tbId.DataBindings.Add("Text", viewModel, "Id");
      // OnPropertyChanged writes to the view model as soon as the value changes. The date boxes
      // use OnValidation so text that is still incomplete is not parsed while the user types.
      ckAtivo.DataBindings.Add("Checked", viewModel, "Ativo", true, DataSourceUpdateMode.OnPropertyChanged);
      tbDataContratacao.DataBindings.Add("Text", viewModel, "DataContratacao", true, DataSourceUpdateMode.OnValidation);
      tbNumeroContrato.DataBindings.Add("Text", viewModel, "NumeroContrato", true, DataSourceUpdateMode.OnPropertyChanged);
      cbEmpresa.DataBindings.Add("SelectedValue", viewModel, "IdEmpresa", true, DataSourceUpdateMode.OnPropertyChanged);
      cbUnidadeDeNegocio.DataBindings.Add("SelectedValue", viewModel, "IdUnidadeDeNegocio", true, DataSourceUpdateMode.OnPropertyChanged);
      tbDataInicio.DataBindings.Add("Text", viewModel, "DataInicio", true, DataSourceUpdateMode.OnValidation);
      tbDataTermino.DataBindings.Add("Text", viewModel, "DataTermino", true, DataSourceUpdateMode.OnValidation);
      tbNomeDoCliente.DataBindings.Add("Text", viewModel, "NomeDoCliente");
      tbNomeDoRepresentante.DataBindings.Add("Text", viewModel, "NomeDoRepresentante");
      cbFormaDeCobranca.DataBindings.Add("SelectedItem", viewModel, "FormaDeCobranca", true, DataSourceUpdateMode.OnPropertyChanged);
      tbNomeDoIndiceDeReajuste.DataBindings.Add("Text", viewModel, "NomeDoIndiceDeReajuste", true, DataSourceUpdateMode.OnPropertyChanged);
      tbDataDoUltimoReajuste.DataBindings.Add("Text", viewModel, "DataDoUltimoReajuste", true, DataSourceUpdateMode.OnValidation);
      tbNomeDoProjeto.DataBindings.Add("Text", viewModel, "NomeDoProjeto", true, DataSourceUpdateMode.OnPropertyChanged);
      tbSituacaoDoProjeto.DataBindings.Add("Text", viewModel, "SituacaoDoProjeto", true, DataSourceUpdateMode.OnPropertyChanged);
      tbObservacao.DataBindings.Add("Text", viewModel, "Observacao", true, DataSourceUpdateMode.OnPropertyChanged);
    }

    /// <summary>
    /// Re-enables Alterar item so items can still be opened in query mode, and renames Cancelar to
    /// Fechar.
    /// </summary>
    public override void AplicaModoConsulta() {
      AplicaModoConsulta(this);
      btAlterarItem.Enabled = true;
      btCancelar.Text = "Fechar";
    }

    public bool EditaItemDeContrato(ContratoDeServicosDTO contrato, ContratoDeServicosDTO.ItemDTO item, bool isModoConsulta) {
      // The using declaration disposes the dialog at the end of the method, after DialogResult is
      // read. The grid is redrawn whatever the result, since the item may have been changed in
      // place.
      using var f = new ItemDeContratoDeServicosView(contrato, item, isModoConsulta);
      f.ShowDialog(this);
      gridItens.Refresh();
      return f.DialogResult == DialogResult.OK;
    }

    private void selecionaCliente(bool representante) {
      // Both the client and the representative are chosen from the list of active clients.
      var f = new FSelecionaClienteFornecedor(Cache.ClienteFornecedorCache.ClientesAtivos);
      // Cancelling, or confirming with nothing selected, leaves the current values unchanged.
      if (f.ShowDialog(this) != DialogResult.OK || f.ClienteFornecedorSelecionado == null) return;
      if (representante) {
        viewModel.IdRepresentante = f.ClienteFornecedorSelecionado.Id;
        viewModel.NomeDoRepresentante = f.ClienteFornecedorSelecionado.Nome;
      } else {
        viewModel.IdCliente = f.ClienteFornecedorSelecionado.Id;
        viewModel.NomeDoCliente = f.ClienteFornecedorSelecionado.Nome;
      }
    }

    private void adiciona(string rotulo1, Control controle1, string rotulo2, Control controle2) {
      AdicionaCampo(campos, rotulo1, controle1);
      AdicionaCampo(campos, rotulo2, controle2);
    }

    /// <summary>
    /// Formatted columns are right-aligned. For example, a Valor of 1234.5 with "#,##0.00" shows as
    /// 1.234,50 under pt-BR.
    /// </summary>
    private static DataGridViewTextBoxColumn coluna(string propriedade, string titulo, int peso, string formato) {
      var c = new DataGridViewTextBoxColumn { DataPropertyName = propriedade, Name = propriedade, HeaderText = titulo, FillWeight = peso };
      if (formato != null) {
        c.DefaultCellStyle.Format = formato;
        c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
      }
      return c;
    }
  }
}
