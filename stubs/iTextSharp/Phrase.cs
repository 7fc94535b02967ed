// Stand-in for iTextSharp 4.x (not served here): own code, drawing through PDFsharp 6.2.4.
using System.Collections.Generic;

namespace iTextSharp.text {
  /// <summary>Sequência de trechos (<see cref="Chunk"/>) que quebra em linhas.</summary>
  public class Phrase : IElement {
    internal static readonly Font FontePadrao = new Font(Font.HELVETICA, 12, Font.NORMAL);

    internal readonly List<Chunk> Trechos = new List<Chunk>();

    public Phrase() {
    }

    public Phrase(string texto, Font fonte) {
      Fonte = fonte;
      Trechos.Add(new Chunk(texto, fonte));
    }

    /// <summary>A fonte dada na criação (a das linhas vazias).</summary>
    internal Font Fonte { get; }

    public bool Add(Chunk trecho) {
      Trechos.Add(trecho);
      return true;
    }
  }
}
