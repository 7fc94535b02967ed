/*
 * Runs the services-receipts screen end to end through its UI: each test opens the program,
 * reaches the list by its menu caption, drives it by clicking tool-strip items or calling its
 * handlers by name, and checks both the grid rows and the records in the in-memory `Banco`.
 * Dialogs and child forms are modal, so a handler for each one must be registered with
 * `Tela.QuandoAbrir` before the click that opens it. Forms opened from inside a form are
 * registered inside the outer handler, and message boxes are answered ahead of time with
 * `Tela.RespondeMensagem`. xUnit builds a new instance for each test, so every test starts from a
 * freshly opened program and closes it in `Dispose`. Each test ends by checking that no unanswered
 * message appeared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using DataTransfer.Proxy;
using Facilities.classes;
using GRBase.components;
using GRBase.generico;
using GRBase.selecao;
using GRBase.selecao.Views;
using GRBase.servicos.Views;
using QuateVel.Views;
using WebserviceClients.Servidor;
using Xunit;

namespace QuateVel.Tests {
  /// <summary>A tela "Recibos de serviços" aberta do menu: a árvore de empresa/ano/mês, os recibos, o editor e o item, a fila,
  /// a fatura, o documento, o lançamento contábil e as exportações.</summary>
  public class RecibosDeServicosTests : IDisposable {
    /// <summary>
    /// Company names as they appear as tree nodes; the tree lists Curitiba before Matriz, as the
    /// first test asserts.
    /// </summary>
    private const string Matriz = "QUATEVEL MATRIZ";
    private const string Curitiba = "QUATEVEL FILIAL CURITIBA";
    /// <summary>
    /// Field initializers run before the constructor body, so the program is already open when the
    /// constructor looks for the screen.
    /// </summary>
    private readonly FPrincipal principal = Tela.AbrePrograma();
    private readonly FListaRecibosDeServicos tela;
    private readonly DataGridView grid;
    private readonly TreeView arvore;

    public RecibosDeServicosTests() {
      tela = principal.AbreTela<FListaRecibosDeServicos>("Recibos de serviços");
      grid = tela.Campo<DataGridView>("grid");
      arvore = tela.Campo<TreeView>("treeView");
    }

    public void Dispose() => principal.Close();

    /// <summary>
    /// Every grid row as its bound proxy, including the trailing total row, whose `Id` is 0.
    /// </summary>
    private ReciboDeServicosProxy[] linhas => grid.Rows.Cast<DataGridViewRow>().Select(r => (ReciboDeServicosProxy)r.DataBoundItem).ToArray();
    /// <summary>
    /// Drops the total row by keeping only positive ids, so an emptied month yields an empty array
    /// even while the total row is still shown.
    /// </summary>
    private int[] ids => linhas.Where(l => l.Id > 0).Select(l => l.Id).ToArray();
    private ReciboDeServicosProxy linha(int id) => linhas.Single(l => l.Id == id);
    /// <summary>
    /// Reads straight from the database rather than the grid, and gives null once a receipt is
    /// deleted.
    /// </summary>
    private static ReciboDeServicosDTO gravado(int id) => Banco.RecibosDeServicos.SingleOrDefault(r => r.Id == id);
    private static TreeNode[] filhos(TreeNode no) => no.Nodes.Cast<TreeNode>().ToArray();

    /// <summary>
    /// Walks root, company, four-digit year and two-digit month, so 2026 and 11 look for nodes
    /// "2026" and "11"; selecting the month node is what loads its receipts, and `Single` fails if
    /// a level is missing.
    /// </summary>
    private void abreMes(string empresa, int ano, int mes) =>
      arvore.SelectedNode = filhos(filhos(filhos(arvore.Nodes[0]).Single(n => n.Text == empresa)).Single(n => n.Text == ano.ToString("0000")))
        .Single(n => n.Text == mes.ToString("00"));

    /// <summary>
    /// Turns receipt ids into row positions of the current grid order; ids not shown are ignored.
    /// </summary>
    private void seleciona(params int[] idsDosRecibos) =>
      DataGridFacilities.SelectRows(grid, linhas.Select((l, i) => (l, i)).Where(x => idsDosRecibos.Contains(x.l.Id)).Select(x => x.i));

    private void clica(string nome) => tela.Campo<ToolStripItem>(nome).PerformClick();
    private static void clica(Form f, string nome) => f.Campo<Button>(nome).PerformClick();

    /// <summary>No editor do item: conta, unidade e serviço pelos seletores, o valor e OK.</summary>
    private static void preencheItem(Form item, string conta, string unidade, string servico, string valor) {
      // Each selector handler is registered just before the button that opens that selector, since
      // the selector closes within the click.
      Tela.QuandoAbrir<SelecaoDeContaContabilView>(f => f.Seleciona(conta));
      clica(item, "btSelecionarConta");
      Tela.QuandoAbrir<FSelecionaUnidadeDeNegocio>(f => f.Seleciona(unidade));
      clica(item, "btSelecionarUnidadeDeNegocio");
      Tela.QuandoAbrir<FSelecionaServico>(f => f.Seleciona(servico));
      clica(item, "btSelecionarDescricao");
      // Values are typed in Brazilian format, with a dot for thousands and a comma for decimals.
      item.Campo<NumericTextBox>("tbValor").Digita(valor);
      clica(item, "btOk");
    }

    [Fact]
    public void AArvoreMostraEmpresasAnosEMesesEOMesListaSeusRecibosComOTotalEOTituloOrdena() {
      var raiz = arvore.Nodes.Cast<TreeNode>().Single();
      Assert.Equal("RECIBOS DE SERVIÇOS", raiz.Text);
      Assert.Equal(new[] { Curitiba, Matriz }, filhos(raiz).Select(n => n.Text));
      // The inner `Single` asserts that Matriz has exactly one year, holding months 10 and 11.
      Assert.Equal(new[] { "10", "11" }, filhos(filhos(filhos(raiz).Single(n => n.Text == Matriz)).Single()).Select(n => n.Text));

      abreMes(Matriz, 2026, 11);
      Assert.Equal(new[] { 2, 3 }, ids);
      Assert.Equal(("TRANSPORTADORA RIO NEGRO S/A", 1200m, 50m, 1150m), (linha(2).NomeDoCliente, linha(2).ValorTotal, linha(2).ValorDoDesconto, linha(2).ValorTotalLiquido));
      var total = linhas.Last();
      // The total row sums the month: 1800 gross less the 50 discount gives 1750, so receipt 3
      // adds 600 with no discount.
      Assert.Equal((0, 1800m, 50m, 1750m), (total.Id, total.ValorTotal, total.ValorDoDesconto, total.ValorTotalLiquido));

      // Row index -1 marks a header click; sorting by `ValorTotal` puts 600 before 1200 while the
      // total row stays last.
      tela.Chama("grid_ColumnHeaderMouseClick", grid, new DataGridViewCellMouseEventArgs(grid.Columns["ValorTotal"].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
      Assert.Equal(new[] { 3, 2 }, ids);
      Assert.Equal(0, linhas.Last().Id);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void IncluirPeloBotaoEPorInsertGravaOReciboComItensEAArvoreVaiAoMesDele() {
      var mensagens = new List<string>();
      Tela.QuandoAbrir<ReciboDeServicosView>(ed => {
        Tela.QuandoAbrir<SelecaoDeEmpresaView>(f => f.Seleciona(Curitiba));
        clica(ed, "btSelecionarEmpresa");
        Tela.QuandoAbrir<FSelecionaClienteFornecedor>(f => f.Seleciona("rio negro"));
        clica(ed, "btSelecionarCliente");
        // OK is first pressed on an empty item, which raises the missing-account warning answered
        // here; the item is then filled in and confirmed.
        Tela.QuandoAbrir<ItemDeReciboDeServicosView>(item => {
          Tela.RespondeMensagem(DialogResult.OK, mensagens);
          clica(item, "btOk");
          preencheItem(item, "SUPORTE", "SUPORTE", "SUPORTE TECNICO", "1.300,00");
        });
        clica(ed, "btIncluirItem");
        // The second item is cancelled after typing a value, so only one item may be stored.
        Tela.QuandoAbrir<ItemDeReciboDeServicosView>(item => {
          item.Campo<NumericTextBox>("tbValor").Digita("99,00");
          clica(item, "btCancelar");
        });
        clica(ed, "btIncluirItem");
        clica(ed, "btOk");
      });
      clica("btIncluir");
      Assert.StartsWith("Conta a creditar não informada!", mensagens.Single());
      // The next free id in the seeded data is 8.
      var novo = gravado(8);
      Assert.Equal((2, "QUATEVEL FILIAL CURITIBA", 13, "Curitiba", DateTime.Today), (novo.IdEmpresa, novo.NomeDaEmpresa, novo.IdCliente, novo.EnderecoDoClienteNomeDoMunicipio, novo.DataDeEmissao));
      var item = novo.Itens.Single();
      Assert.Equal((302, 2, "SUPORTE TECNICO", 1300m), (item.IdContaCredito, item.IdUnidadeDeNegocio, item.Descricao, item.Valor));
      // Saving into Curitiba must not add a second company node.
      Assert.Single(filhos(arvore.Nodes[0]), n => n.Text == Curitiba);
      var mes = arvore.SelectedNode;
      Assert.Equal((DateTime.Today.ToString("MM"), DateTime.Today.ToString("yyyy"), Curitiba), (mes.Text, mes.Parent.Text, mes.Parent.Parent.Text));
      // The current Curitiba month already holds receipt 4, so 1780 total less the new 1300 leaves
      // 480 for receipt 4.
      Assert.Equal(new[] { 4, 8 }, ids);
      Assert.Equal(1780m, linhas.Last().ValorTotal);

      Tela.QuandoAbrir<ReciboDeServicosView>(ed => {
        Tela.QuandoAbrir<SelecaoDeEmpresaView>(f => f.Seleciona(Matriz));
        clica(ed, "btSelecionarEmpresa");
        Tela.QuandoAbrir<FSelecionaClienteFornecedor>(f => f.Seleciona("boa vista"));
        clica(ed, "btSelecionarCliente");
        Tela.QuandoAbrir<ItemDeReciboDeServicosView>(it => preencheItem(it, "CONSULTORIA", "CONSULTORIA", "CONSULTORIA", "2500,00"));
        // Insert inside the editor opens the item editor, just as Insert on the list opens a new
        // receipt.
        ed.Chama("OnKeyDown", new KeyEventArgs(Keys.Insert));
        clica(ed, "btOk");
      });
      tela.Chama("view_KeyDown", tela, new KeyEventArgs(Keys.Insert));
      Assert.Equal((1, 2500m), (gravado(9).IdEmpresa, gravado(9).ValorTotal));
      Assert.Equal(Matriz, arvore.SelectedNode.Parent.Parent.Text);
      // Receipt 9 is the only one in the current Matriz month, so the tree moved to that month.
      Assert.Equal(new[] { 9 }, ids);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void CriarDaFilaGeraOsRecibosDeHojeDosServicosEscolhidosQueDeixamAFila() {
      // The company is chosen first, then the services-to-invoice queue opens with it.
      Tela.QuandoAbrir<SelecaoDeEmpresaView>(f => f.Seleciona(Matriz));
      Tela.QuandoAbrir<ServicosAFaturarView>(f => {
        // The queue covers three months; only the services whose item ids are 6 and 7 are marked.
        f.Campo<NumericUpDown>("nuNumeroDeMeses").Value = 3;
        foreach (var l in f.Campo<DataGridView>("grid").Rows.Cast<DataGridViewRow>().Select(r => (ServicosAFaturarView.Linha)r.DataBoundItem))
          l.Selecionado = l.Item.Id == 6 || l.Item.Id == 7;
        clica(f, "btOk");
      });
      clica("btIncluirAPartirDaFila");
      var mes = arvore.SelectedNode;
      Assert.Equal((DateTime.Today.ToString("MM"), DateTime.Today.ToString("yyyy"), Matriz), (mes.Text, mes.Parent.Text, mes.Parent.Parent.Text));
      // One receipt per marked service, both for the same client.
      Assert.Equal(new[] { 8, 9 }, ids);
      Assert.All(new[] { 8, 9 }, id => Assert.Equal("TRANSPORTADORA RIO NEGRO S/A", linha(id).NomeDoCliente));
      Assert.Equal(new DateTime(2027, 2, 20), gravado(9).DataDeVencimento);
      var item = gravado(9).Itens.Single();
      Assert.Equal((303, 3, 1700m), (item.IdContaCredito, item.IdUnidadeDeNegocio, item.Valor));
      var faturavel = Banco.Faturaveis.Single(f => f.Id == 7);
      // The queued service is marked invoiced and linked to the new receipt's item and number.
      Assert.Equal(("Faturado", item.Id, 9), (faturavel.Situacao, faturavel.IdItemDeRecibo, faturavel.NumeroDoRecibo));

      // Deleting the receipt puts the service back in the queue and clears its item link.
      seleciona(9);
      Tela.RespondeMensagem(DialogResult.Yes);
      clica("btExcluir");
      Assert.Equal(("Faturamento autorizado", null), (faturavel.Situacao, faturavel.IdItemDeRecibo));
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void AlterarPorBotaoF2EDuploCliqueIncluiAlteraEExcluiItensERecusaVersaoVelha() {
      abreMes(Matriz, 2026, 11);
      seleciona(2);
      Tela.QuandoAbrir<ReciboDeServicosView>(ed => {
        var itens = ed.Campo<DataGridView>("gridItens");
        Tela.QuandoAbrir<ItemDeReciboDeServicosView>(it => preencheItem(it, "TREINAMENTOS", "TREINAMENTO", "CONSULTORIA", "400,00"));
        clica(ed, "btIncluirItem");
        // Row 0 is an original item; after its value changes, row 1, the other original, is
        // deleted, leaving the edited item and the new one.
        itens.CurrentCell = itens.Rows[0].Cells[0];
        Tela.QuandoAbrir<ItemDeReciboDeServicosView>(it => { it.Campo<NumericTextBox>("tbValor").Digita("1000,00"); clica(it, "btOk"); });
        clica(ed, "btAlterarItem");
        itens.CurrentCell = itens.Rows[1].Cells[0];
        Tela.RespondeMensagem(DialogResult.Yes);
        clica(ed, "btExcluirItem");
        clica(ed, "btOk");
      });
      clica("btAlterar");
      Assert.Equal(new[] { ("Manutenção corretiva da frota", 1000m), ("CONSULTORIA EMPRESARIAL", 400m) }, gravado(2).Itens.Select(i => (i.Descricao, i.Valor)));
      // 1000 plus 400 gives 1400, and the unchanged 50 discount gives 1350 net; the month total
      // becomes 1400 plus 600, which is 2000.
      Assert.Equal((1400m, 1350m), (linha(2).ValorTotal, linha(2).ValorTotalLiquido));
      Assert.Equal(2000m, linhas.Last().ValorTotal);

      seleciona(3);
      var mensagens = new List<string>();
      Tela.QuandoAbrir<ReciboDeServicosView>(ed => {
        // Changing the stored timestamp while the editor is open makes the save look like a
        // concurrent edit, which is rejected, so the due date keeps its old value.
        gravado(3).TimeStamp = Banco.NovoTimeStamp();
        ed.Campo<DateTextBox>("tbDataDeVencimento").TextBox.Text = "15/12/2026";
        Tela.RespondeMensagem(DialogResult.OK, mensagens);
        clica(ed, "btOk");
        clica(ed, "btCancelar");
      });
      tela.Chama("view_KeyDown", tela, new KeyEventArgs(Keys.F2));
      Assert.StartsWith("O registro foi alterado por outro usuário", mensagens.Single());
      Assert.Equal(new DateTime(2026, 11, 30), gravado(3).DataDeVencimento);

      string titulo = null;
      Tela.QuandoAbrir<ReciboDeServicosView>(ed => { titulo = ed.Text; clica(ed, "btCancelar"); });
      // Row 1 is receipt 3; a double-click opens it for editing, as the window title shows.
      tela.Chama("grid_CellDoubleClick", grid, new DataGridViewCellEventArgs(0, 1));
      Assert.Equal("128 - Alteração de recibo de serviços", titulo);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void FaturarVariosMostraAFaturaEOReciboFaturadoAbreSomenteParaLeituraRecusaExclusaoETemLogELancamento() {
      abreMes(Matriz, 2026, 11);
      var mensagens = new List<string>();
      seleciona(2);
      Tela.RespondeMensagem(DialogResult.OK, mensagens);
      clica("mnConsultarLancamentoContabil");
      // Before invoicing there is no accounting entry, only this notice.
      Assert.Equal("Recibo ainda não contabilizado.\nA contabilização ocorrerá no faturamento!", mensagens.Last());

      // Index 2 is the total row; it is selected together with both receipts, yet only receipts 2
      // and 3 get invoices.
      DataGridFacilities.SelectRows(grid, new[] { 2, 0, 1 });
      Tela.RespondeMensagem(DialogResult.Yes, mensagens);
      clica("btFaturar");
      Assert.Equal("Confirma a emissão da(s) fatura(s)?", mensagens.Last());
      var faturas = Banco.Faturas.Where(f => f.Origem == "Recibos de serviços" && f.DataDeEmissao == DateTime.Today).ToList();
      // Invoices carry net values: 1200 less the 50 discount gives 1150, and receipt 3 gives 600.
      Assert.Equal(new[] { (2, 1150m), (3, 600m) }, faturas.Select(f => (f.IdOrigem, f.Valor)));
      Assert.Equal((faturas[0].Id, (DateTime?)DateTime.Today), (linha(2).IdFatura, linha(2).DataDaFatura));
      Assert.Equal(faturas[1].Id, linha(3).IdFatura);

      // Once invoiced, a receipt can be neither invoiced again nor deleted.
      seleciona(2);
      Tela.RespondeMensagem(DialogResult.OK, mensagens);
      clica("btFaturar");
      Assert.Equal("Para esta operação selecione apenas recibos não faturados!", mensagens.Last());
      Tela.RespondeMensagem(DialogResult.OK, mensagens);
      clica("btExcluir");
      Assert.Equal("Recibo já faturado. Exclusão não permitida!", mensagens.Last());

      string leitura = null;
      Tela.QuandoAbrir<ReciboDeServicosView>(ed => {
        Tela.QuandoAbrir<ItemDeReciboDeServicosView>(it => {
          // Captures the read-only state in one string: the consult title, OK and add-item
          // disabled, and in the item editor a read-only description and a visible close button.
          leitura = $"{ed.Text}|{ed.Campo<Button>("btOk").Enabled}|{ed.Campo<Button>("btIncluirItem").Enabled}|{it.Campo<TextBox>("tbDescricao").ReadOnly}|{it.Campo<Button>("btFechar").Visible}";
          clica(it, "btFechar");
        });
        ed.Campo<DataGridView>("gridItens").CurrentCell = ed.Campo<DataGridView>("gridItens").Rows[0].Cells[0];
        clica(ed, "btAlterarItem");
        clica(ed, "btCancelar");
      });
      clica("btAlterar");
      Assert.Equal("128 - Consulta de recibo de serviços|False|False|True|True", leitura);

      string[] historico = null;
      Tela.QuandoAbrir<FHistoricoDeTransacoesPorObjeto>(h => {
        historico = h.Campo<DataGridView>("grid").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Descricao"].Value?.ToString()).ToArray();
        clica(h, "btCancelar");
      });
      clica("mnConsultarLog");
      // The log records the invoice with its net amount and due date.
      Assert.Contains($"Fatura {faturas[0].Id} emitida: R$ 1.150,00 com vencimento em 25/11/2026", historico);

      LancamentoContabilDTO lancamento = null;
      string[] contas = null;
      string totais = null;
      Tela.QuandoAbrir<GRBase.contabil.Views.LancamentoContabilView>(f => {
        lancamento = f.Campo<LancamentoContabilDTO>("lancamento");
        // Each grid row adds its debit account and then its credit account, giving the pairs in
        // the order checked below.
        contas = f.Campo<DataGridView>("grid").Rows.Cast<DataGridViewRow>().SelectMany(r => new[] { r.Cells["ContaDebito"].Value as string, r.Cells["ContaCredito"].Value as string }).ToArray();
        totais = f.Campo<Label>("lbTotais").Text;
        f.Close();
      });
      clica("mnConsultarLancamentoContabil");
      Assert.Equal(("Recibo de Serviços", 2), (lancamento.Origem, lancamento.IdOrigem));
      // Gross 1200 is split as 950 and 250 across two revenue accounts credited against clients,
      // and the 50 discount is debited and credited back to clients, so debits and credits both
      // reach 1250.
      Assert.Equal(new[] { 950m, 250m, 50m }, lancamento.Partidas.Select(p => p.Valor));
      Assert.Equal(new[] { "1102 - CLIENTES", "3103 - RECEITA DE MANUTENCAO DE FROTA", "1102 - CLIENTES", "3102 - RECEITA DE SUPORTE TECNICO",
                           "4301 - DESCONTOS CONCEDIDOS", "1102 - CLIENTES" }, contas);
      Assert.Equal("Total a débito: 1.250,00    Total a crédito: 1.250,00", totais);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void ExcluirPerguntaAntesVerDocumentoConsultarAtualizarEExportar() {
      abreMes(Matriz, 2026, 11);
      seleciona(3);
      var mensagens = new List<string>();
      Tela.RespondeMensagem(DialogResult.Yes, mensagens);
      clica("btExcluir");
      Assert.Equal("Confirma exclusão?", mensagens.Single());
      // Confirming removes the record, leaving only receipt 2 and a net total of 1150.
      Assert.Null(gravado(3));
      Assert.Equal(new[] { 2 }, ids);
      Assert.Equal(1150m, linhas.Last().ValorTotalLiquido);

      seleciona(2);
      clica("btExibirDocumento");
      var pdf = Tela.UltimoArquivo(".pdf");
      // The document is checked only as a readable PDF with at least one page.
      Assert.True(PdfSharp.Pdf.IO.PdfReader.Open(pdf, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).PageCount >= 1);

      string consulta = null;
      Tela.QuandoAbrir<ReciboDeServicosView>(ed => { consulta = $"{ed.Text}|{ed.Campo<TextBox>("tbCliente").Text}"; clica(ed, "btCancelar"); });
      clica("mnConsultar");
      Assert.Equal("128 - Consulta de recibo de serviços|TRANSPORTADORA RIO NEGRO S/A", consulta);

      // The database is changed behind the screen, so only the refresh by F5 shows the 1200 net
      // value without the discount.
      gravado(2).ValorDoDesconto = 0;
      tela.Chama("view_KeyDown", tela, new KeyEventArgs(Keys.F5));
      Assert.Equal(1200m, linha(2).ValorTotalLiquido);
      // Moving the emission date to October takes receipt 2 out of November on refresh.
      gravado(2).DataDeEmissao = new DateTime(2026, 10, 1);
      clica("btAtualizar");
      Assert.Empty(ids);

      abreMes(Matriz, 2026, 10);
      clica("mnExportarParaExcel");
      using (var planilha = new ClosedXML.Excel.XLWorkbook(Tela.UltimoArquivo(".xlsx"))) {
        var textos = planilha.Worksheet(1).CellsUsed().Select(c => c.GetString()).ToList();
        Assert.Contains("AGROPECUARIA BOA VISTA LTDA", textos);
        Assert.Contains(textos, t => t.Contains("128 - Recibos de serviços - 10/2026"));
        var totais = planilha.Worksheet(1).LastRowUsed();
        // The last used row is the total line: the first two columns are blank and column 6 sums
        // the October receipts to 3.000,00.
        Assert.Equal(new[] { "", "", "3.000,00" }, new[] { 1, 2, 6 }.Select(c => totais.Cell(c).GetFormattedString()));
      }
      clica("mnExportarParaPdf");
      Assert.True(PdfSharp.Pdf.IO.PdfReader.Open(Tela.UltimoArquivo(".pdf"), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).PageCount >= 1);
      Tela.SemMensagensInesperadas();
    }
  }
}
