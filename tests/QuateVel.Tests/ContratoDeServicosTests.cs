/*
 * Drives the contracts list screen the way a user would, through controls found by name. Dialog
 * handlers are queued with Tela.QuandoAbrir before the click or key that opens the dialog, and
 * message answers with Tela.RespondeMensagem before the action that shows the message. Each test
 * checks both the stored contracts in Banco and the rows the grid shows afterwards. The asserted
 * totals and row numbers rely on the seeded contracts CT-2026/001 to 003 and the client and
 * company names they carry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.generico;
using GRBase.selecao;
using QuateVel.ViewModels;
using QuateVel.Views;
using WebserviceClients.Servidor;
using Xunit;

namespace QuateVel.Tests {
  /// <summary>
  /// xUnit builds a new instance for each test, so every test opens its own program and list
  /// screen, and Dispose closes the main window.
  /// </summary>
  public class ContratoDeServicosTests : IDisposable {
    /// <summary>
    /// Field initializers run before the constructor body, so the main window exists when the
    /// constructor opens the list screen.
    /// </summary>
    private readonly FPrincipal principal = Tela.AbrePrograma();
    private readonly ContratosDeServicosView tela;
    private readonly DataGridView grid;

    public ContratoDeServicosTests() {
      tela = principal.AbreTela<ContratosDeServicosView>("Contratos de serviços");
      grid = tela.Campo<DataGridView>("grid");
    }

    public void Dispose() => principal.Close();

    /// <summary>
    /// This is a property, so it is read again after each action. The last row is the summary row,
    /// which also comes back as a ContratoVM.
    /// </summary>
    private ContratosDeServicosViewModel.ContratoVM[] linhas =>
      grid.Rows.Cast<DataGridViewRow>().Select(r => (ContratosDeServicosViewModel.ContratoVM)r.DataBoundItem).ToArray();

    private void selecionaLinha(string numero) {
      var r = grid.Rows.Cast<DataGridViewRow>().First(x => ((ContratosDeServicosViewModel.ContratoVM)x.DataBoundItem).NumeroContrato == numero);
      // The first visible cell is used because DataGridView refuses a hidden cell as the current
      // cell.
      grid.CurrentCell = r.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
    }

    /// <summary>No editor de item: serviço 2 pelo código, mensalidade de 500,00 no dia 31, parcelas geradas, OK.</summary>
    private static void preencheItem(ItemDeContratoDeServicosView item) {
      item.Campo<TextBox>("tbIdServico").Digita("2");
      item.Campo<Control>("tbValorTotal").Digita("500,00");
      item.Campo<Control>("tbDiaDeVencimento").Digita("31");
      // Installments must be generated before OK. Day 31 ends up on each month's last day, as the
      // include test checks, so it becomes 30 in April and 28 or 29 in February.
      item.Campo<Button>("btGerarParcelas").PerformClick();
      item.Campo<Button>("btOk").PerformClick();
    }

    [Fact]
    public void IncluirSalvaUmNovoContratoQueApareceNaListaComOsTotais() {
      Tela.QuandoAbrir<ContratoDeServicosView>(ed => {
        ed.Campo<TextBox>("tbNumeroContrato").Digita("CT-2026/010");
        ed.Campo<ComboBox>("cbUnidadeDeNegocio").SelectedValue = 2;
        Tela.QuandoAbrir<FSelecionaClienteFornecedor>(f => f.Seleciona("vale do iguacu"));
        ed.Campo<Button>("btSelecionarCliente").PerformClick();
        // This nested handler is registered inside the editor's handler, just before the click
        // that opens the item editor.
        Tela.QuandoAbrir<ItemDeContratoDeServicosView>(preencheItem);
        ed.Campo<Button>("btIncluirItem").PerformClick();
        ed.Campo<Button>("btOk").PerformClick();
      });
      // Insert in the screen's key handler opens the editor, and the handler queued above runs
      // there.
      tela.Chama("view_KeyDown", tela, new KeyEventArgs(Keys.Insert));

      var novo = Banco.Contratos.Single(c => c.NumeroContrato == "CT-2026/010");
      Assert.Equal(11, novo.IdCliente);
      Assert.Equal(2, novo.IdUnidadeDeNegocio);
      var parcelas = novo.Itens.Single().Parcelas;
      Assert.True(parcelas.Count >= 12);
      Assert.All(parcelas, p => Assert.Equal(DateTime.DaysInMonth(p.DataDeVencimento.Year, p.DataDeVencimento.Month), p.DataDeVencimento.Day));
      Assert.All(parcelas, p => Assert.Equal("Faturamento autorizado", p.Situacao));
      var linha = linhas.Single(l => l.NumeroContrato == "CT-2026/010");
      // The row shows 500 times the number of installments, so 12 installments give 6000.
      Assert.Equal(500m * parcelas.Count, linha.Valor);
      Assert.Equal("COOPERATIVA VALE DO IGUACU", linha.NomeDoCliente);
      Assert.IsType<ContratosDeServicosViewModel.SumarioVM>(linhas.Last());
      // The seeded contracts sum to 19,300. CT-2026/002 adds nothing to that sum, as the delete
      // and filter tests also show.
      Assert.Equal(12500m + 6800m + 500m * parcelas.Count, linhas.Last().Valor);
    }

    private ContratoDeServicosDTO gravado(int id) => Banco.Contratos.Single(c => c.Id == id);

    [Fact]
    public void EditarPorF2EPorDuploCliqueSalvaAsAlteracoes() {
      selecionaLinha("CT-2026/003");
      Tela.QuandoAbrir<ContratoDeServicosView>(ed => {
        ed.Campo<TextBox>("tbNomeDoProjeto").Digita("FROTA 2027");
        ed.Campo<TextBox>("tbDataDoUltimoReajuste").Digita("");
        ed.Campo<Button>("btOk").PerformClick();
      });
      tela.Chama("view_KeyDown", tela, new KeyEventArgs(Keys.F2));
      Assert.Equal("FROTA 2027", gravado(3).NomeDoProjeto);
      Assert.Null(linhas.Single(l => l.NumeroContrato == "CT-2026/003").DataDoUltimoReajuste);

      Tela.QuandoAbrir<ContratoDeServicosView>(ed => {
        ed.Campo<CheckBox>("ckAtivo").Checked = false;
        ed.Campo<Button>("btOk").PerformClick();
      });
      // Double-clicking column 1 of the current row opens the same editor as F2.
      tela.Chama("grid_CellDoubleClick", grid, new DataGridViewCellEventArgs(1, grid.CurrentCell.RowIndex));
      Assert.False(gravado(3).Ativo);
      Assert.Equal("Inativo", linhas.Single(l => l.NumeroContrato == "CT-2026/003").Situacao);
    }

    [Fact]
    public void ConsultarAbreSomenteParaLeituraECancelarNaoGrava() {
      selecionaLinha("CT-2026/001");
      var somenteLeitura = false;
      Tela.QuandoAbrir<ContratoDeServicosView>(ed => {
        // The read-only state is captured before typing, so the later typing and Cancel can't
        // change what is checked.
        somenteLeitura = ed.Campo<TextBox>("tbNomeDoProjeto").ReadOnly && !ed.Campo<Button>("btOk").Enabled
                         && !ed.Campo<Button>("btIncluirItem").Enabled && ed.Campo<Button>("btCancelar").Text == "Fechar";
        ed.Campo<TextBox>("tbNomeDoProjeto").Digita("NAO GRAVA");
        ed.Campo<Button>("btCancelar").PerformClick();
      });
      tela.Campo<ToolStripMenuItem>("mnConsultar").PerformClick();
      Assert.True(somenteLeitura);
      // The typed "NAO GRAVA" is not stored, and the seeded project name remains.
      Assert.Equal("IMPLANTACAO ERP", gravado(1).NomeDoProjeto);
    }

    [Fact]
    public void ExcluirPerguntaERemoveEORecusaComParcelasFaturadas() {
      var mensagens = new List<string>();
      selecionaLinha("CT-2026/002");
      // The Yes answers the confirmation, and the text shown is collected in mensagens.
      Tela.RespondeMensagem(DialogResult.Yes, mensagens);
      tela.Campo<ToolStripButton>("btExcluir").PerformClick();
      Assert.Equal("Confirma exclusão?", mensagens.Single());
      Assert.DoesNotContain(Banco.Contratos, c => c.Id == 2);
      Assert.DoesNotContain(linhas, l => l.NumeroContrato == "CT-2026/002");
      Assert.Equal(12500m + 6800m, linhas.Last().Valor);

      selecionaLinha("CT-2026/001");
      Tela.RespondeMensagem(DialogResult.Yes, mensagens);
      // Two answers are queued in the order the boxes appear: Yes to the confirmation, then OK to
      // the refusal, because contract 1 has invoiced installments.
      Tela.RespondeMensagem(DialogResult.OK, mensagens);
      tela.Campo<ToolStripButton>("btExcluir").PerformClick();
      Assert.Contains("parcelas faturadas", mensagens.Last());
      Assert.Contains(Banco.Contratos, c => c.Id == 1);
      Assert.Contains(linhas, l => l.NumeroContrato == "CT-2026/001");
    }

    [Fact]
    public void UmaSegundaGravacaoVelhaDoMesmoContratoERecusada() {
      selecionaLinha("CT-2026/003");
      var mensagens = new List<string>();
      var continuouAberto = false;
      Tela.QuandoAbrir<ContratoDeServicosView>(ed => {
        // This save goes through RestClient while the editor is open, so the editor's copy of
        // contract 3 is out of date when its OK is clicked.
        var outroUsuario = WebserviceClients.Rest.RestClient.Get<ContratoDeServicosDTO>("ServicosAPI/ContratosDeServicos/Contrato", 3);
        outroUsuario.NomeDoProjeto = "OUTRO USUARIO";
        WebserviceClients.Rest.RestClient.Post<ContratoDeServicosDTO>("ServicosAPI/ContratosDeServicos/SalvaContrato", outroUsuario);
        ed.Campo<TextBox>("tbNomeDoProjeto").Digita("MINHA VERSAO");
        Tela.RespondeMensagem(DialogResult.OK, mensagens);
        ed.Campo<Button>("btOk").PerformClick();
        // Visible is read between OK and Cancel: a refused save must leave the editor showing, and
        // Cancel then closes it so the outer click returns.
        continuouAberto = ed.Visible;
        ed.Campo<Button>("btCancelar").PerformClick();
      });
      tela.Campo<ToolStripButton>("btEditar").PerformClick();
      Assert.Contains("alterado por outro usuário", mensagens.Single());
      Assert.True(continuouAberto);
      // The other user's save wins, and "MINHA VERSAO" is not stored.
      Assert.Equal("OUTRO USUARIO", gravado(3).NomeDoProjeto);
    }

    [Fact]
    public void ConsultarHistoricoListaAsGravacoesDoContrato() {
      selecionaLinha("CT-2026/003");
      // OK with no change still saves, and that save is the single history row expected below.
      Tela.QuandoAbrir<ContratoDeServicosView>(ed => ed.Campo<Button>("btOk").PerformClick());
      tela.Campo<ToolStripButton>("btEditar").PerformClick();
      string[] historico = null;
      Tela.QuandoAbrir<FHistoricoDeTransacoesPorObjeto>(h => {
        // Each row is joined into one "|"-separated text, so Contains can find the description in
        // any column.
        historico = h.Campo<DataGridView>("grid").Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue))).ToArray();
        h.Campo<Button>("btCancelar").PerformClick();
      });
      tela.Campo<ToolStripMenuItem>("mnConsultarLog").PerformClick();
      Assert.Contains("Alteração do contrato de serviços 3", Assert.Single(historico));
    }

    [Fact]
    public void AnexarArquivosGuardaOArquivoEConsultarAnexosOLista() {
      var arquivo = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "proposta-rio-negro.txt");
      System.IO.File.WriteAllText(arquivo, "proposta");
      selecionaLinha("CT-2026/003");
      var mensagens = new List<string>();
      // The file is chosen in advance for the open-file dialog that attaching shows.
      Tela.EscolheArquivo(arquivo);
      Tela.RespondeMensagem(DialogResult.OK, mensagens);
      tela.Campo<ToolStripMenuItem>("mnAnexarArquivos").PerformClick();
      Assert.Equal("1 arquivo(s) anexado(s).", mensagens.Single());
      var doc = Banco.Documentos.Single();
      // The attachment is stored with type "Contrato de Serviços", contract id 3 and the file's
      // bytes, read back here as UTF-8 text.
      Assert.Equal(("Contrato de Serviços", 3, "proposta"), (doc.TipoDeDocumento, doc.IdDocumento, System.Text.Encoding.UTF8.GetString(doc.Conteudo)));

      string[] anexos = null;
      Tela.QuandoAbrir<GRBase.servicos.FConsultaDocumentosVinculados>(f => {
        anexos = f.Campo<DataGridView>("grid").Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue))).ToArray();
        f.Campo<Button>("btCancelar").PerformClick();
      });
      tela.Campo<ToolStripMenuItem>("mnConsultarAnexos").PerformClick();
      // The attachment list shows the file name the user picked.
      Assert.Contains("proposta-rio-negro.txt", Assert.Single(anexos));
    }

    [Fact]
    public void FiltrarEstreitaPelosValoresDaColunaEMarcaAColunaFiltrada() {
      var btFiltrar = tela.Campo<ToolStripDropDownButton>("btFiltrar");
      var empresa = btFiltrar.DropDownItems.Cast<ToolStripItem>().Single(i => (string)i.Tag == "NomeDaEmpresa");
      Tela.QuandoAbrir<FSelecionaOpcoes>(f => {
        var lista = f.Campo<CheckedListBox>("lista");
        // Unchecking "QUATEVEL MATRIZ" in the company filter leaves only CT-2026/002, whose value
        // makes the summary total 0.
        lista.SetItemChecked(lista.Items.IndexOf("QUATEVEL MATRIZ"), false);
        f.Campo<Button>("btOk").PerformClick();
      });
      tela.Chama("btFiltrar_DropDownItemClicked", btFiltrar, new ToolStripItemClickedEventArgs(empresa));
      Assert.Equal(new[] { "CT-2026/002" }, linhas.Where(l => !(l is ContratosDeServicosViewModel.SumarioVM)).Select(l => l.NumeroContrato));
      Assert.Equal(0m, linhas.Last().Valor);
      // Opening the drop-down marks the filtered column's item with an image, and all other items
      // stay without one.
      tela.Chama("btFiltrar_DropDownOpening", btFiltrar, EventArgs.Empty);
      Assert.NotNull(empresa.Image);
      Assert.All(btFiltrar.DropDownItems.Cast<ToolStripItem>().Where(i => i != empresa), i => Assert.Null(i.Image));
    }

    [Fact]
    public void ExportarGravaPlanilhaEPdfComAsLinhasDaGrade() {
      tela.Campo<ToolStripMenuItem>("mnExportarParaExcel").PerformClick();
      // Tela.UltimoArquivo returns the last file written with that extension by the export.
      using (var planilha = new ClosedXML.Excel.XLWorkbook(Tela.UltimoArquivo(".xlsx"))) {
        var textos = planilha.Worksheet(1).CellsUsed().Select(c => c.GetString()).ToList();
        Assert.Contains("CT-2026/001", textos);
        Assert.Contains("TRANSPORTADORA RIO NEGRO S/A", textos);
      }
      tela.Campo<ToolStripMenuItem>("mnExportarParaPdf").PerformClick();
      // Import mode is enough to open the file and count its pages.
      var pdf = PdfSharp.Pdf.IO.PdfReader.Open(Tela.UltimoArquivo(".pdf"), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
      Assert.True(pdf.PageCount >= 1);
    }

    [Fact]
    public void SelecionarColunasEscondeAColunaEAEscolhaFicaAoReabrir() {
      Tela.QuandoAbrir<FSelecionaColunas>(f => {
        var lista = f.Campo<CheckedListBox>("lista");
        // The list shows column headers, and unchecking "Cliente" hides the NomeDoCliente column.
        lista.SetItemChecked(lista.Items.IndexOf("Cliente"), false);
        f.Campo<Button>("btOk").PerformClick();
      });
      tela.Campo<ToolStripMenuItem>("mnSelecionarColunas").PerformClick();
      Assert.False(grid.Columns["NomeDoCliente"].Visible);
      tela.Close();
      // Reopening the screen shows that the column choice is kept: the unchecked column stays
      // hidden and the others stay visible.
      var reaberta = principal.AbreTela<ContratosDeServicosView>("Contratos de serviços");
      Assert.False(reaberta.Campo<DataGridView>("grid").Columns["NomeDoCliente"].Visible);
      Assert.True(reaberta.Campo<DataGridView>("grid").Columns["NumeroContrato"].Visible);
    }
  }
}
