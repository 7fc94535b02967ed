// Stand-in for iTextSharp 4.x (not served here): own code, drawing through PDFsharp 6.2.4.
namespace iTextSharp.text {
  /// <summary>Algo que se acrescenta ao <see cref="Document"/> (parágrafo, frase, tabela).</summary>
  public interface IElement {
  }
}
