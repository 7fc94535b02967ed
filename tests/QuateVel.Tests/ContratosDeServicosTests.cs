/*
 * Drives the contracts screen through its real controls and event handlers, inside a main program
 * form that each test opens and closes again. Rows are read back from the grid's bound items, so
 * every check sees what the view model gave the grid, and the totals row is told apart by its
 * type. Key, timer and header-click handlers are invoked by name, so no real input or timer wait
 * is needed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using QuateVel.ViewModels;
using QuateVel.Views;
using Xunit;

namespace QuateVel.Tests {
  public class ContratosDeServicosTests : IDisposable {
    private readonly FPrincipal principal = Tela.AbrePrograma();
    private readonly ContratosDeServicosView tela;
    private readonly DataGridView grid;

    public ContratosDeServicosTests() {
      tela = principal.AbreTela<ContratosDeServicosView>("Contratos de serviços");
      grid = tela.Campo<DataGridView>("grid");
    }

    public void Dispose() => principal.Close();

    /// <summary>
    /// Casts every bound row, the totals row included, so the last element can be checked as the
    /// summary.
    /// </summary>
    private ContratosDeServicosViewModel.ContratoVM[] linhas =>
      grid.Rows.Cast<DataGridViewRow>().Select(r => (ContratosDeServicosViewModel.ContratoVM)r.DataBoundItem).ToArray();

    /// <summary>
    /// Contract numbers without the summary row: the totals row is also a ContratoVM, so it is
    /// dropped by its type rather than by its position.
    /// </summary>
    private string[] numeros => linhas.Where(l => !(l is ContratosDeServicosViewModel.SumarioVM)).Select(l => l.NumeroContrato).ToArray();

    [Fact]
    public void AbreComOsContratosAtivosEALinhaDeTotais() {
      Assert.Equal(new[] { "CT-2026/001", "CT-2026/002", "CT-2026/003" }, numeros.OrderBy(n => n));
      var totais = Assert.IsType<ContratosDeServicosViewModel.SumarioVM>(linhas.Last());
      Assert.Equal(12500m + 6800m, totais.Valor);
      Assert.Equal(5000m + 1700m, totais.ValorFaturado);
      Assert.Equal("QUATEVEL MATRIZ", linhas.First(l => l.NumeroContrato == "CT-2026/001").NomeDaEmpresa);
      Assert.Equal("12.345.678/0001-95", linhas.First(l => l.NumeroContrato == "CT-2026/001").CnpjCpfDoCliente);
    }

    [Fact]
    public void AsCaixasDeAtivosEInativosRecarregamALista() {
      // Ticking the inactive box reloads the list at once, so the three active contracts and one
      // inactive one give four numbers.
      tela.Campo<CheckBox>("ckIncluirContratosInativos").Checked = true;
      Assert.Equal(4, numeros.Length);
      // With only inactive contracts asked for, the one inactive contract remains, and the totals
      // row after it carries its 3000.
      tela.Campo<CheckBox>("ckIncluirContratosAtivos").Checked = false;
      Assert.Equal(new[] { "CT-2025/017" }, numeros);
      Assert.Equal(3000m, linhas.Last().Valor);
      tela.Campo<CheckBox>("ckIncluirContratosInativos").Checked = false;
      // DoEvents lets pending grid work run before the formatted cell is read; with both boxes off
      // only the summary row is left, and it formats zero as 0,00.
      Application.DoEvents();
      Assert.Equal("0,00", grid.Rows.Cast<DataGridViewRow>().Single().Cells["Valor"].FormattedValue);
    }

    [Fact]
    public void AtualizarEF5LeemDeNovoDoServidor() {
      // Changes the record on the server side directly, so only a fresh read can show it.
      WebserviceClients.Servidor.Banco.Contratos.First(c => c.Id == 2).NumeroContrato = "CT-ALTERADO";
      tela.Chama("view_KeyDown", tela, new KeyEventArgs(Keys.F5));
      Assert.Contains("CT-ALTERADO", numeros);
      // Deactivating the same contract makes the next refresh drop it, because only active
      // contracts are still being asked for.
      WebserviceClients.Servidor.Banco.Contratos.First(c => c.Id == 2).Ativo = false;
      tela.Campo<ToolStripButton>("btAtualizar").PerformClick();
      Assert.DoesNotContain("CT-ALTERADO", numeros);
    }

    [Fact]
    public void ABuscaFiltraAsLinhasEMantemOsTotais() {
      tela.Campo<TextBox>("tbTextoBusca").Text = "zzzz";
      // The search runs from the timer handler, which is called here instead of waiting for the
      // timer.
      tela.Chama("timer_Tick", null, EventArgs.Empty);
      Application.DoEvents();
      // A text that matches nothing still leaves the summary row as the only row.
      Assert.IsType<ContratosDeServicosViewModel.SumarioVM>(Assert.Single(linhas));
      tela.Campo<TextBox>("tbTextoBusca").Text = "";
      tela.Chama("timer_Tick", null, EventArgs.Empty);
      Application.DoEvents();
      Assert.Equal(3, numeros.Length);
      tela.Campo<TextBox>("tbTextoBusca").Text = "rio negro";
      tela.Chama("timer_Tick", null, EventArgs.Empty);
      Assert.Equal(new[] { "CT-2026/003" }, numeros);
      Assert.IsType<ContratosDeServicosViewModel.SumarioVM>(linhas.Last());
      // Refreshing keeps the search applied, and the summary then totals only the matching
      // contract, 6800.
      tela.Campo<ToolStripButton>("btAtualizar").PerformClick();
      Assert.Equal(new[] { "CT-2026/003" }, numeros);
      Assert.Equal(6800m, ((ContratosDeServicosViewModel.SumarioVM)linhas.Last()).Valor);
    }

    [Fact]
    public void CliqueNoTituloOrdenaEODeNovoInverte() {
      var coluna = grid.Columns.Cast<DataGridViewColumn>().First(c => c.DataPropertyName == "NomeDoCliente").Index;
      // Row index -1 marks a header click; the first click on the client-name column sorts
      // ascending.
      tela.Chama("grid_ColumnHeaderMouseClick", grid, new DataGridViewCellMouseEventArgs(coluna, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
      Assert.Equal(new[] { "CT-2026/001", "CT-2026/002", "CT-2026/003" }, numeros);
      // A second click on the same column reverses the order, and the summary stays at the bottom.
      tela.Chama("grid_ColumnHeaderMouseClick", grid, new DataGridViewCellMouseEventArgs(coluna, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
      Assert.Equal(new[] { "CT-2026/003", "CT-2026/002", "CT-2026/001" }, numeros);
      Assert.IsType<ContratosDeServicosViewModel.SumarioVM>(linhas.Last());
    }

    [Fact]
    public void EscFechaATela() {
      // DoEvents lets the close be processed before MdiChildren is checked.
      tela.Chama("view_KeyDown", tela, new KeyEventArgs(Keys.Escape));
      Application.DoEvents();
      Assert.Empty(principal.MdiChildren);
    }
  }
}
