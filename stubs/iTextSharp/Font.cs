// Stand-in for iTextSharp 4.x (not served here): own code, drawing through PDFsharp 6.2.4.
using PdfSharp.Drawing;

namespace iTextSharp.text {
  /// <summary>Fonte: família, tamanho e estilo. Todas as famílias são desenhadas em DejaVu Sans.</summary>
  public class Font {
    public const int HELVETICA = 1;
    public const int NORMAL = 0;
    public const int BOLD = 1;

    private XFont xfont;
    private readonly float tamanho;
    private readonly int estilo;

    public Font(int familia, float tamanho, int estilo) {
      this.tamanho = tamanho;
      this.estilo = estilo;
    }

    internal XFont ParaXFont() {
      return xfont ?? (xfont = new XFont("DejaVu Sans", tamanho, (estilo & BOLD) != 0 ? XFontStyleEx.Bold : XFontStyleEx.Regular));
    }
  }
}
