using System.ComponentModel;
using System.Diagnostics;

namespace Facilities.classes {
  /// <summary>Abre um arquivo gerado no programa associado ao seu tipo.</summary>
  internal static class AbridorDeArquivo {
    /// <summary>Abre <paramref name="caminho"/>; no Linux, pelo xdg-open; sem programa associado o arquivo só fica gravado.</summary>
    internal static void Abre(string caminho) {
      try {
        using (Process.Start(caminho)) { }
      } catch (Win32Exception) {
        try {
          using (Process.Start("xdg-open", "\"" + caminho + "\"")) { }
        } catch (Win32Exception) {
        }
      }
    }
  }
}
