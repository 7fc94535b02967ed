/*
 * Shows a debit-note invoice in a modal form and, unless it is in query mode, saves it. The
 * constructor lays out the fields and three read-only grids. On Load, AtribuiDataSources fetches
 * each note and the company's deposit accounts from the server. AtribuiDataBindings then copies
 * the invoice fields into the controls and builds the one-installment preview. OK runs
 * ValidateChildren and SalvaFatura, which writes the dates and observations back into the same
 * FaturaDTO, saves it, and stores the returned id there.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.classes;
using GRBase.components;
using GRBase.generico;
using Infra.TypeExtension;
using WebserviceClients.Services;
using static GRBase.selecao.ControlesDeDialogo;

namespace GRBase.faturamento.Views {
  /// <summary>A fatura de notas de débito: o rascunho (empresa, cliente, datas, valor, as notas cobradas, a conta a receber
  /// e as contas para depósito). O OK grava a fatura no servidor, que marca as notas como faturadas, e põe o id gravado
  /// no mesmo objeto recebido.</summary>
  public class FaturaView : GenericFormModal {
    /// <summary>
    /// The caller's object. SalvaFatura changes it, so after OK the caller sees the dates, the
    /// observations and the new id.
    /// </summary>
    private readonly FaturaDTO fatura;
    private readonly bool isModoConsulta;
    private readonly TableLayoutPanel campos = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 4, Padding = new Padding(8) };
    internal readonly TextBox tbNumero = new TextBox { ReadOnly = true, TabStop = false };
    internal readonly TextBox tbNomeDaEmpresa = new TextBox { ReadOnly = true, TabStop = false };
    internal readonly TextBox tbNomeDoCliente = new TextBox { ReadOnly = true, TabStop = false };
    internal readonly TextBox tbValor = new TextBox { ReadOnly = true, TabStop = false, TextAlign = HorizontalAlignment.Right };
    internal readonly DateTextBox tbDataDeEmissao = new DateTextBox();
    internal readonly DateTextBox tbDataDeVencimento = new DateTextBox();
    internal readonly TextBox tbObservacoes = new TextBox { Multiline = true, Height = 40, ScrollBars = ScrollBars.Vertical };
    internal readonly DataGridView gridNotas = grade();
    internal readonly DataGridView gridContasAReceber = grade();
    internal readonly DataGridView gridContasParaDeposito = grade();
    internal readonly Button btOk = new Button { Text = "OK", Width = 90 };
    internal readonly Button btCancelar = new Button { Text = "Cancelar", Width = 90, DialogResult = DialogResult.Cancel };

    public FaturaView(FaturaDTO fatura, bool isModoConsulta) {
      this.fatura = fatura ?? throw new ArgumentNullException(nameof(fatura));
      // Guarantees a list, so the note loop and the empty check in SalvaFatura never meet null.
      if (fatura.IdsNotasDeDebito == null) fatura.IdsNotasDeDebito = new List<int>();
      // An invoice with a non-zero id is forced into query mode whatever the argument says.
      this.isModoConsulta = isModoConsulta || fatura.Id != 0;
      Text = this.isModoConsulta ? "Consulta de fatura" : "Faturamento de notas de débito";
      ClientSize = new System.Drawing.Size(760, 560);
      MinimizeBox = false;
      MaximizeBox = false;
      AcceptButton = btOk;
      CancelButton = btCancelar;

      // Alternating 18% label columns and 32% field columns give two label/field pairs per row.
      for (var i = 0; i < 4; i++) campos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, i % 2 == 0 ? 18 : 32));
      adiciona("Número", tbNumero, "Valor", tbValor);
      adiciona("Empresa", tbNomeDaEmpresa, "Cliente", tbNomeDoCliente);
      adiciona("Data de emissão", tbDataDeEmissao, "Data de vencimento", tbDataDeVencimento);
      campos.Controls.Add(new Label { Text = "Observações", AutoSize = true, Anchor = AnchorStyles.Left });
      tbObservacoes.Dock = DockStyle.Fill;
      campos.Controls.Add(tbObservacoes);
      // The observations box spans the three columns after its label.
      campos.SetColumnSpan(tbObservacoes, 3);

      // AutoGenerateColumns is off, so each column binds through DataPropertyName. These names
      // must match the properties of NotaDaFatura, ContaAReceberDTO and ContaCorrenteDTO.
      gridNotas.Columns.Add(coluna("Id", "Nota de débito", 20, null));
      gridNotas.Columns.Add(coluna("DataDeEmissao", "Emissão", 20, "dd/MM/yyyy"));
      gridNotas.Columns.Add(coluna("NomeDoCliente", "Cliente", 40, null));
      gridNotas.Columns.Add(coluna("Valor", "Valor", 20, "#,##0.00"));
      gridContasAReceber.Columns.Add(coluna("Documento", "Parcela", 40, null));
      gridContasAReceber.Columns.Add(coluna("DataVencimento", "Vencimento", 30, "dd/MM/yyyy"));
      gridContasAReceber.Columns.Add(coluna("Valor", "Valor", 30, "#,##0.00"));
      gridContasParaDeposito.Columns.Add(coluna("Descricao", "Conta", 40, null));
      gridContasParaDeposito.Columns.Add(coluna("CodigoDoBanco", "Banco", 15, null));
      gridContasParaDeposito.Columns.Add(coluna("Agencia", "Agência", 20, null));
      gridContasParaDeposito.Columns.Add(coluna("NumeroDaConta", "Número da conta", 25, null));

      var grades = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 6, Padding = new Padding(8, 0, 8, 0) };
      grades.RowStyles.Add(new RowStyle(SizeType.AutoSize));
      grades.RowStyles.Add(new RowStyle(SizeType.Percent, 40));
      grades.RowStyles.Add(new RowStyle(SizeType.AutoSize));
      grades.RowStyles.Add(new RowStyle(SizeType.Percent, 25));
      grades.RowStyles.Add(new RowStyle(SizeType.AutoSize));
      grades.RowStyles.Add(new RowStyle(SizeType.Percent, 35));
      grades.Controls.Add(new Label { Text = "Notas de débito", AutoSize = true });
      grades.Controls.Add(gridNotas);
      grades.Controls.Add(new Label { Text = "Contas a receber", AutoSize = true });
      grades.Controls.Add(gridContasAReceber);
      grades.Controls.Add(new Label { Text = "Contas para depósito", AutoSize = true });
      grades.Controls.Add(gridContasParaDeposito);
      var rodape = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
      rodape.Controls.AddRange(new Control[] { btCancelar, btOk });
      // The Fill panel is added before the Bottom and Top panels, so WinForms docks the footer and
      // the fields first and the grids take the remaining space.
      Controls.Add(grades);
      Controls.Add(rodape);
      Controls.Add(campos);

      // Leaving the due date box rebuilds the installment preview from the typed date.
      tbDataDeVencimento.TextBox.Leave += (s, e) => atualizaContasAReceber();
      // ValidateChildren runs pending control validation before SalvaFatura reads the text boxes.
      btOk.Click += (s, e) => { ValidateChildren(); SalvaFatura(); };
      // A server failure while loading the grids is shown. The fields are still filled and query
      // mode is still applied.
      Load += (s, e) => {
        try {
          AtribuiDataSources();
        } catch (Exception ex) {
          showMessage(ex);
        }
        AtribuiDataBindings();
        if (this.isModoConsulta) AplicaModoConsulta();
      };
    }

    /// <summary>As notas cobradas (lidas do servidor) e as contas correntes da empresa para depósito.</summary>
    public override void AtribuiDataSources() {
      var notas = new List<NotaDaFatura>();
      // One server call is made per note id. A note the server does not return still gets a row
      // holding only its id.
      foreach (var id in fatura.IdsNotasDeDebito) {
        var nota = Servicos2.ConsultaNotaDeDebito(Login.SessionId, id);
        notas.Add(nota == null
          ? new NotaDaFatura { Id = id }
          : new NotaDaFatura { Id = id, DataDeEmissao = nota.DataDeEmissao, NomeDoCliente = nota.NomeDoCliente, Valor = (nota.Itens ?? new List<NotaDeDebitoDTO.Item>()).Sum(i => i.Valor) });
      }
      gridNotas.DataSource = notas;
      // Company id 0 skips the lookup and shows an empty account grid. A null server answer is
      // also shown as empty.
      gridContasParaDeposito.DataSource = fatura.IdEmpresa == 0
        ? new List<ContaCorrenteDTO>()
        : Financeiro.ListaContasCorrentesParaDeposito(Login.SessionId, fatura.IdEmpresa) ?? new List<ContaCorrenteDTO>();
    }

    public override void AtribuiDataBindings() {
      // A new invoice (id 0) shows an empty number.
      tbNumero.Text = fatura.Id == 0 ? string.Empty : fatura.Id.ToString();
      tbNomeDaEmpresa.Text = fatura.NomeDaEmpresa;
      tbNomeDoCliente.Text = fatura.NomeDoCliente;
      tbValor.Text = fatura.Valor.ToString("#,##0.00");
      // DateTime.MinValue is treated as an unset date and shown as an empty box.
      tbDataDeEmissao.TextBox.Text = fatura.DataDeEmissao == DateTime.MinValue ? string.Empty : data(fatura.DataDeEmissao);
      tbDataDeVencimento.TextBox.Text = fatura.DataDeVencimento == DateTime.MinValue ? string.Empty : data(fatura.DataDeVencimento);
      tbObservacoes.Text = fatura.Observacoes;
      // Built last, so the preview reads the due date just written into the box.
      atualizaContasAReceber();
    }

    /// <summary>
    /// Besides the base read-only treatment, Enter no longer triggers OK and Cancel is relabeled
    /// Fechar.
    /// </summary>
    public override void AplicaModoConsulta() {
      AplicaModoConsulta(this);
      btCancelar.Text = "Fechar";
      AcceptButton = null;
    }

    /// <summary>Valida as datas, grava a fatura (as notas ficam faturadas no servidor), põe o id na fatura e fecha com OK;
    /// uma recusa do servidor é mostrada e a tela fica aberta.</summary>
    public void SalvaFatura() {
      // In query mode OK only closes the form, without saving.
      if (isModoConsulta) { Fecha(false); return; }
      try {
        var emissao = tbDataDeEmissao.TextBox.Text.ParseNull();
        var vencimento = tbDataDeVencimento.TextBox.Text.ParseNull();
        // Every problem is collected before any is shown, so the user sees all the messages at
        // once.
        if (emissao == null) mensagens.Add("Informe a data de emissão!");
        if (vencimento == null) mensagens.Add("Informe a data de vencimento!");
        if (emissao != null && vencimento != null && vencimento.Value < emissao.Value) mensagens.Add("A data de vencimento não pode ser anterior à data de emissão!");
        if (!fatura.IdsNotasDeDebito.Any()) mensagens.Add("A fatura não tem notas de débito!");
        // Nothing is written into fatura until every check passes.
        if (hasMessages()) { showMessages(); return; }

        // Both dates are non-null here, because the checks above returned otherwise. Only the date
        // part is kept.
        fatura.DataDeEmissao = emissao.Value.Date;
        fatura.DataDeVencimento = vencimento.Value.Date;
        // Blank observations are stored as null; other text is trimmed.
        fatura.Observacoes = string.IsNullOrWhiteSpace(tbObservacoes.Text) ? null : tbObservacoes.Text.Trim();

        showWaitCursor();
        // The returned id goes into the caller's object before the form closes with OK.
        fatura.Id = Vendas.SalvaFatura(Login.SessionId, fatura);
        showDefaultCursor();
        Fecha(true);
      } catch (Exception ex) {
        // On any failure the cursor is restored and the form stays open with the error shown.
        showDefaultCursor();
        showMessage(ex);
      }
    }

    /// <summary>A conta a receber da fatura: uma parcela, no vencimento, com o valor da fatura.</summary>
    private void atualizaContasAReceber() {
      // Without a parsable due date the grid is emptied. Otherwise it gets one row "1/1" whose
      // value and open balance both equal the invoice value. SalvaFatura does not read this grid.
      var vencimento = tbDataDeVencimento.TextBox.Text.ParseNull();
      gridContasAReceber.DataSource = vencimento == null
        ? new List<ContaAReceberDTO>()
        : new List<ContaAReceberDTO> { new ContaAReceberDTO { IdFatura = fatura.Id, IdCliente = fatura.IdCliente, Documento = "1/1", DataVencimento = vencimento.Value, Valor = fatura.Valor, SaldoAReceber = fatura.Valor } };
    }

    /// <summary>
    /// Invariant culture keeps "/" as the separator whatever the regional settings are.
    /// </summary>
    private static string data(DateTime d) => d.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

    private void adiciona(string rotulo1, Control controle1, string rotulo2, Control controle2) {
      AdicionaCampo(campos, rotulo1, controle1);
      AdicionaCampo(campos, rotulo2, controle2);
    }

    private static DataGridView grade() => new DataGridView {
      Dock = DockStyle.Fill, ReadOnly = true, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
      SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, RowHeadersVisible = false,
      AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
    };

    private static DataGridViewTextBoxColumn coluna(string propriedade, string titulo, int peso, string formato) {
      // Name equals the property name, so columns can be looked up by it.
      var c = new DataGridViewTextBoxColumn { DataPropertyName = propriedade, Name = propriedade, HeaderText = titulo, FillWeight = peso };
      if (formato != null) c.DefaultCellStyle.Format = formato;
      // Only columns with the currency format "#,##0.00" are right-aligned.
      if (formato == "#,##0.00") c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
      return c;
    }

    /// <summary>Uma linha da grade das notas da fatura.</summary>
    public class NotaDaFatura {
      public int Id { get; set; }
      public DateTime? DataDeEmissao { get; set; }
      public string NomeDoCliente { get; set; }
      public decimal Valor { get; set; }
    }
  }
}
