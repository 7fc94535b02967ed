// Stand-in for iTextSharp 4.x (not served here): own code, drawing through PDFsharp 6.2.4.
using PdfSharp.Drawing;

namespace iTextSharp.text {
  /// <summary>Cor RGB.</summary>
  public class Color {
    public static readonly Color BLACK = new Color(0, 0, 0);
    public static readonly Color LIGHT_GRAY = new Color(192, 192, 192);

    public Color(int red, int green, int blue) {
      R = red;
      G = green;
      B = blue;
    }

    internal int R { get; }
    internal int G { get; }
    internal int B { get; }

    internal XColor ParaXColor() {
      return XColor.FromArgb(R, G, B);
    }
  }
}
