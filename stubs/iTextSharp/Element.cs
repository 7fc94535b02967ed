// Stand-in for iTextSharp 4.x (not served here): own code, drawing through PDFsharp 6.2.4.
namespace iTextSharp.text {
  /// <summary>Constantes de alinhamento.</summary>
  public static class Element {
    public const int ALIGN_LEFT = 0;
    public const int ALIGN_CENTER = 1;
    public const int ALIGN_RIGHT = 2;
    public const int ALIGN_TOP = 4;
    public const int ALIGN_MIDDLE = 5;
    public const int ALIGN_BOTTOM = 6;
  }
}
