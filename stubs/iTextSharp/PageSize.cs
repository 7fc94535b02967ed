// Stand-in for iTextSharp 4.x (not served here): own code, drawing through PDFsharp 6.2.4.
namespace iTextSharp.text {
  /// <summary>Tamanhos de página, em pontos.</summary>
  public static class PageSize {
    public static Rectangle A4 {
      get { return new Rectangle(595, 842); }
    }
  }
}
