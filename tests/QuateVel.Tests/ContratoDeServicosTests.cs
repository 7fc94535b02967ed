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
  public class ContratoDeServicosTests : IDisposable {
    private readonly FPrincipal principal = Tela.AbrePrograma();
    private readonly ContratosDeServicosView tela;
    private readonly DataGridView grid;

    public ContratoDeServicosTests() {
      tela = principal.AbreTela<ContratosDeServicosView>("Contratos de serviços");
      grid = tela.Campo<DataGridView>("grid");
    }

    public void Dispose() => principal.Close();

    private ContratosDeServicosViewModel.ContratoVM[] linhas =>
      grid.Rows.Cast<DataGridViewRow>().Select(r => (ContratosDeServicosViewModel.ContratoVM)r.DataBoundItem).ToArray();

    private void selecionaLinha(string numero) {
      var r = grid.Rows.Cast<DataGridViewRow>().First(x => ((ContratosDeServicosViewModel.ContratoVM)x.DataBoundItem).NumeroContrato == numero);
      grid.CurrentCell = r.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
    }

    /// <summary>No editor de item: serviço 2 pelo código, mensalidade de 500,00 no dia 31, parcelas geradas, OK.</summary>
    private static void preencheItem(ItemDeContratoDeServicosView item) {
      item.Campo<TextBox>("tbIdServico").Digita("2");
      item.Campo<Control>("tbValorTotal").Digita("500,00");
      item.Campo<Control>("tbDiaDeVencimento").Digita("31");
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
        Tela.QuandoAbrir<ItemDeContratoDeServicosView>(preencheItem);
        ed.Campo<Button>("btIncluirItem").PerformClick();
        ed.Campo<Button>("btOk").PerformClick();
      });
      tela.Chama("view_KeyDown", tela, new KeyEventArgs(Keys.Insert));

      var novo = Banco.Contratos.Single(c => c.NumeroContrato == "CT-2026/010");
      Assert.Equal(11, novo.IdCliente);
      Assert.Equal(2, novo.IdUnidadeDeNegocio);
      var parcelas = novo.Itens.Single().Parcelas;
      Assert.True(parcelas.Count >= 12);
      Assert.All(parcelas, p => Assert.Equal(DateTime.DaysInMonth(p.DataDeVencimento.Year, p.DataDeVencimento.Month), p.DataDeVencimento.Day));
      Assert.All(parcelas, p => Assert.Equal("Faturamento autorizado", p.Situacao));
      var linha = linhas.Single(l => l.NumeroContrato == "CT-2026/010");
      Assert.Equal(500m * parcelas.Count, linha.Valor);
      Assert.Equal("COOPERATIVA VALE DO IGUACU", linha.NomeDoCliente);
      Assert.IsType<ContratosDeServicosViewModel.SumarioVM>(linhas.Last());
      Assert.Equal(12500m + 6800m + 500m * parcelas.Count, linhas.Last().Valor);
    }
  }
}
