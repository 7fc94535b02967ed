/*
 * Exercises the service-invoice screen end to end against Banco and Servicos: transmitting RPSs
 * per municipal platform, batch results and return messages, viewing, cancelling, PDF export,
 * e-mail through a local SMTP stub, accounting entries and the bank remittance file. Tests adjust
 * seed data before opening the screen, then locate notes through seleciona, which walks the tree
 * to the first id's month and selects the matching rows. Modal windows are answered by handlers
 * armed before the click that opens them, and message boxes by a recursive chain that records each
 * text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Constants;
using DataTransfer.DTO;
using Facilities.classes;
using GRBase.contabil.Views;
using GRBase.financeiro.Views;
using QuateVel.ViewModels;
using QuateVel.Views;
using WebserviceClients.Servidor;
using WebserviceClients.Services;
using Xunit;

namespace QuateVel.Tests {
  /// <summary>"Notas fiscais de serviços" diante da prefeitura: transmissão dos RPS em cada plataforma, lotes e mensagens de
  /// retorno, visualização e cancelamento da NFS-e, PDFs numa pasta, envio por e-mail, contabilização e remessa bancária.</summary>
  public class NFSeNaPrefeituraTests : IDisposable {
    private readonly FPrincipal principal = Tela.AbrePrograma();
    /// <summary>
    /// Not readonly and not set in the constructor: abreTela runs after tests change Banco, so the
    /// screen loads the changed data.
    /// </summary>
    private NotasFiscaisDeServicosView tela;

    public void Dispose() => principal.Close();

    private void abreTela() => tela = principal.AbreTela<NotasFiscaisDeServicosView>("Notas fiscais de serviços");

    private DataGridView grid => tela.Campo<DataGridView>("grid");

    /// <summary>
    /// Rows are mapped back to their bound view models. A row's Nota can be null; the cancel test
    /// reads the last row as a total.
    /// </summary>
    private NotasFiscaisDeServicosViewModel.NotaVM[] linhas =>
      grid.Rows.Cast<DataGridViewRow>().Select(r => (NotasFiscaisDeServicosViewModel.NotaVM)r.DataBoundItem).ToArray();

    /// <summary>
    /// Rows with a null Nota never match. Single throws if the note is not in the month currently
    /// shown.
    /// </summary>
    private NotasFiscaisDeServicosViewModel.NotaVM linha(int idNota) => linhas.Single(l => l.Nota?.Id == idNota);

    private static NotaFiscalDeServicosDTO gravada(int idNota) => Banco.NotasFiscaisDeServicos.Single(n => n.Id == idNota);

    private void clica(string nome) => tela.Campo<ToolStripItem>(nome).PerformClick();

    /// <summary>Clica na árvore o mês de emissão das notas (Notas emitidas › empresa › ano › mês) e as seleciona na grade.</summary>
    private void seleciona(params int[] idsNotas) {
      // Only the first id decides which month is shown, so every id passed must share its company,
      // year and month. Any other id is simply not selected.
      var nota = gravada(idsNotas[0]);
      var arvore = tela.Campo<TreeView>("treeView");
      // Node Tags are ints under the root's first node: the company id, then the year, then the
      // month.
      var empresa = arvore.Nodes[0].Nodes.Cast<TreeNode>().Single(n => (int)n.Tag == nota.IdEmpresa);
      var ano = empresa.Nodes.Cast<TreeNode>().Single(n => (int)n.Tag == nota.DataDeEmissao.Year);
      arvore.SelectedNode = ano.Nodes.Cast<TreeNode>().Single(n => (int)n.Tag == nota.DataDeEmissao.Month);
      // Selects the indices of the grid rows whose note id is in the list. A null Nota maps to 0
      // and is left out unless 0 is asked for.
      DataGridFacilities.SelectRows(grid, linhas.Select((l, i) => (l, i)).Where(x => idsNotas.Contains(x.l.Nota?.Id ?? 0)).Select(x => x.i));
    }

    /// <summary>Responde as próximas caixas de mensagem, uma resposta para cada, na ordem, e guarda os textos.</summary>
    private static void respondeMensagens(List<string> textos, params DialogResult[] respostas) => respondeMensagens(textos, respostas, 0, null);

    /// <summary>
    /// While its box is open, each handler arms the next one before setting its own DialogResult,
    /// so a box opened by that answer is still caught. The filter skips the box just answered,
    /// which is still open at that moment. With Yes, OK: the first box is recorded, index 1 is
    /// armed and Yes is returned; the second box is recorded and answered OK; index 2 returns at
    /// once.
    /// </summary>
    private static void respondeMensagens(List<string> textos, DialogResult[] respostas, int indice, Form anterior) {
      if (indice >= respostas.Length) return;
      Tela.QuandoAbrir<Form>(f => {
        // The text is read from the message box form's msgbox_text field.
        textos.Add(f.Campo<string>("msgbox_text"));
        respondeMensagens(textos, respostas, indice + 1, f);
        f.DialogResult = respostas[indice];
      }, f => f.GetType().Name == "MessageBoxForm" && f != anterior);
    }

    /// <summary>Responde a próxima janela de escolha de pasta: a pasta indicada e o OK da própria janela.</summary>
    private static void escolhePasta(FolderBrowserDialog dialogo, string pasta) {
      // The path is set on the component itself, then the dialog window's own OK is clicked, found
      // by its text among nested controls.
      Tela.QuandoAbrir<Form>(f => {
        dialogo.SelectedPath = pasta;
        botoes(f).First(b => b.Text == "OK").PerformClick();
      }, f => f.GetType().Name == "DialogForm");
    }

    /// <summary>
    /// A depth-first walk of the control tree that yields every button at any depth.
    /// </summary>
    private static IEnumerable<Button> botoes(Control c) =>
      c.Controls.Cast<Control>().SelectMany(x => (x is Button b ? new[] { b } : new Button[0]).Concat(botoes(x)));

    private static string pastaNova() {
      // Each call gets a fresh GUID-named temp folder, so Single on its files sees only what this
      // test wrote.
      var pasta = Path.Combine(Path.GetTempPath(), "nfse-" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(pasta);
      return pasta;
    }

    /// <summary>"Salvar notas em pdf" da nota numa pasta nova, que responde "Concluído!"; devolve o arquivo gravado nela.</summary>
    private string salvaNotasEmPdf(int idNota, List<string> mensagens) {
      var pasta = pastaNova();
      mensagens.Clear();
      seleciona(idNota);
      // Both handlers are armed before the menu click, since the folder dialog and the final box
      // both open during it.
      escolhePasta(tela.Campo<FolderBrowserDialog>("folderDialog"), pasta);
      respondeMensagens(mensagens, DialogResult.OK);
      clica("mnSalvarNotasEmPdf");
      Assert.Equal("Concluído!", mensagens.Single());
      return Directory.GetFiles(pasta).Single();
    }

    /// <summary>Visualizar da nota e o seu "Salvar PDF" no arquivo indicado; devolve a mensagem que responde.</summary>
    private string salvaPdfDoVisualizar(int idNota, string arquivo) {
      var mensagens = new List<string>();
      seleciona(idNota);
      Tela.QuandoAbrir<ConsultaNotaFiscalDeServicosView>(f => {
        Tela.QuandoAbrir<Form>(d => {
          // The file name box is taken as the topmost control whose exact type is ComboBox, which
          // excludes derived types. The save button is matched by its text.
          d.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => c.Top).First().Text = arquivo;
          d.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
        }, d => d.GetType().Name == "DialogForm");
        // The box shown after saving is recorded and answered OK. The view is then cancelled.
        respondeMensagens(mensagens, DialogResult.OK);
        f.Campo<Button>("btSalvarPdf").PerformClick();
        f.Campo<Button>("btCancelar").PerformClick();
      });
      clica("btVisualizar");
      return mensagens.Single();
    }

    /// <summary>Um RPS novo da empresa, incluído pelo servidor como os gerados da fila: a cópia de uma nota dela, sem a NFS-e.</summary>
    private static int novoRps(int idEmpresa) {
      // Id is reset to 0 before inclusion. The new RPS is then taken to be the note with the
      // highest Id.
      var copia = Banco.Copia<NotaFiscalDeServicosDTO>(Banco.NotasFiscaisDeServicos.First(n => n.IdEmpresa == idEmpresa));
      copia.Id = 0;
      Servicos.IncluiRPSs(Login.SessionId, new List<NotaFiscalDeServicosDTO> { copia });
      return Banco.NotasFiscaisDeServicos.Max(n => n.Id);
    }

    [Fact]
    public void TransmitirConverteOsRpsEmNFSeEmCadaPlataforma() {
      // novoRps runs while the array is built, before the screen opens, so the new RPSs are
      // already in the grid that abreTela loads.
      var envios = new[] {
        (plataforma: "Curitiba", empresa: 1, notas: new[] { 5, 6 }),
        (plataforma: "Elotech", empresa: 4, notas: new[] { novoRps(4) }),
        (plataforma: "Gif", empresa: 5, notas: new[] { 11 }),
        (plataforma: "Ipm", empresa: 6, notas: new[] { novoRps(6) }),
        (plataforma: "Sonner", empresa: 7, notas: new[] { 13 }),
        (plataforma: "Betha", empresa: 8, notas: new[] { novoRps(8) })
      };
      abreTela();
      foreach (var (plataforma, empresa, notas) in envios) {
        // Expected numbers continue from the company's highest. If that is 10 and two notes go,
        // they must become 11 and 12.
        var ultimaNFSe = Banco.NotasFiscaisDeServicos.Where(n => n.IdEmpresa == empresa).Max(n => n.NumeroDaNota);
        var lotesAntes = Banco.LotesDeRPS.Count(l => l.IdEmpresa == empresa);
        var mensagens = new List<string>();
        seleciona(notas);
        // Yes confirms the sending and OK closes the result box. Both texts are compared in order.
        respondeMensagens(mensagens, DialogResult.Yes, DialogResult.OK);
        clica("btTransmitir");

        Assert.True(new[] { "Confirma envio do lote?", "Lote enviado e processado com sucesso!" }.SequenceEqual(mensagens), plataforma + ": " + string.Join(" | ", mensagens));
        var emitidas = notas.Select(gravada).ToList();
        Assert.Equal(Enumerable.Range(ultimaNFSe + 1, notas.Length), emitidas.Select(n => n.NumeroDaNota));
        Assert.All(emitidas, n => Assert.False(string.IsNullOrWhiteSpace(n.CodigoDeVerificacao), plataforma));
        // The grid row must show the same number, code and batch as Banco, which shows the grid
        // was refreshed after transmitting.
        Assert.All(emitidas, n => Assert.Equal((n.NumeroDaNota, n.CodigoDeVerificacao, n.NumeroDoLoteDeRPS), (linha(n.Id).NumeroDaNota.Value, linha(n.Id).CodigoDeVerificacao, linha(n.Id).NumeroDoLoteDeRPS)));
        // This one platform expects no batch at all: the count stays the same, batch numbers are
        // null, and the batch checks are skipped.
        if (plataforma == "Ipm") {
          Assert.Equal(lotesAntes, Banco.LotesDeRPS.Count(l => l.IdEmpresa == empresa));
          Assert.All(emitidas, n => Assert.Null(n.NumeroDoLoteDeRPS));
          continue;
        }
        // The batch's notes are compared sorted, so each notas array must be listed in ascending
        // order.
        var lote = Banco.LotesDeRPS.Single(l => l.IdEmpresa == empresa && l.Notas.Select(n => n.Id).OrderBy(i => i).SequenceEqual(notas));
        Assert.Equal((SituacaoNFSeEnum.ProcessadoComSucesso, lotesAntes + 1), (lote.Situacao, Banco.LotesDeRPS.Count(l => l.IdEmpresa == empresa)));
        Assert.False(string.IsNullOrEmpty(lote.Protocolo), plataforma);
        Assert.All(emitidas, n => Assert.Equal((lote.NumeroDoLote, SituacaoNFSeEnum.ProcessadoComSucesso), (n.NumeroDoLoteDeRPS.Value, n.SituacaoDoLoteDeRPS)));
        if (plataforma == "Gif") Assert.All(emitidas, n => Assert.Equal(44, n.ChaveDeAcesso.Length));
      }

      var recusa = new List<string>();
      // Note 5 was emitted in the first round, so transmitting it again is refused with a single
      // message.
      seleciona(5);
      respondeMensagens(recusa, DialogResult.OK);
      clica("btTransmitir");
      Assert.Equal("Entre as notas selecionadas há uma ou mais que já foram transmitidas!", recusa.Single());
      Assert.True(Tela.MensagensInesperadas.Count == 0, string.Join("\n", Tela.MensagensInesperadas));
    }

    [Fact]
    public void LoteRecusadoMostraAsMensagensDeRetornoEPodeSerReenviadoEConsultadoNaPrefeitura() {
      // Blanking the client's document makes the batch come back with errors. The original value
      // is kept so it can be restored before resending.
      var documento = gravada(8).CnpjDoCliente;
      gravada(8).CnpjDoCliente = "";
      abreTela();
      var mensagens = new List<string>();
      seleciona(8);
      respondeMensagens(mensagens, DialogResult.Yes, DialogResult.OK);
      clica("btTransmitir");
      Assert.Equal("Lote enviado e processado com erro!", mensagens.Last());
      // Banco keeps 0 as the note number while the grid shows null. The failed batch is number 2.
      Assert.Equal((0, SituacaoNFSeEnum.ProcessadoComErro), (gravada(8).NumeroDaNota, gravada(8).SituacaoDoLoteDeRPS));
      Assert.Equal(((int?)null, (int?)2), (linha(8).NumeroDaNota, linha(8).NumeroDoLoteDeRPS));
      Assert.True(tela.Campo<ToolStripButton>("btConsultarLotesDeRPS").Available);

      string[] lotes = null;
      List<MensagemDeRetornoNfeDTO> retorno = null;
      string planilha = null, impressao = null;
      // Nested handlers: first the batch list, then its message list, which btMensagens in that
      // list opens.
      Tela.QuandoAbrir<FListaLotesDeRPS>(f => {
        lotes = lotesDaLista(f);
        Tela.QuandoAbrir<FListaMensagensDeLoteDeRPS>(m => {
          retorno = m.Campo<DataGridView>("grid").Rows.Cast<DataGridViewRow>().Select(r => (MensagemDeRetornoNfeDTO)r.DataBoundItem).ToList();
          m.Campo<ToolStripButton>("btExcel").PerformClick();
          // The export file is read back as the latest .xlsx; the print preview is read the same
          // way as the latest .pdf.
          planilha = Tela.UltimoArquivo(".xlsx");
          m.Campo<ToolStripButton>("btVisualizarImpressao").PerformClick();
          impressao = Tela.UltimoArquivo(".pdf");
          m.Campo<Button>("btFechar").PerformClick();
        });
        f.Campo<ToolStripButton>("btMensagens").PerformClick();
        f.Campo<Button>("btCancelar").PerformClick();
      });
      clica("btConsultarLotesDeRPS");
      // Each entry is batch number|RPS numbers|note numbers|situation, newest first. The failed
      // batch has no note number.
      Assert.Equal(new[] { "2|2||Processado com erro", "1|1|88|Processado com sucesso" }, lotes);
      var erro = retorno.Single();
      Assert.Equal("E55", erro.Codigo);
      Assert.Contains("COOPERATIVA VALE DO IGUACU", erro.Mensagem);
      Assert.False(string.IsNullOrWhiteSpace(erro.Correcao));
      using (var xlsx = new ClosedXML.Excel.XLWorkbook(planilha)) {
        var celulas = xlsx.Worksheet(1).CellsUsed().Select(c => c.GetString()).ToList();
        Assert.Contains("092 - Consulta de erros do lote 2", celulas);
        Assert.Contains(erro.Codigo, celulas);
        Assert.Contains(erro.Mensagem, celulas);
        Assert.Contains(erro.Correcao, celulas);
      }
      var texto = textoDoPdf(impressao);
      // Expected texts go through umaLinha too, since the PDF text is collapsed to single spaces.
      Assert.All(new[] { "092 - Consulta de erros do lote 2", erro.Codigo, erro.Mensagem, erro.Correcao }, t => Assert.Contains(umaLinha(t), texto));

      // With the document restored, the same RPS goes again in a new batch 3 and receives number
      // 89.
      gravada(8).CnpjDoCliente = documento;
      mensagens.Clear();
      seleciona(8);
      respondeMensagens(mensagens, DialogResult.Yes, DialogResult.OK);
      clica("btTransmitir");
      Assert.Equal("Lote enviado e processado com sucesso!", mensagens.Last());
      Assert.Equal((89, 3), (linha(8).NumeroDaNota.Value, linha(8).NumeroDoLoteDeRPS.Value));
      Assert.Equal(SituacaoNFSeEnum.ProcessadoComSucesso, gravada(8).SituacaoDoLoteDeRPS);

      // Consultar situação: o lote 3 registrado antes de a prefeitura o processar passa a processado com sucesso; o lote 2,
      // recusado, continua com as mensagens e sem a NFS-e que o RPS recebeu no lote 3; o lote 3 da matriz tem uma nota cancelada.
      var registrado = Banco.LotesDeRPS.Single(l => l.IdEmpresa == 2 && l.NumeroDoLote == 3);
      (registrado.Situacao, registrado.DescricaoDaSituacao) = (SituacaoNFSeEnum.NaoProcessado, "Não processado");
      string[] antes = null, depois = null, daMatriz = null;
      Tela.QuandoAbrir<FListaLotesDeRPS>(f => {
        antes = lotesDaLista(f);
        consultaSituacao(f, 3);
        consultaSituacao(f, 2);
        depois = lotesDaLista(f);
        // Choosing company 1 in the combo lists its own batches. Its batch 3 is a different batch
        // with the same number.
        f.Campo<ComboBox>("cbEmpresa").SelectedItem = f.Campo<ComboBox>("cbEmpresa").Items.Cast<EmpresaDTO>().Single(e => e.Id == 1);
        consultaSituacao(f, 3);
        daMatriz = lotesDaLista(f);
        f.Campo<Button>("btCancelar").PerformClick();
      });
      clica("btConsultarLotesDeRPS");
      Assert.Equal("3|2|89|Não processado", antes[0]);
      Assert.Equal(new[] { "3|2|89|Processado com sucesso", "2|2||Processado com erro", "1|1|88|Processado com sucesso" }, depois);
      Assert.Equal(SituacaoNFSeEnum.ProcessadoComSucesso, registrado.Situacao);
      Assert.Equal("E55", Banco.LotesDeRPS.Single(l => l.IdEmpresa == 2 && l.NumeroDoLote == 2).Mensagens.Single().Codigo);
      Assert.Contains("3|3|1290|Processado com sucesso", daMatriz);
      Assert.Equal((new DateTime(2026, 10, 8), SituacaoNFSeEnum.ProcessadoComSucesso), (gravada(3).DataDoCancelamento.Value, gravada(3).SituacaoDoLoteDeRPS));
      Assert.True(Tela.MensagensInesperadas.Count == 0, string.Join("\n", Tela.MensagensInesperadas));
    }

    /// <summary>
    /// Rows are projected into the same pipe-separated form used in the assertions.
    /// </summary>
    private static string[] lotesDaLista(FListaLotesDeRPS f) =>
      f.Campo<DataGridView>("grid").Rows.Cast<DataGridViewRow>().Select(r => (FListaLotesDeRPS.LoteVM)r.DataBoundItem)
       .Select(l => $"{l.NumeroDoLote}|{l.NumerosDosRPS}|{l.NumerosDasNotas}|{l.DescricaoDaSituacao}").ToArray();

    /// <summary>Seleciona na lista o lote de número indicado e clica "Consultar situação".</summary>
    private static void consultaSituacao(FListaLotesDeRPS f, int numeroDoLote) {
      var grade = f.Campo<DataGridView>("grid");
      // Single fails if the number is missing from, or repeated in, the list of the company shown.
      var linhaDoLote = grade.Rows.Cast<DataGridViewRow>().Single(r => ((FListaLotesDeRPS.LoteVM)r.DataBoundItem).NumeroDoLote == numeroDoLote);
      grade.CurrentCell = linhaDoLote.Cells[0];
      f.Campo<ToolStripButton>("btConsultarSituacao").PerformClick();
    }

    /// <summary>O texto que as páginas do PDF mostram (as cadeias dos operadores Tj e TJ), numa linha só.</summary>
    internal static string textoDoPdf(string arquivo) {
      var textos = new List<string>();
      // Strings are kept. Operators are searched through their operands and sequences element by
      // element. Numbers, names and other objects are ignored, so TJ kerning values drop out and
      // text is collected in content order.
      void percorre(PdfSharp.Pdf.Content.Objects.CObject objeto) {
        if (objeto is PdfSharp.Pdf.Content.Objects.CString cadeia) textos.Add(cadeia.Value);
        else if (objeto is PdfSharp.Pdf.Content.Objects.COperator operador) percorre(operador.Operands);
        else if (objeto is PdfSharp.Pdf.Content.Objects.CSequence sequencia) foreach (var o in sequencia) percorre(o);
      }
      using (var pdf = PdfSharp.Pdf.IO.PdfReader.Open(arquivo, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
        foreach (var pagina in pdf.Pages) percorre(PdfSharp.Pdf.Content.ContentReader.ReadContent(pagina));
      // Fragments are joined with spaces and whitespace is collapsed, so a word split across
      // operators may gain a space.
      return umaLinha(string.Join(" ", textos));
    }

    /// <summary>
    /// Turns every whitespace run, line breaks included, into one space and trims both ends.
    /// </summary>
    private static string umaLinha(string texto) => Regex.Replace(texto, @"\s+", " ").Trim();

    [Fact]
    public void VisualizarMostraANFSeComOEnderecoDeValidacaoERecusaORpsNaoConvertido() {
      abreTela();
      var mensagens = new List<string>();
      // Note 6 is still only an RPS, so viewing it is refused with one message.
      seleciona(6);
      respondeMensagens(mensagens, DialogResult.OK);
      clica("btVisualizar");
      Assert.Equal("RPS ainda não convertido em NFSe!", mensagens.Single());

      var campos = new Dictionary<string, string>();
      seleciona(4);
      Tela.QuandoAbrir<ConsultaNotaFiscalDeServicosView>(f => {
        foreach (var nome in new[] { "tbCodigoDeVerificacao", "tbTomador", "tbSituacao", "tbUrl", "tbDestinatarios" })
          campos[nome] = f.Campo<TextBox>(nome).Text;
        f.Campo<Button>("btCancelar").PerformClick();
      });
      clica("btVisualizar");
      var nota = gravada(4);
      Assert.Equal(nota.CodigoDeVerificacao, campos["tbCodigoDeVerificacao"]);
      Assert.Equal("TRANSPORTADORA RIO NEGRO S/A", campos["tbTomador"]);
      Assert.Equal("Emitida", campos["tbSituacao"]);
      var endereco = Banco.Parametros.Single(p => p.Nome == "ENDERECO_VISUALIZACAO_NFSE").Valor;
      // The URL is built from the validation parameter, the company's digits-only document, the
      // note number and the verification code.
      Assert.Equal($"{endereco}?doc={nota.CnpjDaEmpresaApenasNumeros}&num=1302&cod={nota.CodigoDeVerificacao}", campos["tbUrl"]);

      // A NFS-e 77 da semente (Betha) abre pelo seu link: o PDF que a prefeitura desenhou dos dados dela.
      var pdf = Path.Combine(pastaNova(), "NFSe 77.pdf");
      // Note 14 is viewed and saved through the dialog. The reply must name the chosen path.
      Assert.Equal("Arquivo gravado em " + pdf, salvaPdfDoVisualizar(14, pdf));
      Assert.Contains("000077 Código de verificação J4U8Y1B6", textoDoPdf(pdf));

      // O e-mail de uma nota do Gif leva o endereço de validação da chave de acesso, não o PDF temporário desta máquina.
      Banco.ModelosDeEmail.Add(new ModeloDeEmailDTO { Id = 2, IdEmpresa = 5, Tipo = "Nota fiscal de serviços", IdConta = 1, Assunto = "NFS-e", Texto = "[LinkConsulta]" });
      seleciona(10);
      Tela.QuandoAbrir<ConsultaNotaFiscalDeServicosView>(f => {
        campos["tbMensagem"] = f.Campo<TextBox>("tbMensagem").Text;
        f.Campo<Button>("btCancelar").PerformClick();
      });
      clica("btVisualizar");
      Assert.Equal($"<a href=\"{endereco}?chave={gravada(10).ChaveDeAcesso}\">Nota Fiscal 512</a>", campos["tbMensagem"]);
      Assert.True(Tela.MensagensInesperadas.Count == 0, string.Join("\n", Tela.MensagensInesperadas));
    }

    [Fact]
    public void CancelarNotaFaturadaNaPrefeituraEComJustificativaNoIpm() {
      abreTela();
      var mensagens = new List<string>();
      seleciona(4);
      respondeMensagens(mensagens, DialogResult.Yes);
      // Billing first gives note 4 an invoice, whose removal the cancellation below then checks.
      clica("mnFaturar");
      Assert.Equal("Confirma o faturamento?", mensagens.Single());
      var idFatura = gravada(4).IdFatura.Value;
      Assert.Equal(idFatura, linha(4).IdFatura);

      mensagens.Clear();
      seleciona(4);
      // The last grid row holds the total. After cancelling it must drop by exactly the note's
      // service value.
      var totalAntes = linhas.Last().ValorTotalBruto;
      respondeMensagens(mensagens, DialogResult.Yes, DialogResult.OK);
      clica("mnCancelarNota");
      Assert.Equal(new[] {
        "Ao confirmar o cancelamento, a fatura e respectivas contas a receber relacionadas a esta nota serão excluídas do sistema. Confirma?",
        "Nota cancelada com sucesso!" }, mensagens);
      // Cancellation is stored with today's date, and the batch state moves to processing
      // cancellation.
      Assert.Equal((DateTime.Today, SituacaoNFSeEnum.ProcessandoCancelamento), (gravada(4).DataDoCancelamento.Value, gravada(4).SituacaoDoLoteDeRPS));
      Assert.Equal(DateTime.Today, linha(4).DataDoCancelamento);
      Assert.Equal(totalAntes - gravada(4).ValorTotalDosServicos, linhas.Last().ValorTotalBruto);
      Assert.Equal(((int?)null, (int?)null), (gravada(4).IdFatura, linha(4).IdFatura));
      // Neither the invoice with that id nor any invoice with the note as its origin may remain.
      Assert.DoesNotContain(Banco.Faturas, f => f.Id == idFatura || f.IdOrigem == 4);

      const string justificativa = "Serviço faturado em duplicidade";
      string caracteres = null;
      mensagens.Clear();
      seleciona(12);
      // Three answers: the confirmation, the too-short warning, and the success box. That is why
      // the warning is the second text.
      respondeMensagens(mensagens, DialogResult.Yes, DialogResult.OK, DialogResult.OK);
      Tela.QuandoAbrir<JustificativaDeCancelamentoDeNFSeView>(f => {
        // "Em duplicidade" has 14 characters, one under the 15 the warning requires, so the first
        // OK is refused and the window stays open.
        f.Campo<TextBox>("tbJustificativa").Digita("Em duplicidade");
        f.Campo<Button>("btOk").PerformClick();
        // Typed with three surrounding spaces, yet the counter must show 31, the length of the
        // trimmed text.
        f.Campo<TextBox>("tbJustificativa").Digita("  " + justificativa + " ");
        caracteres = f.Campo<Label>("lbNumeroDeCaracteres").Text;
        f.Campo<Button>("btOk").PerformClick();
      });
      clica("mnCancelarNota");
      Assert.Equal("A justificativa deve conter pelo menos 15 caracteres!", mensagens[1].Trim());
      Assert.Equal("Nota cancelada com sucesso!", mensagens.Last());
      Assert.Equal(3, mensagens.Count);
      Assert.Equal(justificativa.Length.ToString(), caracteres);
      Assert.Equal(DateTime.Today, gravada(12).DataDoCancelamento);
      Assert.Equal(DateTime.Today, linha(12).DataDoCancelamento);
      // The transaction log entry for the cancellation must carry the justification.
      Assert.Contains(Banco.Transacoes, t => t.IdObjeto == 12 && t.Operacao == "Cancelamento" && t.Descricao.Contains(justificativa));
      Assert.True(Tela.MensagensInesperadas.Count == 0, string.Join("\n", Tela.MensagensInesperadas));
    }

    [Fact]
    public void SalvarNotasEmPdfGravaANotaDoGifNaPastaEscolhida() {
      // Note 11 is billed through Servicos before the screen opens. Saving it is still refused
      // because it is not converted yet.
      Servicos.FaturaNotaFiscalDeServicos(Login.SessionId, new List<int> { 11 });
      abreTela();
      var mensagens = new List<string>();
      seleciona(4);
      respondeMensagens(mensagens, DialogResult.OK);
      clica("mnSalvarNotasEmPdf");
      Assert.Equal("Operação não disponível para notas fiscais de Curitiba - PR!", mensagens.Single());
      mensagens.Clear();
      seleciona(11);
      respondeMensagens(mensagens, DialogResult.OK);
      clica("mnSalvarNotasEmPdf");
      Assert.Equal("Para esta operação selecione apenas RPS já convertidos em notas fiscais!", mensagens.Single());

      var arquivo = salvaNotasEmPdf(10, mensagens);
      // The file is named "number - client.pdf", and its PDF title carries the note number.
      Assert.Equal("512 - COOPERATIVA VALE DO IGUACU.pdf", Path.GetFileName(arquivo));
      using (var pdf = PdfSharp.Pdf.IO.PdfReader.Open(arquivo, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
        Assert.Equal("NFS-e 512", pdf.Info.Title);
      // The chosen folder is stored as a user preference.
      Assert.Equal(Path.GetDirectoryName(arquivo), Login.GetPreferencia("NotasFiscaisDeServicosNomeDaPasta"));
      Assert.True(Tela.MensagensInesperadas.Count == 0, string.Join("\n", Tela.MensagensInesperadas));
    }

    [Fact]
    public void SalvarNotasEmPdfESalvarPdfDoVisualizarTrazemANotaDaSonnerDoPortalDaPrefeitura() {
      abreTela();
      var mensagens = new List<string>();
      seleciona(13);
      // Three answers for two operations: the transmission's confirmation and result, then the
      // billing confirmation, all armed together because the chain carries over.
      respondeMensagens(mensagens, DialogResult.Yes, DialogResult.OK, DialogResult.Yes);
      clica("btTransmitir");
      seleciona(13);
      clica("mnFaturar");
      Assert.Equal("Confirma o faturamento?", mensagens.Last());

      var arquivo = salvaNotasEmPdf(13, mensagens);
      var nota = gravada(13);
      Assert.StartsWith($"{nota.NumeroDaNota} - COOPERATIVA VALE DO IGUACU", Path.GetFileName(arquivo));
      // Expected content: the number zero-padded to six digits, the verification code, the client,
      // a fixed value, and the net total formatted N2 in the current culture.
      var dados = new[] { nota.NumeroDaNota.ToString("000000"), nota.CodigoDeVerificacao, "COOPERATIVA VALE DO IGUACU", "950,00", nota.ValorTotalLiquido.ToString("N2") };
      Assert.All(dados, t => Assert.Contains(t, textoDoPdf(arquivo)));

      var salvo = Path.Combine(pastaNova(), "NFSe.pdf");
      Assert.Equal("Arquivo gravado em " + salvo, salvaPdfDoVisualizar(13, salvo));
      Assert.All(dados, t => Assert.Contains(t, textoDoPdf(salvo)));
      Assert.True(Tela.MensagensInesperadas.Count == 0, string.Join("\n", Tela.MensagensInesperadas));
    }

    [Fact]
    public void EnviarPorEmailMandaANotaEmPdfEOsAnexosAoServidorSmtp() {
      Banco.ModelosDeEmail.Add(new ModeloDeEmailDTO {
        Id = 2, IdEmpresa = 5, Tipo = "Nota fiscal de serviços", IdConta = 1,
        Assunto = "Nota fiscal de serviços [NumeroDaNota] - [NomeDaEmpresa]", Texto = "Prezado cliente [NomeDoCliente],\n[LinkConsulta]"
      });
      var anexo = Path.Combine(pastaNova(), "condicoes.txt");
      File.WriteAllText(anexo, "Condições de pagamento");
      abreTela();
      // The SMTP stub starts before sending and is disposed at the end of the block, after the
      // message has been read.
      using (var caixa = new CaixaDeCorreio()) {
        var mensagens = new List<string>();
        seleciona(10);
        Tela.QuandoAbrir<EnvioDeNotasFiscaisDeServicosPorEmailView>(f => {
          var clientes = f.Campo<DataGridView>("grid");
          clientes.CurrentCell = clientes.Rows[0].Cells[0];
          var emPdf = f.Campo<CheckBox>("ckAnexarNotasEmPdf");
          // The box is checked only when visible. WriteValue pushes the value into the bound
          // source immediately, so the preference asserted below sees it.
          emPdf.Checked = emPdf.Visible;
          foreach (Binding b in emPdf.DataBindings) b.WriteValue();
          // Armed before btAnexarArquivos, so the file dialog returns anexo.
          Tela.EscolheArquivo(anexo);
          f.Campo<Button>("btAnexarArquivos").PerformClick();
          f.Campo<Button>("btOk").PerformClick();
        });
        respondeMensagens(mensagens, DialogResult.OK);
        clica("btEnviarPorEmail");
        Assert.Equal("Concluído!", mensagens.Single());

        var enviada = caixa.Mensagens.Single();
        // Recipients arrive in RCPT TO order.
        Assert.Equal(new[] { "nfe@valedoiguacu.coop.br", "contas@valedoiguacu.coop.br" }, enviada.Destinatarios);
        Assert.Equal("Nota fiscal de serviços 512 - QUATEVEL PONTA GROSSA", enviada.Assunto);
        var pdf = enviada.Anexos.Single(a => a.nome.EndsWith(".pdf"));
        using (var documento = PdfSharp.Pdf.IO.PdfReader.Open(new MemoryStream(pdf.conteudo), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
          Assert.Equal("NFS-e 512", documento.Info.Title);
        // The text file may arrive with a UTF-8 byte order mark, which is stripped before
        // comparing.
        Assert.Equal("Condições de pagamento", Encoding.UTF8.GetString(enviada.Anexos.Single(a => a.nome == "condicoes.txt").conteudo).TrimStart('\uFEFF'));
      }
      Assert.Equal("True", Login.GetPreferencia("AnexarNotasFiscaisDeServicosEmPdf"));
      Assert.Contains(Banco.Transacoes, t => t.IdObjeto == 10 && t.Operacao == "Envio por e-mail" && t.Descricao.Contains("condicoes.txt"));
      Assert.True(Tela.MensagensInesperadas.Count == 0, string.Join("\n", Tela.MensagensInesperadas));
    }

    [Fact]
    public void GradeVaziaRecebeOFocoEIncluirVerificaAEmpresaEscolhidaENaoADaArvore() {
      abreTela();
      var arvore = tela.Campo<TreeView>("treeView");
      // Company 4's first child node is selected, and the grid is expected to be empty.
      arvore.SelectedNode = arvore.Nodes[0].Nodes.Cast<TreeNode>().Single(n => (int)n.Tag == 4).Nodes[0];
      Assert.Empty(linhas);
      // Focus moves away and back, so the assertion checks that the empty grid accepts focus.
      arvore.Focus();
      grid.Focus();
      Assert.True(grid.Focused);

      // A árvore no mês de uma empresa da Elotech (que pede a natureza da operação); a escolhida emite sem plataforma.
      string empresaNoEditor = null;
      // Note 9's month fixes the tree's company. The selector then chooses another company, and
      // the editor must show the chosen one.
      seleciona(9);
      Tela.QuandoAbrir<GRBase.selecao.Views.SelecaoDeEmpresaView>(f => f.Seleciona("CASCAVEL"));
      Tela.QuandoAbrir<NotaFiscalDeServicosView>(ed => {
        empresaNoEditor = ed.Campo<TextBox>("tbNomeDaEmpresa").Text;
        ed.Campo<Button>("btCancelar").PerformClick();
      });
      clica("btIncluir");
      Assert.Equal("QUATEVEL CASCAVEL", empresaNoEditor);
      // The chosen company has no municipal operation nature set, yet inclusion went ahead without
      // asking for one.
      Assert.Null(Banco.Empresas.Single(e => e.Id == 9).NaturezaTributacaoMunicipal);
      Assert.True(Tela.MensagensInesperadas.Count == 0, string.Join("\n", Tela.MensagensInesperadas));
    }

    /// <summary>O que a tela do lançamento mostra: origem, somente leitura, os valores das partidas, se todas têm as duas contas
    /// e os totais.</summary>
    private static (string origem, bool somenteLeitura, decimal[] valores, bool comContas, string totais) lancamento(LancamentoContabilView f) {
      var partidas = f.Campo<DataGridView>("grid");
      var linhas = partidas.Rows.Cast<DataGridViewRow>().ToList();
      // Read-only means the grid is read-only and OK is hidden.
      return (f.Campo<TextBox>("tbOrigem").Text, partidas.ReadOnly && !f.Campo<Button>("btOk").Visible,
              linhas.Select(r => Convert.ToDecimal(r.Cells["Valor"].Value)).ToArray(),
              linhas.All(r => !string.IsNullOrEmpty(r.Cells["ContaDebito"].Value as string) && !string.IsNullOrEmpty(r.Cells["ContaCredito"].Value as string)),
              f.Campo<Label>("lbTotais").Text);
    }

    /// <summary>
    /// Both totals are the same plain sum, since each row carries one value on both sides. For
    /// example, 1000 and 50 give 1.050,00 on each side in pt-BR.
    /// </summary>
    private static string totais(decimal[] valores) => $"Total a débito: {valores.Sum():#,##0.00}    Total a crédito: {valores.Sum():#,##0.00}";

    [Fact]
    public void ContabilizacaoDaReceitaSomenteLeituraEDosImpostosDepoisDeFaturar() {
      // Function 252 is removed and the session reopened so the change takes effect. The revenue
      // entry opened this way must be read-only.
      Banco.Usuario.Funcoes.Remove(252);
      Login.AbreSessao();
      abreTela();
      var mensagens = new List<string>();
      seleciona(10);
      respondeMensagens(mensagens, DialogResult.OK, DialogResult.OK);
      clica("mnConsultarContabilizacaoDaReceita");
      clica("mnConsultarContabilizacaoDosImpostos");
      // Before billing, both consultations answer that the document is not posted.
      Assert.Equal(new[] { "Documento não contabilizado!", "Documento não contabilizado!" }, mensagens);
      Assert.Equal((512, (int?)null), (gravada(10).NumeroDaNota, gravada(10).IdFatura));

      mensagens.Clear();
      respondeMensagens(mensagens, DialogResult.Yes);
      clica("mnFaturar");
      Assert.Equal("Confirma o faturamento?", mensagens.Single());
      var nota = gravada(10);
      Assert.NotNull(nota.IdFatura);
      (string origem, bool somenteLeitura, decimal[] valores, bool comContas, string totais) receita = default, impostos = default;
      seleciona(10);
      Tela.QuandoAbrir<LancamentoContabilView>(f => {
        receita = lancamento(f);
        f.Campo<Button>("btCancelar").PerformClick();
      });
      clica("mnConsultarContabilizacaoDaReceita");
      Assert.Equal(("NotaFiscalDeServicosReceita 10", true), (receita.origem, receita.somenteLeitura));
      // Revenue rows are the services total, then each withheld tax above zero in Impostos order.
      Assert.Equal(new[] { nota.ValorTotalDosServicos }.Concat(nota.Impostos.Where(i => i.ValorRetido > 0).Select(i => i.ValorRetido)), receita.valores);
      Assert.Equal((true, totais(receita.valores)), (receita.comContas, receita.totais));

      // 252 is restored and the session reopened before the tax entry, which must be editable.
      Banco.Usuario.Funcoes.Add(252);
      Login.AbreSessao();
      seleciona(10);
      Tela.QuandoAbrir<LancamentoContabilView>(f => {
        impostos = lancamento(f);
        f.Campo<Button>("btCancelar").PerformClick();
      });
      clica("mnConsultarContabilizacaoDosImpostos");
      Assert.Equal(("NotaFiscalDeServicosImpostos 10", false), (impostos.origem, impostos.somenteLeitura));
      Assert.Equal(nota.Impostos.Where(i => i.ValorDevido > 0).Select(i => i.ValorDevido), impostos.valores);
      Assert.Equal((true, totais(impostos.valores)), (impostos.comContas, impostos.totais));
      Assert.True(Tela.MensagensInesperadas.Count == 0, string.Join("\n", Tela.MensagensInesperadas));
    }

    [Fact]
    public void GerarArquivoDeRemessaComAsContasAReceberDaNotaERecusaLiquidadasEVencidas() {
      // Note 4's due date moves 20 days ahead so its receivable is still to come. Note 9 is billed
      // too, and its receivable is already overdue and unpaid, as asserted.
      gravada(4).DataDeVencimento = DateTime.Today.AddDays(20);
      Servicos.FaturaNotaFiscalDeServicos(Login.SessionId, new List<int> { 4, 9 });
      var vencida = Banco.Faturas.Single(f => f.Id == gravada(9).IdFatura).ContasAReceber.Single();
      Assert.True(vencida.DataVencimento < DateTime.Today && vencida.SaldoAReceber == vencida.Valor);
      abreTela();
      var mensagens = new List<string>();
      // Note 1 is refused as already settled and note 9 as overdue, in that order.
      seleciona(1);
      respondeMensagens(mensagens, DialogResult.OK);
      clica("mnGerarArquivoDeRemessa");
      seleciona(9);
      respondeMensagens(mensagens, DialogResult.OK);
      clica("mnGerarArquivoDeRemessa");
      Assert.Equal(new[] {
        "Para esta operação selecione apenas contas a receber ainda não liquidadas!",
        "Para esta operação selecione apenas contas a receber a vencer!" }, mensagens);

      var pasta = pastaNova();
      var conta = Banco.Faturas.Single(f => f.Id == gravada(4).IdFatura).ContasAReceber.Single();
      string[] documentos = null;
      mensagens.Clear();
      seleciona(4);
      Tela.QuandoAbrir<GeracaoDeArquivoDeRemessaView>(f => {
        documentos = f.Campo<DataGridView>("grid").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Documento"].Value).ToArray();
        f.Campo<TextBox>("tbPasta").Text = pasta;
        // The box is armed inside the handler, before OK generates the file.
        respondeMensagens(mensagens, DialogResult.OK);
        f.Campo<Button>("btOk").PerformClick();
      });
      clica("mnGerarArquivoDeRemessa");
      Assert.Equal(new[] { conta.Documento }, documentos);
      var arquivo = Directory.GetFiles(pasta, "*.rem").Single();
      Assert.Equal("Arquivo de remessa gerado em " + arquivo, mensagens.Single());
      var remessa = File.ReadAllLines(arquivo);
      // Three fixed-width lines of 400 characters: a header, one detail and a trailer.
      Assert.Equal(3, remessa.Length);
      Assert.All(remessa, l => Assert.Equal(400, l.Length));
      Assert.StartsWith("01REMESSA01COBRANCA", remessa[0]);
      Assert.StartsWith("10211222333000181", remessa[1]);
      // The due date as ddMMyy, then the balance in cents padded to 13 digits. For example,
      // 1.234,56 becomes 123456 and then 0000000123456.
      Assert.Contains(conta.DataVencimento.ToString("ddMMyy") + (conta.SaldoAReceber * 100).ToString("0").PadLeft(13, '0'), remessa[1]);
      // The trailer carries the same padded cents total after its fixed prefix.
      Assert.StartsWith("9000001" + (conta.SaldoAReceber * 100).ToString("0").PadLeft(13, '0'), remessa[2]);
      Assert.True(Tela.MensagensInesperadas.Count == 0, string.Join("\n", Tela.MensagensInesperadas));
    }
  }

  /// <summary>Um servidor SMTP mínimo em 127.0.0.1:2525, para onde aponta a conta de e-mail da semente: aceita cada mensagem e
  /// guarda os destinatários, o assunto e os anexos.</summary>
  internal sealed class CaixaDeCorreio : IDisposable {
    /// <summary>
    /// Code page 28591 is ISO-8859-1, which maps every byte to the char of the same value, so raw
    /// bytes survive the trip through strings.
    /// </summary>
    private static readonly Encoding latin1 = Encoding.GetEncoding(28591);
    private readonly TcpListener ouvinte = new TcpListener(IPAddress.Loopback, 2525);
    private readonly List<Mensagem> recebidas = new List<Mensagem>();

    public class Mensagem {
      public readonly List<string> Destinatarios = new List<string>();
      public string Texto;

      /// <summary>
      /// Takes the Subject line plus any folded continuation lines starting with a space or tab,
      /// then decodes it.
      /// </summary>
      public string Assunto => decodifica(Regex.Match(Texto, @"^Subject:(.*(?:\r\n[ \t].*)*)", RegexOptions.Multiline).Groups[1].Value);

      /// <summary>As partes com nome de arquivo, decodificadas.</summary>
      public List<(string nome, byte[] conteudo)> Anexos {
        get {
          var anexos = new List<(string, byte[])>();
          // Every boundary parameter in the message is used, so parts inside nested multiparts are
          // found too. Parts with no name parameter, such as a body or an inner container, are
          // skipped.
          foreach (Match fronteira in Regex.Matches(Texto, "boundary=\"?([^\";\r\n]+)\"?", RegexOptions.IgnoreCase))
            foreach (var parte in Texto.Split(new[] { "--" + fronteira.Groups[1].Value }, StringSplitOptions.None).Skip(1)) {
              var fim = parte.IndexOf("\r\n\r\n", StringComparison.Ordinal);
              if (fim < 0) continue;
              var cabecalhos = parte.Substring(0, fim);
              var nome = Regex.Match(cabecalhos, "name=\"?([^\";\r\n]+)\"?", RegexOptions.IgnoreCase);
              if (!nome.Success) continue;
              var corpo = parte.Substring(fim + 4);
              // If "base64" appears anywhere in the headers, the body is base64-decoded after
              // removing whitespace. Otherwise its Latin-1 chars are the bytes, minus trailing
              // line breaks.
              anexos.Add((decodifica(nome.Groups[1].Value), cabecalhos.IndexOf("base64", StringComparison.OrdinalIgnoreCase) >= 0
                ? Convert.FromBase64String(Regex.Replace(corpo, @"\s", ""))
                : latin1.GetBytes(corpo.TrimEnd('\r', '\n'))));
            }
          return anexos;
        }
      }

      private static string decodifica(string texto) =>
        Regex.Replace(texto.Replace("\r\n", ""), @"=\?([^?]+)\?([BQ])\?([^?]*)\?=\s*", m => {
          var codificacao = Encoding.GetEncoding(m.Groups[1].Value);
          if (m.Groups[2].Value.ToUpperInvariant() == "B") return codificacao.GetString(Convert.FromBase64String(m.Groups[3].Value));
          // For Q, underscores become spaces and =XX pairs become chars 0–255. Latin-1 turns those
          // back into bytes for the declared charset, so =C3=A7 under UTF-8 gives ç.
          var bytes = Regex.Replace(m.Groups[3].Value.Replace('_', ' '), "=([0-9A-Fa-f]{2})", h => ((char)Convert.ToByte(h.Groups[1].Value, 16)).ToString());
          return codificacao.GetString(latin1.GetBytes(bytes));
        }, RegexOptions.IgnoreCase).Trim();
    }

    public CaixaDeCorreio() {
      // Start is retried every 500 ms. At attempt 60 the filter turns false and the exception
      // escapes, after about 30 seconds of waiting.
      for (var tentativa = 0; ; tentativa++) {
        try {
          ouvinte.Start();
          break;
        }
        catch (SocketException) when (tentativa < 60) {
          Thread.Sleep(500); // outra execução de testes pode estar com a porta
        }
      }
      // A background thread, so it does not keep the process alive.
      new Thread(atende) { IsBackground = true }.Start();
    }

    public List<Mensagem> Mensagens {
      // Returns a copy taken under the lock, because the server thread adds messages while tests
      // read them.
      get { lock (recebidas) return recebidas.ToList(); }
    }

    /// <summary>
    /// Clients are served one at a time. Stopping the listener makes the pending accept throw,
    /// which the catches turn into the end of the loop.
    /// </summary>
    private void atende() {
      try {
        while (true)
          using (var cliente = ouvinte.AcceptTcpClient())
            conversa(cliente.GetStream());
      }
      catch (SocketException) { }
      catch (ObjectDisposedException) { }
      catch (InvalidOperationException) { }
    }

    private void conversa(NetworkStream rede) {
      var leitor = new StreamReader(rede, latin1);
      var escritor = new StreamWriter(rede, latin1) { NewLine = "\r\n", AutoFlush = true };
      // A new Mensagem follows each DATA, so the next mail starts with no recipients.
      var atual = new Mensagem();
      escritor.WriteLine("220 127.0.0.1 ESMTP");
      for (string linha; (linha = leitor.ReadLine()) != null;) {
        var comando = linha.ToUpperInvariant();
        if (comando.StartsWith("QUIT")) {
          escritor.WriteLine("221 Bye");
          return;
        }
        if (comando.StartsWith("DATA")) {
          escritor.WriteLine("354 End data with <CR><LF>.<CR><LF>");
          var texto = new StringBuilder();
          // Reading stops at the lone "." line or when the stream ends. A leading dot is removed,
          // undoing SMTP dot-stuffing.
          for (string l; (l = leitor.ReadLine()) != null && l != ".";)
            texto.Append(l.StartsWith(".") ? l.Substring(1) : l).Append("\r\n");
          atual.Texto = texto.ToString();
          lock (recebidas) recebidas.Add(atual);
          atual = new Mensagem();
          escritor.WriteLine("250 OK");
          continue;
        }
        // The address is taken from the line in its original case, after the 8 characters of "RCPT
        // TO:", with angle brackets trimmed. Every other command, such as EHLO or MAIL FROM, just
        // gets 250 OK.
        if (comando.StartsWith("RCPT TO:")) atual.Destinatarios.Add(linha.Substring(8).Trim().Trim('<', '>'));
        escritor.WriteLine("250 OK");
      }
    }

    public void Dispose() => ouvinte.Stop();
  }
}
