/*
 * Lists one company's billing queue so the user can mark what to invoice. The filter is built from
 * the month horizon and posted to Rota; the reply is kept only for this company and the authorized
 * situation, with each item wrapped in a Linha. `todas` holds every loaded row with its mark,
 * while `linhas` is the search-filtered subset bound to the grid, so marks survive searching.
 * `preenchendo` silences the change handlers while the code itself refreshes the grid or the
 * select-all box. Changing the months reloads the queue and keeps marks by item Id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using Domain.normalizer;
using Facilities.Caches;
using GRBase.generico;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebserviceClients.Rest;

namespace GRBase.servicos.Views {
  /// <summary>"Serviços a faturar": os faturáveis de uma empresa em "Faturamento autorizado" com vencimento até o fim
  /// do último mês do horizonte de faturamento (as preferências: 1 = o mês corrente), para marcar os que serão faturados.
  /// As preferências de agrupamento (consolidar as notas do mesmo sacado, editar as notas) são editadas aqui e voltam
  /// ao chamador no DTO recebido, só ao confirmar. OK devolve os marcados em <see cref="FaturaveisSelecionados"/>.</summary>
  public class ServicosAFaturarView : GenericFormModal {
    public const string Rota = "ServicosAPI/ListaFilaDeFaturamento";
    public const string SituacaoFaturamentoAutorizado = "Faturamento autorizado";

    private readonly int idEmpresa;
    private readonly PreferenciasDeServicosAFaturarDTO preferencias;
    /// <summary>
    /// Holds the same Linha objects as todas, so a mark made in the grid is seen in todas too.
    /// </summary>
    private readonly BindingList<Linha> linhas = new BindingList<Linha>();
    /// <summary>
    /// Replaced as a whole on every reload.
    /// </summary>
    private List<Linha> todas = new List<Linha>();
    /// <summary>
    /// True while the code repopulates controls; the select-all, month and cell-value handlers
    /// check it and do nothing.
    /// </summary>
    private bool preenchendo;

    internal readonly Label lbEmpresa = new Label { AutoSize = true, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold), Margin = new Padding(3, 6, 12, 3) };
    internal readonly NumericUpDown nuNumeroDeMeses = new NumericUpDown { Minimum = 1, Maximum = 36, Width = 50 };
    internal readonly CheckBox ckConsolidarNotasDoMesmoSacado = new CheckBox { Text = "Consolidar notas do mesmo sacado", AutoSize = true };
    internal readonly CheckBox ckEditarNotas = new CheckBox { Text = "Editar as notas antes de incluí-las", AutoSize = true };
    internal readonly TextBox tbBusca = new TextBox { Dock = DockStyle.Top };
    internal readonly CheckBox cbTudo = new CheckBox { Text = "(Selecionar tudo)", Dock = DockStyle.Top, Height = 22 };
    internal readonly DataGridView grid = new DataGridView {
      Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
      AllowUserToResizeRows = false, RowHeadersVisible = false, MultiSelect = false, EditMode = DataGridViewEditMode.EditOnEnter,
      SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
    };
    internal readonly Label lbTotais = new Label { Dock = DockStyle.Left, AutoSize = true, Padding = new Padding(8, 10, 0, 0) };
    internal readonly Button btOk = new Button { Text = "OK", Width = 90 };
    internal readonly Button btCancelar = new Button { Text = "Cancelar", Width = 90, DialogResult = DialogResult.Cancel };

    /// <summary>Os faturáveis marcados (inclusive os escondidos pela busca); vale depois de confirmar.</summary>
    public List<FaturavelDTO> FaturaveisSelecionados { get; private set; }

    /// <summary>
    /// Read from the parameter cache on each access. When true, it adds the fleet-related columns
    /// and turns on the tolerance used for "Apto".
    /// </summary>
    private bool IsCustomizacaoFrotas => Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("DORNEVO_CUSTOMIZACAO_COMPRAS");

    private decimal Tolerancia => Cache.ParametroDeSistemaCache.ValorDeParametroAsDecimal("DORNEVO_TOLERANCIA_DIFERENCAS_VALORES_COMPRAS");

    public ServicosAFaturarView(int idEmpresa, PreferenciasDeServicosAFaturarDTO preferencias) {
      this.idEmpresa = idEmpresa;
      // Without preferences the defaults are a horizon of one month, with consolidation and note
      // editing turned on.
      this.preferencias = preferencias ?? new PreferenciasDeServicosAFaturarDTO {
        NumeroDeMesesParaFaturamento = 1, IsConsolidarNotasDoMesmoSacado = true, IsEditarNotas = true
      };
      Text = "Serviços a faturar";
      ClientSize = new Size(980, 520);
      MinimizeBox = false;
      AcceptButton = btOk;
      CancelButton = btCancelar;

      lbEmpresa.Text = Cache.EmpresaCache.Consulta(idEmpresa)?.Nome ?? string.Empty;
      // Clamped to 1..36 because NumericUpDown.Value throws for out-of-range values: a stored 0
      // becomes 1, and 48 becomes 36.
      nuNumeroDeMeses.Value = Math.Max(nuNumeroDeMeses.Minimum, Math.Min(nuNumeroDeMeses.Maximum, this.preferencias.NumeroDeMesesParaFaturamento));
      ckConsolidarNotasDoMesmoSacado.Checked = this.preferencias.IsConsolidarNotasDoMesmoSacado;
      ckEditarNotas.Checked = this.preferencias.IsEditarNotas;

      var cabecalho = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32, WrapContents = false, Padding = new Padding(4, 2, 4, 0) };
      cabecalho.Controls.Add(lbEmpresa);
      cabecalho.Controls.Add(new Label { Text = "Vencimento até o fim de", AutoSize = true, Margin = new Padding(3, 6, 3, 3) });
      cabecalho.Controls.Add(nuNumeroDeMeses);
      cabecalho.Controls.Add(new Label { Text = "mês(es)", AutoSize = true, Margin = new Padding(3, 6, 16, 3) });
      cabecalho.Controls.Add(ckConsolidarNotasDoMesmoSacado);
      cabecalho.Controls.Add(ckEditarNotas);

      criaColunas();
      grid.DataSource = linhas;

      var lista = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8, 0, 8, 0) };
      lista.Controls.Add(grid);
      lista.Controls.Add(cbTudo);
      lista.Controls.Add(tbBusca);
      // Top-docked controls added later sit higher, so the result from the top down is the
      // "Localizar" label, the search box, the select-all box, then the grid.
      lista.Controls.Add(new Label { Text = "Localizar", Dock = DockStyle.Top, Height = 16 });

      var rodape = new Panel { Dock = DockStyle.Bottom, Height = 38 };
      var botoes = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 200, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
      botoes.Controls.AddRange(new Control[] { btCancelar, btOk });
      rodape.Controls.Add(lbTotais);
      rodape.Controls.Add(botoes);

      // The Fill panel is added first, so the header and footer added after it take their space
      // before it fills the rest.
      Controls.Add(lista);
      Controls.Add(cabecalho);
      Controls.Add(rodape);

      tbBusca.TextChanged += (s, e) => filtra();
      // Only user clicks mark or unmark rows; when atualizaTotais syncs the box, preenchendo stops
      // this handler.
      cbTudo.CheckedChanged += (s, e) => { if (!preenchendo) marcaTodas(cbTudo.Checked); };
      nuNumeroDeMeses.ValueChanged += (s, e) => { if (!preenchendo) carregaFaturaveis(); };
      // Commits a checkbox click at once, so CellValueChanged fires right away and the totals
      // follow every click, not just leaving the cell.
      grid.CurrentCellDirtyStateChanged += (s, e) => {
        if (grid.IsCurrentCellDirty && grid.CurrentCell is DataGridViewCheckBoxCell) grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
      };
      grid.CellValueChanged += (s, e) => { if (!preenchendo) atualizaTotais(); };
      grid.DataError += (s, e) => e.ThrowException = false;
      btOk.Click += (s, e) => confirma();
      Load += (s, e) => carregaFaturaveis();
    }

    private void criaColunas() {
      // The only editable column: coluna creates every other column read-only.
      grid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "Selecionado", Name = "Selecionado", HeaderText = "", FillWeight = 4, MinimumWidth = 24 });
      coluna("NomeDoCliente", "Cliente", 16, null);
      coluna("NomeDoSacado", "Sacado", 16, null);
      coluna("Origem", "Origem", 10, null);
      coluna("NumeroOuIdDoContrato", "Contrato", 8, null);
      coluna("Descricao", "Descrição", 22, null);
      coluna("DataDeCriacao", "Criação", 8, "dd/MM/yyyy");
      coluna("DataDeVencimento", "Vencimento", 8, "dd/MM/yyyy");
      // These extra columns exist only when the system parameter is on.
      if (IsCustomizacaoFrotas) {
        coluna("NumeroDaOS", "OS", 6, null);
        coluna("PlacaOuIdentificacao", "Placa/Identificação", 10, null);
        coluna("NomeDoDepartamento", "Departamento", 10, null);
        coluna("NomeDaUnidade", "Unidade", 10, null);
        coluna("NomeDoCentroDeCustos", "C.Custos", 10, null);
        coluna("AptoParaFaturamento", "Apto", 5, null);
      }
      coluna("ValorAFaturar", "Valor a faturar", 10, "#,##0.00");
    }

    private void coluna(string propriedade, string titulo, int peso, string formato) {
      var c = new DataGridViewTextBoxColumn { DataPropertyName = propriedade, Name = propriedade, HeaderText = titulo, FillWeight = peso, ReadOnly = true };
      if (formato != null) c.DefaultCellStyle.Format = formato;
      // Money columns are recognized by their format string and right-aligned.
      if (formato == "#,##0.00") c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
      grid.Columns.Add(c);
    }

    /// <summary>O filtro da fila: a empresa, a situação "Faturamento autorizado" e o vencimento até o fim do último mês do horizonte.</summary>
    internal FiltroDeFaturaveisDTO CriaFiltro() {
      var meses = (int)nuNumeroDeMeses.Value;
      // The horizon ends on the last day of the final month. From a day in November, 1 month gives
      // the end of November, and 3 months give the 31st of January next year. Only the year and
      // month of AddMonths are used, so the day it lands on does not matter.
      var ultimoMes = DateTime.Today.AddMonths(meses - 1);
      var fimDoHorizonte = new DateTime(ultimoMes.Year, ultimoMes.Month, DateTime.DaysInMonth(ultimoMes.Year, ultimoMes.Month));
      return new FiltroDeFaturaveisDTO {
        IdsEmpresas = new List<int> { idEmpresa },
        IdsClientes = new List<int>(),
        Origens = new List<string>(),
        PeriodoDeCriacao = new BasicPeriodoDTO(DateTime.Today.AddMonths(-1), DateTime.Today),
        PeriodoDeVencimento = new BasicPeriodoDTO(DateTime.Today.AddMonths(-1), fimDoHorizonte) { ConsiderarDataFinal = true },
        ConsiderarFaturamentoAutorizado = true
      };
    }

    /// <summary>Relê a fila; as marcas dos faturáveis que continuam na lista são mantidas.</summary>
    private void carregaFaturaveis() {
      try {
        showWaitCursor();
        // Ids marked before the reload are remembered, so rows that come back stay marked.
        var marcados = new HashSet<int>(todas.Where(l => l.Selecionado).Select(l => l.Item.Id));
        // A null reply is treated as an empty queue.
        var fila = RestClient.Post<FilaDeFaturamentoDTO>(Rota, CriaFiltro()) ?? new FilaDeFaturamentoDTO();
        FilaDeFaturamentoNormalizer.Denormalize(fila);
        // The tolerance applies only with the system parameter on; otherwise it is 0.
        var tolerancia = IsCustomizacaoFrotas ? Tolerancia : 0m;
        // Company and situation are checked again on the client side, and the order by sacado, due
        // date, then Id keeps the list stable.
        todas = fila.Itens
          .Where(i => i.IdEmpresa == idEmpresa && i.Situacao == SituacaoFaturamentoAutorizado)
          .OrderBy(i => i.NomeDoSacado).ThenBy(i => i.DataDeVencimento).ThenBy(i => i.Id)
          .Select(i => new Linha(i, tolerancia) { Selecionado = marcados.Contains(i.Id) })
          .ToList();
        filtra();
      } catch (Exception ex) {
        showMessage(ex);
      } finally {
        showDefaultCursor();
      }
    }

    /// <summary>Mostra as linhas que contêm o texto buscado em alguma coluna.</summary>
    private void filtra() {
      var busca = tbBusca.Text.Trim();
      preenchendo = true;
      // Change events are off while refilling, so the grid is not notified on each Add. One
      // ResetBindings then redraws it, and preenchendo stops CellValueChanged from recomputing
      // totals midway.
      linhas.RaiseListChangedEvents = false;
      linhas.Clear();
      foreach (var l in todas.Where(l => busca.Length == 0 || l.Contem(busca))) linhas.Add(l);
      linhas.RaiseListChangedEvents = true;
      linhas.ResetBindings();
      preenchendo = false;
      atualizaTotais();
    }

    private void marcaTodas(bool marcar) {
      // EndEdit commits a pending checkbox edit before it is overwritten.
      grid.EndEdit();
      // Only visible rows change; rows hidden by the search keep their marks.
      foreach (var l in linhas) l.Selecionado = marcar;
      preenchendo = true;
      linhas.ResetBindings();
      preenchendo = false;
      atualizaTotais();
    }

    private void atualizaTotais() {
      // Counts and sums cover all loaded rows, hidden ones included, while the select-all box
      // reflects only the visible rows. With 10 loaded, 5 marked and 3 visible all marked, the
      // label shows "5 de 10" and the box is checked.
      var selecionadas = todas.Where(l => l.Selecionado).ToList();
      lbTotais.Text = $"Selecionados: {selecionadas.Count} de {todas.Count}     " +
                      $"Valor selecionado: {selecionadas.Sum(l => l.ValorAFaturar):#,##0.00}     " +
                      $"Valor total: {todas.Sum(l => l.ValorAFaturar):#,##0.00}";
      preenchendo = true;
      // With no visible rows the box is unchecked. preenchendo stops this assignment from running
      // marcaTodas.
      cbTudo.Checked = linhas.Count > 0 && linhas.All(l => l.Selecionado);
      preenchendo = false;
    }

    private void confirma() {
      try {
        // Commits the last checkbox click before marks are read.
        grid.EndEdit();
        var selecionadas = todas.Where(l => l.Selecionado).ToList();
        // With nothing marked, the exception is caught below and shown, and the form stays open.
        if (!selecionadas.Any()) throw new Exception("Selecione ao menos um serviço a faturar!");
        FaturaveisSelecionados = selecionadas.Select(l => ParaFaturavel(l.Item)).ToList();
        // The caller's preferences change only here, on a successful confirmation.
        preferencias.NumeroDeMesesParaFaturamento = (int)nuNumeroDeMeses.Value;
        preferencias.IsConsolidarNotasDoMesmoSacado = ckConsolidarNotasDoMesmoSacado.Checked;
        preferencias.IsEditarNotas = ckEditarNotas.Checked;
        Fecha(true);
      } catch (Exception ex) {
        showMessage(ex);
      }
    }

    /// <summary>O item da fila como FaturavelDTO: os membros de mesmo nome são copiados (uma cópia JSON, como pela rede;
    /// um membro que o DTO não tenha, ou só leia, é ignorado), e os valores das notas de entrada também vão como
    /// ValorNFsFornecedores (peças + serviços) e o total com o ajuste como ValorTotalAjustado.</summary>
    internal static FaturavelDTO ParaFaturavel(FilaDeFaturamentoDTO.Item item) {
      // Copies through JSON, then adds the two extra values. A ValorTotal of 100 with a
      // ValorAjuste of -5 sends 95 as ValorTotalAjustado.
      var json = JObject.FromObject(item);
      json["ValorNFsFornecedores"] = item.ValorTotalBrutoNFs;
      json["ValorTotalAjustado"] = item.ValorTotal + item.ValorAjuste;
      var serializador = new JsonSerializer();
      // Marking every error handled skips members that cannot be set, instead of failing the
      // conversion.
      serializador.Error += (s, e) => e.ErrorContext.Handled = true;
      return json.ToObject<FaturavelDTO>(serializador);
    }

    /// <summary>Uma linha da lista: o item da fila e a sua marca.</summary>
    public class Linha {
      public FilaDeFaturamentoDTO.Item Item { get; }
      private readonly decimal tolerancia;

      public Linha(FilaDeFaturamentoDTO.Item item, decimal tolerancia) {
        Item = item;
        this.tolerancia = tolerancia;
      }

      public bool Selecionado { get; set; }
      public string NomeDoCliente => Item.NomeDoCliente;
      public string NomeDoSacado => Item.NomeDoSacado;
      public string Origem => Item.Origem;
      public string NumeroOuIdDoContrato => Item.NumeroOuIdDoContrato;
      public string Descricao => Item.Descricao;
      public DateTime? DataDeCriacao => Item.DataDeCriacao;
      public DateTime? DataDeVencimento => Item.DataDeVencimento;
      public int? NumeroDaOS => Item.NumeroDaOS;
      public string PlacaOuIdentificacao => Item.PlacaOuIdentificacao;
      public string NomeDoDepartamento => Item.NomeDoDepartamento;
      public string NomeDaUnidade => Item.NomeDaUnidade;
      public string NomeDoCentroDeCustos => Item.NomeDoCentroDeCustos;
      /// <summary>
      /// Shown as "Sim" or "Não", computed with the tolerance given to this row.
      /// </summary>
      public string AptoParaFaturamento => Item.AptoParaFaturamento(tolerancia) ? "Sim" : "Não";

      /// <summary>O que será faturado: numa ordem de serviço, as notas dos fornecedores menos as retenções;
      /// nas demais origens, o valor total com o ajuste.</summary>
      public decimal ValorAFaturar => Item.Origem == "Ordem de serviço" ? Item.ValorTotalLiquidoNFs : Item.ValorTotal + Item.ValorAjuste;

      internal bool Contem(string texto) =>
        new object[] { NomeDoCliente, NomeDoSacado, Origem, NumeroOuIdDoContrato, Descricao, NumeroDaOS, PlacaOuIdentificacao,
                       NomeDoDepartamento, NomeDaUnidade, NomeDoCentroDeCustos, DataDeVencimento?.ToString("dd/MM/yyyy"), ValorAFaturar.ToString("#,##0.00") }
          .Any(v => v != null && v.ToString().IndexOf(texto, StringComparison.CurrentCultureIgnoreCase) >= 0);
    }
  }
}
