// Stand-in for iTextSharp 4.x (not served here): own code, drawing through PDFsharp 6.2.4.
namespace iTextSharp.text {
  /// <summary>Frase em bloco próprio, com alinhamento e espaço antes e depois.</summary>
  public class Paragraph : Phrase {
    public Paragraph() {
    }

    public Paragraph(string texto, Font fonte) : base(texto, fonte) {
    }

    public int Alignment { get; set; } = Element.ALIGN_LEFT;
    public float SpacingBefore { get; set; }
    public float SpacingAfter { get; set; }
  }
}
