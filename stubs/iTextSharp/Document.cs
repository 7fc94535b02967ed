// Stand-in for iTextSharp 4.x (not served here): own code, drawing through PDFsharp 6.2.4.
using System;
using iTextSharp.text.pdf;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace iTextSharp.text {
  /// <summary>Documento que diagrama parágrafos e tabelas de cima para baixo, página a página.</summary>
  public class Document {
    private readonly Rectangle tamanho;
    private readonly float margemEsquerda, margemDireita, margemSuperior, margemInferior;
    private PdfDocument pdf;
    private PdfPage pagina;
    private int numeroDaPagina;

    public Document(Rectangle tamanhoDaPagina, float margemEsquerda, float margemDireita, float margemSuperior, float margemInferior) {
      tamanho = tamanhoDaPagina;
      this.margemEsquerda = margemEsquerda;
      this.margemDireita = margemDireita;
      this.margemSuperior = margemSuperior;
      this.margemInferior = margemInferior;
    }

    /// <summary>Rodapé desenhado em cada página, no fim dela.</summary>
    public HeaderFooter Footer { get; set; }

    internal PdfWriter Escritor { get; set; }
    internal XGraphics Graficos { get; private set; }
    /// <summary>Posição vertical corrente, em pontos a partir do topo da página.</summary>
    internal double Y { get; set; }
    internal double Esquerda => margemEsquerda;
    internal double Largura => tamanho.Width - margemEsquerda - margemDireita;
    internal double Topo => margemSuperior;
    internal double Fundo => tamanho.Height - margemInferior - AlturaDoRodape();
    internal bool NoTopo => Y <= Topo;

    public void Open() {
      if (Escritor == null)
        throw new InvalidOperationException("Documento sem PdfWriter.");
      ResolvedorDeFontesDejaVu.Registra();
      pdf = new PdfDocument();
      NovaPagina();
    }

    public bool Add(IElement elemento) {
      // Adding before Open throws InvalidOperationException in this stub, unlike iTextSharp, which
      // throws a DocumentException.
      if (pdf == null)
        throw new InvalidOperationException("O documento não está aberto.");
      switch (elemento) {
        case PdfPTable tabela:
          tabela.Desenha(this);
          break;
        case Paragraph paragrafo:
          DesenhaTexto(paragrafo, paragrafo.Alignment, paragrafo.SpacingBefore, paragrafo.SpacingAfter);
          break;
        case Phrase frase:
          DesenhaTexto(frase, Element.ALIGN_LEFT, 0, 0);
          break;
        // Other elements, such as a Chunk, are not drawn and give false in this stub, whereas
        // iTextSharp lays them out.
        default:
          return false;
      }
      return true;
    }

    public void Close() {
      if (pdf == null)
        return;
      FechaPagina();
      pdf.Save(Escritor.Saida, Escritor.CloseStream);
      pdf.Dispose();
      pdf = null;
    }

    internal void NovaPagina() {
      if (pagina != null)
        FechaPagina();
      pagina = pdf.AddPage();
      pagina.Width = XUnit.FromPoint(tamanho.Width);
      pagina.Height = XUnit.FromPoint(tamanho.Height);
      Graficos = XGraphics.FromPdfPage(pagina);
      numeroDaPagina++;
      Y = Topo;
    }

    private void FechaPagina() {
      if (Footer != null) {
        var linhas = Diagramacao.Quebra(Graficos, Footer.FraseDaPagina(numeroDaPagina), Largura - 4);
        var altura = Diagramacao.Altura(linhas) + 4;
        var y = tamanho.Height - margemInferior - altura;
        Footer.DesenhaMoldura(Graficos, Esquerda, y, Largura, altura);
        Diagramacao.Desenha(Graficos, linhas, Esquerda + 2, y + 2, Largura - 4, Footer.Alignment);
      }
      Graficos.Dispose();
      Graficos = null;
    }

    private double AlturaDoRodape() {
      if (Footer == null)
        return 0;
      return Diagramacao.Altura(Diagramacao.Quebra(Graficos, Footer.FraseDaPagina(numeroDaPagina), Largura - 4)) + 4;
    }

    private void DesenhaTexto(Phrase frase, int alinhamento, double antes, double depois) {
      if (!NoTopo)
        Y += antes;
      foreach (var linha in Diagramacao.Quebra(Graficos, frase, Largura)) {
        if (Y + linha.Altura > Fundo && !NoTopo)
          NovaPagina();
        Diagramacao.Desenha(Graficos, new[] { linha }, Esquerda, Y, Largura, alinhamento);
        Y += linha.Altura;
      }
      Y += depois;
    }
  }
}
