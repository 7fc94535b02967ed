// Stand-in for iTextSharp 4.x (not served here): own code, drawing through PDFsharp 6.2.4.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;

namespace iTextSharp.text {
  /// <summary>Quebra frases em linhas numa largura e desenha as linhas alinhadas.</summary>
  internal static class Diagramacao {
    /// <summary>
    /// Text is always painted with this one black brush, so colour plays no part here, whereas
    /// iTextSharp fonts can carry their own colour.
    /// </summary>
    private static readonly XBrush tinta = XBrushes.Black;

    internal static List<LinhaDeTexto> Quebra(XGraphics g, Phrase frase, double largura) {
      var alturaVazia = (frase.Fonte ?? frase.Trechos.Select(t => t.Font).FirstOrDefault() ?? Phrase.FontePadrao).ParaXFont().GetHeight();
      var atual = new LinhaDeTexto(alturaVazia);
      var linhas = new List<LinhaDeTexto> { atual };
      foreach (var trecho in frase.Trechos) {
        var fonte = (trecho.Font ?? Phrase.FontePadrao).ParaXFont();
        var partes = trecho.Content.Replace("\r\n", "\n").Split('\n');
        for (int i = 0; i < partes.Length; i++) {
          if (i > 0)
            linhas.Add(atual = new LinhaDeTexto(fonte.GetHeight()));
          foreach (var palavra in Regex.Split(partes[i], "(?<= )").Where(p => p.Length > 0)) {
            var resto = palavra;
            while (resto.Length > 0) {
              var visivel = Mede(g, resto.TrimEnd(), fonte);
              if (atual.Largura + visivel <= largura) {
                atual.Acrescenta(resto, fonte, Mede(g, resto, fonte), visivel);
                break;
              }
              if (atual.Vazia) {
                // Palavra maior que a linha: corta nos caracteres que cabem.
                int n = 1;
                while (n < resto.Length && Mede(g, resto.Substring(0, n + 1), fonte) <= largura)
                  n++;
                var pedaco = resto.Substring(0, n);
                atual.Acrescenta(pedaco, fonte, Mede(g, pedaco, fonte), Mede(g, pedaco.TrimEnd(), fonte));
                resto = resto.Substring(n);
              }
              if (resto.Length > 0)
                linhas.Add(atual = new LinhaDeTexto(fonte.GetHeight()));
            }
          }
        }
      }
      return linhas;
    }

    internal static double Altura(List<LinhaDeTexto> linhas) {
      return linhas.Sum(l => l.Altura);
    }

    internal static void Desenha(XGraphics g, IEnumerable<LinhaDeTexto> linhas, double x, double y, double largura, int alinhamento) {
      foreach (var linha in linhas) {
        double dx = 0;
        if (alinhamento == Element.ALIGN_CENTER)
          dx = (largura - linha.LarguraVisivel) / 2;
        else if (alinhamento == Element.ALIGN_RIGHT)
          dx = largura - linha.LarguraVisivel;
        foreach (var pedaco in linha.Pedacos) {
          if (pedaco.Texto.Trim().Length > 0)
            g.DrawString(pedaco.Texto, pedaco.Fonte, tinta, x + dx, y, XStringFormats.TopLeft);
          dx += pedaco.Largura;
        }
        y += linha.Altura;
      }
    }

    private static double Mede(XGraphics g, string texto, XFont fonte) {
      return texto.Length == 0 ? 0 : g.MeasureString(texto, fonte).Width;
    }
  }
}
