using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace PdfUtility {
  /// <summary>Põe a imagem de uma NFS-e (a página da prefeitura) num PDF A4.</summary>
  public class NotaFiscalDeServicosPdfBuilder {
    private const double margem = 20; // pontos

    /// <summary>Um PDF de uma página A4 (retrato ou paisagem, conforme a imagem) com a imagem centralizada e ajustada às margens.</summary>
    public MemoryStream GeraPdf(byte[] imagem) {
      if (imagem == null || imagem.Length == 0)
        throw new Exception("Imagem da nota fiscal de serviços não informada!");

      var png = emPng(imagem);
      var saida = new MemoryStream();
      using (var documento = new PdfDocument()) {
        documento.Info.Title = "Nota fiscal de serviços";
        var pagina = documento.AddPage();
        pagina.Size = PageSize.A4;
        using (var fonte = new MemoryStream(png))
        using (var figura = XImage.FromStream(fonte)) {
          if (figura.PixelWidth > figura.PixelHeight) pagina.Orientation = PageOrientation.Landscape;
          var larguraUtil = pagina.Width.Point - 2 * margem;
          var alturaUtil = pagina.Height.Point - 2 * margem;
          var escala = Math.Min(larguraUtil / figura.PixelWidth, alturaUtil / figura.PixelHeight);
          var largura = figura.PixelWidth * escala;
          var altura = figura.PixelHeight * escala;
          using (var g = XGraphics.FromPdfPage(pagina))
            g.DrawImage(figura, (pagina.Width.Point - largura) / 2, margem, largura, altura);
        }
        documento.Save(saida, false);
      }
      saida.Position = 0;
      return saida;
    }

    /// <summary>Passa a imagem (PNG, JPEG, GIF, BMP...) para PNG, que o PDFsharp lê em qualquer plataforma.</summary>
    private static byte[] emPng(byte[] imagem) {
      try {
        using (var entrada = new MemoryStream(imagem))
        using (var bitmap = Image.FromStream(entrada))
        using (var saida = new MemoryStream()) {
          bitmap.Save(saida, ImageFormat.Png);
          return saida.ToArray();
        }
      }
      catch (ArgumentException ex) {
        throw new Exception("A imagem da nota fiscal de serviços é inválida!", ex);
      }
    }
  }
}
