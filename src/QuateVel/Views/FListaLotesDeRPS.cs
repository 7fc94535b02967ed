/*
 * Lists the RPS batches of the selected company, newest batch first. The batches are read from
 * ServicosAPI/LotesDeRPS through RestClient and wrapped in LoteVM rows. Load fills the company
 * combo from the active-company cache, preferring companies on the Curitiba, Elotech or Gif
 * platforms. Choosing a company stores it as a preference and reloads the list, and the carregando
 * flag silences the combo's change handler while its data source is assigned. Consultar situação
 * refreshes the batch's notes, queries the platform service and saves the result through Servicos
 * before reloading. The selected batch number survives reloads, F5 reloads the list, and F6 and F7
 * export the grid to Excel or PDF.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Constants.VO;
using DataTransfer.DTO;
using ExcelUtility;
using Facilities.Caches;
using Facilities.classes;
using GRBase.generico;
using GRNFSe.Curitiba;
using GRNFSe.Elotech;
using GRNFSe.Gif;
using Presentation.Infra.Context;
using WebserviceClients.Rest;
using WebserviceClients.Services;

namespace QuateVel.Views {
  /// <summary>Os lotes de RPS enviados por uma empresa às prefeituras de envio por lote (Curitiba, Elotech, Gif): situação,
  /// protocolo, RPS e NFS-e de cada lote, a situação consultada de novo na prefeitura e as mensagens de retorno de um lote
  /// recusado.</summary>
  public class FListaLotesDeRPS : GenericFormModal {
    /// <summary>
    /// Preference key that stores the Id of the last chosen company, so the form reopens on that
    /// company.
    /// </summary>
    private const string preferenciaDaEmpresa = "ListaLotesDeRPSIdEmpresa";

    /// <summary>
    /// The grid's data source; carregaLotes refills this list in place instead of replacing it.
    /// </summary>
    private readonly BindingList<LoteVM> lotes = new BindingList<LoteVM>();
    /// <summary>
    /// True only while cbEmpresa.DataSource is being set, when the combo raises
    /// SelectedIndexChanged by itself.
    /// </summary>
    private bool carregando;

    /// <summary>
    /// idEmpresa reads the selected EmpresaDTO directly, not SelectedValue.
    /// </summary>
    internal readonly ComboBox cbEmpresa = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 320, DisplayMember = "Nome", ValueMember = "Id" };
    internal readonly ToolStrip toolBar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top, BackColor = Color.LightSteelBlue, Padding = new Padding(5, 3, 1, 3) };
    internal readonly ToolStripButton btAtualizar = new ToolStripButton { Text = "Atualizar (F5)", DisplayStyle = ToolStripItemDisplayStyle.Text };
    internal readonly ToolStripButton btConsultarSituacao = new ToolStripButton { Text = "Consultar situação", DisplayStyle = ToolStripItemDisplayStyle.Text, ToolTipText = "Consultar de novo na prefeitura a situação do lote" };
    internal readonly ToolStripButton btMensagens = new ToolStripButton { Text = "Mensagens de retorno", DisplayStyle = ToolStripItemDisplayStyle.Text };
    internal readonly ToolStripButton btExcel = new ToolStripButton { Text = "Excel (F6)", DisplayStyle = ToolStripItemDisplayStyle.Text, ToolTipText = "Exportar para Excel (F6)" };
    internal readonly ToolStripButton btVisualizarImpressao = new ToolStripButton { Text = "Pdf (F7)", DisplayStyle = ToolStripItemDisplayStyle.Text, ToolTipText = "Preparar para impressão (F7)" };
    internal readonly DataGridView grid = new DataGridView {
      Dock = DockStyle.Fill, ReadOnly = true, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
      AllowUserToResizeRows = false, RowHeadersVisible = false, MultiSelect = false, BackgroundColor = Color.White,
      SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
    };
    /// <summary>
    /// CancelButton makes Esc close the form as well as this button.
    /// </summary>
    internal readonly Button btCancelar = new Button { Text = "Fechar", Width = 90, DialogResult = DialogResult.Cancel };

    public FListaLotesDeRPS() {
      Text = "092 - Lotes de RPS";
      ClientSize = new Size(860, 460);
      MinimizeBox = false;
      // KeyPreview lets the form's KeyDown see F5, F6 and F7 even when the grid has focus.
      KeyPreview = true;
      CancelButton = btCancelar;

      // Each call adds a text column bound by name to a LoteVM property. The weights
      // 8+6+13+14+5+17+14+23 add up to 100.
      coluna("NumeroDoLote", "Lote", 8, "#,##0", DataGridViewContentAlignment.MiddleRight);
      coluna("Serie", "Série", 6, null, DataGridViewContentAlignment.MiddleCenter);
      coluna("DataDeEnvio", "Enviado em", 13, "dd/MM/yyyy HH:mm", DataGridViewContentAlignment.MiddleCenter);
      coluna("Protocolo", "Protocolo", 14, null, DataGridViewContentAlignment.MiddleLeft);
      coluna("QuantidadeDeNotas", "RPS", 5, "#,##0", DataGridViewContentAlignment.MiddleRight);
      coluna("NumerosDosRPS", "Números dos RPS", 17, null, DataGridViewContentAlignment.MiddleLeft);
      coluna("NumerosDasNotas", "NFS-e", 14, null, DataGridViewContentAlignment.MiddleLeft);
      coluna("DescricaoDaSituacao", "Situação", 23, null, DataGridViewContentAlignment.MiddleLeft);

      toolBar.Items.AddRange(new ToolStripItem[] {
        new ToolStripLabel("Empresa"), new ToolStripControlHost(cbEmpresa), new ToolStripSeparator(),
        btAtualizar, btConsultarSituacao, btMensagens, new ToolStripSeparator(), btExcel, btVisualizarImpressao
      });

      // The grid is added first so it fills whatever space the tool bar and the button bar leave.
      Controls.Add(grid);
      Controls.Add(toolBar);
      Controls.Add(GRBase.selecao.ControlesDeDialogo.BarraDeBotoes(btCancelar));

      btAtualizar.Click += (s, e) => carregaLotes();
      btConsultarSituacao.Click += (s, e) => consultaSituacao();
      btMensagens.Click += (s, e) => apresentaMensagens();
      btExcel.Click += btExcel_Click;
      btVisualizarImpressao.Click += btVisualizarImpressao_Click;
      grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) apresentaMensagens(); };
      grid.SelectionChanged += (s, e) => atribuiHabilitacoes();
      cbEmpresa.SelectedIndexChanged += cbEmpresa_SelectedIndexChanged;
      KeyDown += view_KeyDown;
      Load += view_Load;
    }

    /// <summary>
    /// Null when no company is selected, including when the combo is empty.
    /// </summary>
    private int? idEmpresa => (cbEmpresa.SelectedItem as EmpresaDTO)?.Id;

    /// <summary>
    /// Null when the grid has no current row.
    /// </summary>
    private LoteVM loteSelecionado => grid.CurrentRow?.DataBoundItem as LoteVM;

    private void view_Load(object sender, EventArgs e) {
      try {
        showWaitCursor();
        AtribuiDataSources();
        carregaEmpresas();
      }
      catch (Exception ex) {
        showMessage(ex);
      }
      finally {
        showDefaultCursor();
      }
    }

    public override void AtribuiDataSources() {
      grid.DataSource = lotes;
    }

    private static bool isPlataformaDeLote(EmpresaDTO empresa) {
      // An unknown municipality code gives a null platform, which matches none of the three.
      var plataforma = MunicipioNFSeVO.Municipio(empresa.MunicipioNFSe)?.Plataforma;
      return plataforma == PlataformaNFSeVO.Curitiba || plataforma == PlataformaNFSeVO.Elotech || plataforma == PlataformaNFSeVO.Gif;
    }

    /// <summary>As empresas ativas que emitem NFS-e por lote (Curitiba, Elotech, Gif) (todas as ativas, quando nenhuma emite);
    /// seleciona a última consultada.</summary>
    private void carregaEmpresas() {
      // The list is ordered by name before filtering, so both lists stay alphabetical.
      var ativas = Cache.EmpresaCache.EmpresasAtivas.OrderBy(e => e.Nome).ToList();
      var empresas = ativas.Where(isPlataformaDeLote).ToList();
      // This fallback keeps the form usable when no active company uses a batch platform.
      if (!empresas.Any()) empresas = ativas;

      carregando = true;
      cbEmpresa.DataSource = empresas;
      carregando = false;

      // 0 is the default when no preference is stored; FindIndex then returns -1 unless some
      // company has Id 0.
      var idPreferido = Login.GetPreferenciaAsInt(preferenciaDaEmpresa, 0);
      var indice = empresas.FindIndex(e => e.Id == idPreferido);
      // Resetting to -1 first makes the next line raise SelectedIndexChanged even when the target
      // equals the current index. For example, assigning DataSource already selects index 0 while
      // carregando is true. Setting 0 again would fire nothing, and the batches would never load.
      cbEmpresa.SelectedIndex = -1;
      // A preferred company missing from the list (index -1) falls back to the first company.
      cbEmpresa.SelectedIndex = empresas.Count == 0 ? -1 : Math.Max(indice, 0);
      // With no company the change handler never runs, so the buttons are updated here.
      if (empresas.Count == 0) atribuiHabilitacoes();
    }

    private void cbEmpresa_SelectedIndexChanged(object sender, EventArgs e) {
      // Also returns on the -1 reset in carregaEmpresas, where idEmpresa is null.
      if (carregando || idEmpresa == null) return;
      Login.SetPreferencia(preferenciaDaEmpresa, idEmpresa.Value);
      carregaLotes();
    }

    private void carregaLotes() {
      try {
        showWaitCursor();
        // The batch number is remembered so the same batch can be reselected after the list is
        // rebuilt.
        var selecionado = loteSelecionado?.NumeroDoLote;
        // Notifications are suspended so the grid gets one reset instead of one per added row.
        lotes.RaiseListChangedEvents = false;
        lotes.Clear();
        if (idEmpresa.HasValue) {
          // A null response is treated as an empty list.
          var lista = RestClient.Get<List<LoteDeRPSDTO>>("ServicosAPI/LotesDeRPS", idEmpresa.Value) ?? new List<LoteDeRPSDTO>();
          foreach (var lote in lista.OrderByDescending(l => l.NumeroDoLote))
            lotes.Add(new LoteVM(lote));
        }
        lotes.RaiseListChangedEvents = true;
        lotes.ResetBindings();
        selecionaLote(selecionado);
      }
      catch (Exception ex) {
        // Notifications are restored here too; otherwise the list would stay silent during every
        // later reload.
        lotes.RaiseListChangedEvents = true;
        lotes.ResetBindings();
        showMessage(ex);
      }
      finally {
        // Runs on both success and failure, so the buttons match the final list.
        atribuiHabilitacoes();
        showDefaultCursor();
      }
    }

    private void selecionaLote(int? numeroDoLote) {
      grid.ClearSelection();
      if (grid.Rows.Count == 0) return;
      // A row index is taken as the index in lotes, the list the grid is bound to. A null or
      // missing number falls back to the first row.
      var indice = numeroDoLote.HasValue ? lotes.ToList().FindIndex(l => l.NumeroDoLote == numeroDoLote.Value) : -1;
      if (indice < 0) indice = 0;
      // CurrentCell moves the current row, which loteSelecionado reads; Selected only highlights
      // the row.
      grid.CurrentCell = grid.Rows[indice].Cells[0];
      grid.Rows[indice].Selected = true;
    }

    private void atribuiHabilitacoes() {
      var lote = loteSelecionado;
      btMensagens.Enabled = lote != null;
      btConsultarSituacao.Enabled = lote != null;
      // Atualizar needs a company, while the two batch actions need a selected row.
      btAtualizar.Enabled = idEmpresa.HasValue;
    }

    /// <summary>Consulta de novo na prefeitura a situação do lote selecionado, grava no servidor o que ela responder e relê os lotes.</summary>
    private void consultaSituacao() {
      var vm = loteSelecionado;
      if (vm == null) {
        showInfo("Nenhum lote selecionado!");
        return;
      }
      try {
        showWaitCursor();
        var empresa = Cache.EmpresaCache.Consulta(vm.Lote.IdEmpresa);
        if (empresa == null) throw new Exception("Cadastro da empresa não localizado!");
        var lote = vm.Lote;
        // Before the query, the batch's notes are replaced with those ListaNotasIdentificadas
        // returns for the same Ids.
        lote.Notas = Servicos.ListaNotasIdentificadas(Login.SessionId, lote.Notas.Select(n => n.Id).ToList()).ToList();
        var plataforma = MunicipioNFSeVO.Municipio(empresa.MunicipioNFSe)?.Plataforma;
        // Uses the same platform lookup as isPlataformaDeLote; any other platform throws, and the
        // catch reports it.
        if (plataforma == PlataformaNFSeVO.Curitiba) NFSeCuritibaService.ConsultaLote(empresa, lote);
        else if (plataforma == PlataformaNFSeVO.Elotech) NFSeElotechService.ConsultaLote(empresa, lote);
        else if (plataforma == PlataformaNFSeVO.Gif) NFSeGifService.ConsultaLote(empresa, lote);
        else throw new Exception($"Operação não disponível para notas fiscais de {empresa.MunicipioNFSe}!");
        // Reached only when the platform query returned without throwing.
        Servicos.AtualizaLoteDeRPS(Login.SessionId, lote);
      }
      catch (Exception ex) {
        showMessage(ex);
      }
      finally {
        showDefaultCursor();
        // In finally, so the grid is reloaded even after a failure and shows what the server
        // holds.
        carregaLotes();
      }
    }

    private void apresentaMensagens() {
      var vm = loteSelecionado;
      if (vm == null) {
        showInfo("Nenhum lote selecionado!");
        return;
      }
      apresentaMensagens(vm.Lote);
    }

    private void apresentaMensagens(LoteDeRPSDTO lote) {
      // A null or empty message list shows an information message instead of an empty window.
      if (lote.Mensagens == null || !lote.Mensagens.Any()) {
        showInfo($"O lote {lote.NumeroDoLote} não possui mensagens de retorno!");
        return;
      }
      // The dialog receives its own list of the batch's messages.
      using (var f = new FListaMensagensDeLoteDeRPS(lote.NumeroDoLote, lote.Mensagens.ToList()))
        f.ShowDialog(this);
    }

    private void btExcel_Click(object sender, EventArgs e) {
      try {
        XlsViewer.View(grid, Context.NomeDoAplicativo, tituloDoRelatorio);
      }
      catch (Exception ex) {
        showMessage(ex);
      }
    }

    private void btVisualizarImpressao_Click(object sender, EventArgs e) {
      try {
        exportToPdf(grid, tituloDoRelatorio, null, Context.NomeDoAplicativo);
      }
      catch (Exception ex) {
        showMessage(ex);
      }
    }

    /// <summary>
    /// The form title plus " - " and the company name, or the title alone when no company is
    /// selected.
    /// </summary>
    private string tituloDoRelatorio => Text + ((cbEmpresa.SelectedItem as EmpresaDTO) == null ? string.Empty : " - " + ((EmpresaDTO)cbEmpresa.SelectedItem).Nome);

    private void view_KeyDown(object sender, KeyEventArgs e) {
      // F5 reloads directly, whatever btAtualizar's enabled state is.
      if (e.KeyCode == Keys.F5) carregaLotes();
      if (e.KeyCode == Keys.F6) btExcel_Click(btExcel, EventArgs.Empty);
      if (e.KeyCode == Keys.F7) btVisualizarImpressao_Click(btVisualizarImpressao, EventArgs.Empty);
    }

    private void coluna(string propriedade, string titulo, float peso, string formato, DataGridViewContentAlignment alinhamento) {
      var c = new DataGridViewTextBoxColumn { Name = propriedade, DataPropertyName = propriedade, HeaderText = titulo, FillWeight = peso };
      c.DefaultCellStyle.Alignment = alinhamento;
      // A null format leaves the column's default formatting.
      if (formato != null) c.DefaultCellStyle.Format = formato;
      grid.Columns.Add(c);
    }

    /// <summary>Uma linha da lista: o lote e o que se mostra dele.</summary>
    public class LoteVM {
      public LoteDeRPSDTO Lote { get; }

      public LoteVM(LoteDeRPSDTO lote) {
        Lote = lote;
      }

      /// <summary>
      /// Read-only pass-throughs whose names the grid columns bind to.
      /// </summary>
      public int NumeroDoLote => Lote.NumeroDoLote;
      public string Serie => Lote.Serie;
      public DateTime? DataDeEnvio => Lote.DataDeEnvio;
      public string Protocolo => Lote.Protocolo;
      /// <summary>
      /// Null notes count as zero.
      /// </summary>
      public int QuantidadeDeNotas => Lote.Notas?.Count ?? 0;
      public string NumerosDosRPS => string.Join(", ", (Lote.Notas ?? new List<NotaFiscalDeServicosDTO>()).Select(n => n.NumeroDoRPS.ToString()));
      /// <summary>
      /// Only notes with NumeroDaNota above 0 are listed. For example, RPS 10 and 11 with note
      /// numbers 0 and 345 show "10, 11" in the RPS column and "345" here.
      /// </summary>
      public string NumerosDasNotas => string.Join(", ", (Lote.Notas ?? new List<NotaFiscalDeServicosDTO>()).Where(n => n.NumeroDaNota > 0).Select(n => n.NumeroDaNota.ToString()));
      public string DescricaoDaSituacao => Lote.DescricaoDaSituacao;
    }
  }
}
