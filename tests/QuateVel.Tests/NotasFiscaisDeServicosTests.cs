using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using GRBase.cadastro.Views;
using GRBase.components;
using GRBase.generico;
using GRBase.generico.Views;
using GRBase.Interfaces;
using GRBase.selecao;
using GRBase.selecao.Views;
using GRBase.servicos.Views;
using QuateVel.Interfaces;
using QuateVel.ViewModels;
using QuateVel.Views;
using WebserviceClients.Rest;
using WebserviceClients.Servidor;
using Xunit;
using NotaVM = QuateVel.ViewModels.NotasFiscaisDeServicosViewModel.NotaVM;
using SumarioVM = QuateVel.ViewModels.NotasFiscaisDeServicosViewModel.SumarioVM;

namespace QuateVel.Tests {
  /// <summary>A tela "Notas fiscais de serviços" aberta do menu: a árvore de empresa/ano/mês, as notas do mês e o editor.</summary>
  public class NotasFiscaisDeServicosTests : IDisposable {
    private const string Matriz = "QUATEVEL MATRIZ";
    /// <summary>
    /// xUnit builds a new class instance for each test, so every test opens its own program window.
    /// </summary>
    private readonly FPrincipal principal = Tela.AbrePrograma();
    /// <summary>
    /// Readonly, unlike the debit-note tests: this screen is never reopened into these fields, and
    /// the column test keeps the reopened form in a local.
    /// </summary>
    private readonly NotasFiscaisDeServicosView tela;
    private readonly DataGridView grid;
    private readonly TreeView arvore;

    public NotasFiscaisDeServicosTests() {
      tela = principal.AbreTela<NotasFiscaisDeServicosView>("Notas fiscais de serviços");
      grid = tela.Campo<DataGridView>("grid");
      arvore = tela.Campo<TreeView>("treeView");
    }

    public void Dispose() => principal.Close();

    /// <summary>
    /// The cast succeeds for the summary row too, so SumarioVM is assignable to NotaVM; the order
    /// is the grid's current order.
    /// </summary>
    private NotaVM[] linhas => grid.Rows.Cast<DataGridViewRow>().Select(r => (NotaVM)r.DataBoundItem).ToArray();

    /// <summary>
    /// The total row is excluded by its runtime type.
    /// </summary>
    private int[] ids => linhas.Where(l => !(l is SumarioVM)).Select(l => l.Nota.Id).ToArray();

    private NotaVM linha(int id) => linhas.Single(l => !(l is SumarioVM) && l.Nota.Id == id);

    /// <summary>
    /// Uses Single, so it throws for a missing note.
    /// </summary>
    private static NotaFiscalDeServicosDTO gravada(int id) => Banco.NotasFiscaisDeServicos.Single(n => n.Id == id);

    private TreeNode[] filhos(TreeNode no) => no.Nodes.Cast<TreeNode>().ToArray();

    /// <summary>Clica o mês da empresa na árvore.</summary>
    private void abreMes(string empresa, int ano, int mes) {
      // Walks root, company, year (four digits) and month (two digits, so 12 becomes "12"); any
      // missing node makes Single throw.
      var noEmpresa = filhos(arvore.Nodes[0]).Single(n => n.Text == empresa);
      var noAno = filhos(noEmpresa).Single(n => n.Text == ano.ToString("0000"));
      arvore.SelectedNode = filhos(noAno).Single(n => n.Text == mes.ToString("00"));
    }

    /// <summary>
    /// Row indexes are taken from the current order, so this must run after any sort, filter or
    /// reload that moves rows.
    /// </summary>
    private void seleciona(params int[] idsDasNotas) =>
      DataGridFacilities.SelectRows(grid, linhas.Select((l, i) => (l, i)).Where(x => !(x.l is SumarioVM) && idsDasNotas.Contains(x.l.Nota.Id)).Select(x => x.i));

    private T campo<T>(Form f, string nome) => f.Campo<T>(nome);

    private void menu(string nome) => tela.Campo<ToolStripMenuItem>(nome).PerformClick();

    private void botao(string nome) => tela.Campo<ToolStripButton>(nome).PerformClick();

