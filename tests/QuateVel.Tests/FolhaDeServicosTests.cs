/*
 * Drives the service-sheet screen end to end through the main menu and checks both the grid and
 * what lands in the in-memory store. Each test opens the sheet modally, and every dialog that
 * opens later is answered by a handler queued with Tela.QuandoAbrir before the click that opens
 * it. Because the forms are modal, queueing after the click would block the test. The helpers
 * simulate typing, validation events and grid keys, so the form's own handlers compute rows,
 * totals and saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Domain.entity;
using GRBase.generico;
using GRBase.selecao;
using GRBase.selecao.Views;
using WebserviceClients.Servidor;
using Xunit;
using Item = QuateVel.FEditaItemDeFolhaDeServico;

namespace QuateVel.Tests {
  /// <summary>"Folha de serviços" aberta do menu: o cabeçalho, os serviços lançados com o TOTAL, a gravação e as exportações.</summary>
  public class FolhaDeServicosTests : IDisposable {
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts its own main form, and
    /// Dispose closes it afterwards.
    /// </summary>
    private readonly FPrincipal principal = Tela.AbrePrograma();

    public void Dispose() => principal.Close();

    /// <summary>Clica "Folha de serviços" no menu; a folha nova abre modal e as ações rodam nela.</summary>
    private void abreFolha(Action<FEditaFolhaDeServicos> acoes) {
      // The handler must be queued before PerformClick, because the sheet opens modally and the
      // click returns only after the actions have run.
      Tela.QuandoAbrir(acoes);
      principal.Campo<ToolStripMenuItem>("mnServicos").DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Folha de serviços").PerformClick();
    }

    private static void clica(Form f, string botao) => f.Campo<Button>(botao).PerformClick();

    private static void seleciona<T>(Form f, string botao, string busca) where T : Form {
      Tela.QuandoAbrir<T>(s => s.Seleciona(busca));
      clica(f, botao);
    }

    /// <summary>Responde o editor de item: a hora inicial e a final (ou a quantidade), e OK.</summary>
    private static void respondeItem(string inicio, string fim, string quantidade = null, Action<Item> mais = null) =>
      Tela.QuandoAbrir<Item>(it => {
        // Runs first, so any extra fields it sets are already in place when the quantity and hours
        // are applied.
        mais?.Invoke(it);
        if (quantidade != null) {
          it.Campo<Control>("tbQuantidade").Digita(quantidade);
          it.Chama("tbQuantidade_Validated", it, EventArgs.Empty);
        }
        foreach (var (campo, hora) in new[] { ("tbHoraInicial", inicio), ("tbHoraFinal", fim) }.Where(h => h.Item2 != null)) {
          var tb = it.Campo<MaskedTextBox>(campo);
          tb.Text = hora;
          // Setting Text in code raises no focus events, so validation, the push to the bound item
          // and the Validated handler are invoked by hand in the order leaving the field would
          // cause.
          it.Chama("tbHora_Validating", tb, new CancelEventArgs());
          tb.DataBindings[0].WriteValue();
          it.Chama(campo + "_Validated", tb, EventArgs.Empty);
        }
        clica(it, "btOk");
      });

    private static DataGridView grade(Form f) => f.Campo<DataGridView>("grid");
    private static ItemDeFolhaDeServicos[] itens(Form f) => grade(f).Rows.Cast<DataGridViewRow>().Select(r => (ItemDeFolhaDeServicos)r.DataBoundItem).ToArray();
    private static void tecla(Form f, Keys k, int linha) {
      // The row is selected first because the key handler acts on the current row.
      Facilities.classes.DataGridFacilities.SelectRow(grade(f), linha);
      f.Chama("grid_KeyUp", grade(f), new KeyEventArgs(k));
    }

    [Fact]
    public void NovaFolhaComClienteDeContratoUnicoLancaAlteraEExcluiServicosPorHorarioEGravaComOTotal() {
      string[] unidadeEContrato = null;
      var totais = new List<decimal>();
      abreFolha(f => {
        seleciona<SelecaoDeEmpresaView>(f, "btLocalizarEmpresa", "MATRIZ");
        seleciona<FSelecionaClienteFornecedor>(f, "btLocalizarCliente", "vale do iguacu");
        seleciona<FSelecionaServico>(f, "btSelecionarDescricaoServicos", "suporte");
        f.Campo<ComboBox>("cbProfissionais").Digita("CARLOS DIAS");
        // Reads what picking a client with a single contract filled in by itself: contract, unit,
        // price and description. It also records whether the time columns show and whether the
        // unit picker is hidden.
        unidadeEContrato = new[] { "tbContrato", "tbAbreviaturaDaUnidade", "tbValorUnitario", "tbDescricaoServicos" }.Select(c => f.Campo<Control>(c).Text)
          .Concat(new[] { grade(f).Columns["DataHoraDeExecucaoInicial"].Visible.ToString(), f.Campo<Control>("btSelecionarUnidadeDeMedida").Visible.ToString() }).ToArray();

        respondeItem("08:00", "11:30");
        // Insert, the Include button and Insert again add three items: 08:00–11:30 is 3.5 h,
        // 13:00–15:00 is 2 h and 14:00–18:00 is 4 h. At 120,00 per hour that gives a total of 9.5
        // × 120 = 1140.
        tecla(f, Keys.Insert, 0);
        respondeItem("13:00", "15:00");
        f.Chama("btIncluirItem_Click", null, null);
        respondeItem("14:00", "18:00");
        tecla(f, Keys.Insert, 0);
        // The last grid row holds the running TOTAL rather than a service.
        totais.Add(itens(f).Last().Valor);

        respondeItem(null, "12:00");
        // F2 edits row 0 so it ends at 12:00, which makes it 4 h. A double-click on row 1 moves
        // its start to 13:30, which makes it 1.5 h. Delete then removes the 14:00–18:00 row,
        // leaving (4 + 1.5) × 120 = 660.
        tecla(f, Keys.F2, 0);
        respondeItem("13:30", null);
        Facilities.classes.DataGridFacilities.SelectRow(grade(f), 1);
        f.Chama("grid_CellDoubleClick", grade(f), new DataGridViewCellEventArgs(0, 1));
        tecla(f, Keys.Delete, 2);
        totais.Add(itens(f).Last().Valor);
        clica(f, "btSalvar");
      });

      Assert.True(Tela.MensagensInesperadas.Count == 0, string.Join("\n", Tela.MensagensInesperadas));
      Assert.Equal(new[] { "CT-2026/002", "h", "120,00", "SUPORTE TECNICO", "True", "False" }, unidadeEContrato);
      Assert.Equal(new[] { (3.5m + 2m + 4m) * 120m, (4m + 1.5m) * 120m }, totais);
      var folha = Banco.FolhasDeServicos.Last();
      // The stored sheet's ValorTotal matches the last grid total of 660, and only the two
      // remaining services are saved.
      Assert.Equal((3, 1, "QUATEVEL SERVICOS DE TECNOLOGIA LTDA", 11, 2, "CARLOS DIAS", 660m), (folha.Id, folha.IdEmpresa, folha.NomeDaEmpresa, folha.IdCliente, folha.IdItemDeContrato, folha.Profissional, folha.ValorTotal));
      Assert.Equal(new[] { (4m, 480m, 11, 2), (1.5m, 180m, 11, 2) }, folha.Itens.Select(i => (i.Quantidade, i.Valor, i.IdSacado.Value, i.IdUnidade.Value)));
      Assert.All(folha.Itens, i => Assert.Equal((15, "HORAS DE SUPORTE TECNICO"), (i.DiaDeVencimento, i.DescricaoParaNF)));
      Assert.Equal(new[] { 3, 4 }, folha.Itens.Select(i => i.Id));
      Assert.Contains(Banco.Transacoes, t => t.Objeto == "FOLHAS DE SERVIÇOS" && t.IdObjeto == 3 && t.Operacao == "Inclusão");
      Assert.Empty(Tela.MensagensInesperadas);
    }

    [Fact]
    public void ContratoEscolhidoEntreOsDoClienteDaAUnidadeEOPrecoEClienteSemContratoEscolheAUnidade() {
      var vistos = new List<string>();
      string[] contratos = null;
      abreFolha(f => {
        seleciona<SelecaoDeEmpresaView>(f, "btLocalizarEmpresa", "MATRIZ");
        seleciona<FSelecionaClienteFornecedor>(f, "btLocalizarCliente", "rio negro");
        // The item is priced by quantity rather than by hours: 2,00 × 100,00 gives 200,00. No
        // contract is set yet, so the unit picker stays visible.
        respondeItem(null, null, "2,00", it => {
          it.Campo<TextBox>("tbDescricaoServicos").Digita("REVISAO");
          it.Campo<ComboBox>("cbUnidades").SelectedValue = 3;
          it.Campo<Control>("tbValorUnitario").Digita("100,00");
        });
        f.Chama("btIncluirItem_Click", null, null);
        vistos.Add($"{f.Campo<Control>("tbContrato").Text}|{f.Campo<Control>("btSelecionarUnidadeDeMedida").Visible}|{itens(f).Last().Valor:0.00}");
        // The picker lists only this client's contracts, and the one whose description contains
        // CORRETIVA is chosen.
        Tela.QuandoAbrir<FSelecionaItemDeContratoDeServico>(s => {
          contratos = s.Campo<DataGridView>("grid").Rows.Cast<DataGridViewRow>().Select(r => $"{r.Cells[0].Value} {r.Cells[1].Value} {r.Cells[2].Value}").ToArray();
          s.Seleciona("CORRETIVA");
        });
        clica(f, "btSelecionarContrato");
        // Choosing the contract sets the unit to un and the price to 650,00, and it reprices the
        // existing item to 2 × 650 = 1300. It also hides the unit picker again.
        vistos.Add($"{f.Campo<Control>("tbContrato").Text}|{f.Campo<Control>("tbAbreviaturaDaUnidade").Text}|{f.Campo<Control>("tbValorUnitario").Text}|{f.Campo<Control>("btSelecionarUnidadeDeMedida").Visible}|{itens(f).Last().Valor:0.00}");

        // Clearing the client also clears the contract. The next client has no contract, so the
        // unit picker reappears.
        clica(f, "btLimparCliente");
        seleciona<FSelecionaClienteFornecedor>(f, "btLocalizarCliente", "boa vista");
        vistos.Add($"{f.Campo<Control>("tbContrato").Text}|{f.Campo<Control>("btSelecionarUnidadeDeMedida").Visible}");
        seleciona<FSelecionaUnidadeDeMedida>(f, "btSelecionarUnidadeDeMedida", "km");
        // A km unit applies to the existing item and hides the time columns.
        vistos.Add($"{f.Campo<Control>("tbAbreviaturaDaUnidade").Text}|{itens(f)[0].NomeDaUnidade}|{grade(f).Columns["DataHoraDeExecucaoInicial"].Visible}");
        // Cancelling leaves the stored sheet count at two.
        clica(f, "btCancelar");
      });

      Assert.Equal(new[] { "CT-2026/003 TREINAMENTO DE MOTORISTAS h", "CT-2026/003 MANUTENCAO CORRETIVA DA FROTA un" }, contratos);
      Assert.Equal(new[] { "|True|200,00", "CT-2026/003|un|650,00|False|1300,00", "|True", "km|km|False" }, vistos);
      Assert.Equal(2, Banco.FolhasDeServicos.Count);
      Assert.Empty(Tela.MensagensInesperadas);
    }

    [Fact]
    public void SalvarRecusaAFolhaInvalidaComAMensagemDelaExportaParaExcelEPdfECancelarNaoGrava() {
      var mensagens = new List<string>();
      var totalDeVolta = false;
      string[] planilha = null;
      var paginas = 0;
      abreFolha(f => {
        // The final date comes before the initial one and no company is chosen, so saving is
        // expected to fail.
        f.Campo<Control>("tbPeriodoInicial").Digita("10/12/2026");
        f.Campo<Control>("tbPeriodoFinal").Digita("01/12/2026");
        // Both validation errors arrive as lines of a single message, which is answered with OK
        // and recorded.
        Tela.RespondeMensagem(DialogResult.OK, mensagens);
        clica(f, "btSalvar");
        // After the failed save the grid still holds only the TOTAL row.
        totalDeVolta = itens(f).Single().IsTotal;

        seleciona<SelecaoDeEmpresaView>(f, "btLocalizarEmpresa", "MATRIZ");
        seleciona<FSelecionaClienteFornecedor>(f, "btLocalizarCliente", "vale do iguacu");
        seleciona<FSelecionaServico>(f, "btSelecionarDescricaoServicos", "suporte");
        // An end hour before the start hour triggers a message box, which is read and closed. The
        // handler then queues a Cancel for the next item editor that opens, so the invalid service
        // is dropped.
        respondeItem("09:00", "08:00", mais: it => Tela.QuandoAbrir<Form>(m => {
          mensagens.Add(m.Campo<string>("msgbox_text"));
          m.DialogResult = DialogResult.OK;
          Tela.QuandoAbrir<Item>(x => clica(x, "btCancelar"));
        }, m => m.GetType().Name == "MessageBoxForm"));
        f.Chama("btIncluirItem_Click", null, null);
        // 08:00–10:00 is 2 h at 120,00, giving the 240,00 expected on the export's service line
        // and on its last line.
        respondeItem("08:00", "10:00");
        f.Chama("btIncluirItem_Click", null, null);

        clica(f, "btExportarExcel");
        // Tela.UltimoArquivo supplies the most recent file with that extension, which is read back
        // to check the header rows and the amounts.
        using (var xl = new ClosedXML.Excel.XLWorkbook(Tela.UltimoArquivo(".xlsx")))
          planilha = xl.Worksheet(1).RowsUsed().Select(r => string.Join("|", r.CellsUsed().Select(c => c.GetFormattedString()))).ToArray();
        clica(f, "btExportarPdf");
        paginas = PdfSharp.Pdf.IO.PdfReader.Open(Tela.UltimoArquivo(".pdf"), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).PageCount;
        clica(f, "btCancelar");
      });

      Assert.Equal(new[] { "Empresa não informada!", "A data final deve ser posterior à data inicial!" }, mensagens[0].Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
      Assert.True(totalDeVolta);
      Assert.Equal("O horário de término deve ser posterior ao horário de início!", mensagens[1].Trim());
      Assert.Equal("Empresa:QUATEVEL SERVICOS DE TECNOLOGIA LTDA", planilha[0]);
      Assert.Equal("Cliente:COOPERATIVA VALE DO IGUACU", planilha[1]);
      Assert.Contains(planilha, l => l.Contains("08:00|10:00") && l.EndsWith("240,00"));
      Assert.Equal("240,00", planilha.Last());
      Assert.Equal(1, paginas);
      Assert.Equal(2, Banco.FolhasDeServicos.Count);
      Assert.Empty(Tela.MensagensInesperadas);
    }

    [Fact]
    public void NaFolhaSemClienteCadaServicoTemOSeuClienteEContratoETrocarOClienteTiraOContratoDoAnterior() {
      var vistos = new List<string>();
      abreFolha(f => {
        seleciona<SelecaoDeEmpresaView>(f, "btLocalizarEmpresa", "MATRIZ");
        // With no client on the sheet, client and contract are picked inside the item editor.
        // estado() captures contract, price and whether the units combo can be changed.
        Tela.QuandoAbrir<Item>(it => {
          string estado() => $"{it.Campo<Control>("tbContrato").Text}|{it.Campo<Control>("tbValorUnitario").Text}|{it.Campo<ComboBox>("cbUnidades").Enabled}";
          it.Campo<TextBox>("tbDescricaoServicos").Digita("VISITA TECNICA");
          it.Campo<Control>("tbQuantidade").Digita("3,00");
          // A client with a single contract fills in CT-2026/002 and 120,00 and locks the units
          // combo. Switching to another client clears the contract, sets the price to 0,00 and
          // unlocks the combo.
          seleciona<FSelecionaClienteFornecedor>(it, "btLocalizarCliente", "vale do iguacu");
          vistos.Add(estado());
          seleciona<FSelecionaClienteFornecedor>(it, "btLocalizarCliente", "rio negro");
          vistos.Add(estado());
          // Picking the TREINAMENTO contract sets the price to 180,00, so 3 × 180 = 540.
          seleciona<FSelecionaItemDeContratoDeServico>(it, "btSelecionarContrato", "TREINAMENTO");
          vistos.Add(estado());
          clica(it, "btOk");
        });
        f.Chama("btIncluirItem_Click", null, null);
        // The grid shows the client column because clients vary per item.
        vistos.Add($"{itens(f)[0].NomeDoCliente}|{itens(f)[0].CaptionDoContrato}|{itens(f).Last().Valor:0.00}|{grade(f).Columns["NomeDoCliente"].Visible}");
        clica(f, "btSalvar");
      });

      Assert.Equal(new[] { "CT-2026/002|120,00|False", "|0,00|True", "CT-2026/003|180,00|False", "TRANSPORTADORA RIO NEGRO S/A|CT-2026/003|540,00|True" }, vistos);
      var item = Banco.FolhasDeServicos.Last().Itens.Single();
      Assert.Equal((13, 5, 13, 540m), (item.IdCliente.Value, item.IdItemDeContrato.Value, item.IdSacado.Value, item.Valor));
      // The client and contract are stored on the item, while the sheet itself keeps a null
      // client.
      Assert.Null(Banco.FolhasDeServicos.Last().IdCliente);
      Assert.Empty(Tela.MensagensInesperadas);
    }
  }
}
