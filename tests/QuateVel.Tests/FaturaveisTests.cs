/*
 * Tests the service billing queue screen in two configurations, which share setup and helpers
 * through an abstract base class. The base constructor sets the system parameter that switches
 * fleet mode in Banco and refreshes the parameter cache before the screen opens, so each subclass
 * runs all of its tests in one mode. Helpers read the bound Detalhe rows, where a row without Item
 * is the totals line, and call the view's click handlers by name. Dialogs are answered by handlers
 * registered before the action, and results are checked both in Banco and in the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GRBase.generico;
using GRBase.selecao;
using QuateVel.ViewModels;
using QuateVel.Views;
using WebserviceClients.Servidor;
using Xunit;

namespace QuateVel.Tests {
  /// <summary>A tela "Fila de faturamento de serviços" aberta do menu, no modo pedido.</summary>
  public abstract class TelaDeFaturaveis : IDisposable {
    protected readonly FPrincipal principal;
    protected readonly FaturaveisView tela;
    protected readonly DataGridView grid;

    /// <summary>
    /// The parameter and the cache refresh come before AbreTela, so the screen opens already in the
    /// chosen mode; the origins link is visible only in fleet mode.
    /// </summary>
    protected TelaDeFaturaveis(bool modoFrota) {
      principal = Tela.AbrePrograma();
      Banco.Parametros.Single(p => p.Nome == "DORNEVO_CUSTOMIZACAO_COMPRAS").Valor = modoFrota ? "true" : "false";
      Facilities.Caches.Cache.ParametroDeSistemaCache.Atualiza();
      tela = principal.AbreTela<FaturaveisView>("Fila de faturamento de serviços");
      grid = tela.Campo<DataGridView>("grid");
    }

    public void Dispose() => principal.Close();

    /// <summary>
    /// Every bound row, the totals line included.
    /// </summary>
    protected FaturaveisViewModel.Detalhe[] linhas =>
      grid.Rows.Cast<DataGridViewRow>().Select(r => (FaturaveisViewModel.Detalhe)r.DataBoundItem).ToArray();

    /// <summary>
    /// Ids of the real rows only; the totals line has no Item and is left out.
    /// </summary>
    protected int[] ids => linhas.Where(l => l.Item != null).Select(l => l.Item.Id).ToArray();

    /// <summary>
    /// Single fails the test if the record is gone, so it is used where the record must still
    /// exist.
    /// </summary>
    protected FaturavelGravado gravado(int id) => Banco.Faturaveis.Single(f => f.Id == id);

    protected string rotulo(string nome) => tela.Campo<Control>(nome).Text;

    protected void seleciona(params int[] idsSelecionados) {
      grid.ClearSelection();
      // The current cell goes to the first visible cell of the first matching row, since a hidden
      // cell cannot be made current. It is set before the selection loop, so that loop decides the
      // final selection.
      foreach (DataGridViewRow r in grid.Rows)
        if (((FaturaveisViewModel.Detalhe)r.DataBoundItem).Item is var item && item != null && idsSelecionados.Contains(item.Id)) {
          grid.CurrentCell = r.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
          break;
        }
      // Selects exactly the rows whose ids were given and unselects all others; with no match
      // nothing is selected.
      foreach (DataGridViewRow r in grid.Rows)
        r.Selected = ((FaturaveisViewModel.Detalhe)r.DataBoundItem).Item is var item && item != null && idsSelecionados.Contains(item.Id);
    }

    /// <summary>
    /// Calls the view's handler named after the control plus _Click, with no sender.
    /// </summary>
    protected void clica(string nome) => tela.Chama(nome + "_Click", null, EventArgs.Empty);
  }

  /// <summary>Fora do modo frota (DORNEVO_CUSTOMIZACAO_COMPRAS falso, como na semente).</summary>
  public class FaturaveisTests : TelaDeFaturaveis {
    /// <summary>
    /// Fleet mode off.
    /// </summary>
    public FaturaveisTests() : base(false) { }

    [Fact]
    public void AbreComOsFaturaveisEALinhaDeTotais() {
      // The grid lists every stored record, the earliest due date first, and the totals line last
      // sums ValorTotal.
      Assert.Equal(Banco.Faturaveis.Count, ids.Length);
      Assert.Equal(Banco.Faturaveis.OrderBy(f => f.DataDeVencimento).First().Id, ids.First());
      Assert.Equal(Banco.Faturaveis.Sum(f => f.ValorTotal), linhas.Last().ValorTotal);
      // With no company filter the link reads "Qualquer"; the origins link is hidden outside fleet
      // mode.
      Assert.Equal("Qualquer", rotulo("lkNomesDasEmpresas"));
      Assert.False(tela.Campo<Control>("lkNomesDasOrigens").Visible);
    }

    [Fact]
    public void FiltroPorEmpresaMostraAEscolhaNoRotulo() {
      Tela.QuandoAbrir<FSelecionaEmpresas>(f => {
        var lista = f.Campo<CheckedListBox>("lista");
        // Ticks that one company and unticks all the others.
        for (var i = 0; i < lista.Items.Count; i++) lista.SetItemChecked(i, lista.Items[i].ToString() == "QUATEVEL FILIAL CURITIBA");
        f.Campo<Button>("btOk").PerformClick();
      });
      clica("lkNomesDasEmpresas");
      Assert.Equal("QUATEVEL FILIAL CURITIBA", rotulo("lkNomesDasEmpresas"));
      // Only company 2's records remain; the order is ignored.
      Assert.Equal(Banco.Faturaveis.Where(f => f.IdEmpresa == 2).Select(f => f.Id).OrderBy(i => i), ids.OrderBy(i => i));
    }

    [Fact]
    public void FiltroPorPeriodoDeVencimento() {
      Tela.QuandoAbrir<FEditaPeriodo>(f => {
        // Both dates are checked, so the period has both ends.
        f.Campo<DateTimePicker>("dtInicial").Checked = true;
        f.Campo<DateTimePicker>("dtInicial").Value = new DateTime(2026, 12, 1);
        f.Campo<DateTimePicker>("dtFinal").Checked = true;
        f.Campo<DateTimePicker>("dtFinal").Value = new DateTime(2026, 12, 31);
        f.Campo<Button>("btOk").PerformClick();
      });
      clica("lkDescricaoDoPeriodoDeVencimento");
      Assert.Contains("01/12/2026", rotulo("lkDescricaoDoPeriodoDeVencimento"));
      // The rows inside the period come in grid order 12, 16, 15.
      Assert.Equal(new[] { 12, 16, 15 }, ids);
    }

    [Fact]
    public void FiltroPorSituacoes() {
      Tela.QuandoAbrir<SituacoesDeFaturaveisView>(f => {
        foreach (var ck in new[] { "ckAguardandoEncaminhamento", "ckFaturamentoAutorizado", "ckFaturado", "ckCancelado", "ckCompensado", "ckRecebidoPorAdiantamento" })
          f.Campo<CheckBox>(ck).Checked = false;
        // Every other situation was unticked, so only this one remains.
        f.Campo<CheckBox>("ckAguardandoAutorizacao").Checked = true;
        f.Campo<Button>("btOk").PerformClick();
      });
      clica("lkDescricaoDasSituacoes");
      Assert.Equal("Aguardando autorização", rotulo("lkDescricaoDasSituacoes"));
      Assert.Equal(new[] { 3, 10, 13, 14, 17 }, ids.OrderBy(i => i));
    }

    [Fact]
    public void FiltroPorClientes() {
      Tela.QuandoAbrir<FSelecionaMultiplosItens>(f => {
        var lista = f.Campo<CheckedListBox>("lista");
        // The client is found by part of its displayed text.
        lista.SetItemChecked(lista.Items.IndexOf(lista.Items.Cast<object>().First(i => i.ToString().Contains("VALE DO IGUACU"))), true);
        f.Campo<Button>("btOk").PerformClick();
      });
      clica("lkNomesDosClientes");
      Assert.Equal("COOPERATIVA VALE DO IGUACU", rotulo("lkNomesDosClientes"));
      Assert.Equal(new[] { 12, 13, 14, 16 }, ids.OrderBy(i => i));
    }

    [Fact]
    public void AtualizarEF5LeemDeNovoDoServidor() {
      gravado(16).Descricao = "TAXA ALTERADA";
      // F5 reaches the grid's key-up handler and refreshes, so the changed description shows.
      tela.Chama("grid_KeyUp", grid, new KeyEventArgs(Keys.F5));
      Assert.Equal("TAXA ALTERADA", linhas.Single(l => l.Item?.Id == 16).Descricao);
      // Removing the record from Banco makes the refresh button drop the row.
      Banco.Faturaveis.Remove(gravado(16));
      tela.Campo<ToolStripButton>("btAtualizar").PerformClick();
      Assert.DoesNotContain(16, ids);
    }

    [Fact]
    public void BuscaOrdenacaoEAutoFiltro() {
      tela.Campo<TextBox>("tbLocalizar").Text = "embreagem";
      // The search runs by calling the timer handler, and an empty text brings back every row.
      tela.Chama("timer_Tick", null, EventArgs.Empty);
      Assert.Equal(new[] { 13, 14 }, ids.OrderBy(i => i));
      tela.Campo<TextBox>("tbLocalizar").Text = "";
      tela.Chama("timer_Tick", null, EventArgs.Empty);
      Assert.Equal(Banco.Faturaveis.Count, ids.Length);

      var valor = grid.Columns.Cast<DataGridViewColumn>().First(c => c.DataPropertyName == "ValorTotalAjustado").Index;
      // A header click sorts by adjusted value ascending, smallest first, while the totals line
      // stays last.
      tela.Chama("grid_ColumnHeaderMouseClick", grid, new DataGridViewCellMouseEventArgs(valor, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
      Assert.Equal(Banco.Faturaveis.Min(f => f.ValorTotalAjustado), linhas.First().ValorTotalAjustado);
      Assert.Equal(Banco.Faturaveis.Sum(f => f.ValorTotal), linhas.Last().ValorTotal);

      var btFiltrar = tela.Campo<ToolStripDropDownButton>("btFiltrar");
      // The filter item is found by its Tag, and only "Rebate" is ticked in the options.
      var origem = btFiltrar.DropDownItems.Cast<ToolStripItem>().First(i => (string)i.Tag == "Origem");
      Tela.QuandoAbrir<FSelecionaOpcoes>(f => {
        var lista = f.Campo<CheckedListBox>("lista");
        for (var i = 0; i < lista.Items.Count; i++) lista.SetItemChecked(i, (string)lista.Items[i] == "Rebate");
        f.Campo<Button>("btOk").PerformClick();
      });
      tela.Chama("btFiltrar_DropDownItemClicked", btFiltrar, new ToolStripItemClickedEventArgs(origem));
      Assert.Equal(new[] { 17 }, ids);
      // Opening the dropdown again marks the active filter's item with an image.
      tela.Chama("btFiltrar_DropDownOpening", btFiltrar, EventArgs.Empty);
      Assert.NotNull(origem.Image);
    }

    [Fact]
    public void OsIconesDasLinhasMostramAptidaoEObservacoes() {
      // Icon indexes by row: aptitude 2 for record 13 and 1 for record 12, observations 3 when
      // present and 1 when absent.
      Assert.Equal(2, linhas.Single(l => l.Item?.Id == 13).IndiceDaImagemAptoParaFaturamento);
      Assert.Equal(1, linhas.Single(l => l.Item?.Id == 12).IndiceDaImagemAptoParaFaturamento);
      var comObservacoes = Banco.Faturaveis.First(f => !string.IsNullOrEmpty(f.Observacoes)).Id;
      Assert.Equal(3, linhas.Single(l => l.Item?.Id == comObservacoes).IndiceDaImagemPossuiObservacoes);
      Assert.Equal(1, linhas.Single(l => l.Item?.Id == 16).IndiceDaImagemPossuiObservacoes);
      var coluna = grid.Columns["ImagemPossuiObservacoes"].Index;
      var linha = linhas.ToList().FindIndex(l => l.Item?.Id == comObservacoes);
      // The image column formats to an Image, so the index is shown as a picture.
      Assert.IsAssignableFrom<System.Drawing.Image>(grid.Rows[linha].Cells[coluna].FormattedValue);
    }

    [Fact]
    public void AplicarCadaSituacaoAVariasLinhasSelecionadas() {
      // Each pair holds a command and the situation it must store; the steps run in this order on
      // records 1 and 2.
      var passos = new[] {
        ("miAplicarSituacaoAguardandoAutorizacao", "Aguardando autorização"),
        ("btAutorizarFaturamento", "Faturamento autorizado"),
        ("miAplicarSituacaoAguardandoEncaminhamento", "Aguardando encaminhamento"),
        ("miAplicarSituacaoRecebidoPorAdiantamento", "Recebido por adiantamento"),
        ("miAplicarSituacaoFaturado", "Faturado"),
      };
      foreach (var (item, situacao) in passos) {
        // The selection is set again on each pass, and one Yes is queued for the confirmation.
        seleciona(1, 2);
        Tela.RespondeMensagem(DialogResult.Yes);
        clica(item);
        Assert.Equal(new[] { situacao, situacao }, new[] { gravado(1).Situacao, gravado(2).Situacao });
        // `<= 2` skips the totals line, because its null Item gives a null id and the lifted
        // comparison is false.
        Assert.Equal(new[] { situacao, situacao }, linhas.Where(l => l.Item?.Id <= 2).Select(l => l.Situacao));
      }
      seleciona(6, 7);
      Tela.RespondeMensagem(DialogResult.Yes);
      clica("mnCancelar");
      Assert.Equal(new[] { "Cancelado", "Cancelado" }, new[] { gravado(6).Situacao, gravado(7).Situacao });
      // The unplanned messages go into the failure text, so a failing run shows them.
      Assert.True(Tela.MensagensInesperadas.Count == 0, string.Join("\n", Tela.MensagensInesperadas));
    }

    [Fact]
    public void AlterarSacadoEVencimentoDasLinhasSelecionadas() {
      seleciona(1, 2);
      // The payer chooser is answered by its search text, and both records then get payer 14.
      Tela.QuandoAbrir<FSelecionaClienteFornecedor>(f => f.Seleciona("maria helena"));
      clica("mnAlterarSacado");
      Assert.Equal(new[] { 14, 14 }, new[] { gravado(1).IdSacado, gravado(2).IdSacado });
      Assert.All(linhas.Where(l => l.Item?.Id <= 2), l => Assert.Equal("MARIA HELENA REPRESENTACOES", l.NomeDoSacado));

      seleciona(1, 2);
      Tela.QuandoAbrir<FEditaData>(f => {
        f.Campo<DateTimePicker>("dtData").Value = new DateTime(2027, 3, 15);
        f.Campo<Button>("btOk").PerformClick();
      });
      clica("mnAlterarVencimento");
      Assert.Equal(new[] { new DateTime(2027, 3, 15), new DateTime(2027, 3, 15) }, new[] { gravado(1).DataDeVencimento, gravado(2).DataDeVencimento });
      Assert.True(Tela.MensagensInesperadas.Count == 0, string.Join("\n", Tela.MensagensInesperadas));
    }

    [Fact]
    public void AlterarValoresDeUmRebateERecusarEmOutraOrigem() {
      seleciona(17);
      // Digita types into the controls: 650 + 300 gives a total of 950.
      Tela.QuandoAbrir<ValoresDeFaturavelView>(f => {
        f.Campo<Control>("tbValorServicos").Digita("650,00");
        f.Campo<Control>("tbValorMateriais").Digita("300,00");
        f.Campo<Button>("btOk").PerformClick();
      });
      clica("miAlterarValor");
      Assert.Equal(950m, gravado(17).ValorTotal);
      Assert.Equal(950m, linhas.Single(l => l.Item?.Id == 17).ValorTotal);

      var mensagens = new List<string>();
      // Record 16 is not a Rebate, as the origin filter showed; one message appears and its value
      // stays 420.
      seleciona(16);
      Tela.RespondeMensagem(DialogResult.OK, mensagens);
      clica("miAlterarValor");
      Assert.Single(mensagens);
      Assert.Equal(420m, gravado(16).ValorTotal);
    }

    [Fact]
    public void CompensarUmFaturamentoAntecipado() {
      // Record 6 becomes Compensado, its row stays listed, and the situations link now includes
      // that situation.
      seleciona(6);
      Tela.RespondeMensagem(DialogResult.Yes);
      clica("mnCompensar");
      Assert.Equal("Compensado", gravado(6).Situacao);
      Assert.Equal("Compensado", linhas.Single(l => l.Item?.Id == 6).Situacao);
      Assert.Contains("Compensado", rotulo("lkDescricaoDasSituacoes"));
    }

    [Fact]
    public void EditarObservacoesEConsultarOHistorico() {
      seleciona(16);
      Tela.QuandoAbrir<ObservacoesDeFaturavelView>(f => {
        // Adding an observation switches the row's icon index to 3.
        f.Campo<TextBox>("tbObservacoes").Digita("Faturar junto com a OS 5012");
        f.Campo<Button>("btOk").PerformClick();
      });
      clica("miEditarObservacoes");
      Assert.Equal("Faturar junto com a OS 5012", gravado(16).Observacoes);
      Assert.Equal(3, linhas.Single(l => l.Item?.Id == 16).IndiceDaImagemPossuiObservacoes);

      string[] historico = null;
      Tela.QuandoAbrir<FHistoricoDeTransacoesPorObjeto>(h => {
        // Each history row is joined into one string, and exactly one entry is expected.
        historico = h.Campo<DataGridView>("grid").Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue))).ToArray();
        h.Campo<Button>("btCancelar").PerformClick();
      });
      clica("mnConsultarLog");
      Assert.Single(historico);
    }

    [Fact]
    public void ExportarParaExcelEPdfESelecionarColunas() {
      clica("mnExportarParaExcel");
      using (var planilha = new ClosedXML.Excel.XLWorkbook(Tela.UltimoArquivo(".xlsx")))
        Assert.Contains("TAXA DE ADMINISTRACAO DA FROTA - NOVEMBRO/2026", planilha.Worksheet(1).CellsUsed().Select(c => c.GetString()));
      Tela.QuandoAbrir<FConfiguraImpressao>(f => {
        // Landscape must make the first page wider than it is tall.
        f.cbOrientacao.SelectedItem = "Paisagem";
        f.Campo<Button>("btOk").PerformClick();
      });
      clica("mnExportarParaPdf");
      var pdf = PdfSharp.Pdf.IO.PdfReader.Open(Tela.UltimoArquivo(".pdf"), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
      Assert.True(pdf.Pages[0].Width.Point > pdf.Pages[0].Height.Point);

      Tela.QuandoAbrir<FSelecionaColunas>(f => {
        var lista = f.Campo<CheckedListBox>("lista");
        lista.SetItemChecked(lista.Items.IndexOf("Sacado"), false);
        f.Campo<Button>("btOk").PerformClick();
      });
      clica("mnSelecionarColunas");
      // Closing and reopening checks that the hidden Sacado column is remembered.
      tela.Close();
      var reaberta = principal.AbreTela<FaturaveisView>("Fila de faturamento de serviços");
      Assert.False(reaberta.Campo<DataGridView>("grid").Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == "NomeDoSacado").Visible);
    }
  }

  /// <summary>A mesma tela no modo frota (DORNEVO_CUSTOMIZACAO_COMPRAS verdadeiro): período de criação e origens.</summary>
  public class FaturaveisModoFrotaTests : TelaDeFaturaveis {
    /// <summary>
    /// Fleet mode on.
    /// </summary>
    public FaturaveisModoFrotaTests() : base(true) { }

    [Fact]
    public void FiltrosDePeriodoDeCriacaoEDeOrigens() {
      // In fleet mode the origins link is visible; only service orders are kept, records 12 to 15.
      Assert.True(tela.Campo<Control>("lkNomesDasOrigens").Visible);
      Tela.QuandoAbrir<FSelecionaOpcoes>(f => {
        var lista = f.Campo<CheckedListBox>("lista");
        for (var i = 0; i < lista.Items.Count; i++) lista.SetItemChecked(i, (string)lista.Items[i] == "Ordem de serviço");
        f.Campo<Button>("btOk").PerformClick();
      });
      tela.Chama("lkNomesDasOrigens_Click", null, EventArgs.Empty);
      Assert.Equal("Ordem de serviço", rotulo("lkNomesDasOrigens"));
      Assert.Equal(new[] { 12, 13, 14, 15 }, ids.OrderBy(i => i));

      Tela.QuandoAbrir<FEditaPeriodo>(f => {
        f.Campo<DateTimePicker>("dtInicial").Checked = true;
        f.Campo<DateTimePicker>("dtInicial").Value = new DateTime(2026, 12, 1);
        // Only a start date is set, so the creation period is open at its end.
        f.Campo<DateTimePicker>("dtFinal").Checked = false;
        f.Campo<Button>("btOk").PerformClick();
      });
      tela.Chama("lkDescricaoDoPeriodoDeCriacao_Click", null, EventArgs.Empty);
      Assert.Contains("01/12/2026", rotulo("lkDescricaoDoPeriodoDeCriacao"));
      // The expected ids are recomputed from Banco with both filters applied.
      Assert.Equal(Banco.Faturaveis.Where(f => f.Origem == "Ordem de serviço" && f.DataDeCriacao >= new DateTime(2026, 12, 1)).Select(f => f.Id).OrderBy(i => i), ids.OrderBy(i => i));
      var esperados = ids.OrderBy(i => i).ToArray();
      // After reopening the same rows appear, so both filters are kept.
      tela.Close();
      var reaberta = principal.AbreTela<FaturaveisView>("Fila de faturamento de serviços");
      Assert.Equal(esperados, reaberta.Campo<DataGridView>("grid").Rows.Cast<DataGridViewRow>()
        .Select(r => ((FaturaveisViewModel.Detalhe)r.DataBoundItem).Item?.Id).Where(i => i != null).Select(i => i.Value).OrderBy(i => i));
    }

    [Fact]
    public void VerificarRequisitosMostraAsNotasDoFornecedor() {
      // With the supplier note set to 1000 in parts and 50 in services, the verification dialog
      // shows the error picture for both, and neither OK picture.
      var notaDoFornecedor = Banco.Faturaveis.Single(f => f.Id == 13).NotasFiscaisDeEntrada.Single();
      (notaDoFornecedor.ValorPecas, notaDoFornecedor.ValorServicos) = (1000m, 50m);
      seleciona(13);
      var linhasDaVerificacao = -1;
      var erros = "";
      Tela.QuandoAbrir<VerificacaoDeFaturavelView>(f => {
        linhasDaVerificacao = f.Campo<DataGridView>("grid").Rows.Count;
        erros = string.Join(" ", new[] { "picturePecasOk", "pictureErroPecas", "pictureServicosOk", "pictureErroServicos" }.Select(n => n + ":" + f.Campo<PictureBox>(n).Visible));
        f.Campo<Button>("btFechar").PerformClick();
      });
      tela.Campo<ToolStripButton>("btVerificarRequisitosParaFaturamento").PerformClick();
      Assert.True(linhasDaVerificacao > 0);
      Assert.Equal("picturePecasOk:False pictureErroPecas:True pictureServicosOk:False pictureErroServicos:True", erros);
      Assert.True(Tela.MensagensInesperadas.Count == 0, string.Join("\n", Tela.MensagensInesperadas));
    }

    /// <summary>A janela WPF não roda no Mono: o trabalho é o do seu view model, com os serviços de tela que ela seria.</summary>
    private class ServicosDaJanela : GRBase.Interfaces.IViewServices {
      /// <summary>
      /// ShowError is the only member that does anything: it keeps errors so the test can assert
      /// that none occurred.
      /// </summary>
      public readonly List<Exception> Erros = new List<Exception>();
      public void ShowWaitCursor() { }
      public void ShowDefaultCursor() { }
      public void ShowError(Exception ex) => Erros.Add(ex);
    }

    [Fact]
    public void DefinirRequisitosDoClienteGravaEPassaAValerNaFila() {
      // Reads client 13's requirements from the service and saves them through the view model,
      // with no window.
      var requisitos = WebserviceClients.Services.Servicos2.ConsultaRequisitosParaFaturamento(Facilities.classes.Login.SessionId, 13);
      var janela = new ServicosDaJanela();
      var vm = new DefinicaoDeRequisitosParaFaturamentoViewModel(janela, requisitos) { NotaFiscalEmPdf = true, NotaFiscalEmXml = true };
      Assert.True(vm.Salva());
      Assert.Empty(janela.Erros);
      var gravados = Banco.RequisitosParaFaturamento.Single(r => r.IdCliente == 13);
      Assert.True(gravados.NotaFiscalEmPdf && gravados.NotaFiscalEmXml && !gravados.RequisicaoDeServicoExterno);
      // After a refresh, record 6 reports that it needs a PDF invoice.
      tela.Campo<ToolStripButton>("btAtualizar").PerformClick();
      Assert.True(linhas.Single(l => l.Item?.Id == 6).Item.ExigeNotaFiscalEmPdf);
    }

    [Fact]
    public void SegmentarTrocaOFaturavelPelasPartesComOsMesmosValores() {
      var original = gravado(12);
      // The values are taken before segmenting, because record 12 is removed.
      var (pecas, servicos) = (original.ValorMateriais, original.ValorServicos);
      seleciona(12);
      string vencimentoOriginal = null;
      Tela.QuandoAbrir<SegmentosDeFaturavelView>(f => {
        vencimentoOriginal = f.Campo<Label>("lbDataDeVencimentoOriginal").Text;
        f.Campo<Button>("btOk").PerformClick();
      });
      clica("miSegmentar");
      // The dialog shows the original due date as dd/MM/yyyy.
      Assert.Equal(original.DataDeVencimento.ToString("dd/MM/yyyy"), vencimentoOriginal);
      Assert.DoesNotContain(Banco.Faturaveis, f => f.Id == 12);
      // The parts are taken as records with ids above 17 that share the service-order number.
      var partes = Banco.Faturaveis.Where(f => f.NumeroDaOS == original.NumeroDaOS && f.Id > 17).ToList();
      Assert.Equal(2, partes.Count);
      // Parts and services summed over the two parts equal the original's figures.
      Assert.Equal((pecas, servicos), (partes.Sum(p => p.ValorMateriais), partes.Sum(p => p.ValorServicos)));
      Assert.Equal(partes.Select(p => p.Id).OrderBy(i => i), ids.Where(i => i > 17).OrderBy(i => i));
      Assert.All(linhas.Where(l => l.Item?.Id > 17), l => Assert.Equal(original.NumeroDaOS, l.NumeroDaOS));
      Assert.True(Tela.MensagensInesperadas.Count == 0, string.Join("\n", Tela.MensagensInesperadas));
    }

    [Fact]
    public void SegmentarGuardaASituacaoEscolhidaParaCadaParte() {
      seleciona(12);
      Tela.QuandoAbrir<SegmentosDeFaturavelView>(f => {
        // Each part keeps the situation chosen in its own combo, in id order.
        f.Campo<ComboBox>("cbSituacao1").SelectedItem = "Aguardando autorização";
        f.Campo<ComboBox>("cbSituacao2").SelectedItem = "Faturamento autorizado";
        f.Campo<Button>("btOk").PerformClick();
      });
      clica("miSegmentar");
      var partes = Banco.Faturaveis.Where(f => f.Id > 17).OrderBy(f => f.Id).ToList();
      Assert.Equal(new[] { "Aguardando autorização", "Faturamento autorizado" }, partes.Select(p => p.Situacao));
      Assert.Equal(partes.Select(p => p.Situacao), linhas.Where(l => l.Item?.Id > 17).OrderBy(l => l.Item.Id).Select(l => l.Situacao));
    }

    [Fact]
    public void UnirJuntaFaturaveisDaMesmaOrdemDeServico() {
      // The total is taken first, because the merge removes both records.
      var total = gravado(13).ValorTotal + gravado(14).ValorTotal;
      seleciona(13, 14);
      Tela.RespondeMensagem(DialogResult.Yes);
      clica("miConsolidar");
      Assert.DoesNotContain(Banco.Faturaveis, f => f.Id == 13 || f.Id == 14);
      var unido = Banco.Faturaveis.Single(f => f.Id > 17);
      Assert.Equal(total, unido.ValorTotal);
      Assert.Contains(unido.Id, ids);
      Assert.True(Tela.MensagensInesperadas.Count == 0, string.Join("\n", Tela.MensagensInesperadas));
    }

    [Fact]
    public void AjustarValorGravaOAjusteEAJustificativa() {
      seleciona(12);
      Tela.QuandoAbrir<AjusteDeValorDeFaturavelView>(f => {
        // An adjustment of -70 lowers the adjusted total by 70 and switches on the observations
        // icon.
        f.Campo<Control>("tbValorAjuste").Digita("-70,00");
        f.Campo<RichTextBox>("tbJustificativa").Digita("Desconto negociado");
        f.Campo<Button>("btOk").PerformClick();
      });
      clica("miAjustarValor");
      Assert.Equal(-70m, gravado(12).ValorAjuste);
      Assert.Equal(gravado(12).ValorTotal - 70m, linhas.Single(l => l.Item?.Id == 12).ValorTotalAjustado);
      Assert.Equal(3, linhas.Single(l => l.Item?.Id == 12).IndiceDaImagemPossuiObservacoes);
      Assert.True(Tela.MensagensInesperadas.Count == 0, string.Join("\n", Tela.MensagensInesperadas));
    }

    /// <summary>Emite o relatório das linhas selecionadas pelo item de menu, com a quebra indicada; devolve as mensagens e os PDFs gravados.</summary>
    private (List<string> mensagens, string[] arquivos) emiteRelatorio(Action clicaMenu, string quebra = "Sacado") {
      // A new folder under the temp path for each call, so files from different calls never mix.
      var pasta = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "relatorio-" + Guid.NewGuid().ToString("N"));
      var mensagens = new List<string>();
      Tela.QuandoAbrir<DialogoDoRelatorioDeFaturaveisView>(f => {
        f.Campo<TextBox>("tbPeriodo").Digita("Dezembro/2026");
        f.Campo<TextBox>("tbPastaDeSaida").Digita(pasta);
        f.Campo<ComboBox>("cbQuebraDeArquivo").SelectedItem = quebra;
        // The OK answer is queued inside the handler, before OK is pressed, for the message that
        // the action shows.
        Tela.RespondeMensagem(DialogResult.OK, mensagens);
        f.Campo<Button>("btOk").PerformClick();
        // If the dialog is still open after OK, the input was refused, and Cancel closes it so
        // that the action can return.
        if (f.Visible) f.Campo<Button>("btCancelar").PerformClick();
      });
      clicaMenu();
      // When the folder was never created there are no PDFs, and an empty array comes back.
      return (mensagens, System.IO.Directory.Exists(pasta) ? System.IO.Directory.GetFiles(pasta, "*.pdf") : new string[0]);
    }

    [Fact]
    public void RelatorioDeFaturaveisGravaUmPdfPorGrupoNaPastaEscolhida() {
      seleciona(12, 13, 14, 16);
      var antes = DateTime.Now;
      var (mensagens, arquivos) = emiteRelatorio(() => clica("mnEmitirRelatorio"));
      Assert.Equal("Concluído!", mensagens.Single());
      Assert.NotEmpty(arquivos);
      Assert.All(arquivos, a => Assert.True(PdfSharp.Pdf.IO.PdfReader.Open(a, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).PageCount >= 1));
      // The footer time is read from the first PDF's text through another test class's helper.
      var rodape = System.Text.RegularExpressions.Regex.Match(NFSeNaPrefeituraTests.textoDoPdf(arquivos[0]), @"(\d\d/\d\d/\d{4} \d\d:\d\d) - Página").Groups[1].Value;
      var hora = DateTime.ParseExact(rodape, "dd/MM/yyyy HH:mm", null);
      // The footer has minute precision, so the lower bound is the start time cut to the minute:
      // 10:15:42 becomes 10:15:00, and a footer of 10:15 passes.
      Assert.InRange(hora, antes.AddTicks(-(antes.Ticks % TimeSpan.TicksPerMinute)), DateTime.Now);
    }

    [Fact]
    public void EmitirRelatorioDoMenuDaGradeGravaOsPdfs() {
      seleciona(12, 13, 14, 16);
      var (mensagens, arquivos) = emiteRelatorio(() => tela.Campo<ToolStripMenuItem>("miEmitirRelatorio").PerformClick());
      Assert.Equal("Concluído!", mensagens.Single());
      Assert.NotEmpty(arquivos);
    }

    [Fact]
    public void QuebraPorUnidadeEPorCentroDeCustosRecusaLinhaSemElesEAceitaQuandoTodasTem() {
      // Each pass pairs a split option with the word expected in the refusal text.
      foreach (var (quebra, falta) in new[] { ("Unidade", "unidade"), ("Centro de custos", "centro de custo") }) {
        // Records 12 and 15 together are refused, and no files are written.
        seleciona(12, 15);
        var (recusa, nenhum) = emiteRelatorio(() => clica("mnEmitirRelatorio"), quebra);
        Assert.Contains("indicação de " + falta + "!", recusa.Single());
        Assert.Empty(nenhum);
        seleciona(12, 13, 14);
        var (mensagens, arquivos) = emiteRelatorio(() => clica("mnEmitirRelatorio"), quebra);
        Assert.Equal("Concluído!", mensagens.Single());
        // Records 12, 13 and 14 give one file when split by unit and two when split by cost
        // centre.
        Assert.Equal(quebra == "Unidade" ? 1 : 2, arquivos.Length);
      }
      Tela.SemMensagensInesperadas();
    }
  }
}