    [Fact]
    public void AArvoreMostraEmpresasAnosEMesesEOMesListaSuasNotasComOTotal() {
      var raiz = arvore.Nodes.Cast<TreeNode>().Single();
      Assert.Equal("Notas emitidas", raiz.Text);
      // Eight companies, sorted alphabetically by name.
      Assert.Equal(new[] { "QUATEVEL CASCAVEL", "QUATEVEL CRICIUMA", "QUATEVEL FILIAL CURITIBA", "QUATEVEL GUARAPUAVA", "QUATEVEL JOINVILLE",
                           "QUATEVEL MARINGA", Matriz, "QUATEVEL PONTA GROSSA" }, filhos(raiz).Select(n => n.Text));
      var anos = filhos(filhos(raiz).Single(n => n.Text == Matriz));
      Assert.Equal("2026", Assert.Single(anos).Text);
      // Only months that have notes appear under the year.
      Assert.Equal(new[] { "01", "02", "10", "11", "12" }, filhos(anos[0]).Select(n => n.Text));
      // The grid is empty until a month is chosen.
      Assert.Empty(linhas);

      abreMes(Matriz, 2026, 12);
      Assert.Equal(new[] { 5, 6 }, ids);
      Assert.Equal("TRANSPORTADORA RIO NEGRO S/A", linha(6).NomeDoCliente);
      var total = Assert.IsType<SumarioVM>(linhas.Last());
      // Gross 1600 + 3400 = 5000; net 1600 + 3122.90 = 4722.90, note 6 losing 277.10 to
      // retentions.
      Assert.Equal((1600m + 3400m, 1600m + 3122.90m), (total.ValorTotalBruto, total.ValorTotalLiquido));

      abreMes(Matriz, 2026, 10);
      Assert.Equal(new[] { 3 }, ids);
      Assert.Equal(new DateTime(2026, 10, 8), linha(3).DataDoCancelamento);
      // October's only note is cancelled, and the summary's gross total is 0.
      Assert.Equal(0m, linhas.Last().ValorTotalBruto);

      // Unlike the debit-note screen, selecting a year node empties the grid instead of listing
      // the year.
      arvore.SelectedNode = anos[0];
      Assert.Empty(linhas);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void IncluirEscolheAEmpresaEditaANotaGravaEAArvoreVaiAoMesDaNota() {
      // The company picker is answered with part of the name.
      Tela.QuandoAbrir<SelecaoDeEmpresaView>(f => f.Seleciona("FILIAL CURITIBA"));
      string empresaNoEditor = null;
      Tela.QuandoAbrir<NotaFiscalDeServicosView>(ed => {
        empresaNoEditor = campo<TextBox>(ed, "tbNomeDaEmpresa").Text;
        Tela.QuandoAbrir<FSelecionaClienteFornecedor>(f => f.Seleciona("vale do iguacu"));
        campo<Button>(ed, "btSelecionarCliente").PerformClick();
        campo<ComboBox>(ed, "cbServicoISS").SelectedValue = 2;
        // Digita types into the control; the date is given as day/month/year.
        campo<DateTextBox>(ed, "tbDataDeVencimento").TextBox.Digita("28/12/2026");
        campo<TextBox>(ed, "tbDiscriminacaoDosServicos").Digita("CONSULTORIA EM GESTAO DE FROTAS - DEZEMBRO/2026");
        campo<Control>(ed, "tbValorTotalDosServicos").Digita("1000,00");
        // Revenue account 301 becomes the single revenue line of the saved note.
        campo<ComboBox>(ed, "cbContaDeReceita").SelectedValue = 301;
        campo<Button>(ed, "btOk").PerformClick();
      });
      tela.Chama("view_KeyDown", tela, new KeyEventArgs(Keys.Insert));

      Assert.Equal("QUATEVEL FILIAL CURITIBA", empresaNoEditor);
      var nova = Banco.NotasFiscaisDeServicos.Single(n => n.Id == 16);
      // The new note takes id 16; it gets RPS number 3 and series "1".
      Assert.Equal((2, 11, 1000m, 3, "1"), (nova.IdEmpresa, nova.IdCliente, nova.ValorTotalDosServicos, nova.NumeroDoRPS, nova.Serie));
      Assert.Equal((2, 301), (nova.IdServicoISS.Value, nova.Receitas.Single().IdContaContabil));
      var mes = arvore.SelectedNode;
      var hoje = DateTime.Today;
      Assert.Equal((hoje.Month.ToString("00"), hoje.Year.ToString(), "QUATEVEL FILIAL CURITIBA"), (mes.Text, mes.Parent.Text, mes.Parent.Parent.Text));
      // The expected list is rebuilt from Banco for company 2 in today's month, so the check holds
      // on any date.
      var doMes = Banco.NotasFiscaisDeServicos.Where(n => n.IdEmpresa == 2 && n.DataDeEmissao.Year == hoje.Year && n.DataDeEmissao.Month == hoje.Month).ToList();
      Assert.Equal(doMes.Select(n => n.Id), ids);
      // The new note is the only selected row after the save.
      Assert.Equal(16, ((NotaVM)grid.SelectedRows.Cast<DataGridViewRow>().Single().DataBoundItem).Nota.Id);
      Assert.Equal(doMes.Sum(n => n.ValorTotalDosServicos), linhas.Last().ValorTotalBruto);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void IncluirComClienteSemMunicipioNoModoFrotaSemAContaDeFrotasParametrizada() {
      // Turns on the fleet mode, empties the fleet revenue account parameter and removes client
      // 11's municipality.
      Banco.Parametros.Single(p => p.Nome == "JMK_CUSTOMIZACAO_COMPRAS").Valor = "true";
      Banco.Parametros.Single(p => p.Nome == "CONTA_CONTABIL_RECEITAS_GESTAO_DE_FROTAS").Valor = "";
      Banco.ClientesFornecedores.Single(c => c.Id == 11).Municipio = null;
      // Both caches are refreshed so the editor sees the changed parameter and client.
      Cache.ParametroDeSistemaCache.Atualiza();
      Cache.ClienteFornecedorCache.Atualiza();
      Tela.QuandoAbrir<SelecaoDeEmpresaView>(f => f.Seleciona("FILIAL CURITIBA"));
      NotaFiscalDeServicosDTO editada = null;
      Tela.QuandoAbrir<NotaFiscalDeServicosView>(ed => {
        // Keeps a reference to the editor's note object, so the values remain readable after
        // cancelling.
        editada = ed.Campo<NotaFiscalDeServicosViewModel>("viewModel").Nota;
        Tela.QuandoAbrir<FSelecionaClienteFornecedor>(f => f.Seleciona("vale do iguacu"));
        campo<Button>(ed, "btSelecionarCliente").PerformClick();
        campo<Control>(ed, "tbValorTotalDosServicos").Digita("1000,00");
        // Cancelled, so nothing is saved; the checks look only at the edited object.
        campo<Button>(ed, "btCancelar").PerformClick();
      });
      tela.Chama("view_KeyDown", tela, new KeyEventArgs(Keys.Insert));

      Assert.Equal(("COOPERATIVA VALE DO IGUACU", null), (editada.NomeDoCliente, editada.MunicipioDoCliente));
      // With the account parameter empty, the single revenue line has account 0 and carries the
      // whole 1000,00.
      Assert.Equal(new[] { "0 1000,00" }, editada.Receitas.Select(r => $"{r.IdContaContabil} {r.Valor:0.00}"));
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void GerarDaFilaComModeloSemEditarPedeOsParametrosEIncluiOsRpsDeUmaVez() {
      // Turns on the parameter under which the generation flow asks for a description model.
      Banco.Parametros.Single(p => p.Nome == "DORNEVO_FATURAMENTO_POR_EMPENHO").Valor = "true";
      Facilities.Caches.Cache.ParametroDeSistemaCache.Atualiza();
      // Services 6 and 7 get a department name, which the chosen model puts into the description.
      foreach (var f in Banco.Faturaveis.Where(f => f.Id == 6 || f.Id == 7)) f.NomeDoDepartamento = "FROTA LEVE";
      Tela.QuandoAbrir<SelecaoDeEmpresaView>(f => f.Seleciona(Matriz));
      Tela.QuandoAbrir<GRBase.selecao.FSelecionaMultiplosItens>(f => {
        var lista = f.Campo<CheckedListBox>("lista");
        // Checks the model whose label contains "FROTA POR DEPARTAMENTO".
        lista.SetItemChecked(lista.Items.IndexOf(lista.Items.Cast<object>().First(i => i.ToString().Contains("FROTA POR DEPARTAMENTO"))), true);
        f.Campo<Button>("btOk").PerformClick();
      });
      Tela.QuandoAbrir<ServicosAFaturarView>(f => {
        campo<NumericUpDown>(f, "nuNumeroDeMeses").Value = 3;
        // Rows are selected through their bound Linha objects rather than through grid clicks.
        foreach (var l in campo<DataGridView>(f, "grid").Rows.Cast<DataGridViewRow>().Select(r => (ServicosAFaturarView.Linha)r.DataBoundItem))
          l.Selecionado = l.Item.Id == 6 || l.Item.Id == 7;
        // With editing off, notes are created without opening an editor for each one.
        campo<CheckBox>(f, "ckEditarNotas").Checked = false;
        campo<Button>(f, "btOk").PerformClick();
      });
      var mensagens = new List<string>();
      Tela.QuandoAbrir<ParametrosParaNotasFiscaisDeServicosView>(f => {
        // Registered inside the handler so that the message raised by the first OK, given without
        // a service code, is answered and recorded.
        Tela.RespondeMensagem(DialogResult.OK, mensagens);
        campo<Button>(f, "btOk").PerformClick();
        // After the refusal, service 3 is chosen and OK is pressed again.
        campo<ComboBox>(f, "cbServicoISS").SelectedValue = 3;
        campo<Button>(f, "btOk").PerformClick();
      });
      botao("btIncluirAPartirDaFila");

      Assert.Equal("Código da atividade não informamdo!", mensagens.Single().Trim());

      var novas = Banco.NotasFiscaisDeServicos.Where(n => n.Id > 15).ToList();
      // Services 6 and 7 end up as items across the new notes, whatever the number of notes.
      Assert.Equal(new[] { 6, 7 }, novas.SelectMany(n => n.Itens).Select(i => i.IdFaturavel.Value).OrderBy(i => i));
      Assert.All(novas, n => Assert.Equal(3, n.IdServicoISS.Value));
      Assert.All(novas, n => Assert.Contains("Serviços de manutenção da frota do departamento FROTA LEVE", n.DiscriminacaoDosServicos));
      Assert.All(new[] { 6, 7 }, id => Assert.Equal("Faturado", Banco.Faturaveis.Single(f => f.Id == id).Situacao));
      // The chosen service is saved in the user's preferences as "3".
      Assert.Equal("3", Banco.Usuario.Preferencias["ID_SERVICO_ISS"]);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void GerarDaFilaEditaCadaNotaGeradaEOsServicosFaturadosDeixamAFila() {
      Tela.QuandoAbrir<SelecaoDeEmpresaView>(f => f.Seleciona(Matriz));
      string[] naFila = null;
      Tela.QuandoAbrir<ServicosAFaturarView>(f => {
        campo<NumericUpDown>(f, "nuNumeroDeMeses").Value = 3;
        var linhasDaFila = campo<DataGridView>(f, "grid").Rows.Cast<DataGridViewRow>().Select(r => (ServicosAFaturarView.Linha)r.DataBoundItem).ToList();
        naFila = linhasDaFila.Select(l => l.Descricao).ToArray();
        // Only services 6 and 7 are selected out of the five queued lines.
        foreach (var l in linhasDaFila) l.Selecionado = l.Item.Id == 6 || l.Item.Id == 7;
        // With consolidation off, each selected service gets its own note and so its own editor.
        campo<CheckBox>(f, "ckConsolidarNotasDoMesmoSacado").Checked = false;
        campo<Button>(f, "btOk").PerformClick();
      });
      var editadas = new List<(string discriminacao, int? servico)>();
      // The first editor records its description and service, sets service 3, then registers the
      // handler for the next editor before pressing OK.
      Tela.QuandoAbrir<NotaFiscalDeServicosView>(ed => {
        editadas.Add((campo<TextBox>(ed, "tbDiscriminacaoDosServicos").Text, ed.Campo<NotaFiscalDeServicosViewModel>("viewModel").IdServicoISS));
        campo<ComboBox>(ed, "cbServicoISS").SelectedValue = 3;
        Tela.QuandoAbrir<NotaFiscalDeServicosView>(segundo => {
          editadas.Add((campo<TextBox>(segundo, "tbDiscriminacaoDosServicos").Text, segundo.Campo<NotaFiscalDeServicosViewModel>("viewModel").IdServicoISS));
          campo<Button>(segundo, "btOk").PerformClick();
        }, segundo => segundo != ed);
        campo<Button>(ed, "btOk").PerformClick();
      });
      botao("btIncluirAPartirDaFila");

      Assert.Equal(new[] { "CONSULTORIA EMPRESARIAL MENSAL - PARCELA 03/2026", "CONSULTORIA EMPRESARIAL MENSAL - PARCELA 04/2026",
                           "TREINAMENTO DE EQUIPE - PARCELA 03/2025", "MANUTENCAO PREVENTIVA DA FROTA - PARCELA 11/2026",
                           "MANUTENCAO PREVENTIVA DA FROTA - PARCELA 02/2027" }, naFila);
      Assert.Equal(2, editadas.Count);
      Assert.Contains("PARCELA 11/2026", editadas[0].discriminacao);
      // The first editor starts with no service; the second starts with 3, the value chosen in the
      // first.
      Assert.Null(editadas[0].servico);
      Assert.Contains("PARCELA 02/2027", editadas[1].discriminacao);
      Assert.Equal(3, editadas[1].servico);

      var novas = Banco.NotasFiscaisDeServicos.Where(n => n.Id > 15).ToList();
      Assert.Equal(new[] { 6, 7 }, novas.Select(n => n.Itens.Single().IdFaturavel.Value));
      // Both notes are for company 1, client 13 and 1700, with service 3.
      Assert.All(novas, n => Assert.Equal((1, 13, 1700m, 3), (n.IdEmpresa, n.IdCliente, n.ValorTotalDosServicos, n.IdServicoISS.Value)));
      foreach (var item in novas.Select(n => n.Itens.Single())) {
        var f = Banco.Faturaveis.Single(x => x.Id == item.IdFaturavel);
        // Each service is marked as invoiced and points back to the item created for it.
        Assert.Equal(("Faturado", item.Id), (f.Situacao, f.IdItemDeNotaFiscal.Value));
      }
      Assert.Equal(("12", Matriz), (arvore.SelectedNode.Text, arvore.SelectedNode.Parent.Parent.Text));
      // The new notes follow notes 5 and 6 in the December list.
      Assert.Equal(new[] { 5, 6 }.Concat(novas.Select(n => n.Id)), ids);
      // The queue dialog stores its options as JSON in the user preferences, including the
      // consolidation flag.
      Assert.Contains("\"IsConsolidarNotasDoMesmoSacado\":false", Banco.Usuario.Preferencias["PreferenciasDeServicosAFaturar"]);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void AlterarPeloBotaoPorF2EPorDuploCliqueGravaANota() {
      abreMes(Matriz, 2026, 12);
      seleciona(6);
      Tela.QuandoAbrir<NotaFiscalDeServicosView>(ed => {
        campo<TextBox>(ed, "tbDiscriminacaoDosServicos").Digita("MANUTENCAO DA FROTA PESADA - NOVEMBRO/2026");
        campo<Button>(ed, "btOk").PerformClick();
      });
      // The toolbar button opens note 6 for editing.
      botao("btAlterar");
      Assert.Equal("MANUTENCAO DA FROTA PESADA - NOVEMBRO/2026", gravada(6).DiscriminacaoDosServicos);

      seleciona(5);
      Tela.QuandoAbrir<NotaFiscalDeServicosView>(ed => {
        campo<DateTextBox>(ed, "tbDataDeVencimento").TextBox.Digita("30/12/2026");
        campo<Button>(ed, "btOk").PerformClick();
      });
      // F2 reaches the same edit path through the form's key handler.
      tela.Chama("view_KeyDown", tela, new KeyEventArgs(Keys.F2));
      Assert.Equal(new DateTime(2026, 12, 30), gravada(5).DataDeVencimento);

      seleciona(6);
      Tela.QuandoAbrir<NotaFiscalDeServicosView>(ed => {
        campo<Control>(ed, "tbValorTotalDosServicos").Digita("3600,00");
        campo<Button>(ed, "btOk").PerformClick();
      });
      // Double-clicks column 1 of the current row, which was set by seleciona.
      tela.Chama("grid_CellDoubleClick", grid, new DataGridViewCellEventArgs(1, grid.CurrentCell.RowIndex));
      Assert.Equal(3600m, gravada(6).ValorTotalDosServicos);
      Assert.Equal(3600m, linha(6).ValorTotalBruto);
      // The summary follows the edit: 1600 + 3600 = 5200.
      Assert.Equal(1600m + 3600m, linhas.Last().ValorTotalBruto);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void NotaCanceladaOuJaConvertidaAbreSomenteParaLeitura() {
      var vistas = new List<string>();
      // Registers a handler that checks the three read-only signs, then types text and cancels, so
      // any save would show up in the stored note.
      void respondeEmConsulta() => Tela.QuandoAbrir<NotaFiscalDeServicosView>(ed => {
        var somenteLeitura = campo<TextBox>(ed, "tbDiscriminacaoDosServicos").ReadOnly && !campo<Button>(ed, "btOk").Enabled
                             && campo<Button>(ed, "btCancelar").Text == "Fechar";
        vistas.Add($"{ed.Campo<NotaFiscalDeServicosViewModel>("viewModel").Nota.Id}:{somenteLeitura}");
        campo<TextBox>(ed, "tbDiscriminacaoDosServicos").Digita("NAO GRAVA");
        campo<Button>(ed, "btCancelar").PerformClick();
      });

      abreMes(Matriz, 2026, 10);
      seleciona(3);
      respondeEmConsulta();
      // Note 3 is the cancelled October note, opened through the consult command.
      menu("mnConsultarNota");

      abreMes(Matriz, 2026, 11);
      seleciona(4);
      respondeEmConsulta();
      // Note 4 is opened through Alterar and still comes up read-only.
      botao("btAlterar");

      Assert.Equal(new[] { "3:True", "4:True" }, vistas);
      Assert.NotEqual("NAO GRAVA", gravada(3).DiscriminacaoDosServicos);
      Assert.NotEqual("NAO GRAVA", gravada(4).DiscriminacaoDosServicos);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void NoEditorOValorRecalculaAsRetencoesOsImpostosAbremNoDialogoEADiscriminacaoEGerada() {
      abreMes(Matriz, 2026, 12);
      seleciona(6);
      var valores = new List<string>();
      string[] impostosNoDialogo = null;
      string discriminacao = null;
      Tela.QuandoAbrir<NotaFiscalDeServicosView>(ed => {
        // Returns the retained and net amounts as formatted on screen, joined with "|".
        string retidoELiquido() => campo<Control>(ed, "tbValorImpostosRetidos").Text + "|" + campo<Control>(ed, "tbValorTotalLiquido").Text;
        valores.Add(retidoELiquido());
        campo<Control>(ed, "tbValorTotalDosServicos").Digita("4000,00");
        valores.Add(retidoELiquido());

        Tela.QuandoAbrir<FEditaImpostosSobreNoteFiscal>(f => {
          var g = f.Campo<DataGridView>("gridImpostos");
          impostosNoDialogo = g.Rows.Cast<DataGridViewRow>().Select(r => (NotaFiscalDeServicosDTO.Imposto)r.DataBoundItem)
                               .Select(i => $"{i.NomeDoImposto} {i.ValorRetido:0.00}").ToArray();
          ((NotaFiscalDeServicosDTO.Imposto)g.Rows[0].DataBoundItem).PercentagemRetencao = 0m;
          f.Chama("gridImpostos_CellEndEdit", g, new DataGridViewCellEventArgs(g.Columns["PercentagemRetencao"].Index, 0));
          f.Campo<Button>("btOk").PerformClick();
        });
        // The handler above answers the dialog opened by this click.
        campo<Button>(ed, "btImpostos").PerformClick();
        valores.Add(retidoELiquido());

        campo<TextBox>(ed, "tbDiscriminacaoDosServicos").Digita("");
        // The description is cleared first so the generated text can be read on its own.
        campo<Button>(ed, "btGerarDiscriminacao").PerformClick();
        discriminacao = campo<TextBox>(ed, "tbDiscriminacaoDosServicos").Text;
        campo<Button>(ed, "btOk").PerformClick();
      });
      botao("btAlterar");

      // At 3400 the retentions are 277,10 and the net 3122,90; at 4000 they are 80 + 26 + 120 + 40
      // + 60 = 326, net 3674; with ISS at 0, 326 − 80 = 246, net 3754.
      Assert.Equal(new[] { "277,10|3.122,90", "326,00|3.674,00", "246,00|3.754,00" }, valores);
      Assert.Equal(new[] { "ISS 80,00", "PIS 26,00", "COFINS 120,00", "CSLL 40,00", "IRRF 60,00", "TOTAL 326,00" }, impostosNoDialogo);
      // The generated description ends with a line break.
      Assert.Equal("4 un MANUTENCAO DE FROTA - NOVEMBRO/2026" + Environment.NewLine, discriminacao);
      var nota = gravada(6);
      // The stored note keeps the values last shown in the editor.
      Assert.Equal((4000m, 246m, 3754m), (nota.ValorTotalDosServicos, nota.ValorImpostosRetidos, nota.ValorTotalLiquido));
      Assert.Equal(0m, nota.Impostos.Single(i => i.NomeDoImposto == "ISS").PercentagemRetencao);
      Assert.Equal(discriminacao, nota.DiscriminacaoDosServicos);
      Assert.Equal(3754m, linha(6).ValorTotalLiquido);
      Tela.SemMensagensInesperadas();
    }

    /// <summary>O editor, com a janela de reembolsos (WPF, que o Mono não tem) feita pelo seu view model.</summary>
    private class EditorComReembolsos : GenericFormModal, INotaFiscalDeServicosView, IViewServices {
      /// <summary>
      /// Set by EditaReembolsos, so the test can inspect the window's view model after the edit.
      /// </summary>
      public ReembolsosDeNotaDeServicosViewModel Janela;
      public readonly List<Exception> Erros = new List<Exception>();
      /// <summary>
      /// Supplies the test's answers to the reimbursement window; its result is returned as the
      /// window's outcome.
      /// </summary>
      public Func<ReembolsosDeNotaDeServicosViewModel, bool> Edicao;

      public bool EditaReembolsos(List<NotaFiscalDeServicosDTO.Reembolso> reembolsos, bool isModoConsulta) {
        Janela = new ReembolsosDeNotaDeServicosViewModel(this, reembolsos, isModoConsulta);
        return Edicao(Janela);
      }

      public void ShowWaitCursor() { }
      public void ShowDefaultCursor() { }
      /// <summary>
      /// Errors are collected instead of shown; the test expects none.
      /// </summary>
      public void ShowError(Exception ex) => Erros.Add(ex);
    }

    [Fact]
    public void ReembolsosDeUmaNotaGifPeloViewModelDaJanela() {
      abreMes("QUATEVEL PONTA GROSSA", 2026, 12);
      seleciona(11);
      var reembolsosVisivel = false;
      Tela.QuandoAbrir<NotaFiscalDeServicosView>(ed => {
        // The reimbursements button is visible for this Ponta Grossa note.
        reembolsosVisivel = campo<Button>(ed, "btReembolsos").Visible;
        campo<Button>(ed, "btCancelar").PerformClick();
      });
      botao("btAlterar");
      Assert.True(reembolsosVisivel);

      // Loads note 11 through the REST service, as the editor view model expects.
      var nota = RestClient.Get<NotaFiscalDeServicosDTO>("ServicosAPI/NotasFiscaisDeServicos/ConsultaNota", 11);
      var editor = new EditorComReembolsos {
        Edicao = janela => {
          janela.AdicionaReembolso();
          var pedagio = janela.Reembolsos[0].Reembolso;
          pedagio.Descricao = "PEDAGIO";
          pedagio.ValorDoReembolso = 150m;
          pedagio.ValorDoDesconto = 10m;
          janela.AdicionaReembolso();
          // The second, empty reimbursement is deleted, leaving only the filled one to be saved.
          janela.ExcluiReembolso(janela.Reembolsos[1]);
          return janela.Finaliza();
        }
      };
      var editorVM = new NotaFiscalDeServicosViewModel(editor, nota, Cache.EmpresaCache.Consulta(5), false);
      editorVM.EditaReembolsos();
      Assert.Equal(2, editor.Janela.Reembolsos.Count);
      // The summary nets the one reimbursement: 150 − 10 = 140.
      Assert.Equal(("TOTAL", 150m, 10m, 140m), (editor.Janela.Sumario.Descricao, editor.Janela.Sumario.ValorDoReembolso,
                                                 editor.Janela.Sumario.ValorDoDesconto, editor.Janela.Sumario.ValorLiquido));
      // The summary row hides its delete button.
      Assert.Equal("Hidden", editor.Janela.Sumario.VisibilidadeDoBotaoExcluirReembolso);
      // The reimbursement adds to the note total: 3200 + 140 = 3340.
      Assert.Equal((140m, 3200m + 140m), (editorVM.ValorDoReembolso, editorVM.ValorTotalDaNota));

      editorVM.Salva();
      Assert.Empty(editor.Erros);
      var gravadaComReembolso = gravada(11);
      var reembolso = Assert.Single(gravadaComReembolso.Reembolsos);
      Assert.Equal(("PEDAGIO", 150m, 10m), (reembolso.Descricao, reembolso.ValorDoReembolso, reembolso.ValorDoDesconto));
      Assert.Equal((140m, 3340m), (gravadaComReembolso.ValorDoReembolso, gravadaComReembolso.ValorTotalDaNota));
      editorVM.CalculaValorTotalDosServicos();
      // Recomputing the services value takes the reimbursement out: 3200 − 140 = 3060.
      Assert.Equal(3200m - 140m, editorVM.ValorTotalDosServicos);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void UmaGravacaoVelhaDaNotaERecusadaComMensagem() {
      abreMes(Matriz, 2026, 12);
      seleciona(6);
      var mensagens = new List<string>();
      var continuouAberto = false;
      Tela.QuandoAbrir<NotaFiscalDeServicosView>(ed => {
        // Another save of note 6 through the REST service while the editor is open makes the
        // editor's copy stale.
        var outroUsuario = RestClient.Get<NotaFiscalDeServicosDTO>("ServicosAPI/NotasFiscaisDeServicos/ConsultaNota", 6);
        outroUsuario.DiscriminacaoDosServicos = "VERSAO DO OUTRO USUARIO";
        RestClient.Post<NotaFiscalDeServicosDTO>("ServicosAPI/NotasFiscaisDeServicos/SalvaNota", outroUsuario);
        campo<TextBox>(ed, "tbDiscriminacaoDosServicos").Digita("MINHA VERSAO");
        Tela.RespondeMensagem(DialogResult.OK, mensagens);
        // The stale save is refused with a message and the editor stays open.
        campo<Button>(ed, "btOk").PerformClick();
        continuouAberto = ed.Visible;
        campo<Button>(ed, "btCancelar").PerformClick();
      });
      botao("btAlterar");
      Assert.Contains("alterado por outro usuário", mensagens.Single());
      Assert.True(continuouAberto);
      // The other save is the one kept.
      Assert.Equal("VERSAO DO OUTRO USUARIO", gravada(6).DiscriminacaoDosServicos);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void FaturarCriaAFaturaDaNotaEOFaturamentoDeNotaJaFaturadaERecusado() {
      abreMes(Matriz, 2026, 12);
      seleciona(6);
      var mensagens = new List<string>();
      // Yes confirms the invoicing; the question text is recorded.
      Tela.RespondeMensagem(DialogResult.Yes, mensagens);
      menu("mnFaturar");
      Assert.Equal("Confirma o faturamento?", mensagens.Single());
      var fatura = Banco.Faturas.Single(f => f.Origem == "Nota fiscal de serviços" && f.IdOrigem == 6);
      // The invoice carries the note's net value, 3122.90, and its client.
      Assert.Equal((3122.90m, 13), (fatura.Valor, fatura.IdCliente));
      // The single receivable falls due on 18 December 2026.
      Assert.Equal(new DateTime(2026, 12, 18), fatura.ContasAReceber.Single().DataVencimento);
      Assert.Equal(fatura.Id, gravada(6).IdFatura);
      Assert.Equal(fatura.Id, linha(6).IdFatura);

      var faturas = Banco.Faturas.Count;
      seleciona(6);
      Tela.RespondeMensagem(DialogResult.OK, mensagens);
      menu("mnFaturar");
      // A second invoicing of the same note is refused and no invoice is added.
      Assert.Equal("Para esta operação selecione apenas notas ainda não faturadas!", mensagens.Last());
      Assert.Equal(faturas, Banco.Faturas.Count);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void AtribuirERemoverOMesDeCompetenciaERecusarEmNotaCanceladaENaLinhaDeTotal() {
      abreMes(Matriz, 2026, 12);
      seleciona(5, 6);
      Tela.QuandoAbrir<FEditaMes>(f => {
        // SelectedIndex 10 is November, since the list starts with January at index 0.
        f.Campo<ComboBox>("cbMes").SelectedIndex = 10;
        f.Campo<NumericUpDown>("nuAno").Value = 2026;
        f.Campo<Button>("btOk").PerformClick();
      });
      menu("mnAtribuirMesDeCompetencia");
      var novembro = new DateTime(2026, 11, 1);
      Assert.Equal(new DateTime?[] { novembro, novembro }, new[] { gravada(5).DataDeReferencia, gravada(6).DataDeReferencia });
      // The competence month shows as month/year on the first row.
      Assert.Equal("11/2026", grid.Rows[0].Cells["DataDeReferencia"].FormattedValue);
      // The chosen month is saved in the preferences as an ISO date.
      Assert.StartsWith("2026-11-01", Banco.Usuario.Preferencias["NOTA_FISCAL_DE_SERVICOS_DATA_DE_REFERENCIA"]);

      seleciona(6);
      var mensagens = new List<string>();
      Tela.RespondeMensagem(DialogResult.Yes, mensagens);
      // Only note 6 is selected, so note 5 keeps November.
      menu("mnRemoverMesDeCompetencia");
      Assert.Equal("Confirma remoção do mês de competência?", mensagens.Single());
      Assert.Null(gravada(6).DataDeReferencia);
      Assert.Null(linha(6).DataDeReferencia);
      Assert.Equal(novembro, gravada(5).DataDeReferencia);

      abreMes(Matriz, 2026, 10);
      seleciona(3);
      Tela.RespondeMensagem(DialogResult.OK, mensagens);
      menu("mnAtribuirMesDeCompetencia");
      Assert.Equal("Operação não permitida para notas canceladas!", mensagens.Last());
      // The cancelled note keeps its earlier reference date.
      Assert.Equal(new DateTime(2026, 10, 6), gravada(3).DataDeReferencia);

      abreMes(Matriz, 2026, 12);
      mensagens.Clear();
      foreach (var item in new[] { "mnAtribuirMesDeCompetencia", "mnRemoverMesDeCompetencia" }) {
        // Selects note 5 together with the last row, the total row, for both commands in turn.
        DataGridFacilities.SelectRows(grid, new[] { linhas.ToList().IndexOf(linha(5)), grid.Rows.Count - 1 });
        Tela.RespondeMensagem(DialogResult.OK, mensagens);
        menu(item);
      }
      Assert.Equal(new[] { "Para esta operação, não selecione a linha de total!", "Para esta operação, não selecione a linha de total!" }, mensagens);
      // Neither refused command changed note 5.
      Assert.Equal(novembro, gravada(5).DataDeReferencia);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void AtualizarEF5RelemAsNotasABuscaFiltraEOTituloOrdena() {
      abreMes(Matriz, 2026, 12);
      tela.Campo<TextBox>("tbLocalizar").Text = "rio negro";
      // Fires the search timer by hand to apply the filter at once.
      tela.Chama("timer_Tick", null, EventArgs.Empty);
      Assert.Equal(new[] { 6 }, ids);
      // The summary covers only the filtered rows.
      Assert.Equal(3400m, Assert.IsType<SumarioVM>(linhas.Last()).ValorTotalBruto);
      seleciona(6);
      var achada = 0;
      Tela.QuandoAbrir<NotaFiscalDeServicosView>(ed => {
        achada = ed.Campo<NotaFiscalDeServicosViewModel>("viewModel").Nota.Id;
        campo<Button>(ed, "btCancelar").PerformClick();
      });
      botao("btAlterar");
      // Opening from the filtered grid reaches the note on the selected row.
      Assert.Equal(6, achada);
      tela.Campo<TextBox>("tbLocalizar").Text = "";
      tela.Chama("timer_Tick", null, EventArgs.Empty);
      Assert.Equal(new[] { 5, 6 }, ids);

      var valor = grid.Columns["ValorTotalBruto"].Index;
      // Clicks the gross value header; a first click sorts descending and a second ascending.
      void clicaNoTitulo() => tela.Chama("grid_ColumnHeaderMouseClick", grid, new DataGridViewCellMouseEventArgs(valor, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
      clicaNoTitulo();
      Assert.Equal(new[] { 6, 5 }, ids);
      clicaNoTitulo();
      Assert.Equal(new[] { 5, 6 }, ids);
      Assert.IsType<SumarioVM>(linhas.Last());

      gravada(5).ValorTotalDosServicos = 1750m;
      tela.Chama("view_KeyDown", tela, new KeyEventArgs(Keys.F5));
      // F5 reloads from Banco: 1750, and the total 1750 + 3400 = 5150.
      Assert.Equal(1750m, linha(5).ValorTotalBruto);
      Assert.Equal(1750m + 3400m, linhas.Last().ValorTotalBruto);
      // Moving note 6 into November drops it from December after the refresh.
      gravada(6).DataDeEmissao = new DateTime(2026, 11, 30);
      botao("btAtualizar");
      Assert.Equal(new[] { 5 }, ids);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void ExportarParaExcelEPdfESelecionarColunasQueFicamAoReabrir() {
      abreMes(Matriz, 2026, 12);
      menu("mnExportarParaExcel");
      using (var planilha = new ClosedXML.Excel.XLWorkbook(Tela.UltimoArquivo(".xlsx"))) {
        var textos = planilha.Worksheet(1).CellsUsed().Select(c => c.GetString()).ToList();
        // The title cell ends with the month and year shown.
        Assert.EndsWith(" - 12/2026", textos[0]);
        Assert.Contains("TRANSPORTADORA RIO NEGRO S/A", textos);
        Assert.Contains("JOAO CARLOS MENDES", textos);
      }
      menu("mnExportarParaPdf");
      var pdf = PdfSharp.Pdf.IO.PdfReader.Open(Tela.UltimoArquivo(".pdf"), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
      Assert.True(pdf.PageCount >= 1);

      Tela.QuandoAbrir<FSelecionaColunas>(f => {
        var lista = f.Campo<CheckedListBox>("lista");
        lista.SetItemChecked(lista.Items.IndexOf("Cliente"), false);
        f.Campo<Button>("btOk").PerformClick();
      });
      menu("mnSelecionarColunas");
      Assert.False(grid.Columns["NomeDoCliente"].Visible);
      tela.Close();
      // The reopened screen keeps the hidden column while other columns stay visible.
      var reaberta = principal.AbreTela<NotasFiscaisDeServicosView>("Notas fiscais de serviços");
      Assert.False(reaberta.Campo<DataGridView>("grid").Columns["NomeDoCliente"].Visible);
      Assert.True(reaberta.Campo<DataGridView>("grid").Columns["ValorTotalBruto"].Visible);
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void ConsultarLogListaAsGravacoesDaNota() {
      abreMes(Matriz, 2026, 12);
      foreach (var texto in new[] { "PRIMEIRA REVISAO", "SEGUNDA REVISAO" }) {
        seleciona(6);
        Tela.QuandoAbrir<NotaFiscalDeServicosView>(ed => {
          campo<TextBox>(ed, "tbDiscriminacaoDosServicos").Digita(texto);
          campo<Button>(ed, "btOk").PerformClick();
        });
        botao("btAlterar");
      }
      seleciona(6);
      string[] historico = null;
      Tela.QuandoAbrir<FHistoricoDeTransacoesPorObjeto>(h => {
        historico = h.Campo<DataGridView>("grid").Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue))).ToArray();
        h.Campo<Button>("btCancelar").PerformClick();
      });
      menu("mnConsultarLog");
      // Each of the two saved edits adds one log row.
      Assert.Equal(2, historico.Length);
      Assert.All(historico, h => Assert.Contains("Alteração do RPS 6 série 1 para TRANSPORTADORA RIO NEGRO S/A", h));
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void GerenciarModelosDeDiscriminacaoIncluiUmModeloQueFicaGravado() {
      string[] antes = null, depois = null;
      Tela.QuandoAbrir<ModelosDeDocumentosView>(f => {
        var modelos = f.Campo<DataGridView>("gridModelos");
        // Reads the model names from the first column before and after the save.
        antes = modelos.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
        f.Campo<Button>("btIncluir").PerformClick();
        f.Campo<TextBox>("tbNome").Text = "CONSULTORIA MENSAL";
        f.Campo<TextBox>("tbTexto").Text = "Consultoria prestada a [Nome do Sacado]: R$ [Valor Total]";
        f.Campo<Button>("btSalvar").PerformClick();
        depois = modelos.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
        f.Campo<Button>("btFechar").PerformClick();
      });
      menu("mnGerenciarModelosDeDiscriminacao");

      Assert.Equal(new[] { "EMPENHO", "FROTA POR DEPARTAMENTO" }, antes);
      // The new model appears first in the list, ahead of the existing ones in alphabetical order.
      Assert.Equal(new[] { "CONSULTORIA MENSAL", "EMPENHO", "FROTA POR DEPARTAMENTO" }, depois);
      var modelo = Banco.ModelosDeDocumentos.Single(m => m.Nome == "CONSULTORIA MENSAL");
      Assert.Equal(("NOTA FISCAL DE SERVIÇOS", "Consultoria prestada a [Nome do Sacado]: R$ [Valor Total]"), (modelo.TipoDeDocumento, modelo.Texto));
      Assert.Contains(Cache.ModeloDeDocumentoCache.Lista("NOTA FISCAL DE SERVIÇOS"), m => m.Id == modelo.Id);
      // The save is also recorded as a transaction for the model.
      Assert.Contains(Banco.Transacoes, t => t.IdObjeto == modelo.Id && t.Descricao.Contains("CONSULTORIA MENSAL"));
      Tela.SemMensagensInesperadas();
    }

    [Fact]
    public void AlterarModeloDeEmailGravaONovoAssunto() {
      // The company picked here is the one whose email model is edited.
      Tela.QuandoAbrir<SelecaoDeEmpresaView>(f => f.Seleciona(Matriz));
      string assuntoAntes = null;
      Tela.QuandoAbrir<ModeloDeEmailView>(f => {
        assuntoAntes = f.Campo<TextBox>("tbAssunto").Text;
        f.Campo<TextBox>("tbAssunto").Text = "NFS-e [NumeroDaNota] da [NomeDaEmpresa]";
        f.Campo<Button>("btOk").PerformClick();
      });
      menu("mnAlterarModeloDeEmail");

      // The default subject of the existing model.
      Assert.Equal("Nota fiscal de serviços [NumeroDaNota] - [NomeDaEmpresa]", assuntoAntes);
      var modelo = Banco.ModelosDeEmail.Single(m => m.IdEmpresa == 1 && m.Tipo == "Nota fiscal de serviços");
      // Model id 1 and account 1 are kept, so the existing model is updated rather than a new one
      // added.
      Assert.Equal(("NFS-e [NumeroDaNota] da [NomeDaEmpresa]", 1, 1), (modelo.Assunto, modelo.IdConta, modelo.Id));
      Assert.StartsWith("Prezado cliente [NomeDoCliente]", modelo.Texto);
      // The change is recorded as a transaction carrying the new subject.
      Assert.Contains(Banco.Transacoes, t => t.IdObjeto == 1 && t.Descricao.Contains("NFS-e [NumeroDaNota] da [NomeDaEmpresa]"));
      Tela.SemMensagensInesperadas();
    }
  }
}
