/*
 * Starts the Windows Forms application. It sets visual styles, shows unhandled UI-thread
 * exceptions in an error box titled with the application name, sets the pt-BR culture and opens
 * the session through Inicia, and then runs the main window's message loop.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace QuateVel {
  public static class Program {
    [STAThread]
    public static void Main() {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      Application.ThreadException += (s, e) => MessageBox.Show(e.Exception.Message, Presentation.Infra.Context.Context.NomeDoAplicativo, MessageBoxButtons.OK, MessageBoxIcon.Error);
      Inicia();
      Application.Run(new FPrincipal());
    }

    /// <summary>Cultura brasileira e sessão do usuário.</summary>
    public static void Inicia() {
      // The defaults cover threads that do not set their own culture, and the next line sets the
      // current thread directly.
      CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("pt-BR");
      System.Threading.Thread.CurrentThread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");
      Facilities.classes.Login.AbreSessao();
    }
  }
}
