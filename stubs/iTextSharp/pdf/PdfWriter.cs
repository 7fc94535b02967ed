// Stand-in for iTextSharp 4.x (not served here): own code, drawing through PDFsharp 6.2.4.
using System.IO;
using iTextSharp.text;

namespace iTextSharp.text.pdf {
  /// <summary>Liga o documento ao fluxo onde o PDF é gravado ao fechá-lo; fechar o documento fecha o fluxo, salvo com
  /// <see cref="CloseStream"/> falso.</summary>
  public class PdfWriter {
    private PdfWriter(Stream saida) {
      Saida = saida;
    }

    internal Stream Saida { get; }

    public bool CloseStream { get; set; } = true;

    public static PdfWriter GetInstance(Document documento, Stream saida) {
      var escritor = new PdfWriter(saida);
      documento.Escritor = escritor;
      return escritor;
    }
  }
}
