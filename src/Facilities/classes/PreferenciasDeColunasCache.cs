/*
 * Keeps which DataGridView columns are visible on each screen as a semicolon-joined list of column
 * names, stored in the Login preferences under "COLUNAS_" plus the screen name.
 */
using System.Linq;
using System.Windows.Forms;

namespace Facilities.classes {
  /// <summary>As colunas visíveis de cada tela, guardadas nas preferências do usuário.</summary>
  public static class PreferenciasDeColunasCache {
    public static string Chave(string nomeDaTela) => "COLUNAS_" + nomeDaTela;

    public static void AplicaPreferencias(string nomeDaTela, DataGridViewColumnCollection colunas) {
      var preferencia = Login.GetPreferencia(Chave(nomeDaTela));
      // With nothing saved the columns are left as designed.
      if (preferencia == null) return;
      var visiveis = preferencia.Split(';');
      foreach (DataGridViewColumn c in colunas)
        c.Visible = visiveis.Contains(c.Name);
    }

    public static void SalvaPreferencias(string nomeDaTela, DataGridViewColumnCollection colunas) {
      Login.SetPreferencia(Chave(nomeDaTela), string.Join(";", colunas.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.Name)));
    }
  }
}
