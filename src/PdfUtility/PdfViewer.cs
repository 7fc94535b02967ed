using System;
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

    /// <summary>Abre o PDF já gravado em <paramref name="caminho"/>.</summary>
    public static void View(string caminho) {
      if (string.IsNullOrEmpty(caminho))
        throw new ArgumentNullException(nameof(caminho));
      if (!File.Exists(caminho))
        throw new FileNotFoundException("Arquivo PDF não encontrado: " + caminho, caminho);
      AbridorDeArquivo.Abre(caminho);
    }
  }
}
