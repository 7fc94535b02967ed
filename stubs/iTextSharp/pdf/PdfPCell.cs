// Stand-in for iTextSharp 4.x (not served here): own code, drawing through PDFsharp 6.2.4.
using iTextSharp.text;

namespace iTextSharp.text.pdf {
  /// <summary>Célula de tabela: frase, alinhamentos, margens internas, bordas, fundo e colunas que ocupa.</summary>
  public class PdfPCell : Rectangle {
    internal PdfPCell() : base(0, 0) {
      Border = BOX;
    }

    public PdfPCell(Phrase frase) : this() {
      Frase = frase;
    }

    /// <summary>Cópia das propriedades de <paramref name="modelo"/> (a célula padrão da tabela) com outra frase.</summary>
    internal PdfPCell(PdfPCell modelo, Phrase frase) : base(0, 0) {
      CopiaMoldura(modelo);
      Frase = frase;
      HorizontalAlignment = modelo.HorizontalAlignment;
      VerticalAlignment = modelo.VerticalAlignment;
      PaddingTop = modelo.PaddingTop;
      PaddingBottom = modelo.PaddingBottom;
      PaddingLeft = modelo.PaddingLeft;
      PaddingRight = modelo.PaddingRight;
      Colspan = modelo.Colspan;
    }

    internal Phrase Frase { get; }
    public int HorizontalAlignment { get; set; } = Element.ALIGN_LEFT;
    public int VerticalAlignment { get; set; } = Element.ALIGN_TOP;
    public float PaddingTop { get; set; } = 2;
    public float PaddingBottom { get; set; } = 2;
    internal float PaddingLeft { get; set; } = 2;
    internal float PaddingRight { get; set; } = 2;
    public int Colspan { get; set; } = 1;
  }
}
