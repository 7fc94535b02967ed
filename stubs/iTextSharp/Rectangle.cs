// Stand-in for iTextSharp 4.x (not served here): own code, drawing through PDFsharp 6.2.4.
using PdfSharp.Drawing;

namespace iTextSharp.text {
  /// <summary>Retângulo com tamanho, bordas e fundo: tamanho de página, base de célula e de rodapé.</summary>
  public class Rectangle {
    public const int NO_BORDER = 0;
    public const int TOP = 1;
    public const int BOTTOM = 2;
    public const int LEFT = 4;
    public const int RIGHT = 8;
    public const int BOX = TOP | BOTTOM | LEFT | RIGHT;

    public Rectangle(float largura, float altura) {
      Width = largura;
      Height = altura;
    }

    internal float Width { get; }
    internal float Height { get; }
    internal int Border { get; set; } = NO_BORDER;
    public float BorderWidth { get; set; } = 0.5f;
    public Color BorderColor { get; set; }
    public Color BackgroundColor { get; set; }

    /// <summary>O mesmo tamanho deitado (paisagem).</summary>
    public Rectangle Rotate() {
      return new Rectangle(Height, Width);
    }

    public void EnableBorderSide(int lado) {
      Border |= lado;
    }

    public void DisableBorderSide(int lado) {
      Border &= ~lado;
    }

    internal void CopiaMoldura(Rectangle origem) {
      Border = origem.Border;
      BorderWidth = origem.BorderWidth;
      BorderColor = origem.BorderColor;
      BackgroundColor = origem.BackgroundColor;
    }

    /// <summary>Pinta o fundo e as bordas ligadas na área dada.</summary>
    internal void DesenhaMoldura(XGraphics g, double x, double y, double largura, double altura) {
      if (BackgroundColor != null)
        g.DrawRectangle(new XSolidBrush(BackgroundColor.ParaXColor()), x, y, largura, altura);
      if (BorderWidth <= 0 || Border == NO_BORDER)
        return;
      var caneta = new XPen((BorderColor ?? Color.BLACK).ParaXColor(), BorderWidth);
      if ((Border & TOP) != 0) g.DrawLine(caneta, x, y, x + largura, y);
      if ((Border & BOTTOM) != 0) g.DrawLine(caneta, x, y + altura, x + largura, y + altura);
      if ((Border & LEFT) != 0) g.DrawLine(caneta, x, y, x, y + altura);
      if ((Border & RIGHT) != 0) g.DrawLine(caneta, x + largura, y, x + largura, y + altura);
    }
  }
}
