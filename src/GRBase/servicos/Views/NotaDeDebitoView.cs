/*
 * Edits a debit note in place on the received NotaDeDebitoDTO. The item grid is bound to a
 * BindingList that wraps nota.Itens, so adding or removing items changes the note's own list at
 * once, and choosing a client also writes straight into the note. Header fields are copied into
 * the controls on Load (data sources first, then values) and copied back by descarrega when OK is
 * pressed. SalvaNota validates, sends the note through Servicos2.SalvaNotaDeDebito and stores the
 * returned Id and TimeStamp on the note and its items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using GRBase.components;
using GRBase.generico;
using GRBase.selecao;
using Infra.TypeExtension;
using WebserviceClients.Services;
using static GRBase.selecao.ControlesDeDialogo;

namespace GRBase.servicos.Views {
  /// <summary>Edição de uma nota de débito: o cabeçalho (empresa, cliente, datas, conta de crédito) e os itens (despesas).
  /// O OK grava a nota no servidor e devolve o Id e o TimeStamp gravados ao mesmo objeto recebido; em modo de consulta
  /// (ou com a nota já faturada) tudo fica somente para leitura.</summary>
  public class NotaDeDebitoView : GenericFormModal {
    private readonly NotaDeDebitoDTO nota;
    private readonly bool isModoConsulta;
    private readonly BindingList<NotaDeDebitoDTO.Item> itens;
    private readonly TableLayoutPanel campos = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 4, Padding = new Padding(8) };
    internal readonly TextBox tbNumero = new TextBox { ReadOnly = true, TabStop = false };
    internal readonly ComboBox cbEmpresa = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
    internal readonly TextBox tbNomeDoCliente = new TextBox { ReadOnly = true };
    internal readonly Button btSelecionarCliente = new Button { Text = "...", Width = 30 };
    internal readonly TextBox tbCnpjCpfDoCliente = new TextBox { ReadOnly = true, TabStop = false };
    internal readonly DateTextBox tbDataDeEmissao = new DateTextBox();
    internal readonly DateTextBox tbDataDeVencimento = new DateTextBox();
    internal readonly ComboBox cbContaDeCredito = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
    internal readonly TextBox tbFatura = new TextBox { ReadOnly = true, TabStop = false };
    internal readonly DataGridView gridItens = new DataGridView {
      Dock = DockStyle.Fill, ReadOnly = true, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
      SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, RowHeadersVisible = false,
      AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
    };
    internal readonly Button btIncluirItem = new Button { Text = "Incluir item", AutoSize = true };
    internal readonly Button btAlterarItem = new Button { Text = "Alterar item", AutoSize = true };
    internal readonly Button btExcluirItem = new Button { Text = "Excluir item", AutoSize = true };
    internal readonly Label lbTotal = new Label { AutoSize = true, Padding = new Padding(16, 8, 0, 0) };
    internal readonly Button btOk = new Button { Text = "OK", Width = 90 };
    internal readonly Button btCancelar = new Button { Text = "Cancelar", Width = 90, DialogResult = DialogResult.Cancel };

    public NotaDeDebitoView(NotaDeDebitoDTO nota, bool isModoConsulta) {
      // A null note is rejected. Null Itens is replaced with a new list so the BindingList has a
      // list to wrap.
      this.nota = nota ?? throw new ArgumentNullException(nameof(nota));
      if (nota.Itens == null) nota.Itens = new List<NotaDeDebitoDTO.Item>();
      // A note that already has an invoice (IdFatura set) is read-only whatever the caller asked.
      this.isModoConsulta = isModoConsulta || nota.IdFatura != null;
      // The BindingList wraps nota.Itens rather than copying it, so Add and RemoveAt below change
      // the note's list directly.
      itens = new BindingList<NotaDeDebitoDTO.Item>(nota.Itens);
      // Title: consultation in read-only mode; otherwise Id 0 means a new note, and any other Id
      // an alteration.
      Text = this.isModoConsulta ? "Consulta de nota de débito" : nota.Id == 0 ? "Inclusão de nota de débito" : "Alteração de nota de débito";
      ClientSize = new System.Drawing.Size(820, 520);
      MinimizeBox = false;
      MaximizeBox = false;
      // KeyPreview lets the form's KeyDown see Insert even when a child control has focus.
      KeyPreview = true;
      AcceptButton = btOk;
      CancelButton = btCancelar;

      // Four columns alternate label and field, 18% and 32%, so each adiciona call fills one row
      // as label, field, label, field.
      for (var i = 0; i < 4; i++) campos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, i % 2 == 0 ? 18 : 32));
      adiciona("Número", tbNumero, "Empresa", cbEmpresa);
      adiciona("Cliente", CaixaComBotoes(tbNomeDoCliente, btSelecionarCliente), "CNPJ/CPF", tbCnpjCpfDoCliente);
      adiciona("Data de emissão", tbDataDeEmissao, "Data de vencimento", tbDataDeVencimento);
      adiciona("Conta de crédito", cbContaDeCredito, "Fatura", tbFatura);

      gridItens.Columns.Add(coluna("DataDoDocumento", "Data", 12, "dd/MM/yyyy"));
      gridItens.Columns.Add(coluna("NumeroDoDocumento", "Documento", 14, null));
      gridItens.Columns.Add(coluna("NomeDoFornecedor", "Fornecedor", 24, null));
      gridItens.Columns.Add(coluna("Descricao", "Descrição", 34, null));
      gridItens.Columns.Add(coluna("Valor", "Valor", 12, "#,##0.00"));
      gridItens.Columns["Valor"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

      var botoesItens = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
      botoesItens.Controls.AddRange(new Control[] { btIncluirItem, btAlterarItem, btExcluirItem, lbTotal });
      var rodape = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
      rodape.Controls.AddRange(new Control[] { btCancelar, btOk });
      var painelItens = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8, 0, 8, 0) };
      painelItens.Controls.Add(gridItens);
      painelItens.Controls.Add(botoesItens);
      Controls.Add(painelItens);
      Controls.Add(rodape);
      Controls.Add(campos);

      btSelecionarCliente.Click += (s, e) => selecionaCliente();
      btIncluirItem.Click += (s, e) => IncluiItem();
      btAlterarItem.Click += (s, e) => AlteraItem(gridItens.CurrentRow?.Index ?? -1);
      btExcluirItem.Click += (s, e) => ExcluiItem(gridItens.CurrentRow?.Index ?? -1);
      gridItens.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) AlteraItem(e.RowIndex); };
      itens.ListChanged += (s, e) => atualizaTotal();
      // ValidateChildren runs the controls' validation before SalvaNota reads their values through
      // descarrega.
      btOk.Click += (s, e) => { ValidateChildren(); SalvaNota(); };
      KeyDown += (s, e) => {
        if (e.KeyCode == Keys.Insert && btIncluirItem.Enabled) { IncluiItem(); e.Handled = true; }
      };
      // Order matters: SelectedValue in AtribuiDataBindings only finds an item once the combo
      // DataSources exist, and read-only mode is applied last, to the filled controls.
      Load += (s, e) => {
        AtribuiDataSources();
        AtribuiDataBindings();
        if (this.isModoConsulta) AplicaModoConsulta();
      };
    }

    public override void AtribuiDataSources() {
      var empresas = Cache.EmpresaCache.EmpresasAtivas.ToList();
      // A company that is no longer active but is used by the note is fetched and appended, so the
      // combo can still show it. If the lookup returns null, nothing is selected.
      if (nota.IdEmpresa != 0 && empresas.All(e => e.Id != nota.IdEmpresa)) {
        var empresa = Cache.EmpresaCache.Consulta(nota.IdEmpresa);
        if (empresa != null) empresas.Add(empresa);
      }
      cbEmpresa.DisplayMember = "Nome";
      cbEmpresa.ValueMember = "Id";
      cbEmpresa.DataSource = empresas;

      // The entry with key 0 and empty text means "no credit account"; descarrega turns key 0 back
      // into a null account name.
      var contas = new List<KeyValuePair<int, string>> { new KeyValuePair<int, string>(0, string.Empty) };
      contas.AddRange(Cache.ContaContabilCache.ContasAtivas.OrderBy(c => c.Nome).Select(c => new KeyValuePair<int, string>(c.Id, c.Nome)));
      // An inactive account already on the note is appended, labelled with its stored name or,
      // without one, its id.
      if (nota.IdContaCredito != 0 && contas.All(c => c.Key != nota.IdContaCredito))
        contas.Add(new KeyValuePair<int, string>(nota.IdContaCredito, nota.NomeDaContaDeCredito ?? nota.IdContaCredito.ToString()));
      cbContaDeCredito.DisplayMember = "Value";
      cbContaDeCredito.ValueMember = "Key";
      cbContaDeCredito.DataSource = contas;

      // Binding the grid to the BindingList makes Add, RemoveAt and ResetItem redraw the rows and
      // raise ListChanged, which recomputes the total.
      gridItens.DataSource = itens;
    }

    /// <summary>Põe nos campos os dados da nota; <see cref="descarrega"/> os devolve a ela no OK.</summary>
    public override void AtribuiDataBindings() {
      tbNumero.Text = nota.Id == 0 ? string.Empty : nota.Id.ToString();
      // With no company on the note, one is pre-selected only when it is the sole option;
      // otherwise the combo stays at -1.
      if (nota.IdEmpresa != 0) cbEmpresa.SelectedValue = nota.IdEmpresa;
      else cbEmpresa.SelectedIndex = cbEmpresa.Items.Count == 1 ? 0 : -1;
      tbNomeDoCliente.Text = nota.NomeDoCliente;
      tbCnpjCpfDoCliente.Text = nota.CnpjCpfDoCliente;
      // DateTime.MinValue marks "no emission date" and shows as empty. The date is always written
      // as dd/MM/yyyy with '/', whatever the culture.
      tbDataDeEmissao.TextBox.Text = nota.DataDeEmissao == DateTime.MinValue ? string.Empty : data(nota.DataDeEmissao);
      tbDataDeVencimento.TextBox.Text = nota.DataDeVencimento.HasValue ? data(nota.DataDeVencimento.Value) : string.Empty;
      // IdContaCredito 0 selects the blank entry added in AtribuiDataSources.
      cbContaDeCredito.SelectedValue = nota.IdContaCredito;
      tbFatura.Text = nota.IdFatura.HasValue ? $"{nota.IdFatura} de {nota.DataDaFatura:dd/MM/yyyy}" : string.Empty;
      atualizaTotal();
    }

    public override void AplicaModoConsulta() {
      AplicaModoConsulta(this);
      // Alterar item is enabled again so items can still be opened; AlteraItem passes the
      // read-only flag on to the item dialog. Removing AcceptButton keeps Enter from triggering
      // OK.
      btAlterarItem.Enabled = true;
      btCancelar.Text = "Fechar";
      AcceptButton = null;
    }

    /// <summary>Acrescenta um item novo à nota (com a data de hoje) depois de editado no diálogo do item.</summary>
    public void IncluiItem() {
      // Also guards the Insert key path.
      if (isModoConsulta) return;
      // IdNota is 0 for a new note; SalvaNota assigns the real Id to every item after saving.
      var item = new NotaDeDebitoDTO.Item { IdNota = nota.Id, DataDoDocumento = DateTime.Today };
      // The item is added only when its dialog returns OK, so cancelling discards it.
      if (!editaItem(item, false)) return;
      itens.Add(item);
      selecionaLinha(itens.Count - 1);
    }

    public void AlteraItem(int indice) {
      // -1, which comes from a grid with no current row, and any stale index are ignored.
      if (indice < 0 || indice >= itens.Count) return;
      var item = itens[indice];
      if (!editaItem(item, isModoConsulta)) return;
      // ResetItem redraws that row and raises ListChanged, so the total follows a changed value.
      itens.ResetItem(indice);
    }

    public void ExcluiItem(int indice) {
      if (isModoConsulta || indice < 0 || indice >= itens.Count) return;
      if (!Confirma("Confirma exclusão do item?")) return;
      itens.RemoveAt(indice);
    }

    /// <summary>Valida, grava a nota (inclusão ou alteração) e fecha com OK; uma recusa do servidor é mostrada e a tela fica aberta.</summary>
    public void SalvaNota() {
      // In read-only mode OK just closes with false and saves nothing.
      if (isModoConsulta) { Fecha(false); return; }
      try {
        // descarrega runs first and may itself add the invalid due date message, which is then
        // shown together with the checks below.
        descarrega();
        if (nota.IdEmpresa == 0) mensagens.Add("Informe a empresa!");
        if (nota.IdCliente == 0) mensagens.Add("Informe o cliente!");
        if (nota.DataDeEmissao == DateTime.MinValue) mensagens.Add("Informe a data de emissão!");
        // Checked only when both dates exist: an emission on day 10 with a due date on day 9 is
        // refused, while an equal date passes.
        if (nota.DataDeVencimento.HasValue && nota.DataDeEmissao != DateTime.MinValue && nota.DataDeVencimento.Value < nota.DataDeEmissao)
          mensagens.Add("A data de vencimento não pode ser anterior à data de emissão!");
        // With any message the form stays open, although descarrega has already written the fields
        // into the note.
        if (hasMessages()) { showMessages(); return; }

        showWaitCursor();
        var resposta = Servicos2.SalvaNotaDeDebito(Login.SessionId, nota);
        // The caller's object receives the saved Id and TimeStamp, and every item gets the new
        // note Id.
        nota.Id = resposta.Id;
        nota.TimeStamp = resposta.TimeStamp;
        foreach (var item in nota.Itens) item.IdNota = nota.Id;
        showDefaultCursor();
        Fecha(true);
      } catch (Exception ex) {
        showDefaultCursor();
        showMessage(ex);
      }
    }

    private void descarrega() {
      // SelectedItem is an EmpresaDTO because the combo's DataSource is a List of them. With
      // nothing selected, the note keeps its previous company.
      if (cbEmpresa.SelectedItem is EmpresaDTO empresa) {
        nota.IdEmpresa = empresa.Id;
        nota.NomeDaEmpresa = empresa.Nome;
      }
      var emissao = tbDataDeEmissao.TextBox.Text.FormatAndParse();
      // DateTime.MinValue is kept as the "no date" marker; any other value is cut to its date
      // part.
      nota.DataDeEmissao = emissao == DateTime.MinValue ? DateTime.MinValue : emissao.Date;
      nota.DataDeVencimento = tbDataDeVencimento.TextBox.Text.ParseNull();
      // A due date is optional, but non-blank text that fails to parse produces a validation
      // message.
      if (!string.IsNullOrWhiteSpace(tbDataDeVencimento.TextBox.Text) && nota.DataDeVencimento == null)
        mensagens.Add("Data de vencimento inválida!");
      if (cbContaDeCredito.SelectedItem is KeyValuePair<int, string> conta) {
        nota.IdContaCredito = conta.Key;
        // Key 0, the blank entry, stores a null account name.
        nota.NomeDaContaDeCredito = conta.Key == 0 ? null : conta.Value;
      }
    }

    private void selecionaCliente() {
      // Only active clients are offered.
      var f = new FSelecionaClienteFornecedor(Cache.ClienteFornecedorCache.ClientesAtivos);
      // Cancelling, or closing without a selection, leaves the note untouched.
      if (f.ShowDialog(this) != DialogResult.OK || f.ClienteFornecedorSelecionado == null) return;
      var cliente = f.ClienteFornecedorSelecionado;
      nota.IdCliente = cliente.Id;
      nota.NomeDoCliente = cliente.Nome;
      nota.CnpjCpfDoCliente = cliente.CpfCnpj;
      nota.InscricaoEstadualDoCliente = cliente.InscricaoEstadual;
      // The number is appended when present: "Rua A" and "12" give "Rua A, 12"; without a number
      // only "Rua A" is stored.
      nota.EnderecoDoClienteLogradouro = string.IsNullOrEmpty(cliente.Numero) ? cliente.Logradouro : $"{cliente.Logradouro}, {cliente.Numero}";
      nota.EnderecoDoClienteComplemento = cliente.Complemento;
      nota.EnderecoDoClienteBairro = cliente.Bairro;
      nota.EnderecoDoClienteCep = cliente.Cep;
      // A client with no municipality leaves the city and state names null.
      nota.EnderecoDoClienteNomeDoMunicipio = cliente.Municipio?.Nome;
      nota.EnderecoDoClienteSiglaDoEstado = cliente.Municipio?.SiglaDoEstado;
      tbNomeDoCliente.Text = nota.NomeDoCliente;
      tbCnpjCpfDoCliente.Text = nota.CnpjCpfDoCliente;
    }

    private bool editaItem(NotaDeDebitoDTO.Item item, bool consulta) {
      using (var f = new ItemDeNotaDeDebitoView(item, consulta)) {
        // The grid is refreshed whatever the result, because the dialog receives the item object
        // itself. The return value tells the caller whether to add the item or reset its row.
        var ok = f.ShowDialog(this) == DialogResult.OK;
        gridItens.Refresh();
        return ok;
      }
    }

    private void selecionaLinha(int indice) {
      // Out-of-range indices are ignored, so calling it on an empty grid does nothing.
      if (indice < 0 || indice >= gridItens.Rows.Count) return;
      gridItens.ClearSelection();
      gridItens.CurrentCell = gridItens.Rows[indice].Cells[0];
      gridItens.Rows[indice].Selected = true;
    }

    private void atualizaTotal() {
      // An empty item list gives a total of 0,00 in the current culture's number format.
      lbTotal.Text = "Total: " + itens.Sum(i => i.Valor).ToString("#,##0.00");
    }

    private static string data(DateTime d) => d.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

    private void adiciona(string rotulo1, Control controle1, string rotulo2, Control controle2) {
      AdicionaCampo(campos, rotulo1, controle1);
      AdicionaCampo(campos, rotulo2, controle2);
    }

    private static DataGridViewTextBoxColumn coluna(string propriedade, string titulo, int peso, string formato) {
      // Name equals the property name so a column can be looked up by it, as done for "Valor".
      var c = new DataGridViewTextBoxColumn { DataPropertyName = propriedade, Name = propriedade, HeaderText = titulo, FillWeight = peso };
      if (formato != null) c.DefaultCellStyle.Format = formato;
      return c;
    }
  }
}
