// Stand-in for iTextSharp 4.x (not served here): own code, drawing through PDFsharp 6.2.4.
using System.Collections.Generic;
using System.IO;
using PdfSharp.Fonts;

namespace iTextSharp.text.pdf {
  /// <summary>Fontes para o PDFsharp: qualquer família é desenhada em DejaVu Sans (normal ou negrito) do sistema.</summary>
  public class ResolvedorDeFontesDejaVu : IFontResolver {
    private const string Pasta = "/usr/share/fonts/truetype/dejavu";
    private static readonly object trava = new object();
    private readonly Dictionary<string, byte[]> lidas = new Dictionary<string, byte[]>();

    /// <summary>Instala este resolvedor no PDFsharp, se nenhum foi instalado.</summary>
    public static void Registra() {
      lock (trava) {
        if (GlobalFontSettings.FontResolver == null)
          GlobalFontSettings.FontResolver = new ResolvedorDeFontesDejaVu();
      }
    }

    public FontResolverInfo ResolveTypeface(string familia, bool negrito, bool italico) {
      return new FontResolverInfo(negrito ? "DejaVuSans-Bold" : "DejaVuSans", false, italico);
    }

    public byte[] GetFont(string face) {
      lock (lidas) {
        if (!lidas.TryGetValue(face, out var bytes))
          lidas[face] = bytes = File.ReadAllBytes(Path.Combine(Pasta, face + ".ttf"));
        return bytes;
      }
    }
  }
}
