// Stand-in for iTextSharp 4.x (not served here): own code, drawing through PDFsharp 6.2.4.
using System;
using System.Collections.Generic;
using PdfSharp.Drawing;

namespace iTextSharp.text {
  /// <summary>Uma linha já quebrada: pedaços de texto com a fonte e a largura de cada um.</summary>
  internal class LinhaDeTexto {
    internal readonly List<(string Texto, XFont Fonte, double Largura)> Pedacos = new List<(string, XFont, double)>();

    internal LinhaDeTexto(double altura) {
      Altura = altura;
    }

    internal double Altura { get; private set; }
    internal double Largura { get; private set; }
    /// <summary>Largura sem os espaços do fim, a que conta para alinhar.</summary>
    internal double LarguraVisivel { get; private set; }
    internal bool Vazia => Pedacos.Count == 0;

    internal void Acrescenta(string texto, XFont fonte, double largura, double larguraSemEspacoFinal) {
      Pedacos.Add((texto, fonte, largura));
      LarguraVisivel = Largura + larguraSemEspacoFinal;
      Largura += largura;
      Altura = Math.Max(Altura, fonte.GetHeight());
    }
  }
}
