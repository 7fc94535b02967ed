// Stand-in for iTextSharp 4.x (not served here): own code, drawing through PDFsharp 6.2.4.
namespace iTextSharp.text {
  /// <summary>Rodapé de página: a frase, seguida do número da página quando numerado.</summary>
  public class HeaderFooter : Rectangle {
    public HeaderFooter(Phrase frase, bool numerado) : base(0, 0) {
      Frase = frase ?? new Phrase();
      Numerado = numerado;
      Border = TOP | BOTTOM;
    }

    internal Phrase Frase { get; }
    internal bool Numerado { get; }
    public int Alignment { get; set; } = Element.ALIGN_LEFT;

    internal Phrase FraseDaPagina(int pagina) {
      if (!Numerado)
        return Frase;
      var frase = new Phrase();
      frase.Trechos.AddRange(Frase.Trechos);
      var fonte = Frase.Trechos.Count > 0 ? Frase.Trechos[Frase.Trechos.Count - 1].Font : Frase.Fonte;
      frase.Add(new Chunk(pagina.ToString(), fonte));
      return frase;
    }
  }
}
