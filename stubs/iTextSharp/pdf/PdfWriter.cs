// Stand-in for iTextSharp 4.x (not served here): own code, drawing through PDFsharp 6.2.4.
using System.IO;
using iTextSharp.text;

namespace iTextSharp.text.pdf {
  /// <summary>Liga o documento ao fluxo onde o PDF é gravado ao fechá-lo (o fluxo continua aberto).</summary>
  public class PdfWriter {
    private PdfWriter(Stream saida) {
      Saida = saida;
    }

    internal Stream Saida { get; }

    public static PdfWriter GetInstance(Document documento, Stream saida) {
      var escritor = new PdfWriter(saida);
      documento.Escritor = escritor;
      return escritor;
    }
  }
}
