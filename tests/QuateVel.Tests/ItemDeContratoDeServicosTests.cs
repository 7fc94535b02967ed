/*
 * Drives a service contract's item editor through its real Windows Forms screens and checks what
 * the editor shows and what reaches Banco after saving. The constructor opens the contracts screen
 * with the first grid row current. noItem then arms open-handlers in the order the windows appear:
 * the contract editor first, then the item editor, whose action runs before the contract's OK or
 * Cancel. Results are read back through itemGravado, which requires contract 1 to hold exactly one
 * item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.generico;
using GRBase.selecao;
using QuateVel.Views;
using WebserviceClients.Servidor;
using Xunit;

namespace QuateVel.Tests {
  /// <summary>O editor de item, aberto em "Alterar item" do contrato CT-2026/001 (parcelas em todas as situações).</summary>
  public class ItemDeContratoDeServicosTests : IDisposable {
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a freshly opened program, and
    /// Dispose closes it.
    /// </summary>
    private readonly FPrincipal principal = Tela.AbrePrograma();
    private readonly ContratosDeServicosView tela;

    public ItemDeContratoDeServicosTests() {
      tela = principal.AbreTela<ContratosDeServicosView>("Contratos de serviços");
      var grid = tela.Campo<DataGridView>("grid");
      // Making row 0 current is what lets btEditar in noItem open that contract; itemGravado
      // assumes it is the one with Id 1.
      grid.CurrentCell = grid.Rows[0].Cells[1];
    }

    public void Dispose() => principal.Close();

    /// <summary>
    /// Single throws if contract 1 is missing or has any number of items other than one, so a test
    /// that leaves an extra item saved fails here.
    /// </summary>
    private ContratoDeServicosDTO.ItemDTO itemGravado => Banco.Contratos.Single(c => c.Id == 1).Itens.Single();

    /// <summary>Edita o contrato 1, abre o seu item, age nele e, se pedido, grava o contrato.</summary>
    private void noItem(Action<ItemDeContratoDeServicosView> acao, bool gravaContrato = true) {
      // Handlers are armed before the click that opens their window. The item handler is armed
      // inside the contract handler, so it waits for the window that btAlterarItem opens.
      Tela.QuandoAbrir<ContratoDeServicosView>(ed => {
        Tela.QuandoAbrir<ItemDeContratoDeServicosView>(acao);
        ed.Campo<Button>("btAlterarItem").PerformClick();
        // This runs after acao has closed the item editor. Cancel discards the whole contract, so
        // nothing the action did reaches Banco.
        ed.Campo<Button>(gravaContrato ? "btOk" : "btCancelar").PerformClick();
      });
      tela.Campo<ToolStripButton>("btEditar").PerformClick();
      // Any message box no test answered ends up in MensagensInesperadas and fails the test, with
      // the texts joined into the assertion message.
      Assert.True(Tela.MensagensInesperadas.Count == 0, string.Join("\n---\n", Tela.MensagensInesperadas));
    }

    private static DataGridView parcelas(ItemDeContratoDeServicosView it) => it.Campo<DataGridView>("gridParcelas");

    private static void naParcela(ItemDeContratoDeServicosView it, int linha, string menu) {
      // Column 0 only makes the row current; the menu items act on the current row of
      // gridParcelas.
      parcelas(it).CurrentCell = parcelas(it).Rows[linha].Cells[0];
      it.Campo<ToolStripMenuItem>(menu).PerformClick();
    }

    [Fact]
    public void ServicoPeloCodigoEPeloSeletor() {
      noItem(it => {
        // Typing code 4 fills the name box without any selector.
        it.Campo<TextBox>("tbIdServico").Digita("4");
        Assert.Equal("TREINAMENTO (h)", it.Campo<TextBox>("tbNomeDoServico").Text);
        // The cancelled selector must leave the service as it was. The following search then picks
        // service 3, which also fills the invoice description.
        Tela.QuandoAbrir<FSelecionaServico>(f => f.Campo<Button>("btCancelar").PerformClick());
        it.Campo<Button>("btSelecionarServico").PerformClick();
        Tela.QuandoAbrir<FSelecionaServico>(f => f.Seleciona("frota"));
        it.Campo<Button>("btSelecionarServico").PerformClick();
        Assert.Equal("MANUTENCAO DE FROTA (un)", it.Campo<TextBox>("tbNomeDoServico").Text);
        Assert.Equal("MANUTENCAO DE FROTA", it.Campo<TextBox>("tbDescricaoParaNF").Text);
        it.Campo<Button>("btOk").PerformClick();
      });
      Assert.Equal(3, itemGravado.IdServico);
      Assert.Equal("MANUTENCAO DE FROTA", itemGravado.DescricaoParaNF);
    }

    [Fact]
    public void CadaFormaDeRemuneracaoMostraOsSeusCamposESemFaturamentoTiraAsParcelasNaoFaturadas() {
      noItem(it => {
        var forma = it.Campo<ComboBox>("cbFormaDeRemuneracao");
        forma.SelectedItem = "Apuração mensal";
        Assert.True(it.Campo<Label>("lbAbreviaturaDaUnidadeDeMedida").Visible);
        Assert.False(it.Campo<Panel>("pnCronogramaPagamentos").Visible);
        Assert.True(it.Campo<Panel>("pnDiaDeVencimento").Visible);
        forma.SelectedItem = "Orçamento";
        Assert.True(it.Campo<Panel>("pnCronogramaPagamentos").Visible);
        Assert.False(it.Campo<Button>("btGerarParcelas").Visible);
        Assert.False(it.Campo<Panel>("pnDiaDeVencimento").Visible);
        forma.SelectedItem = "Valor fixo - anual";
        Assert.True(it.Campo<Button>("btGerarParcelas").Visible);
        // Switching to no billing drops the unbilled installments, leaving 2 of the 6 rows the
        // item starts with. The saved item then has only billed ones.
        forma.SelectedItem = "Sem faturamento";
        Assert.False(it.Campo<Control>("tbValorTotal").Visible);
        Assert.False(it.Campo<Panel>("pnInstrucoesParaFaturamento").Visible);
        Assert.Equal(2, parcelas(it).Rows.Count);
        it.Campo<Button>("btOk").PerformClick();
      });
      Assert.Equal("Sem faturamento", itemGravado.FormaDeRemuneracao);
      Assert.All(itemGravado.Parcelas, p => Assert.Equal("Faturado", p.Situacao));
    }

    [Fact]
    public void ParcelasIncluirExcluirAutorizarDesautorizarECancelarComAsRecusas() {
      var mensagens = new List<string>();
      noItem(it => {
        // The link handler is called directly with null sender and arguments. It appends a row,
        // taking the grid from 6 to 7, and excluding row 6 removes it again.
        it.Chama("lkIncluirParcela_LinkClicked", null, null);
        Assert.Equal(7, parcelas(it).Rows.Count);
        naParcela(it, 6, "mnExcluirParcela");
        Assert.Equal(6, parcelas(it).Rows.Count);
        naParcela(it, 2, "mnCancelarParcela");
        naParcela(it, 3, "mnDesautorizarFaturamento");
        naParcela(it, 4, "mnAutorizarFaturamento");
        // Each RespondeMensagem arms one OK answer for the next refusal and records its text. Row
        // 0 cannot be cancelled and row 1 cannot be excluded because both are billed, and row 5 is
        // already cancelled, giving the order asserted below.
        Tela.RespondeMensagem(DialogResult.OK, mensagens);
        naParcela(it, 0, "mnCancelarParcela");
        Tela.RespondeMensagem(DialogResult.OK, mensagens);
        naParcela(it, 1, "mnExcluirParcela");
        Tela.RespondeMensagem(DialogResult.OK, mensagens);
        naParcela(it, 5, "mnCancelarParcela");
        Assert.Equal("15.000,00", it.Campo<Label>("lbValorTotalDasParcelas").Text);
        it.Campo<Button>("btOk").PerformClick();
      });
      Assert.Equal(new[] { "Parcela já faturada. Cancelamento não permitido!", "Parcela já faturada. Exclusão não permitida!", "Parcela já cancelada!" }, mensagens);
      Assert.Equal(new[] { "Faturado", "Faturado", "Cancelado", "Aguardando autorização", "Faturamento autorizado", "Cancelado" },
                   itemGravado.Parcelas.Select(p => p.Situacao));
    }

    [Fact]
    public void ValorDaParcelaDigitadoNaGradeComSeparadorDeMilhar() {
      noItem(it => {
        var grade = parcelas(it);
        grade.CurrentCell = grade.Rows[3].Cells["valorDataGridViewTextBoxColumn"];
        grade.BeginEdit(true);
        // The text uses a thousands separator and a decimal comma. It is typed straight into the
        // editing control.
        grade.EditingControl.Text = "1.200,00";
        // Moving the current cell commits the edit, as the next assertion confirms, so the saved
        // value parses to 1200.
        grade.CurrentCell = grade.Rows[4].Cells["valorDataGridViewTextBoxColumn"];
        Assert.False(grade.IsCurrentCellInEditMode);
        it.Campo<Button>("btOk").PerformClick();
      });
      Assert.Equal(1200m, itemGravado.Parcelas[3].Valor);
    }

    [Fact]
    public void EscolherOSacado() {
      noItem(it => {
        Tela.QuandoAbrir<FSelecionaClienteFornecedor>(f => f.Seleciona("joao carlos"));
        it.Campo<Button>("btSelecionarSacado").PerformClick();
        Assert.Equal("JOAO CARLOS MENDES", it.Campo<TextBox>("tbNomeDoSacado").Text);
        it.Campo<Button>("btOk").PerformClick();
      });
      Assert.Equal(12, itemGravado.IdSacado);
    }

    [Fact]
    public void OkRecusaItemInvalidoComAMensagemECancelarDeixaOItemComoEstava() {
      var mensagens = new List<string>();
      var itensNaTela = 0;
      // noItem is not used here, because this test needs two item windows and then a cancelled
      // contract.
      Tela.QuandoAbrir<ContratoDeServicosView>(ed => {
        Tela.QuandoAbrir<ItemDeContratoDeServicosView>(it => {
          // The OK answer is armed before btOk, so the validation message for the missing service
          // code is recorded. The window stays open and Cancel closes it.
          Tela.RespondeMensagem(DialogResult.OK, mensagens);
          it.Campo<Button>("btOk").PerformClick();
          it.Campo<Button>("btCancelar").PerformClick();
        });
        ed.Campo<Button>("btIncluirItem").PerformClick();
        // A second handler for the next item window. It is armed after the first one has been used
        // by btIncluirItem.
        Tela.QuandoAbrir<ItemDeContratoDeServicosView>(it => {
          it.Campo<TextBox>("tbDescricaoParaNF").Digita("OUTRA DESCRICAO");
          it.Campo<Button>("btCancelar").PerformClick();
        });
        ed.Campo<Button>("btAlterarItem").PerformClick();
        // Counting here, before the contract is cancelled, shows that the cancelled new item never
        // reached the grid.
        itensNaTela = ed.Campo<DataGridView>("gridItens").Rows.Count;
        Assert.Equal("CONSULTORIA EMPRESARIAL MENSAL", ed.Campo<DataGridView>("gridItens").Rows[0].Cells["DescricaoParaNF"].Value);
        ed.Campo<Button>("btCancelar").PerformClick();
      });
      // Editing opens the contract editor and runs all of the above. The final assertions show
      // that cancelling after typing left the stored description unchanged.
      tela.Campo<ToolStripButton>("btEditar").PerformClick();
      Assert.Contains("Código de serviço inválido!", mensagens.Single());
      Assert.Equal(1, itensNaTela);
      Assert.Equal("CONSULTORIA EMPRESARIAL MENSAL", itemGravado.DescricaoParaNF);
    }
  }
}
