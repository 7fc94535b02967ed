using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WebserviceClients.Servidor;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace QuateVel.Tests {
  /// <summary>Abre o programa como o usuário: dados da semente recarregados, sessão aberta, janela principal.</summary>
  public static class Tela {
    public static FPrincipal AbrePrograma() {
      Banco.Reinicia();
      // Caches are cleared after the seed reload so none keeps data from an earlier test.
      Facilities.Caches.CacheLocal.Servicos = null;
      // Refreshes every public static cache property of Cache.
      foreach (var p in typeof(Facilities.Caches.Cache).GetProperties(BindingFlags.Static | BindingFlags.Public))
        (p.GetValue(null) as Facilities.Caches.CacheBase)?.Atualiza();
      Program.Inicia();
      vigiaMensagens();
      var principal = new FPrincipal { WindowState = FormWindowState.Normal };
      principal.Show();
      // Lets the main window finish handling its pending messages before the first click.
      Application.DoEvents();
      return principal;
    }

    /// <summary>Clica o item do menu "Serviços" e devolve a tela filha aberta.</summary>
    public static T AbreTela<T>(this FPrincipal principal, string item) where T : Form {
      principal.Campo<ToolStripMenuItem>("mnServicos").DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick();
      Application.DoEvents();
      // Last takes the newest child if the screen is already open.
      return principal.MdiChildren.OfType<T>().Last();
    }

    /// <summary>O campo do objeto, declarado no tipo dele ou numa base (os seletores herdam tbBusca, grid, btOk...).</summary>
    public static T Campo<T>(this object objeto, string nome) {
      // GetField does not return private fields declared in a base class, so each base type is
      // searched in turn.
      for (var tipo = objeto.GetType(); tipo != null; tipo = tipo.BaseType) {
        var campo = tipo.GetField(nome, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        if (campo != null) return (T)campo.GetValue(objeto);
      }
      throw new MissingFieldException(objeto.GetType().Name, nome);
    }

    /// <summary>
    /// If the method is not found, GetMethod returns null and Invoke throws. An exception raised by
    /// the method arrives wrapped in TargetInvocationException.
    /// </summary>
    public static void Chama(this object objeto, string metodo, params object[] args) =>
      objeto.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(objeto, args);

    /// <summary>Responde o próximo diálogo do tipo indicado assim que ele aparecer (o código do diálogo roda normalmente).</summary>
    public static void QuandoAbrir<T>(Action<T> resposta, Func<T, bool> filtro = null) where T : Form {
      // A Windows Forms timer ticks on the UI thread, so it fires inside the dialog's modal loop
      // while the click that opened it is still blocked.
      var timer = new Timer { Interval = 50 };
      timer.Tick += (s, e) => {
        var f = Application.OpenForms.OfType<T>().LastOrDefault(x => x.Visible && x.Modal && (filtro == null || filtro(x)));
        if (f == null) return;
        // Stopped and disposed before answering, so the answer runs only once even if it opens
        // another modal dialog.
        timer.Stop();
        timer.Dispose();
        resposta(f);
      };
      timer.Start();
    }

    /// <summary>Responde a próxima caixa de mensagem com o botão indicado e guarda o seu texto.</summary>
    public static void RespondeMensagem(DialogResult resposta, System.Collections.Generic.List<string> textos = null) {
      QuandoAbrir<Form>(f => {
        textos?.Add(f.Campo<string>("msgbox_text"));
        // Setting DialogResult closes the modal form.
        f.DialogResult = resposta;
      }, f => f.GetType().Name == "MessageBoxForm");
    }

    /// <summary>Digita no campo e sai dele: o texto vai para o view model pela ligação (binding).</summary>
    public static void Digita(this Control campo, string texto) {
      campo.Text = texto;
      // Pushes the text to the view model without waiting for focus to leave the field.
      foreach (Binding b in campo.DataBindings) b.WriteValue();
    }

    /// <summary>Num seletor (cliente, serviço...): busca o texto e confirma a primeira linha.</summary>
    public static void Seleciona(this Form seletor, string busca) {
      seletor.Campo<TextBox>("tbBusca").Text = busca;
      seletor.Campo<Button>("btOk").PerformClick();
    }

    /// <summary>Responde a próxima janela de abrir arquivos com o caminho indicado.</summary>
    public static void EscolheArquivo(string caminho) {
      QuandoAbrir<Form>(f => {
        // Matching the exact type excludes derived combo boxes. The topmost one gets the path.
        f.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => c.Top).First().Text = caminho;
        f.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
      }, f => f.GetType().Name == "DialogForm");
    }

    /// <summary>O arquivo mais novo que uma exportação gravou.</summary>
    public static string UltimoArquivo(string extensao) =>
      System.IO.Directory.GetFiles(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "QuateVel"), "*" + extensao)
        .OrderBy(System.IO.File.GetLastWriteTimeUtc).Last();

    /// <summary>As mensagens e diálogos que nenhum teste esperava: o vigia fecha o que fica três segundos no topo, para o teste não travar.</summary>
    public static readonly System.Collections.Generic.List<string> MensagensInesperadas = new System.Collections.Generic.List<string>();
    private static Timer vigia;

    public static void SemMensagensInesperadas() =>
      Xunit.Assert.True(MensagensInesperadas.Count == 0, string.Join("\n", MensagensInesperadas));

    private static void vigiaMensagens() {
      MensagensInesperadas.Clear();
      // One watchdog serves every test; only the list of messages is reset.
      if (vigia != null) return;
      Form vista = null;
      var vezes = 0;
      vigia = new Timer { Interval = 1000 };
      vigia.Tick += (s, e) => {
        var f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible);
        // Counts consecutive one-second ticks on the same modal form, and any other form or none
        // resets it. The third tick closes the form after about three seconds.
        vezes = f != null && f == vista ? vezes + 1 : 0;
        vista = f;
        if (vezes < 3) return;
        MensagensInesperadas.Add(f.GetType().Name == "MessageBoxForm" ? f.Campo<string>("msgbox_text") : f.GetType().Name);
        f.DialogResult = DialogResult.Cancel;
      };
      vigia.Start();
    }
  }
}
