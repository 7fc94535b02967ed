using System.ComponentModel;
using System.Diagnostics;

namespace Facilities.classes {
  /// <summary>Abre um arquivo gerado no programa associado ao seu tipo.</summary>
  internal static class AbridorDeArquivo {
    /// <summary>Abre <paramref name="caminho"/>; sem programa associado (caso comum no Linux) o arquivo só fica gravado.</summary>
    internal static void Abre(string caminho) {
      try {
        using (Process.Start(caminho)) { }
      } catch (Win32Exception) {
      }
    }
  }
}
