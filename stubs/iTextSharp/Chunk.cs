// Stand-in for iTextSharp 4.x (not served here): own code, drawing through PDFsharp 6.2.4.
namespace iTextSharp.text {
  /// <summary>Trecho de texto numa só fonte.</summary>
  public class Chunk {
    public Chunk(string conteudo, Font fonte) {
      Content = conteudo ?? string.Empty;
      Font = fonte;
    }

    internal string Content { get; }
    internal Font Font { get; }
  }
}
