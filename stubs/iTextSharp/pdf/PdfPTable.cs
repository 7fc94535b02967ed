// Stand-in for iTextSharp 4.x (not served here): own code, drawing through PDFsharp 6.2.4.
using System;
using System.Collections.Generic;
using System.Linq;
using iTextSharp.text;

namespace iTextSharp.text.pdf {
  /// <summary>Tabela de colunas de larguras relativas; as linhas seguem pelas páginas, repetindo as de cabeçalho.</summary>
  public class PdfPTable : IElement {
    private readonly int colunas;
    private float[] larguras;
    private readonly List<PdfPCell> celulas = new List<PdfPCell>();

    public PdfPTable(int colunas) {
      if (colunas <= 0)
        throw new ArgumentException("A tabela precisa de ao menos uma coluna.", nameof(colunas));
      this.colunas = colunas;
      larguras = Enumerable.Repeat(1f, colunas).ToArray();
    }

    /// <summary>Modelo das células acrescentadas por <see cref="AddCell(Phrase)"/>.</summary>
    public PdfPCell DefaultCell { get; } = new PdfPCell();
    /// <summary>Quantas das primeiras linhas são cabeçalho, repetido em cada página.</summary>
    public int HeaderRows { get; set; }
    public float WidthPercentage { get; set; } = 80;
    /// <summary>Começa a tabela na página seguinte quando ela cabe inteira numa página mas não no resto desta.</summary>
    public bool KeepTogether { get; set; }
    public float SpacingBefore { get; set; }
    public float SpacingAfter { get; set; }

    /// <summary>Quantas linhas já estão completas (a linha em preenchimento não conta).</summary>
    public int Size {
      get {
        int completas = 0, ocupadas = 0;
        foreach (var celula in celulas) {
          ocupadas += Math.Max(1, celula.Colspan);
          if (ocupadas >= colunas) {
            completas++;
            ocupadas = 0;
          }
        }
        return completas;
      }
    }

    public void SetWidths(int[] relativas) {
      // A wrong count throws ArgumentException in this stub, unlike iTextSharp, which throws a
      // DocumentException.
      if (relativas == null || relativas.Length != colunas)
        throw new ArgumentException("Informe uma largura para cada coluna.", nameof(relativas));
      larguras = relativas.Select(l => (float)Math.Max(l, 0)).ToArray();
    }

    public void AddCell(PdfPCell celula) {
      celulas.Add(celula);
    }

    public void AddCell(Phrase frase) {
      celulas.Add(new PdfPCell(DefaultCell, frase));
    }

    internal void Desenha(Document documento) {
      var linhas = Agrupa();
      if (linhas.Count == 0)
        return;
      var g = documento.Graficos;
      var largura = documento.Largura * WidthPercentage / 100;
      var x0 = documento.Esquerda + (documento.Largura - largura) / 2;
      var soma = larguras.Sum();
      var xs = new double[colunas + 1];
      for (int c = 0; c < colunas; c++)
        xs[c + 1] = xs[c] + (soma > 0 ? largura * larguras[c] / soma : largura / colunas);

      // Diagrama cada célula: coluna inicial, largura e linhas de texto; a altura da linha é a maior das suas células.
      var diagramas = linhas.Select(linha => {
        int coluna = 0;
        return linha.Select(celula => {
          int fim = Math.Min(colunas, coluna + Math.Max(1, celula.Colspan));
          var texto = Diagramacao.Quebra(g, celula.Frase ?? new Phrase(), xs[fim] - xs[coluna] - celula.PaddingLeft - celula.PaddingRight);
          var diagrama = (Celula: celula, X: xs[coluna], Largura: xs[fim] - xs[coluna], Texto: texto);
          coluna = fim;
          return diagrama;
        }).ToList();
      }).ToList();
      var alturas = diagramas.Select(d => d.Max(c => c.Celula.PaddingTop + Diagramacao.Altura(c.Texto) + c.Celula.PaddingBottom)).ToList();

      int cabecalho = Math.Min(HeaderRows, linhas.Count);
      double alturaDoCabecalho = alturas.Take(cabecalho).Sum();
      if (!documento.NoTopo)
        documento.Y += SpacingBefore;
      var alturaUtil = documento.Fundo - documento.Topo;
      if (KeepTogether && !documento.NoTopo && documento.Y + alturas.Sum() > documento.Fundo && alturas.Sum() <= alturaUtil)
        documento.NovaPagina();
      var primeira = alturaDoCabecalho + (cabecalho < linhas.Count ? alturas[cabecalho] : 0);
      if (!documento.NoTopo && documento.Y + primeira > documento.Fundo)
        documento.NovaPagina();

      for (int i = 0; i < linhas.Count; i++) {
        // A row is never split across pages here: one taller than the space left moves whole to
        // the next page, and one taller than a page runs past the bottom, whereas iTextSharp
        // splits rows by default.
        if (i >= cabecalho && documento.Y + alturas[i] > documento.Fundo && documento.Y > documento.Topo + alturaDoCabecalho) {
          documento.NovaPagina();
          for (int c = 0; c < cabecalho; c++)
            DesenhaLinha(documento, x0, diagramas[c], alturas[c]);
        }
        DesenhaLinha(documento, x0, diagramas[i], alturas[i]);
      }
      documento.Y += SpacingAfter;
    }

    private List<List<PdfPCell>> Agrupa() {
      var linhas = new List<List<PdfPCell>>();
      List<PdfPCell> atual = null;
      int ocupadas = colunas;
      // The last row is kept even when it has fewer cells than columns, so it is drawn; iTextSharp
      // leaves such an incomplete row out.
      foreach (var celula in celulas) {
        if (ocupadas >= colunas) {
          linhas.Add(atual = new List<PdfPCell>());
          ocupadas = 0;
        }
        atual.Add(celula);
        ocupadas += Math.Max(1, celula.Colspan);
      }
      return linhas;
    }

    private static void DesenhaLinha(Document documento, double x0, List<(PdfPCell Celula, double X, double Largura, List<LinhaDeTexto> Texto)> linha, double altura) {
      var g = documento.Graficos;
      var y = documento.Y;
      foreach (var (celula, x, largura, texto) in linha) {
        celula.DesenhaMoldura(g, x0 + x, y, largura, altura);
        var livre = altura - celula.PaddingTop - celula.PaddingBottom - Diagramacao.Altura(texto);
        var topo = y + celula.PaddingTop;
        if (celula.VerticalAlignment == Element.ALIGN_MIDDLE)
          topo += livre / 2;
        else if (celula.VerticalAlignment == Element.ALIGN_BOTTOM)
          topo += livre;
        Diagramacao.Desenha(g, texto, x0 + x + celula.PaddingLeft, topo, largura - celula.PaddingLeft - celula.PaddingRight, celula.HorizontalAlignment);
      }
      documento.Y = y + altura;
    }
  }
}
