/*
 * Edits a service receipt. The header fields are copied from the receipt by hand in
 * AtribuiDataBindings and read back only in salva, while the items grid is bound directly to the
 * receipt's Itens list. Items are edited in ItemDeReciboDeServicosView on a JSON copy, and any
 * change to Itens refreshes the totals label. The grid's current row is reported to the view
 * model, whose selected index and item drive Alterar and Excluir. Company and client come from
 * selection dialogs through the view model. In consultation mode the form is read only, but items
 * can still be opened.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.components;
using GRBase.generico;
using GRBase.selecao;
using GRBase.selecao.Views;
using Infra.TypeExtension;
using Newtonsoft.Json;
using QuateVel.ViewModels;
using static GRBase.selecao.ControlesDeDialogo;

namespace QuateVel.Views {
  /// <summary>Edição de um recibo de serviços: empresa, cliente, datas, desconto e os itens (editados numa cópia em
  /// <see cref="ItemDeReciboDeServicosView"/>), com os totais. O OK grava pelo view model, que devolve o Id e o TimeStamp
  /// ao recibo recebido; em modo de consulta tudo fica somente para leitura.</summary>
  public class ReciboDeServicosView : GenericFormModal {
    private readonly ReciboDeServicosViewModel viewModel;
    /// <summary>
    /// Four columns alternating 16/34 percent, so each label/editor pair takes half the width.
    /// </summary>
    private readonly TableLayoutPanel campos = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 4, Padding = new Padding(8) };
    internal readonly TextBox tbNumero = new TextBox { ReadOnly = true, TabStop = false };
    internal readonly TextBox tbEmpresa = new TextBox { ReadOnly = true };
    internal readonly Button btSelecionarEmpresa = new Button { Text = "...", Width = 30 };
    internal readonly TextBox tbCliente = new TextBox { ReadOnly = true };
    internal readonly Button btSelecionarCliente = new Button { Text = "...", Width = 30 };
    internal readonly DateTextBox tbDataDeEmissao = new DateTextBox();
    internal readonly DateTextBox tbDataDeVencimento = new DateTextBox();
    internal readonly NumericTextBox tbDesconto = new NumericTextBox { AllowedDecimalPlaces = 2, AllowGroupSeparator = true };
    internal readonly DataGridView gridItens = new DataGridView {
      Dock = DockStyle.Fill, ReadOnly = true, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
      SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, RowHeadersVisible = false,
      AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
    };
    internal readonly Button btIncluirItem = new Button { Text = "Incluir item", AutoSize = true };
    internal readonly Button btAlterarItem = new Button { Text = "Alterar item", AutoSize = true };
    internal readonly Button btExcluirItem = new Button { Text = "Excluir item", AutoSize = true };
    internal readonly Label lbTotais = new Label { AutoSize = true, Padding = new Padding(16, 8, 0, 0) };
    internal readonly Button btOk = new Button { Text = "OK", Width = 90 };
    internal readonly Button btCancelar = new Button { Text = "Cancelar", Width = 90, DialogResult = DialogResult.Cancel };

    private ReciboDeServicosDTO Recibo => viewModel.Recibo;

    public ReciboDeServicosView(ReciboDeServicosDTO recibo, bool modoConsulta) {
      // Guarantees a list for the grid and the ListChanged handler; the caller's receipt object is
      // changed in place.
      if (recibo.Itens == null) recibo.Itens = new BindingList<ReciboDeServicosDTO.Item>();
      viewModel = new ReciboDeServicosViewModel(this, recibo, modoConsulta);
      // An Id of 0 marks a new receipt.
      Text = "128 - " + (modoConsulta ? "Consulta de recibo de serviços" : recibo.Id == 0 ? "Inclusão de recibo de serviços" : "Alteração de recibo de serviços");
      ClientSize = new System.Drawing.Size(820, 480);
      MinimizeBox = false;
      MaximizeBox = false;
      KeyPreview = true;
      AcceptButton = btOk;
      CancelButton = btCancelar;

      // Even i gives 16 and odd i gives 34, so the columns total 16+34+16+34 = 100.
      for (var i = 0; i < 4; i++) campos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, i % 2 == 0 ? 16 : 34));
      AdicionaCampo(campos, "Número", tbNumero);
      AdicionaCampo(campos, "Empresa *", CaixaComBotoes(tbEmpresa, btSelecionarEmpresa));
      AdicionaCampo(campos, "Data de emissão", tbDataDeEmissao);
      AdicionaCampo(campos, "Cliente *", CaixaComBotoes(tbCliente, btSelecionarCliente));
      AdicionaCampo(campos, "Data de vencimento", tbDataDeVencimento);
      AdicionaCampo(campos, "Desconto", tbDesconto);

      gridItens.Columns.Add(coluna("Descricao", "Descrição", 40));
      gridItens.Columns.Add(coluna("NomeDaContaDeCredito", "Conta a creditar", 25));
      gridItens.Columns.Add(coluna("NomeDaUnidadeDeNegocio", "Unidade de negócio", 20));
      gridItens.Columns.Add(coluna("Valor", "Valor", 15));
      gridItens.Columns["Valor"].DefaultCellStyle.Format = "#,##0.00";
      gridItens.Columns["Valor"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
      // Bound to the same list the code edits, so an Add, a replacement or a RemoveAt shows at
      // once.
      gridItens.DataSource = recibo.Itens;

      var botoesItens = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
      botoesItens.Controls.AddRange(new Control[] { btIncluirItem, btAlterarItem, btExcluirItem, lbTotais });
      var painelItens = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8, 0, 8, 0) };
      painelItens.Controls.Add(gridItens);
      // The grid is added first so it fills, and botoesItens docks above it.
      painelItens.Controls.Add(botoesItens);
      Controls.Add(painelItens);
      Controls.Add(BarraDeBotoes(btCancelar, btOk));
      // campos is added last, so it docks first at the very top, above the items panel.
      Controls.Add(campos);

      btSelecionarEmpresa.Click += (s, e) => selecionaEmpresa();
      btSelecionarCliente.Click += (s, e) => selecionaCliente();
      btIncluirItem.Click += (s, e) => IncluiItem();
      btAlterarItem.Click += (s, e) => AlteraItem();
      btExcluirItem.Click += (s, e) => ExcluiItem();
      gridItens.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) AlteraItem(); };
      gridItens.CurrentCellChanged += (s, e) => {
        var i = gridItens.CurrentRow?.Index ?? -1;
        // A current row outside Itens, or no row at all (-1), selects no item.
        viewModel.SelecionaItem(i, i >= 0 && i < Recibo.Itens.Count ? Recibo.Itens[i] : null);
      };
      // Covers adds, replacements and removals, so the totals follow every item change.
      Recibo.Itens.ListChanged += (s, e) => atualizaTotais();
      // An unparseable discount keeps the previous value instead of zeroing it; a blank box counts
      // as 0.
      tbDesconto.Validated += (s, e) => { Recibo.ValorDoDesconto = leDesconto() ?? Recibo.ValorDoDesconto; atualizaTotais(); };
      btOk.Click += (s, e) => { ValidateChildren(); salva(); };
      // Insert follows the button's enabled state, so it does nothing when the button is disabled.
      KeyDown += (s, e) => { if (e.KeyCode == Keys.Insert && btIncluirItem.Enabled) { IncluiItem(); e.Handled = true; } };
      Load += (s, e) => {
        AtribuiDataBindings();
        if (!viewModel.IsModoConsulta) return;
        AplicaModoConsulta(this);
        // Alterar is re-enabled after AplicaModoConsulta so items can be opened; AlteraItem passes
        // IsModoConsulta to the item dialog.
        btAlterarItem.Enabled = true;
        btCancelar.Text = "Fechar";
        // Enter no longer triggers OK, so viewing a receipt cannot save it.
        AcceptButton = null;
      };
    }

    public override void AtribuiDataBindings() {
      // An Id of 0 shows as blank.
      tbNumero.Text = Recibo.Id == 0 ? string.Empty : Recibo.Id.ToString();
      tbEmpresa.Text = Recibo.NomeDaEmpresa;
      tbCliente.Text = Recibo.NomeDoCliente;
      tbDataDeEmissao.TextBox.Text = data(Recibo.DataDeEmissao);
      tbDataDeVencimento.TextBox.Text = data(Recibo.DataDeVencimento);
      // The discount is shown in the #,##0.00 form that leDesconto parses back under the current
      // culture.
      tbDesconto.Text = Recibo.ValorDoDesconto.ToString("#,##0.00");
      atualizaTotais();
    }

    /// <summary>Acrescenta um item novo depois de editado no diálogo do item.</summary>
    public void IncluiItem() {
      var item = new ReciboDeServicosDTO.Item();
      // The item is added only on OK; a cancelled new item is discarded.
      if (editaItem(item, false)) Recibo.Itens.Add(item);
    }

    /// <summary>Edita uma cópia do item selecionado; no OK ela toma o lugar dele.</summary>
    public void AlteraItem() {
      var indice = viewModel.IndiceDoItemSelecionado;
      if (viewModel.ItemSelecionado == null || indice < 0 || indice >= Recibo.Itens.Count) return;
      // Round-trips the item through JSON to get an independent copy of its serialized properties,
      // so a cancel leaves the original untouched.
      var copia = JsonConvert.DeserializeObject<ReciboDeServicosDTO.Item>(JsonConvert.SerializeObject(viewModel.ItemSelecionado));
      // Replacing by index raises ListChanged, which refreshes the grid row and the totals.
      if (editaItem(copia, viewModel.IsModoConsulta)) Recibo.Itens[indice] = copia;
    }

    public void ExcluiItem() {
      var indice = viewModel.IndiceDoItemSelecionado;
      if (viewModel.ItemSelecionado == null || indice < 0 || indice >= Recibo.Itens.Count) return;
      // RemoveAt also raises ListChanged, so the totals are recomputed.
      if (Confirma("Confirma exclusão do item?")) Recibo.Itens.RemoveAt(indice);
    }

    private bool editaItem(ReciboDeServicosDTO.Item item, bool consulta) {
      using (var f = new ItemDeReciboDeServicosView(item, consulta))
        return f.ShowDialog(this) == DialogResult.OK;
    }

    private void salva() {
      // A null result counts as invalid. All three values are checked before anything is written.
      var emissao = tbDataDeEmissao.TextBox.Text.ParseNull();
      var vencimento = tbDataDeVencimento.TextBox.Text.ParseNull();
      var desconto = leDesconto();
      if (emissao == null) mensagens.Add("Data de emissão inválida!");
      if (vencimento == null) mensagens.Add("Data de vencimento inválida!");
      if (desconto == null) mensagens.Add("Valor do desconto inválido!");
      // Stops at the first set of errors, so the receipt is never left partly updated.
      if (hasMessages()) { showMessages(); return; }
      // .Date drops any time part.
      Recibo.DataDeEmissao = emissao.Value.Date;
      Recibo.DataDeVencimento = vencimento.Value.Date;
      Recibo.ValorDoDesconto = desconto.Value;
      viewModel.Salva();
    }

    private decimal? leDesconto() {
      // A blank box means no discount, so it returns 0.
      if (string.IsNullOrWhiteSpace(tbDesconto.Text)) return 0m;
      // Parsed with the current culture; for example, under pt-BR "1.234,50" gives 1234.50. Text
      // that does not parse returns null.
      return decimal.TryParse(tbDesconto.Text.Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out var v) ? v : (decimal?)null;
    }

    private void selecionaEmpresa() {
      using (var f = new SelecaoDeEmpresaView()) {
        if (f.ShowDialog(this) != DialogResult.OK) return;
        viewModel.AlteraEmpresa(f.EmpresaSelecionada);
        tbEmpresa.Text = Recibo.NomeDaEmpresa;
      }
    }

    private void selecionaCliente() {
      // The view model supplies the list of clients offered.
      using (var f = new FSelecionaClienteFornecedor(viewModel.Clientes)) {
        if (f.ShowDialog(this) != DialogResult.OK) return;
        viewModel.AlteraCliente(f.ClienteFornecedorSelecionado);
        tbCliente.Text = Recibo.NomeDoCliente;
      }
    }

    /// <summary>
    /// All three values are read from the receipt, so the label reflects the receipt's own totals.
    /// </summary>
    private void atualizaTotais() =>
      lbTotais.Text = $"Total: {Recibo.ValorTotal:#,##0.00}    Desconto: {Recibo.ValorDoDesconto:#,##0.00}    Líquido: {Recibo.ValorTotalLiquido:#,##0.00}";

    /// <summary>
    /// DateTime.MinValue, an unset date, shows as blank. The invariant culture keeps the slashes
    /// whatever the regional date separator is.
    /// </summary>
    private static string data(DateTime d) => d == DateTime.MinValue ? string.Empty : d.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

    private static DataGridViewTextBoxColumn coluna(string propriedade, string titulo, int peso) =>
      new DataGridViewTextBoxColumn { DataPropertyName = propriedade, Name = propriedade, HeaderText = titulo, FillWeight = peso };
  }
}
