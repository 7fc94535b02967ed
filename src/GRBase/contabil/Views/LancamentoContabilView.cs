/*
 * Modal view of one accounting entry: header fields plus a grid of postings. Each posting has a
 * debit account, a credit account, a value and a history. Columns and rows are built on Load from
 * the DTO. Account cells show the name and keep the chosen ContaItem in their Tag, and the totals
 * read that Tag. OK validates a clone of the entry and posts the clone to the server. In read-only
 * mode editing controls are hidden and the account list is never loaded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using Domain.service;
using Facilities.Caches;
using GRBase.components;
using GRBase.generico;
using Infra.TypeExtension;
using WebserviceClients.Rest;

namespace GRBase.contabil.Views {
  /// <summary>Um lançamento contábil: cabeçalho (data, empresa, origem, histórico) e partidas (conta de débito, conta de
  /// crédito, valor, histórico). Somente leitura, ou editável: a conta de uma partida é escolhida numa lista (clique duplo,
  /// F4 ou "Escolher conta"; Delete a limpa), valor e histórico são digitados na grade; o OK confere o equilíbrio entre
  /// débitos e créditos e grava.</summary>
  public class LancamentoContabilView : GenericFormModal {
    private readonly LancamentoContabilDTO lancamento;
    private readonly bool isReadOnly;
    /// <summary>
    /// Filled only in edit mode by montaColunas; every path that uses it returns earlier in
    /// read-only mode.
    /// </summary>
    private List<ContaItem> contas;

    internal readonly TextBox tbNumero = new TextBox { ReadOnly = true, TabStop = false, Dock = DockStyle.Fill };
    internal readonly DateTextBox tbData = new DateTextBox { Dock = DockStyle.Fill };
    internal readonly TextBox tbEmpresa = new TextBox { ReadOnly = true, TabStop = false, Dock = DockStyle.Fill };
    internal readonly TextBox tbOrigem = new TextBox { ReadOnly = true, TabStop = false, Dock = DockStyle.Fill };
    internal readonly TextBox tbHistorico = new TextBox { Dock = DockStyle.Fill };
    /// <summary>
    /// EditOnKeystrokeOrF2 starts editing on typing, so grid_KeyDown handles F4 and Delete only
    /// while no cell is being edited.
    /// </summary>
    internal readonly DataGridView grid = new DataGridView {
      Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AllowUserToResizeRows = false,
      RowHeadersVisible = false, MultiSelect = false, BackgroundColor = Color.White, EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2,
      SelectionMode = DataGridViewSelectionMode.CellSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
    };
    internal readonly Label lbTotais = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
    internal readonly Button btIncluirLinha = new Button { Text = "Incluir partida", AutoSize = true };
    internal readonly Button btEscolherConta = new Button { Text = "Escolher conta (F4)", AutoSize = true };
    internal readonly Button btExcluirLinha = new Button { Text = "Excluir partida", AutoSize = true };
    internal readonly Button btOk = new Button { Text = "OK", Width = 90 };
    internal readonly Button btCancelar = new Button { Text = "Cancelar", Width = 90, DialogResult = DialogResult.Cancel };

    public LancamentoContabilView(LancamentoContabilDTO lancamento, bool isReadOnly) {
      this.lancamento = lancamento ?? throw new ArgumentNullException(nameof(lancamento));
      this.isReadOnly = isReadOnly;

      Text = "Lançamento contábil" + (lancamento.Id > 0 ? " " + lancamento.Id.ToString("#,##0") : string.Empty);
      ClientSize = new Size(820, 440);
      MinimizeBox = false;
      CancelButton = btCancelar;

      var cabecalho = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 4, Padding = new Padding(8, 8, 8, 0) };
      cabecalho.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
      cabecalho.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
      cabecalho.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
      cabecalho.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
      adiciona(cabecalho, "Número", tbNumero);
      adiciona(cabecalho, "Data", tbData);
      adiciona(cabecalho, "Empresa", tbEmpresa);
      adiciona(cabecalho, "Origem", tbOrigem);
      adiciona(cabecalho, "Histórico", tbHistorico);
      cabecalho.SetColumnSpan(tbHistorico, 3);

      var barraDasPartidas = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, WrapContents = false, Padding = new Padding(4, 2, 4, 0) };
      barraDasPartidas.Controls.AddRange(new Control[] { btIncluirLinha, btExcluirLinha, btEscolherConta, lbTotais });

      Controls.Add(grid);
      Controls.Add(cabecalho);
      Controls.Add(barraDasPartidas);
      // In read-only mode OK is never added, and Enter and Esc both close through the renamed
      // Cancel button.
      if (isReadOnly) {
        btCancelar.Text = "Fechar";
        AcceptButton = btCancelar;
        Controls.Add(GRBase.selecao.ControlesDeDialogo.BarraDeBotoes(btCancelar));
      } else {
        AcceptButton = btOk;
        Controls.Add(GRBase.selecao.ControlesDeDialogo.BarraDeBotoes(btCancelar, btOk));
      }

      btIncluirLinha.Click += (s, e) => incluiPartida();
      btExcluirLinha.Click += (s, e) => excluiPartida();
      btEscolherConta.Click += (s, e) => escolheConta(grid.CurrentCell);
      // Header clicks carry index -1 and are ignored.
      grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex >= 0) escolheConta(grid[e.ColumnIndex, e.RowIndex]); };
      grid.KeyDown += grid_KeyDown;
      btOk.Click += btOk_Click;
      // Also fires when atribuiConta sets a cell's Value, so totals follow account changes as well
      // as typed values.
      grid.CellValueChanged += (s, e) => atualizaTotais();
      grid.DataError += grid_DataError;
      Load += view_Load;
    }

    /// <summary>
    /// Columns and the account list are built here rather than in the constructor; any failure is
    /// shown to the user instead of aborting the form.
    /// </summary>
    private void view_Load(object sender, EventArgs e) {
      try {
        showWaitCursor();
        montaColunas();
        AtribuiDataBindings();
        if (isReadOnly) AplicaModoConsulta();
      }
      catch (Exception ex) {
        showMessage(ex);
      }
      finally {
        showDefaultCursor();
      }
    }

    public override void AtribuiDataBindings() {
      tbNumero.Text = lancamento.Id > 0 ? lancamento.Id.ToString("#,##0") : string.Empty;
      // DateTime.MinValue means no date and shows as blank.
      tbData.TextBox.Text = lancamento.Data == DateTime.MinValue ? string.Empty : lancamento.Data.ToString("dd/MM/yyyy");
      tbEmpresa.Text = lancamento.NomeDaEmpresa;
      // The origin shows as its name and id, for example "NFS 123", or blank when there is no
      // origin.
      tbOrigem.Text = string.IsNullOrEmpty(lancamento.Origem) ? string.Empty : $"{lancamento.Origem} {lancamento.IdOrigem}";
      tbHistorico.Text = lancamento.Historico;

      // Rows are rebuilt from the DTO, discarding any unsaved grid edits.
      grid.Rows.Clear();
      foreach (var partida in lancamento.Partidas ?? new List<LancamentoContabilDTO.Partida>())
        adicionaLinha(partida);
      atualizaTotais();
    }

    public override void AplicaModoConsulta() {
      tbData.TextBox.ReadOnly = true;
      tbHistorico.ReadOnly = true;
      grid.ReadOnly = true;
      grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      btIncluirLinha.Visible = false;
      btExcluirLinha.Visible = false;
      btEscolherConta.Visible = false;
      btOk.Visible = false;
    }

    /// <summary>As contas são texto (o nome); a conta escolhida fica na Tag da célula. Na edição, a lista de escolha tem as contas
    /// contábeis ativas e as que o lançamento já usa.</summary>
    private void montaColunas() {
      grid.Columns.Clear();
      if (!isReadOnly) contas = listaDeContas();
      // Account cells are read-only text; an account is set only through the chooser or Delete,
      // which keep Tag and Value together.
      coluna(new DataGridViewTextBoxColumn { ReadOnly = true }, "ContaDebito", "Conta a débito", 28);
      coluna(new DataGridViewTextBoxColumn { ReadOnly = true }, "ContaCredito", "Conta a crédito", 28);
      // With ValueType decimal, typed text is parsed by the grid; input that cannot be parsed
      // raises DataError instead of being stored.
      var valor = coluna(new DataGridViewTextBoxColumn { ValueType = typeof(decimal) }, "Valor", "Valor", 12);
      valor.DefaultCellStyle.Format = "#,##0.00";
      valor.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
      coluna(new DataGridViewTextBoxColumn { MaxInputLength = 250 }, "Historico", "Histórico", 32);
    }

    /// <summary>
    /// An id that is null, 0 or negative gives null (no account). A missing name falls back to the
    /// id text, so 57 with no name shows "57".
    /// </summary>
    private static ContaItem conta(int? id, string nome) => id.GetValueOrDefault() > 0 ? new ContaItem(id.Value, nome ?? id.Value.ToString()) : null;

    private DataGridViewColumn coluna(DataGridViewColumn c, string nome, string titulo, float peso) {
      c.Name = nome;
      c.HeaderText = titulo;
      c.FillWeight = peso;
      c.SortMode = DataGridViewColumnSortMode.NotSortable;
      grid.Columns.Add(c);
      return c;
    }

    private List<ContaItem> listaDeContas() {
      // The id-0 entry lets the user clear a cell from the chooser (see escolheConta).
      var lista = new List<ContaItem> { new ContaItem(0, "(nenhuma)") };
      foreach (var c in (Cache.ContaContabilCache.ContasAtivas ?? new List<ContaContabilDTO>()).OrderBy(c => c.Nome))
        lista.Add(new ContaItem(c.Id, c.Nome));
      // Accounts already used by the entry but absent from the active list, such as inactive ones,
      // are appended by id so existing postings can keep them.
      foreach (var p in lancamento.Partidas ?? new List<LancamentoContabilDTO.Partida>()) {
        if (p.IdContaDebito.GetValueOrDefault() > 0 && lista.All(c => c.Id != p.IdContaDebito.Value))
          lista.Add(new ContaItem(p.IdContaDebito.Value, p.NomeDaContaDebito ?? p.IdContaDebito.Value.ToString()));
        if (p.IdContaCredito.GetValueOrDefault() > 0 && lista.All(c => c.Id != p.IdContaCredito.Value))
          lista.Add(new ContaItem(p.IdContaCredito.Value, p.NomeDaContaCredito ?? p.IdContaCredito.Value.ToString()));
      }
      return lista;
    }

    private void adicionaLinha(LancamentoContabilDTO.Partida partida) {
      // Rows.Add returns the new index; the account cells start empty and are filled through
      // atribuiConta so they get both Tag and text.
      var linha = grid.Rows[grid.Rows.Add(null, null, partida.Valor, partida.Historico)];
      // The row Tag keeps the original posting so aplicaAlteracoes can clone it and preserve
      // fields the grid does not show.
      linha.Tag = partida;
      atribuiConta(linha.Cells["ContaDebito"], conta(partida.IdContaDebito, partida.NomeDaContaDebito));
      atribuiConta(linha.Cells["ContaCredito"], conta(partida.IdContaCredito, partida.NomeDaContaCredito));
    }

    private static void atribuiConta(DataGridViewCell celula, ContaItem conta) {
      // Tag is set before Value because setting Value raises CellValueChanged, and the totals it
      // triggers read the Tag.
      celula.Tag = conta;
      celula.Value = conta?.Nome;
    }

    private static bool isCelulaDeConta(DataGridViewCell celula) =>
      celula != null && (celula.OwningColumn.Name == "ContaDebito" || celula.OwningColumn.Name == "ContaCredito");

    /// <summary>Escolhe a conta da célula (de débito ou de crédito) na lista; "(nenhuma)" a limpa.</summary>
    private void escolheConta(DataGridViewCell celula) {
      if (isReadOnly) return;
      if (!isCelulaDeConta(celula)) {
        showInfo("Selecione a célula da conta a débito ou a crédito da partida!");
        return;
      }
      using (var f = new FSelecionaConta(contas)) {
        if (f.ShowDialog(this) != DialogResult.OK) return;
        // Choosing "(nenhuma)" (id 0) or nothing clears the cell; cancelling the chooser leaves
        // the cell as it was.
        atribuiConta(celula, f.Conta?.Id > 0 ? f.Conta : null);
      }
      atualizaTotais();
    }

    private void grid_KeyDown(object sender, KeyEventArgs e) {
      // While a cell is in edit mode, keys belong to the editor; Delete on a value or history cell
      // keeps its default behaviour.
      if (isReadOnly || grid.IsCurrentCellInEditMode) return;
      if (e.KeyCode == Keys.F4) {
        escolheConta(grid.CurrentCell);
        e.Handled = true;
      } else if (e.KeyCode == Keys.Delete && isCelulaDeConta(grid.CurrentCell)) {
        atribuiConta(grid.CurrentCell, null);
        atualizaTotais();
        e.Handled = true;
      }
    }

    private void incluiPartida() {
      // Commits any pending edit before the new row changes the grid.
      grid.EndEdit();
      // A new posting starts with the header's history text; opening the chooser right away means
      // cancelling it leaves a row with no accounts, which OK rejects.
      adicionaLinha(new LancamentoContabilDTO.Partida { Historico = tbHistorico.Text });
      var linha = grid.Rows[grid.Rows.Count - 1];
      grid.CurrentCell = linha.Cells["ContaDebito"];
      atualizaTotais();
      escolheConta(grid.CurrentCell);
    }

    private void excluiPartida() {
      var linha = grid.CurrentRow;
      if (linha == null) {
        showInfo("Nenhuma partida selecionada!");
        return;
      }
      if (!Confirma("Confirma exclusão da partida?")) return;
      grid.EndEdit();
      grid.Rows.Remove(linha);
      atualizaTotais();
    }

    private static decimal valorDe(DataGridViewRow linha) {
      var valor = linha.Cells["Valor"].Value;
      // Values come back as decimal from the grid; anything else is parsed in the current culture
      // (in pt-BR "1.234,56" is 1234.56), and unparsable text counts as 0.
      if (valor == null || valor == DBNull.Value) return 0m;
      if (valor is decimal d) return d;
      return decimal.TryParse(Convert.ToString(valor), NumberStyles.Number, CultureInfo.CurrentCulture, out var lido) ? lido : 0m;
    }

    private static bool temConta(DataGridViewRow linha, string coluna) => linha.Cells[coluna].Tag is ContaItem c && c.Id > 0;

    /// <summary>
    /// A row counts toward a side only if that side has an account; a row with both accounts adds
    /// its value to both. Rows of 100 (debit only) and 100 (credit only) balance at 100 each.
    /// </summary>
    private decimal totalDebito => grid.Rows.Cast<DataGridViewRow>().Where(l => temConta(l, "ContaDebito")).Sum(valorDe);

    private decimal totalCredito => grid.Rows.Cast<DataGridViewRow>().Where(l => temConta(l, "ContaCredito")).Sum(valorDe);

    private void atualizaTotais() {
      // Guards the early CellValueChanged calls made before montaColunas has created the Valor
      // column.
      if (grid.Columns.Count == 0) return;
      var debito = totalDebito;
      var credito = totalCredito;
      lbTotais.Text = $"Total a débito: {debito:#,##0.00}    Total a crédito: {credito:#,##0.00}";
      lbTotais.ForeColor = debito == credito ? SystemColors.ControlText : Color.Red;
    }

    private void grid_DataError(object sender, DataGridViewDataErrorEventArgs e) {
      // Suppresses the grid's exception dialog; only commit errors on Valor are reported, and
      // other data errors are dropped.
      e.ThrowException = false;
      if (e.Context.HasFlag(DataGridViewDataErrorContexts.Commit) && grid.Columns[e.ColumnIndex].Name == "Valor")
        showMessage("Valor inválido!");
    }

    private void btOk_Click(object sender, EventArgs e) {
      try {
        // Commits the cell being edited and runs child validation so the values read below are the
        // final ones.
        grid.EndEdit();
        ValidateChildren();
        // All changes go to a copy, so neither a validation error nor a failed post alters the
        // lancamento the view received.
        var copia = CloneObject<LancamentoContabilDTO>.Clone(lancamento);
        aplicaAlteracoes(copia);
        // The wait cursor is shown only after validation passes.
        showWaitCursor();
        RestClient.Post("ContabilidadeAPI/Lancamentos/Salva", copia);
        Fecha(true);
      }
      catch (Exception ex) {
        showMessage(ex);
      }
      finally {
        showDefaultCursor();
      }
    }

    /// <summary>Passa a tela para o lançamento, conferindo data, partidas e equilíbrio.</summary>
    private void aplicaAlteracoes(LancamentoContabilDTO destino) {
      var erros = new List<string>();
      // FormatAndParse signals a failed parse with DateTime.MinValue.
      var data = tbData.TextBox.Text.FormatAndParse();
      if (data == DateTime.MinValue) erros.Add("Data do lançamento inválida!");

      var partidas = new List<LancamentoContabilDTO.Partida>();
      var numero = 0;
      foreach (DataGridViewRow linha in grid.Rows) {
        numero++;
        var original = linha.Tag as LancamentoContabilDTO.Partida;
        // Each posting is cloned from the row's original, so unshown fields carry over and the row
        // Tag stays unchanged.
        var partida = original == null ? new LancamentoContabilDTO.Partida() : CloneObject<LancamentoContabilDTO.Partida>.Clone(original);
        var debito = linha.Cells["ContaDebito"].Tag as ContaItem;
        var credito = linha.Cells["ContaCredito"].Tag as ContaItem;
        var idDebito = debito != null && debito.Id > 0 ? debito.Id : (int?)null;
        var idCredito = credito != null && credito.Id > 0 ? credito.Id : (int?)null;
        partida.IdContaDebito = idDebito;
        // The name is kept only when the account has an id, so a cleared account sends neither id
        // nor name.
        partida.NomeDaContaDebito = idDebito.HasValue ? debito.Nome : null;
        partida.IdContaCredito = idCredito;
        partida.NomeDaContaCredito = idCredito.HasValue ? credito.Nome : null;
        partida.Valor = valorDe(linha);
        partida.Historico = Convert.ToString(linha.Cells["Historico"].Value)?.Trim();
        // A posting needs at least one account; it may have both.
        if (!idDebito.HasValue && !idCredito.HasValue) erros.Add($"Informe a conta a débito ou a crédito da partida {numero}!");
        if (partida.Valor <= 0) erros.Add($"O valor da partida {numero} deve ser maior que zero!");
        partidas.Add(partida);
      }
      if (!partidas.Any()) erros.Add("Informe ao menos uma partida!");
      var somaDebito = partidas.Where(p => p.IdContaDebito.HasValue).Sum(p => p.Valor);
      var somaCredito = partidas.Where(p => p.IdContaCredito.HasValue).Sum(p => p.Valor);
      // Debits of 100 with credits of 60 add an error quoting both totals; the sums use the same
      // rules as totalDebito and totalCredito.
      if (somaDebito != somaCredito) erros.Add($"O total a débito ({somaDebito:#,##0.00}) é diferente do total a crédito ({somaCredito:#,##0.00})!");
      // All problems are reported together in one message, with duplicates removed.
      if (erros.Any()) throw new Exception(string.Join(Environment.NewLine, erros.Distinct()));

      // The destination is written only after every check has passed.
      destino.Data = data;
      destino.Historico = tbHistorico.Text?.Trim();
      destino.Partidas = partidas;
    }

    private static void adiciona(TableLayoutPanel tabela, string rotulo, Control controle) {
      tabela.Controls.Add(new Label { Text = rotulo, AutoSize = true, Anchor = AnchorStyles.Left });
      tabela.Controls.Add(controle);
    }

    /// <summary>Uma conta na lista de escolha das partidas.</summary>
    public class ContaItem {
      public int Id { get; }
      public string Nome { get; }

      public ContaItem(int id, string nome) {
        Id = id;
        Nome = nome;
      }

      /// <summary>
      /// The chooser and the grid display the account by its name.
      /// </summary>
      public override string ToString() => Nome;
    }

    /// <summary>A lista de escolha das contas de uma partida.</summary>
    private class FSelecionaConta : GRBase.selecao.FSelecionaRegistro<ContaItem> {
      public FSelecionaConta(IEnumerable<ContaItem> contas)
        : base("Selecionar conta contábil", new Size(460, 420), contas, ("Nome", "Conta", 100)) {
        // Text shown when the user confirms the chooser without picking an account.
        mensagemSemSelecao = "Selecione uma conta.";
      }

      public ContaItem Conta => Selecionado;

      /// <summary>
      /// Each chooser row shows only the account name.
      /// </summary>
      protected override object[] Linha(ContaItem conta) => new object[] { conta.Nome };
    }
  }
}
