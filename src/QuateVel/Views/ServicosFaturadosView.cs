/*
 * Lists the billed services in a grid bound to the view model's Detalhes, above a panel of filters
 * for two date periods, a status, grouping by invoice and a text search. Refresh comes from the
 * Atualizar button, F5 or a period edit, and each calls viewModel.AtualizaView. The Filtrar
 * drop-down holds one item per grid column. It checks the columns with an active filter and hands
 * the clicked column's property name to viewModel.Filtra. Header clicks go to viewModel.Ordena. On
 * Load the data sources are set, then the bindings, then the first refresh.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.generico;
using QuateVel.Interfaces;
using QuateVel.ViewModels;
using static GRBase.selecao.ControlesDeDialogo;

namespace QuateVel.Views {
  /// <summary>"Serviços faturados": os serviços dos recibos faturados nos períodos de faturamento e de vencimento, com o recebido de cada fatura.</summary>
  public class ServicosFaturadosView : GenericFormChild, IServicosFaturadosView {
    private readonly ServicosFaturadosViewModel viewModel;
    /// <summary>
    /// Built on the first footer cell from the grid font, then reused for every later footer cell.
    /// </summary>
    private Font fonteNegrito;
    internal readonly ToolStripButton btAtualizar = new ToolStripButton("Atualizar") { ToolTipText = "Atualizar (F5)" };
    internal readonly ToolStripDropDownButton btFiltrar = new ToolStripDropDownButton("Filtrar");
    internal readonly Label lbPeriodoDeFaturamento = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
    internal readonly Label lbPeriodoDeVencimento = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
    internal readonly Button btPeriodoDeFaturamento = new Button { Text = "...", Width = 30 };
    internal readonly Button btPeriodoDeVencimento = new Button { Text = "...", Width = 30 };
    internal readonly ComboBox cbSituacao = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 180 };
    internal readonly CheckBox ckAgruparPorFatura = new CheckBox { Text = "Agrupar por fatura", AutoSize = true };
    internal readonly TextBox tbBusca = new TextBox { Width = 220 };
    internal readonly DataGridView grid = new DataGridView {
      Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
      SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
    };

    public ServicosFaturadosView() {
      viewModel = new ServicosFaturadosViewModel(this);
      Text = "Serviços faturados";
      ClientSize = new Size(1100, 600);
      // The form sees key presses before the focused control, so F5 in the KeyDown handler works
      // from any field.
      KeyPreview = true;

      // FillWeight values are relative. The weights add up to 116, so Cliente, at 16, takes about
      // 16/116 ≈ 14% of the grid width.
      coluna("IdRecibo", "Recibo", 6, null);
      coluna("IdFatura", "Fatura", 6, null);
      coluna("DataDeFaturamento", "Faturamento", 8, "dd/MM/yyyy");
      coluna("DataDeVencimento", "Vencimento", 8, "dd/MM/yyyy");
      coluna("NomeDoCliente", "Cliente", 16, null);
      coluna("DescricaoDoServico", "Serviço", 16, null);
      coluna("ValorDoServico", "Valor do serviço", 8, "#,##0.00");
      coluna("ValorTotalDaFatura", "Total da fatura", 8, "#,##0.00");
      coluna("ValorRecebido", "Recebido", 8, "#,##0.00");
      coluna("SaldoAReceber", "Saldo a receber", 8, "#,##0.00");
      coluna("PercentagemRecebida", "% recebido", 6, "0.00");
      // coluna returns the column so these two can be made editable; every other column stays
      // read-only.
      coluna("FuncionarioContato", "Contato", 10, null).ReadOnly = false;
      coluna("DataContato", "Data do contato", 8, null).ReadOnly = false;
      // Each menu item's Tag carries the column's DataPropertyName, which the DropDownOpening and
      // DropDownItemClicked handlers pass to the view model.
      foreach (DataGridViewColumn c in grid.Columns) btFiltrar.DropDownItems.Add(c.HeaderText).Tag = c.DataPropertyName;

      var filtros = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 4, Padding = new Padding(6) };
      AdicionaCampo(filtros, "Período de faturamento", linha(lbPeriodoDeFaturamento, btPeriodoDeFaturamento));
      AdicionaCampo(filtros, "Situação", cbSituacao);
      AdicionaCampo(filtros, "Período de vencimento", linha(lbPeriodoDeVencimento, btPeriodoDeVencimento));
      AdicionaCampo(filtros, "Buscar", tbBusca);
      filtros.Controls.Add(ckAgruparPorFatura);
      var barra = new ToolStrip();
      barra.Items.AddRange(new ToolStripItem[] { btAtualizar, btFiltrar });
      // Docking is laid out from the last-added control back, so the toolbar takes the top edge,
      // the filters sit below it, and the grid, added first, fills what is left.
      Controls.Add(grid);
      Controls.Add(filtros);
      Controls.Add(barra);

      // ComboBox has no SelectedItemChanged event, so the SelectedItem binding is written by hand
      // on each selection. The ?. covers selections raised by setting DataSource before
      // AtribuiDataBindings adds the binding.
      cbSituacao.SelectedIndexChanged += (s, e) => cbSituacao.DataBindings["SelectedItem"]?.WriteValue();
      btPeriodoDeFaturamento.Click += (s, e) => editaPeriodo(true);
      btPeriodoDeVencimento.Click += (s, e) => editaPeriodo(false);
      btAtualizar.Click += (s, e) => viewModel.AtualizaView();
      btFiltrar.DropDownOpening += (s, e) => {
        foreach (ToolStripMenuItem i in btFiltrar.DropDownItems) i.Checked = viewModel.FiltroAtivado(i.Tag as string);
      };
      btFiltrar.DropDownItemClicked += (s, e) => viewModel.Filtra(e.ClickedItem.Tag as string);
      // Columns use Programmatic sort mode, so a header click does not reorder the grid itself;
      // the order comes from viewModel.Ordena.
      grid.ColumnHeaderMouseClick += (s, e) => viewModel.Ordena(grid.Columns[e.ColumnIndex].DataPropertyName);
      grid.CellFormatting += (s, e) => {
        // RowIndex is -1 for header cells, which have no bound item. Only rows whose item is a
        // Rodape get the bold font.
        if (e.RowIndex >= 0 && grid.Rows[e.RowIndex].DataBoundItem is ServicosFaturadosViewModel.Rodape) e.CellStyle.Font = fonteNegrito ?? (fonteNegrito = new Font(grid.Font, FontStyle.Bold));
      };
      // A value the grid cannot convert, such as text typed into the editable DataContato column,
      // raises no exception and shows no default error dialog.
      grid.DataError += (s, e) => e.ThrowException = false;
      KeyDown += (s, e) => { if (e.KeyCode == Keys.F5) viewModel.AtualizaView(); };
      Load += (s, e) => {
        AtribuiDataSources();
        AtribuiDataBindings();
        viewModel.AtualizaView();
      };
    }

    public override void AtribuiDataSources() {
      cbSituacao.DataSource = viewModel.Situacoes;
      grid.DataSource = viewModel.Detalhes;
    }

    public override void AtribuiDataBindings() {
      lbPeriodoDeFaturamento.DataBindings.Add("Text", viewModel, "DescricaoDoPeriodoDeFaturamento");
      lbPeriodoDeVencimento.DataBindings.Add("Text", viewModel, "DescricaoDoPeriodoDeVencimento");
      cbSituacao.DataBindings.Add("SelectedItem", viewModel, "Situacao", true, DataSourceUpdateMode.OnPropertyChanged);
      ckAgruparPorFatura.DataBindings.Add("Checked", viewModel, "AgruparPorFatura", true, DataSourceUpdateMode.OnPropertyChanged);
      tbBusca.DataBindings.Add("Text", viewModel, "TextoBusca", true, DataSourceUpdateMode.OnPropertyChanged);
    }

    private DataGridViewColumn coluna(string propriedade, string titulo, float peso, string formato) {
      var c = new DataGridViewTextBoxColumn { Name = propriedade, DataPropertyName = propriedade, HeaderText = titulo, FillWeight = peso, ReadOnly = true };
      c.SortMode = DataGridViewColumnSortMode.Programmatic;
      if (formato != null) c.DefaultCellStyle.Format = formato;
      // Numbers are right-aligned, while dates stay left-aligned although they have a format. For
      // example, "#,##0.00" is right-aligned and "dd/MM/yyyy" is not.
      if (formato != null && formato != "dd/MM/yyyy") c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
      grid.Columns.Add(c);
      return c;
    }

    private static Control linha(Label rotulo, Button botao) {
      // WrapContents false keeps the period label and its "..." button on one line.
      var painel = new FlowLayoutPanel { AutoSize = true, Margin = new Padding(0), WrapContents = false };
      painel.Controls.Add(rotulo);
      painel.Controls.Add(botao);
      return painel;
    }

    /// <summary>Edita o período (ponta desmarcada: aberta) e recarrega a lista.</summary>
    private void editaPeriodo(bool faturamento) {
      var inicial = faturamento ? viewModel.DataInicialDeFaturamento : viewModel.DataInicialDeVencimento;
      var final = faturamento ? viewModel.DataFinalDeFaturamento : viewModel.DataFinalDeVencimento;
      // A null end opens the dialog unchecked and seeded with today. For example, a null start and
      // a final date of 31/01 open with today as the unchecked start and 31/01 as the checked end.
      var periodo = new BasicPeriodoDTO(inicial ?? DateTime.Today, final ?? DateTime.Today) {
        ConsiderarDataInicial = inicial.HasValue, ConsiderarDataFinal = final.HasValue
      };
      // A false result from EditaPeriodo leaves the view model and the list untouched.
      if (!EditaPeriodo(periodo)) return;
      // An end left unchecked goes back to null, so the view model gets an open bound and not the
      // seeded date.
      inicial = periodo.ConsiderarDataInicial ? periodo.DataInicial : (DateTime?)null;
      final = periodo.ConsiderarDataFinal ? periodo.DataFinal : (DateTime?)null;
      if (faturamento) {
        viewModel.DataInicialDeFaturamento = inicial;
        viewModel.DataFinalDeFaturamento = final;
      } else {
        viewModel.DataInicialDeVencimento = inicial;
        viewModel.DataFinalDeVencimento = final;
      }
      viewModel.AtualizaView();
    }
  }
}
