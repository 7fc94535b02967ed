/*
 * Drives the debit-notes screen through the main window: the constructor opens it from the menu
 * and Dispose closes the whole program. Helpers read the grid's bound rows, skip the summary row,
 * and pick tree nodes or grid rows by note id. Each dialog the screen opens is answered by a
 * handler registered with Tela.QuandoAbrir before the click or key that opens it. Each test then
 * checks both the in-memory Banco records and what the grid and tree show. modoFrota and the
 * Escape test reopen the screen, so the tela, grid and arvore fields are reassigned by abre.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using GRBase.cadastro.Views;
using GRBase.components;
using GRBase.generico;
using GRBase.generico.Views;
using GRBase.selecao;
using GRBase.selecao.Views;
using GRBase.servicos.Views;
using QuateVel.ViewModels;
using QuateVel.Views;
using WebserviceClients.Servidor;
using Xunit;
using NotaVM = QuateVel.ViewModels.NotasDeDebitoViewModel.NotaViewModel;
using Editor = GRBase.servicos.Views.NotaDeDebitoView;
using FaturaView = GRBase.faturamento.Views.FaturaView;

namespace QuateVel.Tests {
  /// <summary>A tela "Notas de débito" aberta do menu: a árvore de empresa/ano/mês, as notas, o editor, a fatura e os documentos.</summary>
  public class NotasDeDebitoTests : IDisposable {
    private const string Matriz = "QUATEVEL MATRIZ";
    private const string Curitiba = "QUATEVEL FILIAL CURITIBA";
    /// <summary>
    /// xUnit builds a new class instance for each test, so every test gets its own program window,
    /// which Dispose closes.
    /// </summary>
    private readonly FPrincipal principal = Tela.AbrePrograma();
    /// <summary>
    /// Not readonly: abre reassigns these three fields whenever the screen is reopened.
    /// </summary>
    private NotasDeDebitoView tela;
    private DataGridView grid;
    private TreeView arvore;

    public NotasDeDebitoTests() => abre();

    public void Dispose() => principal.Close();

    /// <summary>
    /// Must run again after any reopen; otherwise grid and arvore would still refer to the controls
    /// of the closed form.
    /// </summary>
    private void abre() {
      tela = principal.AbreTela<NotasDeDebitoView>("Notas de débito");
      grid = tela.Campo<DataGridView>("grid");
      arvore = tela.Campo<TreeView>("treeView");
    }

    /// <summary>O modo frota (DORNEVO): Criar da fila e Gerar fatura aparecem; a tela é reaberta.</summary>
    private void modoFrota() {
      // Single throws if the parameter row is absent, so the seeded data must contain it.
      Banco.Parametros.Single(p => p.Nome == "DORNEVO_CUSTOMIZACAO_COMPRAS").Valor = "true";
      // Refreshed before reopening, so the rebuilt screen finds the new value in the cache.
      Cache.ParametroDeSistemaCache.Atualiza();
      tela.Close();
      abre();
    }

    /// <summary>
    /// Every row, including the trailing summary row, in the grid's current display order, cast to
    /// the bound view model.
    /// </summary>
    private NotaVM[] linhas => grid.Rows.Cast<DataGridViewRow>().Select(r => (NotaVM)r.DataBoundItem).ToArray();
    /// <summary>
    /// Summary rows are skipped; for any other row Id.Value throws if the id is null.
    /// </summary>
    private int[] ids => linhas.Where(l => !l.IsSumario).Select(l => l.Id.Value).ToArray();
    private NotaVM linha(int id) => linhas.Single(l => !l.IsSumario && l.Id == id);
    /// <summary>
    /// Uses SingleOrDefault, so a deleted note yields null, which the delete test relies on.
    /// </summary>
    private static NotaDeDebitoDTO gravada(int id) => Banco.NotasDeDebito.SingleOrDefault(n => n.Id == id);
    private static TreeNode[] filhos(TreeNode no) => no.Nodes.Cast<TreeNode>().ToArray();

    private void abreMes(string empresa, int ano, int mes = 0) {
      // Walks root, company, year; the year is matched as four digits, so 2026 becomes "2026".
      var noAno = filhos(filhos(arvore.Nodes[0]).Single(n => n.Text == empresa)).Single(n => n.Text == ano.ToString("0000"));
      // A month of 0 selects the year node, which lists the whole year; otherwise the month is
      // matched as two digits, so 11 becomes "11". Setting SelectedNode is what reloads the grid.
      arvore.SelectedNode = mes == 0 ? noAno : filhos(noAno).Single(n => n.Text == mes.ToString("00"));
    }

    /// <summary>
    /// Maps note ids to row indexes in the current order, skipping the summary row, so it must run
    /// after any sort, filter or reload that moves rows.
    /// </summary>
    private void seleciona(params int[] idsDasNotas) =>
      DataGridFacilities.SelectRows(grid, linhas.Select((l, i) => (l, i)).Where(x => !x.l.IsSumario && idsDasNotas.Contains(x.l.Id.Value)).Select(x => x.i));

    private void menu(string nome) => tela.Campo<ToolStripMenuItem>(nome).PerformClick();
    private void botao(string nome) => tela.Campo<ToolStripButton>(nome).PerformClick();
    private static T campo<T>(Form f, string nome) => f.Campo<T>(nome);

    [Fact]
    public void AArvoreMostraEmpresasAnosEMesesEOMesOuOAnoListaSuasNotasComOTotal() {
      // Single asserts that there is exactly one root node.
      var raiz = arvore.Nodes.Cast<TreeNode>().Single();
      Assert.Equal("NOTAS DE DÉBITO", raiz.Text);
      // The two companies are expected in alphabetical order of their names.
      Assert.Equal(new[] { Curitiba, Matriz }, filhos(raiz).Select(n => n.Text));
      var anos = filhos(filhos(raiz).Single(n => n.Text == Matriz));
      Assert.Equal(new[] { "2025", "2026" }, anos.Select(n => n.Text));
      Assert.Equal(new[] { "10", "11", "12" }, filhos(anos[1]).Select(n => n.Text));
      // The Curitiba company has a single year node (Single throws otherwise), holding months 11
      // and 12.
      Assert.Equal(new[] { "11", "12" }, filhos(filhos(filhos(raiz).Single(n => n.Text == Curitiba)).Single()).Select(n => n.Text));

      abreMes(Matriz, 2026, 11);
      Assert.Equal(new[] { 3, 4 }, ids);
      Assert.Equal("JOAO CARLOS MENDES", linha(4).NomeDoCliente);
      // The summary is the last row: 374.2 + 96.8 = 471.
      var total = linhas.Last();
      Assert.True(total.IsSumario);
      Assert.Equal(374.2m + 96.8m, total.ValorTotal);

      // With no month, the whole year is listed: 1126 + 374.2 + 96.8 + 563 = 2160.
      abreMes(Matriz, 2026);
      Assert.Equal(new[] { 2, 3, 4, 5 }, ids);
      Assert.Equal(2, linha(2).IdFatura);
      Assert.Equal(1126m + 374.2m + 96.8m + 563m, linhas.Last().ValorTotal);

      abreMes(Curitiba, 2026, 12);
      Assert.Equal(new[] { 7 }, ids);
      Assert.Equal(1520m, linhas.Last().ValorTotal);
      Tela.SemMensagensInesperadas();
    }

    /// <summary>Responde o editor de uma nota nova: empresa, cliente, um item e OK.</summary>
    private static void respondeInclusao(int idEmpresa, string cliente, string descricao, string valor) =>
      Tela.QuandoAbrir<Editor>(ed => {
        // The company is chosen by its id value; id 2 is the one the tree later shows under
        // Curitiba.
        campo<ComboBox>(ed, "cbEmpresa").SelectedValue = idEmpresa;
        // Registered before the click that opens the client picker, so it is there when the picker
        // appears.
        Tela.QuandoAbrir<FSelecionaClienteFornecedor>(f => f.Seleciona(cliente));
        campo<Button>(ed, "btSelecionarCliente").PerformClick();
        // The predicate limits this generic Form handler to the item dialog, so it does not answer
        // other forms opened from the editor.
        Tela.QuandoAbrir<Form>(item => {
          campo<TextBox>(item, "tbNumeroDoDocumento").Text = "NF 777";
          campo<TextBox>(item, "tbDescricao").Text = descricao;
          // Typed with a comma as the decimal separator; "150,00" is stored as 150.
          campo<Control>(item, "tbValor").Text = valor;
          campo<Button>(item, "btOk").PerformClick();
        }, f => f is ItemDeNotaDeDebitoView);
        campo<Button>(ed, "btIncluirItem").PerformClick();
        campo<Button>(ed, "btOk").PerformClick();
      });

    [Fact]
    public void IncluirPeloBotaoEPorInsertGravaANotaEAArvoreVaiAoMesDela() {
      respondeInclusao(2, "vale do iguacu", "Pedágio da equipe", "150,00");
      botao("btIncluir");
      // The new note is expected to take id 8, the next after the seeded notes.
      var nova = gravada(8);
      Assert.NotNull(nova);
      // The emission date defaults to today, which makes the tree jump to today's month.
      Assert.Equal((2, 11, DateTime.Today), (nova.IdEmpresa, nova.IdCliente, nova.DataDeEmissao));
      var item = Assert.Single(nova.Itens);
      Assert.Equal(("Pedágio da equipe", 150m, "NF 777"), (item.Descricao, item.Valor, item.NumeroDoDocumento));
      var mes = arvore.SelectedNode;
      Assert.Equal((DateTime.Today.Month.ToString("00"), DateTime.Today.Year.ToString(), Curitiba), (mes.Text, mes.Parent.Text, mes.Parent.Parent.Text));
      Assert.Contains(8, ids);
      // The expected total is recomputed from Banco for company 2 in the current month, so the
      // check holds whatever today's date is.
      Assert.Equal(Banco.NotasDeDebito.Where(n => n.IdEmpresa == 2 && n.DataDeEmissao.Year == DateTime.Today.Year && n.DataDeEmissao.Month == DateTime.Today.Month)
                      .Sum(n => n.Itens.Sum(i => i.Valor)), linhas.Last().ValorTotal);

      respondeInclusao(1, "rio negro", "Estacionamento", "40,00");
      // The Insert key goes through the form's key handler, invoked by name, and reaches the same
      // include path as the button.
      tela.Chama("view_KeyDown", tela, new KeyEventArgs(Keys.Insert));
      var outra = gravada(9);
      Assert.NotNull(outra);
      Assert.Equal((1, 13, 40m), (outra.IdEmpresa, outra.IdCliente, outra.Itens.Single().Valor));
      // Company id 1 places the note under the Matriz branch.
      Assert.Equal(Matriz, arvore.SelectedNode.Parent.Parent.Text);
      Assert.Contains(9, ids);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void AlterarPeloBotaoPorF2EPorDuploCliqueGravaEANotaFaturadaAbreSomenteParaLeitura() {
      abreMes(Matriz, 2026, 11);
      seleciona(3);
      Tela.QuandoAbrir<Editor>(ed => {
        // The date is typed as day/month/year; "20/12/2026" is stored as 20 December 2026.
        campo<DateTextBox>(ed, "tbDataDeVencimento").TextBox.Text = "20/12/2026";
        campo<Button>(ed, "btOk").PerformClick();
      });
      botao("btAlterar");
      Assert.Equal(new DateTime(2026, 12, 20), gravada(3).DataDeVencimento);

      seleciona(4);
      Tela.QuandoAbrir<Editor>(ed => {
        Tela.QuandoAbrir<Form>(item => {
          campo<Control>(item, "tbValor").Text = "120,00";
          campo<Button>(item, "btOk").PerformClick();
        }, f => f is ItemDeNotaDeDebitoView);
        // Changes the single existing item through the item dialog answered above.
        campo<Button>(ed, "btAlterarItem").PerformClick();
        campo<Button>(ed, "btOk").PerformClick();
      });
      tela.Chama("view_KeyDown", tela, new KeyEventArgs(Keys.F2));
      Assert.Equal(120m, gravada(4).Itens.Single().Valor);
      Assert.Equal(120m, linha(4).ValorTotal);
      // The summary follows the edited item: 374.2 + 120 = 494.2.
      Assert.Equal(374.2m + 120m, linhas.Last().ValorTotal);

      seleciona(3);
      string titulo = null;
      Tela.QuandoAbrir<Editor>(ed => {
        titulo = ed.Text;
        campo<Button>(ed, "btCancelar").PerformClick();
      });
      // Double-clicks column 1 of the current row; the captured title shows that it opens the
      // editor in edit mode.
      tela.Chama("grid_CellDoubleClick", grid, new DataGridViewCellEventArgs(1, grid.CurrentCell.RowIndex));
      Assert.Equal("Alteração de nota de débito", titulo);

      abreMes(Matriz, 2026, 10);
      seleciona(2);
      var leitura = "";
      Tela.QuandoAbrir<Editor>(ed => {
        leitura = $"{ed.Text}|{campo<Button>(ed, "btOk").Enabled}|{campo<Button>(ed, "btCancelar").Text}|{campo<TextBox>(ed, "tbFatura").Text}";
        campo<Button>(ed, "btCancelar").PerformClick();
      });
      botao("btAlterar");
      // Note 2 is invoiced, so the editor opens read-only: consult title, OK disabled, Cancel
      // reads "Fechar", and the invoice field shows the invoice number and date.
      Assert.Equal("Consulta de nota de débito|False|Fechar|2 de 15/10/2026", leitura);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void ConsultarAbreANotaAindaNaoFaturadaSomenteParaLeitura() {
      abreMes(Matriz, 2026, 11);
      seleciona(4);
      var leitura = "";
      Tela.QuandoAbrir<Editor>(ed => {
        leitura = $"{ed.Text}|{campo<Button>(ed, "btOk").Enabled}|{campo<TextBox>(ed, "tbNomeDoCliente").Text}";
        campo<Button>(ed, "btCancelar").PerformClick();
      });
      menu("mnConsultar");
      Assert.Equal("Consulta de nota de débito|False|JOAO CARLOS MENDES", leitura);
      // The note is still not invoiced, so the read-only mode comes from the consult command
      // itself.
      Assert.Null(gravada(4).IdFatura);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void GerenciarModelosIncluiUmModeloDeNotaDeDebito() {
      Tela.QuandoAbrir<ModelosDeDocumentosView>(f => {
        f.Campo<Button>("btIncluir").PerformClick();
        f.Campo<TextBox>("tbNome").Text = "NOTA RESUMIDA";
        f.Campo<TextBox>("tbTexto").Text = "Nota [Número da Nota]: R$ [Valor Total]";
        f.Campo<Button>("btSalvar").PerformClick();
        f.Campo<Button>("btFechar").PerformClick();
      });
      menu("mnGerenciarModelos");
      var modelo = Banco.ModelosDeDocumentos.Single(m => m.Nome == "NOTA RESUMIDA");
      // The document type is filled in by the screen, not by the test.
      Assert.Equal("NOTA DE DÉBITO", modelo.TipoDeDocumento);
      // The cache already lists the new model without the test refreshing it.
      Assert.Contains(Cache.ModeloDeDocumentoCache.Lista("NOTA DE DÉBITO"), m => m.Id == modelo.Id);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void ExcluirPerguntaAntesERecusaANotaFaturada() {
      abreMes(Matriz, 2026, 11);
      seleciona(3);
      var mensagens = new List<string>();
      // Answers the confirmation with Yes and records its text in mensagens.
      Tela.RespondeMensagem(DialogResult.Yes, mensagens);
      botao("btExcluir");
      Assert.Equal("Confirma exclusão?", mensagens.Single());
      Assert.Null(gravada(3));
      Assert.Equal(new[] { 4 }, ids);
      // Only note 4 is left in the month, so the total is 96.8.
      Assert.Equal(96.8m, linhas.Last().ValorTotal);

      abreMes(Matriz, 2026, 10);
      seleciona(2);
      // A plain OK is enough for the refusal message; the note must survive.
      Tela.RespondeMensagem(DialogResult.OK, mensagens);
      botao("btExcluir");
      Assert.Equal("Operação não permitida para notas de débito já faturadas!", mensagens.Last());
      Assert.NotNull(gravada(2));
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void ConsultarLogListaAsGravacoesELancamentoContabilAvisaQueAindaNaoFoiContabilizada() {
      abreMes(Matriz, 2026, 11);
      seleciona(3);
      Tela.QuandoAbrir<Editor>(ed => {
        campo<DateTextBox>(ed, "tbDataDeVencimento").TextBox.Text = "21/12/2026";
        campo<Button>(ed, "btOk").PerformClick();
      });
      // The edit is saved first so that the log has an entry for note 3.
      botao("btAlterar");
      seleciona(3);
      string[] historico = null;
      Tela.QuandoAbrir<GRBase.generico.FHistoricoDeTransacoesPorObjeto>(h => {
        historico = h.Campo<DataGridView>("grid").Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue))).ToArray();
        h.Campo<Button>("btCancelar").PerformClick();
      });
      menu("mnConsultarLog");
      Assert.Contains(historico, h => h.Contains("Alteração da nota de débito 3 para TRANSPORTADORA RIO NEGRO S/A"));

      seleciona(3);
      var mensagens = new List<string>();
      Tela.RespondeMensagem(DialogResult.OK, mensagens);
      menu("mnLancamentoContabil");
      // The message is checked by prefix only.
      Assert.StartsWith("Nota ainda não contabilizada", mensagens.Single());
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void GerarDocumentoComOModeloGravaUmRtfESemModeloUmPdf() {
      abreMes(Matriz, 2026, 11);
      seleciona(3);
      var vm = tela.Campo<NotasDeDebitoViewModel>("viewModel");
      menu("gerarDocumentos");
      // UltimoArquivo gives the newest file with the given extension.
      var rtf = Tela.UltimoArquivo(".rtf");
      var texto = File.ReadAllText(rtf, System.Text.Encoding.Default);
      Assert.StartsWith("{\\rtf1", texto);
      Assert.Contains("TRANSPORTADORA RIO NEGRO S/A", texto);
      // The placeholder is gone, so the template fields were filled in.
      Assert.DoesNotContain("[Nome do Cliente]", texto);

      // With model 3 removed and the cache refreshed, the same selection produces a PDF instead of
      // an RTF.
      Banco.ModelosDeDocumentos.RemoveAll(m => m.Id == 3);
      Cache.ModeloDeDocumentoCache.Atualiza();
      seleciona(3);
      // Calls the view model directly with the selected row indexes; it returns the path of the
      // written file.
      var pdf = vm.GeraDocumento(grid.SelectedIndexes());
      Assert.EndsWith(".pdf", pdf);
      Assert.True(PdfSharp.Pdf.IO.PdfReader.Open(pdf, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).PageCount >= 1);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void GerarFaturaDeVariasNotasMostraAFaturaNasLinhasERecusaNotaJaFaturada() {
      // Moves note 4 to client 13, the client of note 3, so both selected notes share a client.
      gravada(4).IdCliente = 13;
      modoFrota();
      Assert.True(tela.Campo<ToolStripMenuItem>("mnGerarFatura").Available);
      abreMes(Matriz, 2026, 11);
      seleciona(3, 4);
      string valorNaFatura = null;
      Tela.QuandoAbrir<FaturaView>(f => {
        valorNaFatura = campo<TextBox>(f, "tbValor").Text;
        campo<Button>(f, "btOk").PerformClick();
      });
      menu("mnGerarFatura");
      // The invoice value is the sum of both notes: 374.20 + 96.80 = 471,00.
      Assert.Equal("471,00", valorNaFatura);
      var fatura = Banco.Faturas.Last();
      Assert.Equal(471m, fatura.Valor);
      Assert.All(new[] { 3, 4 }, id => Assert.Equal(fatura.Id, gravada(id).IdFatura));
      // The grid rows show the new invoice as well as the stored notes.
      Assert.All(new[] { 3, 4 }, id => Assert.Equal(fatura.Id, linha(id).IdFatura));
      Assert.Equal(DateTime.Today, linha(3).DataDaFatura);

      // O lançamento contábil da nota faturada: as duas contas em cada partida, débitos iguais aos créditos.
      string[] contas = null;
      string totais = null;
      seleciona(3);
      Tela.QuandoAbrir<GRBase.contabil.Views.LancamentoContabilView>(f => {
        // Collects the debit and credit account of every entry row in a single flat array.
        contas = f.Campo<DataGridView>("grid").Rows.Cast<DataGridViewRow>().SelectMany(r => new[] { r.Cells["ContaDebito"].Value as string, r.Cells["ContaCredito"].Value as string }).ToArray();
        totais = f.Campo<Label>("lbTotais").Text;
        f.Close();
      });
      menu("mnLancamentoContabil");
      Assert.Equal(new[] { "1102 - CLIENTES", "3104 - RECEITA DE REEMBOLSO DE FROTA" }, contas);
      // Both totals equal note 3's value alone, 374,20.
      Assert.Equal("Total a débito: 374,20    Total a crédito: 374,20", totais);

      abreMes(Matriz, 2026);
      // Note 2 is already invoiced and note 5 is not; the whole batch is refused.
      seleciona(2, 5);
      var faturas = Banco.Faturas.Count;
      var mensagens = new List<string>();
      Tela.RespondeMensagem(DialogResult.OK, mensagens);
      menu("mnGerarFatura");
      Assert.Equal("Uma ou mais notas já foram faturadas!", mensagens.Single());
      Assert.Equal(faturas, Banco.Faturas.Count);
      // Note 5 stays uninvoiced, so no part of the batch was applied.
      Assert.Null(gravada(5).IdFatura);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void CriarDaFilaFazANotaDoFaturavelMarcadoQueDeixaAFila() {
      // Services 12 and 13 are marked as authorized, which is what puts them in the queue.
      foreach (var f in Banco.Faturaveis.Where(f => f.Id == 12 || f.Id == 13)) f.Situacao = "Faturamento autorizado";
      modoFrota();
      Tela.QuandoAbrir<SelecaoDeEmpresaView>(f => f.Seleciona(Curitiba));
      Tela.QuandoAbrir<ServicosAFaturarView>(f => {
        // Looks three months back, filters by the search text and checks every listed row.
        campo<NumericUpDown>(f, "nuNumeroDeMeses").Value = 3;
        campo<TextBox>(f, "tbBusca").Text = "pastilhas";
        campo<CheckBox>(f, "cbTudo").Checked = true;
        campo<Button>(f, "btOk").PerformClick();
      });
      string cliente = null;
      Tela.QuandoAbrir<Editor>(ed => {
        cliente = campo<TextBox>(ed, "tbNomeDoCliente").Text;
        campo<Button>(ed, "btOk").PerformClick();
      });
      botao("btIncluirAPartirDaFila");
      Assert.Equal("COOPERATIVA VALE DO IGUACU", cliente);
      var nova = gravada(8);
      Assert.NotNull(nova);
      Assert.Equal((2, 11), (nova.IdEmpresa, nova.IdCliente));
      var item = Assert.Single(nova.Itens);
      // Only service 12 becomes an item; its number and value carry over to the new note.
      Assert.Equal((12, "OS 5012", 2470m), (item.IdOrigem, item.NumeroDoDocumento, item.Valor));
      Assert.Equal((304, "RECEITA DE REEMBOLSO DE FROTA"), (nova.IdContaCredito, nova.NomeDaContaDeCredito));
      // The service used leaves the queue, marked as invoiced.
      Assert.Equal("Faturado", Banco.Faturaveis.Single(f => f.Id == 12).Situacao);
      Assert.Equal(Curitiba, arvore.SelectedNode.Parent.Parent.Text);
      Assert.Contains(8, ids);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void AtualizarEF5RelemABuscaFiltraEOTituloOrdena() {
      abreMes(Matriz, 2026);
      tela.Campo<TextBox>("tbLocalizar").Text = "rio negro";
      // The search timer's tick is fired by hand to apply the filter at once.
      tela.Chama("timer_Tick", null, EventArgs.Empty);
      Assert.Equal(new[] { 3 }, ids);
      tela.Campo<TextBox>("tbLocalizar").Text = "";
      tela.Chama("timer_Tick", null, EventArgs.Empty);
      Assert.Equal(new[] { 2, 3, 4, 5 }, ids);

      var valor = grid.Columns["ValorTotal"].Index;
      // The first click on the value header sorts in descending order: 1126, 563, 374.2, 96.8
      // gives notes 2, 5, 3, 4.
      tela.Chama("grid_ColumnHeaderMouseClick", grid, new DataGridViewCellMouseEventArgs(valor, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
      Assert.Equal(new[] { 2, 5, 3, 4 }, ids);
      // The summary row stays last after sorting.
      Assert.True(linhas.Last().IsSumario);

      gravada(5).Itens[0].Valor += 100m;
      tela.Chama("view_KeyDown", tela, new KeyEventArgs(Keys.F5));
      // After F5 reloads from Banco, 563 + 100 = 663.
      Assert.Equal(663m, linha(5).ValorTotal);
      // Moving note 4 to 2025 takes it out of the 2026 list after the refresh.
      gravada(4).DataDeEmissao = new DateTime(2025, 11, 25);
      botao("btAtualizar");
      Assert.DoesNotContain(4, ids);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void ExportarParaExcelEPdfSelecionarColunasEEscapeFecha() {
      abreMes(Matriz, 2026, 11);
      menu("mnExportarParaExcel");
      using (var planilha = new ClosedXML.Excel.XLWorkbook(Tela.UltimoArquivo(".xlsx"))) {
        var textos = planilha.Worksheet(1).CellsUsed().Select(c => c.GetString()).ToList();
        // The title cell ends with the month and year shown.
        Assert.EndsWith(" - 11/2026", textos[0]);
        Assert.Contains("TRANSPORTADORA RIO NEGRO S/A", textos);
        Assert.Contains("JOAO CARLOS MENDES", textos);
      }
      menu("mnExportarParaPdf");
      Assert.True(PdfSharp.Pdf.IO.PdfReader.Open(Tela.UltimoArquivo(".pdf"), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).PageCount >= 1);

      Tela.QuandoAbrir<FSelecionaColunas>(f => {
        var lista = f.Campo<CheckedListBox>("lista");
        // Unchecking "Cliente" hides the NomeDoCliente column.
        lista.SetItemChecked(lista.Items.IndexOf("Cliente"), false);
        f.Campo<Button>("btOk").PerformClick();
      });
      menu("mnSelecionarColunas");
      Assert.False(grid.Columns["NomeDoCliente"].Visible);

      tela.Chama("view_KeyDown", tela, new KeyEventArgs(Keys.Escape));
      // Lets the pending close be processed before checking the form.
      Application.DoEvents();
      Assert.True(tela.IsDisposed || !tela.Visible);
      Assert.DoesNotContain(principal.MdiChildren, f => f == tela);
      abre();
      // The hidden column is still hidden after reopening, so the column choice outlives the form.
      Assert.False(grid.Columns["NomeDoCliente"].Visible);
      Tela.SemMensagensInesperadas();
    }
  }
}
