/*
 * Builds the main MDI window. Its title joins the application name with the logged-in user's name,
 * and the Serviços menu gets one entry per screen. Entries made through adiciona create a new form
 * on every click and show it as an MDI child, so repeated clicks open separate copies. The Folha
 * de serviços entry instead opens a modal dialog for a new sheet dated today and disposes it when
 * the dialog closes.
 */
using System;
using System.Windows.Forms;
using QuateVel.Views;

namespace QuateVel {
  /// <summary>A janela principal: as telas do menu "Serviços" abrem como filhas MDI.</summary>
  public class FPrincipal : Form {
    internal readonly ToolStripMenuItem mnServicos = new ToolStripMenuItem("&Serviços");

    public FPrincipal() {
      // Reads the user name from Login when the window is built, so Program.Inicia runs before
      // this constructor.
      Text = Presentation.Infra.Context.Context.NomeDoAplicativo + " - Faturamento de serviços - " + Facilities.classes.Login.NomeDoUsuario;
      IsMdiContainer = true;
      Size = new System.Drawing.Size(1200, 800);
      WindowState = FormWindowState.Maximized;
      var menu = new MenuStrip();
      menu.Items.Add(mnServicos);
      adiciona("Contratos de serviços", () => new ContratosDeServicosView());
      adiciona("Fila de faturamento de serviços", () => new FaturaveisView());
      adiciona("Notas fiscais de serviços", () => new NotasFiscaisDeServicosView());
      adiciona("Notas de débito", () => new NotasDeDebitoView());
      adiciona("Despesas a reembolsar", () => new DespesasAReembolsarView());
      adiciona("Recibos de serviços", () => new FListaRecibosDeServicos());
      mnServicos.DropDownItems.Add("Folha de serviços", null, (s, e) => { using (var f = new FEditaFolhaDeServicos(new Domain.entity.FolhaDeServicos { DataDeAbertura = DateTime.Today }, false)) f.ShowDialog(this); });
      adiciona("Serviços faturados", () => new ServicosFaturadosView());
      MainMenuStrip = menu;
      Controls.Add(menu);
    }

    /// <summary>
    /// The factory runs inside the click handler, so each click builds a fresh form rather than
    /// reusing one.
    /// </summary>
    private void adiciona(string texto, Func<Form> cria) {
      mnServicos.DropDownItems.Add(texto, null, (s, e) => {
        var f = cria();
        f.MdiParent = this;
        f.Show();
      });
    }
  }
}
