/*
 * Exercises the expense-reimbursement screen as a user would, against the data in Banco. A tree
 * node picks a company or a client, the grid then lists that client's ledger, and toolbar buttons,
 * menu items, keys and grid handlers drive each operation. Dialogs are answered by handlers
 * registered through Tela.QuandoAbrir or Tela.RespondeMensagem, so every helper that answers a
 * dialog must be called before the click that opens it. Results are checked both in Banco and in
 * the rebuilt grid, and each test ends by asserting that no unplanned message box appeared.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using GRBase.generico;
using GRBase.generico.Views;
using GRBase.selecao;
using GRBase.servicos.Views;
using QuateVel.ViewModels;
using QuateVel.Views;
using WebserviceClients.Servidor;
using Xunit;
using ItemVM = QuateVel.ViewModels.DespesasAReembolsarViewModel.ItemVM;
using FaturaView = GRBase.faturamento.Views.FaturaView;

namespace QuateVel.Tests {
  /// <summary>A tela "Despesas a reembolsar" aberta do menu: a árvore de empresas e clientes, o razão do cliente, as despesas,
  /// as notas de destino, a fatura e os documentos.</summary>
  public class DespesasAReembolsarTests : IDisposable {
    /// <summary>
    /// Tree node texts used to find companies and clients; they must match the node text exactly,
    /// because the lookups use Single on Text.
    /// </summary>
    private const string Matriz = "QUATEVEL MATRIZ";
    private const string Curitiba = "QUATEVEL FILIAL CURITIBA";
    private const string BoaVista = "AGROPECUARIA BOA VISTA LTDA";
    private const string RioNegro = "TRANSPORTADORA RIO NEGRO S/A";
    private readonly FPrincipal principal = Tela.AbrePrograma();
    private DespesasAReembolsarView tela;
    private DataGridView grid;
    private TreeView arvore;
    /// <summary>
    /// Collects the text of each message box answered through responde, so a test can check exactly
    /// what was shown.
    /// </summary>
    private readonly List<string> mensagens = new List<string>();

    public DespesasAReembolsarTests() => abre();

    public void Dispose() => principal.Close();

    /// <summary>
    /// Also used to reopen the screen after a close, so tela, grid and arvore always refer to the
    /// current instance.
    /// </summary>
    private void abre() {
      tela = principal.AbreTela<DespesasAReembolsarView>("Despesas a reembolsar");
      grid = tela.Campo<DataGridView>("grid");
      arvore = tela.Campo<TreeView>("treeView");
    }

    private ItemVM[] linhas => grid.Rows.Cast<DataGridViewRow>().Select(r => (ItemVM)r.DataBoundItem).ToArray();
    /// <summary>As linhas do razão: o item da despesa, ou "F" e a fatura no crédito.</summary>
    private string[] razao => linhas.Select(l => l.IdNotaDeDebito.HasValue ? $"{l.Item.Id}" : $"F{l.IdFatura}").ToArray();
    /// <summary>
    /// Reads straight from Banco, bypassing the screen; it gives null when the note no longer
    /// exists.
    /// </summary>
    private static NotaDeDebitoDTO gravada(int id) => Banco.NotasDeDebito.SingleOrDefault(n => n.Id == id);
    /// <summary>
    /// Searches the items of all notes, so a moved item is still found and a deleted one gives
    /// null.
    /// </summary>
    private static NotaDeDebitoDTO.Item item(int id) => Banco.NotasDeDebito.SelectMany(n => n.Itens).SingleOrDefault(i => i.Id == id);
    private static TreeNode[] filhos(TreeNode no) => no.Nodes.Cast<TreeNode>().ToArray();

    /// <summary>
    /// Selecting a tree node is what makes the screen load; with no client the company node itself
    /// is selected, and that lists nothing.
    /// </summary>
    private void abreCliente(string empresa, string cliente = null) {
      var noEmpresa = filhos(arvore.Nodes[0]).Single(n => n.Text == empresa);
      arvore.SelectedNode = cliente == null ? noEmpresa : filhos(noEmpresa).Single(n => n.Text == cliente);
    }

    /// <summary>
    /// Turns ledger labels into row indexes: with rows 3, 4, F2, 8, 9, seleciona("F2", "8") selects
    /// rows 2 and 3. Labels that are not present are ignored.
    /// </summary>
    private void seleciona(params string[] linhasDoRazao) =>
      DataGridFacilities.SelectRows(grid, razao.Select((l, i) => (l, i)).Where(x => linhasDoRazao.Contains(x.l)).Select(x => x.i));

    private void menu(string nome) => tela.Campo<ToolStripMenuItem>(nome).PerformClick();
    private void botao(string nome) => tela.Campo<ToolStripButton>(nome).PerformClick();
    private void tecla(Keys k) => tela.Chama("view_KeyDown", tela, new KeyEventArgs(k));
    /// <summary>
    /// Queues one answer for each expected message box, in the order the boxes will appear.
    /// </summary>
    private void responde(params DialogResult[] respostas) {
      foreach (var r in respostas) Tela.RespondeMensagem(r, mensagens);
    }

    /// <summary>Responde a escolha da nota de destino com a nota indicada e devolve as notas oferecidas.</summary>
    private static List<string> escolheNota(int idNota) {
      // The list is still empty when it is returned and is filled only when the dialog opens, so
      // read it after the action.
      var oferecidas = new List<string>();
      Tela.QuandoAbrir<FSelecionaMultiplosItens>(f => {
        var lista = f.Campo<CheckedListBox>("lista");
        oferecidas.AddRange(lista.Items.Cast<object>().Select(i => i.ToString()));
        // The prefix keeps the trailing space so that note 1 does not also match note 13.
        lista.SetItemChecked(oferecidas.FindIndex(o => o.StartsWith($"Nº {idNota} ")), true);
        f.Campo<Button>("btOk").PerformClick();
      });
      return oferecidas;
    }

    /// <summary>Responde o diálogo do item: os campos dados (os nulos ficam) e OK; devolve o título e se podia editar.</summary>
    private static List<string> respondeItem(string descricao = null, string valor = null, bool cancela = false) {
      var visto = new List<string>();
      Tela.QuandoAbrir<ItemDeNotaDeDebitoView>(f => {
        // Records the description before any edit and whether the dialog allowed editing: True
        // only when the text is writable and OK is enabled, e.g. "Pedágio|True".
        visto.Add($"{f.Campo<TextBox>("tbDescricao").Text}|{!f.Campo<TextBox>("tbDescricao").ReadOnly && f.Campo<Button>("btOk").Enabled}");
        if (descricao != null) f.Campo<TextBox>("tbDescricao").Text = descricao;
        // The value is typed as text in the local format, e.g. "35,50".
        if (valor != null) f.Campo<Control>("tbValor").Text = valor;
        f.Campo<Button>(cancela ? "btCancelar" : "btOk").PerformClick();
      });
      return visto;
    }

    /// <summary>
    /// Runs the painting handler for the balance cell on a throwaway 10x10 bitmap and returns the
    /// ForeColor that the handler put into the fresh style.
    /// </summary>
    private Color corDoSaldo(int linha) {
      var estilo = new DataGridViewCellStyle();
      using (var b = new Bitmap(10, 10))
      using (var g = Graphics.FromImage(b))
        tela.Chama("grid_CellPainting", grid, new DataGridViewCellPaintingEventArgs(grid, g, Rectangle.Empty, Rectangle.Empty, linha,
          grid.Columns["ValorSaldo"].Index, DataGridViewElementStates.None, null, null, null, estilo, null, DataGridViewPaintParts.All));
      return estilo.ForeColor;
    }

    [Fact]
    public void AArvoreMostraEmpresasEClientesEOClienteListaOsDebitosECreditosComOSaldoColoridoPeloSinal() {
      var raiz = arvore.Nodes.Cast<TreeNode>().Single();
      Assert.Equal("DESPESAS A REEMBOLSAR", raiz.Text);
      Assert.Equal(new[] { Curitiba, Matriz }, filhos(raiz).Select(n => n.Text));
      Assert.Equal(new[] { BoaVista, "JOAO CARLOS MENDES", RioNegro }, filhos(filhos(raiz)[1]).Select(n => n.Text));
      Assert.Equal(new[] { "COOPERATIVA VALE DO IGUACU", "MARIA HELENA REPRESENTACOES" }, filhos(filhos(raiz)[0]).Select(n => n.Text));

      // Running balance: debits of 486 and 640 give -486 and -1126, the invoice credit of 1126
      // brings it to 0, then 243 and 320 give -243 and -563.
      abreCliente(Matriz, BoaVista);
      Assert.Equal(new[] { "3", "4", "F2", "8", "9" }, razao);
      Assert.Equal(new decimal?[] { 486m, 640m, null, 243m, 320m }, linhas.Select(l => l.ValorDebito));
      Assert.Equal(1126m, linhas[2].ValorCredito);
      Assert.Equal(new[] { -486m, -1126m, 0m, -243m, -563m }, linhas.Select(l => l.ValorSaldo));
      Assert.Equal(new[] { 2, 2, (int?)null, 5, 5 }, linhas.Select(l => l.IdNotaDeDebito));
      // A negative balance paints red and a zero balance blue, as row 1 (-1126) and row 2 (0)
      // show.
      Assert.Equal((Color.Red, Color.Blue), (corDoSaldo(1), corDoSaldo(2)));

      // Selecting the company node alone empties the grid.
      abreCliente(Matriz);
      Assert.Empty(linhas);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void IncluirPedeANotaAbertaDoClienteEGravaADespesaOuAvisaQueNaoHaNota() {
      // Without a client, inclusion finds no note and only shows the warning.
      abreCliente(Matriz);
      responde(DialogResult.OK);
      botao("btIncluir");
      Assert.Equal("Não há notas de débito aptas à inclusão de despesas!", mensagens.Single());

      abreCliente(Matriz, RioNegro);
      // Both handlers go in before the button, first the note choice and then the item dialog.
      var oferecidas = escolheNota(3);
      respondeItem("Pedágio", "35,50");
      botao("btIncluir");
      // Splitting "Nº 3 ..." on spaces gives 3; only notes 1 and 3 are offered for this client.
      Assert.Equal(new[] { 1, 3 }, oferecidas.Select(o => int.Parse(o.Split(' ')[1])));
      var nova = gravada(3).Itens.Last();
      Assert.Equal((13, "Pedágio", 35.5m, DateTime.Today), (nova.Id, nova.Descricao, nova.Valor, nova.DataDoDocumento.Value));
      Assert.Equal("13", razao.Last());
      // The new 35.50 extends the running balance: -(870 + 312.4 + 215.7 + 158.5 + 35.5) =
      // -1592.1.
      Assert.Equal(-(870m + 312.4m + 215.7m + 158.5m + 35.5m), linhas.Last().ValorSaldo);

      escolheNota(1);
      respondeItem("Táxi", "20,00");
      // Insert takes the same inclusion path; item 14 lands on note 1.
      tecla(Keys.Insert);
      Assert.Equal(("Táxi", 1), (item(14).Descricao, item(14).IdNota));
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void AlterarPeloBotaoF2EDuploCliqueGravaEADespesaFaturadaOuSemPermissaoAbreSomenteParaLeitura() {
      abreCliente(Matriz, BoaVista);
      seleciona("8");
      // Only the value changes, so the title read back is the stored description.
      var visto = respondeItem(valor: "300,00");
      botao("btAlterar");
      Assert.Equal(("Passagens - treinamento de usuários|True", 300m), (visto.Single(), item(8).Valor));
      // With item 8 now at 300, the balance after it is -300, and after the next 320 it is -620.
      Assert.Equal(new[] { -486m, -1126m, 0m, -300m, -620m }, linhas.Select(l => l.ValorSaldo));

      seleciona("9");
      respondeItem("Hospedagem - 1 diária");
      tecla(Keys.F2);
      Assert.Equal("Hospedagem - 1 diária", item(9).Descricao);

      // Item 3 opens read-only on double-click, and the dialog is cancelled.
      seleciona("3");
      visto = respondeItem(cancela: true);
      // The handler gets column 1 and the current row, as a double-click on the selected line
      // would give.
      tela.Chama("grid_CellDoubleClick", grid, new DataGridViewCellEventArgs(1, grid.CurrentCell.RowIndex));
      Assert.Equal("Passagens da equipe de suporte (Curitiba/Londrina)|False", visto.Single());

      // Takes function 890 away from the session user, opens a new session and then reopens the
      // screen, so the screen reads the changed rights.
      Banco.Usuario.Funcoes.Remove(890);
      Login.AbreSessao();
      tela.Close();
      abre();
      // After that both editing entries start disabled, and an open item also opens read-only.
      Assert.False(tela.Campo<ToolStripButton>("btAlterar").Enabled || tela.Campo<ToolStripMenuItem>("mnMoverItemParaOutraNota").Enabled);
      abreCliente(Matriz, BoaVista);
      seleciona("8");
      visto = respondeItem(cancela: true);
      tela.Chama("grid_CellDoubleClick", grid, new DataGridViewCellEventArgs(1, grid.CurrentCell.RowIndex));
      Assert.Equal("Passagens - treinamento de usuários|False", visto.Single());
      // Changed in Banco only, so F5 must reread for the row to show 250.
      item(8).Valor = 250m;
      tecla(Keys.F5);
      Assert.Equal(250m, linhas[3].ValorDebito);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void AlterarRecusaOCreditoEADespesaAlteradaPorOutroUsuario() {
      abreCliente(Matriz, BoaVista);
      // A credit row cannot be altered, and the screen answers with a single message.
      seleciona("F2");
      responde(DialogResult.OK);
      botao("btAlterar");
      Assert.Equal("Para esta operação selecione apenas despesas!", mensagens.Single());

      seleciona("8");
      // The timestamp changes while the dialog is open, so the save meets a newer record; the OK
      // answer is queued for the message that follows.
      Tela.QuandoAbrir<ItemDeNotaDeDebitoView>(f => {
        item(8).TimeStamp = Banco.NovoTimeStamp();
        responde(DialogResult.OK);
        f.Campo<Control>("tbValor").Text = "1,00";
        f.Campo<Button>("btOk").PerformClick();
      });
      botao("btAlterar");
      Assert.StartsWith("O registro foi alterado por outro usuário", mensagens.Last());
      // The refused save leaves the stored value at 243.
      Assert.Equal(243m, item(8).Valor);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void ExcluirVariasDespesasPerguntaAntesERecusaAsFaturadas() {
      abreCliente(Matriz, RioNegro);
      // Items 1 and 5 sit on different notes, 1 and 3, and one confirmation covers both.
      seleciona("1", "5");
      responde(DialogResult.Yes);
      botao("btExcluir");
      Assert.Equal("Confirma exclusão?", mensagens.Single());
      Assert.Equal((null, null), (item(1), item(5)));
      // Each note keeps one item, and the ledger shows only 2 and 6.
      Assert.Equal((1, 1), (gravada(1).Itens.Count, gravada(3).Itens.Count));
      Assert.Equal(new[] { "2", "6" }, razao);
      // The deletion is logged against note 3, with the item number at the start of the text.
      Assert.Contains(Banco.Transacoes, t => t.Objeto == "NOTAS DE DÉBITOS" && t.IdObjeto == 3 && t.Descricao.StartsWith("Exclusão da despesa 5"));

      abreCliente(Matriz, BoaVista);
      // Item 4 belongs to note 2, which is already invoiced, so the whole deletion is refused and
      // item 8 stays.
      seleciona("4", "8");
      responde(DialogResult.OK);
      botao("btExcluir");
      Assert.Equal("Operação não permitida para itens já faturados!", mensagens.Last());
      Assert.NotNull(item(8));
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void ConsultarMostraADespesaSomenteParaLeituraEConsultarHistoricoMostraOHistoricoDaNota() {
      abreCliente(Matriz, RioNegro);
      // Item 5 is altered first so that the history has an entry to find.
      seleciona("5");
      respondeItem("Combustível e pedágio");
      botao("btAlterar");
      // Item 5 is selected again before the read-only consultation.
      seleciona("5");
      var visto = respondeItem(cancela: true);
      menu("mnConsultar");
      Assert.Equal("Combustível e pedágio|False", visto.Single());

      seleciona("5");
      string titulo = null, historico = null;
      // Flattens every cell of the history grid into one text so that a substring check can find
      // the entry.
      Tela.QuandoAbrir<FHistoricoDeTransacoesPorObjeto>(h => {
        titulo = h.Text;
        historico = string.Join("\n", h.Campo<DataGridView>("grid").Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>()).Select(c => c.FormattedValue));
        h.Campo<Button>("btCancelar").PerformClick();
      });
      menu("mnConsultarLog");
      // The history shown is that of note 3, the note that holds item 5.
      Assert.Contains("Nota de débito 3", titulo);
      Assert.Contains("Alteração da despesa 5 (Combustível e pedágio)", historico);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void IncluirNotaDeDebitoParaOClienteGravaEAArvoreGanhaOClienteNovo() {
      abreCliente(Matriz, RioNegro);
      string cliente = null;
      // Everything happens inside the note editor: the client is swapped, an item is added and the
      // note is saved.
      Tela.QuandoAbrir<NotaDeDebitoView>(ed => {
        // The editor opens prefilled with the client selected in the tree.
        cliente = ed.Campo<TextBox>("tbNomeDoCliente").Text;
        Tela.QuandoAbrir<FSelecionaClienteFornecedor>(f => f.Seleciona("vale do iguacu"));
        ed.Campo<Button>("btSelecionarCliente").PerformClick();
        respondeItem("Estacionamento", "40,00");
        ed.Campo<Button>("btIncluirItem").PerformClick();
        ed.Campo<Button>("btOk").PerformClick();
      });
      menu("mnIncluirNotaDebito");
      Assert.Equal(RioNegro, cliente);
      // The note is saved as id 8 for client 11 under company 1, and the tree then selects that
      // client under the company node.
      Assert.Equal((1, 11), (gravada(8).IdEmpresa, gravada(8).IdCliente));
      Assert.Equal(("COOPERATIVA VALE DO IGUACU", Matriz), (arvore.SelectedNode.Text, arvore.SelectedNode.Parent.Text));
      Assert.Equal(new[] { gravada(8).Itens.Single().Id.ToString() }, razao);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void MoverLevaAsDespesasAOutraNotaAbertaDoClienteEAvisaQuandoNaoHaDestino() {
      abreCliente(Matriz, RioNegro);
      // Both items come from note 1, and only note 3 is offered.
      seleciona("1", "2");
      var oferecidas = escolheNota(3);
      menu("mnMoverItemParaOutraNota");
      Assert.Single(oferecidas);
      Assert.Empty(gravada(1).Itens);
      // Moved items are appended after note 3's own items 5 and 6, which leaves note 1 empty.
      Assert.Equal(new[] { 5, 6, 1, 2 }, gravada(3).Itens.Select(i => i.Id));
      Assert.Equal(new[] { 3, 3, 3, 3 }, linhas.Select(l => l.IdNotaDeDebito.Value));
      // One log entry on the source note lists all the moved items.
      Assert.Contains(Banco.Transacoes, t => t.IdObjeto == 1 && t.Descricao == "Despesa(s) 1, 2 levada(s) à nota 3");

      // This client has no other open note that could receive item 7.
      abreCliente(Matriz, "JOAO CARLOS MENDES");
      seleciona("7");
      responde(DialogResult.OK);
      menu("mnMoverItemParaOutraNota");
      Assert.Equal("Não há notas de débito que possam receber a(s) despesa(s) selecionada(s)!", mensagens.Single());
      abreCliente(Matriz, BoaVista);
      // Item 3 is already invoiced, so moving it is refused.
      seleciona("3");
      responde(DialogResult.OK);
      menu("mnMoverItemParaOutraNota");
      Assert.Equal("Operação não permitida para itens já faturados!", mensagens.Last());
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void GerarFaturaDasNotasDasLinhasMarcaAsLinhasEAsNotas() {
      abreCliente(Matriz, RioNegro);
      // Items 2 and 5 come from notes 1 and 3, and the invoice covers both notes in full.
      seleciona("2", "5");
      string valor = null;
      Tela.QuandoAbrir<FaturaView>(f => {
        valor = f.Campo<TextBox>("tbValor").Text;
        f.Campo<Button>("btOk").PerformClick();
      });
      menu("mnGerarFatura");
      // 1556.60 is the four debits of notes 1 and 3, 870 + 312.4 + 215.7 + 158.5, shown in the
      // local format.
      Assert.Equal("1.556,60", valor);
      var fatura = Banco.Faturas.Last();
      Assert.Equal((fatura.Id, fatura.Id), (gravada(1).IdFatura, gravada(3).IdFatura));
      // Every ledger row then carries the new invoice id.
      Assert.All(linhas, l => Assert.Equal(fatura.Id, l.IdFatura));

      // Item 1's note already has that invoice, so a second invoice is refused.
      seleciona("1");
      responde(DialogResult.OK);
      menu("mnGerarFatura");
      Assert.Equal("Operação não permitida para itens já faturados!", mensagens.Single());
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void GerarDocumentoComModeloDaACartaDeCustasDasNotasAbertasOuDaFaturaESemModeloOPdfDaNota() {
      // The view model is taken from the view's field so that GeraDocumento, which returns the
      // path of the written file, can be called directly.
      var vm = tela.Campo<DespesasAReembolsarViewModel>("viewModel");
      abreCliente(Matriz, RioNegro);
      seleciona("5");
      menu("gerarDocumentos");
      // Tela.UltimoArquivo finds the newest file with the given extension, here the letter the
      // menu wrote.
      var texto = File.ReadAllText(Tela.UltimoArquivo(".rtf"), System.Text.Encoding.Default);
      Assert.Contains("N\\u186? 1, 3}", texto);
      // From an open note's line, the letter covers the client's open notes 1 and 3 and their
      // 1.556,60.
      Assert.Contains("1.556,60", texto);

      abreCliente(Matriz, BoaVista);
      seleciona("3");
      // From an invoiced line, the letter shows 1.126,00, the same amount as the credit row.
      texto = File.ReadAllText(vm.GeraDocumento(grid.SelectedIndexes()), System.Text.Encoding.Default);
      Assert.Contains("N\\u186? 2}", texto);
      Assert.Contains("1.126,00", texto);

      // Model 3 is removed and the model cache is refreshed, so the document comes out as the
      // note's PDF.
      Banco.ModelosDeDocumentos.RemoveAll(m => m.Id == 3);
      Cache.ModeloDeDocumentoCache.Atualiza();
      seleciona("8");
      var pdf = vm.GeraDocumento(grid.SelectedIndexes());
      Assert.EndsWith(".pdf", pdf);
      Assert.True(PdfSharp.Pdf.IO.PdfReader.Open(pdf, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).PageCount >= 1);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void GerenciarModelosIncluiUmModeloQueOGerarDocumentoOferece() {
      // Drives the models dialog end to end: add, fill in a name and a text with bracketed
      // placeholders, save and close.
      Tela.QuandoAbrir<ModelosDeDocumentosView>(f => {
        f.Campo<Button>("btIncluir").PerformClick();
        f.Campo<TextBox>("tbNome").Text = "CARTA DE CUSTAS";
        f.Campo<TextBox>("tbTexto").Text = "Custas de [Nome do Cliente]: R$ [Valor Total]";
        f.Campo<Button>("btSalvar").PerformClick();
        f.Campo<Button>("btFechar").PerformClick();
      });
      menu("mnGerenciarModelos");
      var modelo = Banco.ModelosDeDocumentos.Single(m => m.Nome == "CARTA DE CUSTAS");
      // A model added from this screen gets the debit-note document type.
      Assert.Equal("NOTA DE DÉBITO", modelo.TipoDeDocumento);

      abreCliente(Matriz, "JOAO CARLOS MENDES");
      seleciona("7");
      string[] oferecidos = null;
      Tela.QuandoAbrir<FSelecionaMultiplosItens>(f => {
        var lista = f.Campo<CheckedListBox>("lista");
        oferecidos = lista.Items.Cast<object>().Select(i => i.ToString()).ToArray();
        // Two models are offered, and the new one is ticked by its name.
        lista.SetItemChecked(Array.FindIndex(oferecidos, o => o.Contains("CARTA DE CUSTAS")), true);
        f.Campo<Button>("btOk").PerformClick();
      });
      var rtf = tela.Campo<DespesasAReembolsarViewModel>("viewModel").GeraDocumento(grid.SelectedIndexes());
      Assert.Equal(2, oferecidos.Length);
      // The placeholders are replaced by the client's name and the total, 96,80.
      Assert.Contains("Custas de JOAO CARLOS MENDES: R$ 96,80", File.ReadAllText(rtf, System.Text.Encoding.Default));
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void AtualizarEF5RelemABuscaFiltraExportaSelecionaColunasEEscapeFecha() {
      abreCliente(Matriz, RioNegro);
      // Changed in Banco, so the refresh button must reread it.
      item(1).Valor = 900m;
      botao("btAtualizar");
      Assert.Equal(900m, linhas[0].ValorDebito);
      item(2).Descricao = "Combustível - retorno";
      tecla(Keys.F5);
      Assert.Equal("Combustível - retorno", linhas[1].Descricao);

      // The search runs from the timer handler and ignores case, so "combustível" finds items 2
      // and 5.
      tela.Campo<TextBox>("tbLocalizar").Text = "combustível";
      tela.Chama("timer_Tick", null, EventArgs.Empty);
      Assert.Equal(new[] { "2", "5" }, razao);
      tela.Campo<TextBox>("tbLocalizar").Text = "";
      tela.Chama("timer_Tick", null, EventArgs.Empty);
      Assert.Equal(4, razao.Length);

      menu("mnExportarParaExcel");
      // The exported workbook must contain a value taken from the rows.
      using (var planilha = new ClosedXML.Excel.XLWorkbook(Tela.UltimoArquivo(".xlsx")))
        Assert.Contains("HOTEL IGUACU LTDA", planilha.Worksheet(1).CellsUsed().Select(c => c.GetString()));
      menu("mnExportarParaPdf");
      Assert.True(PdfSharp.Pdf.IO.PdfReader.Open(Tela.UltimoArquivo(".pdf"), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).PageCount >= 1);

      // Unticking "Origem" hides the TextoOrigem column.
      Tela.QuandoAbrir<FSelecionaColunas>(f => {
        var lista = f.Campo<CheckedListBox>("lista");
        lista.SetItemChecked(lista.Items.IndexOf("Origem"), false);
        f.Campo<Button>("btOk").PerformClick();
      });
      menu("mnSelecionarColunas");
      Assert.False(grid.Columns["TextoOrigem"].Visible);

      // Escape closes the screen, and the column stays hidden after reopening, so the choice is
      // kept between openings.
      tecla(Keys.Escape);
      Application.DoEvents();
      Assert.DoesNotContain(principal.MdiChildren, f => f == tela);
      abre();
      Assert.False(grid.Columns["TextoOrigem"].Visible);
      Tela.SemMensagensInesperadas();
    }
  }
}
