/*
 * xUnit tests that drive the "Serviços faturados" screen through its real WinForms controls. Each
 * test gets a fresh instance: the field initializer reopens the program from the reset seed data,
 * the constructor opens the screen from the menu, and Dispose closes the main window, so no grid
 * state carries across tests. Assertions read the grid's bound Detalhe rows, with the total as the
 * last row. Any dialog a click will open gets a responder from Tela.QuandoAbrir before that click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GRBase.generico;
using GRBase.selecao;
using QuateVel.Views;
using WebserviceClients.Servidor;
using Xunit;
using Detalhe = QuateVel.ViewModels.ServicosFaturadosViewModel.Detalhe;

namespace QuateVel.Tests {
  /// <summary>"Serviços faturados" aberta do menu: os períodos, as situações, o agrupamento por fatura, a busca, a ordem, o auto-filtro e Atualizar.</summary>
  public class ServicosFaturadosTests : IDisposable {
    private readonly FPrincipal principal = Tela.AbrePrograma();
    private readonly ServicosFaturadosView tela;
    private readonly DataGridView grid;

    public ServicosFaturadosTests() {
      tela = principal.AbreTela<ServicosFaturadosView>("Serviços faturados");
      grid = tela.Campo<DataGridView>("grid");
    }

    public void Dispose() => principal.Close();

    /// <summary>
    /// Recomputed on every access from each row's DataBoundItem, so it shows exactly what the grid
    /// displays after the latest filter, sort or refresh.
    /// </summary>
    private Detalhe[] linhas => grid.Rows.Cast<DataGridViewRow>().Select(r => (Detalhe)r.DataBoundItem).ToArray();
    private string[] servicos => linhas.Select(l => l.DescricaoDoServico).ToArray();
    private Detalhe total => linhas.Last();

    /// <summary>Responde o diálogo do período (null: ponta desmarcada) aberto pelo botão.</summary>
    private void periodo(string botao, DateTime? inicial, DateTime? final) {
      Tela.QuandoAbrir<FEditaPeriodo>(f => {
        foreach (var (campo, data) in new[] { ("dtInicial", inicial), ("dtFinal", final) }) {
          f.Campo<DateTimePicker>(campo).Value = data ?? DateTime.Today;
          f.Campo<DateTimePicker>(campo).Checked = data.HasValue;
        }
        f.Campo<Button>("btOk").PerformClick();
      });
      tela.Campo<Button>(botao).PerformClick();
    }

    [Fact]
    public void AListaTrazOsServicosFaturadosDosPeriodosDeFaturamentoEVencimentoComOTotal() {
      Assert.Equal(new[] { "CONSULTORIA EMPRESARIAL", "TREINAMENTO DE EQUIPE", "SUPORTE TECNICO - 8 HORAS", "MANUTENCAO DE FROTA", "TREINAMENTO DE MOTORISTAS", "TOTAL" }, servicos);
      var suporte = linhas[2];
      Assert.Equal(("006", "052", "COOPERATIVA VALE DO IGUACU", new DateTime(2026, 10, 3), new DateTime(2026, 10, 25)),
                   (suporte.IdRecibo, suporte.IdFatura, suporte.NomeDoCliente, suporte.DataDeFaturamento.Value, suporte.DataDeVencimento.Value));
      // Worked numbers: saldo 960 - 500 = 460, and percentage 500 / 960 = 52.0833…, shown as
      // 52.08.
      Assert.Equal((960m, 960m, 500m, 460m, 52.08m), (suporte.ValorDoServico, suporte.ValorTotalDaFatura.Value, suporte.ValorRecebido.Value, suporte.SaldoAReceber.Value, suporte.PercentagemRecebida.Value));
      // 4760 - 2400 = 2360, so the total row's saldo is invoice total minus received.
      Assert.Equal((4760m, 4760m, 2400m, 2360m), (total.ValorDoServico, total.ValorTotalDaFatura.Value, total.ValorRecebido.Value, total.SaldoAReceber.Value));

      periodo("btPeriodoDeFaturamento", new DateTime(2026, 10, 1), null);
      Assert.Equal("De 01/10/2026 a indefinido", tela.Campo<Label>("lbPeriodoDeFaturamento").Text);
      Assert.Equal(new[] { "SUPORTE TECNICO - 8 HORAS", "MANUTENCAO DE FROTA", "TREINAMENTO DE MOTORISTAS", "TOTAL" }, servicos);
      periodo("btPeriodoDeVencimento", null, new DateTime(2026, 10, 31));
      // The two periods combine. Only SUPORTE is invoiced on or after 1 Oct and due (25 Oct) by 31
      // Oct.
      Assert.Equal(new[] { "SUPORTE TECNICO - 8 HORAS", "TOTAL" }, servicos);
      // The chosen due-date end is also saved as a login preference under this key.
      Assert.Equal(new DateTime(2026, 10, 31), Facilities.classes.Login.GetPreferenciaAsNullableDateTime("ServicosFaturadosDataFinalDeVencimento"));

      periodo("btPeriodoDeFaturamento", null, null);
      // Unchecking both faturamento ends drops that filter, and a one-day due range keeps the
      // services due on 30 Nov.
      periodo("btPeriodoDeVencimento", new DateTime(2026, 11, 30), new DateTime(2026, 11, 30));
      Assert.Equal(new[] { "MANUTENCAO DE FROTA", "TREINAMENTO DE MOTORISTAS", "TOTAL" }, servicos);
      Assert.Empty(Tela.MensagensInesperadas);
    }

    [Fact]
    public void ASituacaoSeparaOsComSaldoDosRecebidosEAtualizarReleOsRecebimentos() {
      var situacao = tela.Campo<ComboBox>("cbSituacao");
      situacao.SelectedItem = "Com saldo a receber";
      Assert.Equal(new[] { "SUPORTE TECNICO - 8 HORAS", "MANUTENCAO DE FROTA", "TREINAMENTO DE MOTORISTAS", "TOTAL" }, servicos);
      Assert.Equal(2860m - 500m, total.SaldoAReceber);
      situacao.SelectedItem = "Recebidos";
      Assert.Equal(new[] { "CONSULTORIA EMPRESARIAL", "TREINAMENTO DE EQUIPE", "TOTAL" }, servicos);
      Assert.Equal((1900m, 100m), (total.ValorRecebido.Value, total.PercentagemRecebida.Value));

      // Seed data is changed underneath the screen. The grid only shows invoice 53 as received
      // after Atualizar re-reads it on the next line.
      foreach (var conta in Banco.Faturas.Single(f => f.Id == 53).ContasAReceber) conta.SaldoAReceber = 0;
      tela.Campo<ToolStripButton>("btAtualizar").PerformClick();
      Assert.Equal(new[] { "CONSULTORIA EMPRESARIAL", "TREINAMENTO DE EQUIPE", "MANUTENCAO DE FROTA", "TREINAMENTO DE MOTORISTAS", "TOTAL" }, servicos);
      situacao.SelectedItem = "Qualquer";
      // Five services, excluding the total row.
      Assert.Equal(5, linhas.Length - 1);
      Assert.Empty(Tela.MensagensInesperadas);
    }

    [Fact]
    public void AgruparPorFaturaMostraOsValoresDaFaturaUmaVezOrdenarDesagrupaBuscaEAutoFiltroEstreitamALista() {
      var agrupar = tela.Campo<CheckBox>("ckAgruparPorFatura");
      agrupar.Checked = true;
      // Grouped rows are ordered by invoice, and the total row has an empty IdFatura.
      Assert.Equal(new[] { "051", "051", "052", "053", "053", "" }, linhas.Select(l => l.IdFatura));
      // Invoice values appear once per invoice, on its last row, with null on the others. Invoice
      // 051 shows 1900 only on its second service.
      Assert.Equal(new decimal?[] { null, 1900m, 960m, null, 1900m }, linhas.Take(5).Select(l => l.ValorTotalDaFatura));
      Assert.Equal(new decimal?[] { null, 0m, 460m, null, 1900m }, linhas.Take(5).Select(l => l.SaldoAReceber));
      Assert.Equal((4760m, 2360m), (total.ValorTotalDaFatura.Value, total.SaldoAReceber.Value));

      var mensagens = new List<string>();
      Tela.RespondeMensagem(DialogResult.Yes, mensagens);
      // Calls the protected handler by reflection. Row index -1 makes it a header click on
      // ValorDoServico.
      grid.Chama("OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(grid.Columns["ValorDoServico"].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
      Assert.StartsWith("Não é possível reordenar", mensagens.Single());
      Assert.False(agrupar.Checked);
      Assert.Equal(new[] { 200m, 400m, 960m, 1500m, 1700m, 4760m }, linhas.Select(l => l.ValorDoServico));
      // Once ungrouped, every row carries its invoice total again.
      Assert.Equal(1900m, linhas[0].ValorTotalDaFatura);

      // Digita writes the binding, so the view model receives the search text.
      tela.Campo<TextBox>("tbBusca").Digita("treinamento");
      Assert.Equal(new[] { "TREINAMENTO DE MOTORISTAS", "TREINAMENTO DE EQUIPE", "TOTAL" }, servicos);
      Assert.Equal(600m, total.ValorDoServico);

      var filtrar = tela.Campo<ToolStripDropDownButton>("btFiltrar");
      var cliente = filtrar.DropDownItems.Cast<ToolStripMenuItem>().Single(i => (string)i.Tag == "NomeDoCliente");
      Tela.QuandoAbrir<FSelecionaOpcoes>(f => {
        var lista = f.Campo<CheckedListBox>("lista");
        // Unchecking one client in the options dialog leaves only the other clients' services.
        lista.SetItemChecked(lista.Items.IndexOf("AGROPECUARIA BOA VISTA LTDA"), false);
        f.Campo<Button>("btOk").PerformClick();
      });
      cliente.PerformClick();
      Assert.Equal(new[] { "SUPORTE TECNICO - 8 HORAS", "MANUTENCAO DE FROTA", "TREINAMENTO DE MOTORISTAS", "TOTAL" }, servicos);
      // Applying the auto-filter cleared the earlier search.
      Assert.Equal("", tela.Campo<TextBox>("tbBusca").Text);
      filtrar.ShowDropDown();
      // The check mark identifies the active filter column by its Tag.
      Assert.Equal(new[] { "NomeDoCliente" }, filtrar.DropDownItems.Cast<ToolStripMenuItem>().Where(i => i.Checked).Select(i => (string)i.Tag));
      filtrar.HideDropDown();
      // Lists any dialog the watchdog had to close because no test answered it.
      Assert.Empty(Tela.MensagensInesperadas);
    }
  }
}
