using System.IO;
using Facilities.classes;

namespace PdfUtility {
  /// <summary>Mostra PDFs gerados.</summary>
  public static class PdfViewer {
    /// <summary>Grava o PDF num arquivo temporário, abre-o e devolve o caminho.</summary>
    public static string View(MemoryStream stream) {
      var caminho = FileWriter.Write(stream, ".pdf");
      AbridorDeArquivo.Abre(caminho);
      return caminho;
    }
  }
}
