/*
 * Loads a service invoice from a local path, a file URI or an http(s) address and always returns
 * image bytes. The flow runs le, then ehImagem, then decodifica, textoDaPagina and desenha. An
 * image, recognised by its content type or its first bytes, is returned unchanged. Anything else
 * is decoded to text with the charset from the content type, reduced to its visible lines, and
 * drawn on a white A4-sized bitmap saved as PNG. The methods are static and share only the
 * page-size constants.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Facilities.classes {
  /// <summary>Obtém a imagem de uma NFS-e a partir do endereço de validação da prefeitura (Curitiba publica a nota como página).</summary>
  public class NotaFiscalDeServicosLoader {
    /// <summary>
    /// At 150 dpi, 1240 x 1754 px is about 8.27 x 11.69 in. A 90 px margin (0.6 in) on each side
    /// leaves a 1060 x 1574 px text area.
    /// </summary>
    private const int largura = 1240;   // A4 a 150 dpi
    private const int altura = 1754;
    private const int margem = 90;

    /// <summary>Lê o endereço (http, file:// ou caminho local). Uma imagem volta como veio; uma página (HTML ou texto)
    /// volta desenhada como imagem PNG de uma página A4, com o texto da página.</summary>
    public byte[] LoadImage(string url) {
      if (string.IsNullOrWhiteSpace(url))
        throw new Exception("Endereço da nota fiscal de serviços não informado!");

      string tipo;
      // tipo is filled only by an http(s) download; for files it stays null, so file content is
      // judged by its leading bytes alone and decoded as UTF-8.
      var conteudo = le(url.Trim(), out tipo);

      if (ehImagem(conteudo, tipo))
        return conteudo;

      // A page made only of markup, scripts or styles reduces to empty text and is rejected rather
      // than drawn as a blank page.
      var texto = textoDaPagina(decodifica(conteudo, tipo));
      if (string.IsNullOrWhiteSpace(texto))
        throw new Exception("A página da nota fiscal de serviços está vazia: " + url);
      return desenha(texto);
    }

    private static byte[] le(string url, out string tipo) {
      tipo = null;
      // A rooted path such as "C:\notas\n.html" parses as an absolute file URI and is read through
      // LocalPath. A relative path fails TryCreate and leaves uri null.
      if (Uri.TryCreate(url, UriKind.Absolute, out var uri) && uri.IsFile)
        return File.ReadAllBytes(uri.LocalPath);
      // Relative paths and schemes other than http/https end here; they succeed only if the raw
      // string names an existing file.
      if (uri == null || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)) {
        if (File.Exists(url)) return File.ReadAllBytes(url);
        throw new Exception("Endereço da nota fiscal de serviços inválido: " + url);
      }
      try {
        using (var cliente = new WebClient()) {
          var dados = cliente.DownloadData(uri);
          // ResponseHeaders can be null, in which case tipo stays null and detection falls back to
          // the byte signature.
          tipo = cliente.ResponseHeaders?[HttpResponseHeader.ContentType];
          return dados;
        }
      }
      catch (WebException ex) {
        // Only WebException is rewrapped; the original is kept as InnerException.
        throw new Exception($"Não foi possível obter a nota fiscal de serviços em {url}: {ex.Message}", ex);
      }
    }

    private static bool ehImagem(byte[] dados, string tipo) {
      if (tipo != null && tipo.StartsWith("image/", StringComparison.OrdinalIgnoreCase)) return true;
      // Fewer than four bytes are never treated as an image, even where the shorter two-byte
      // checks below would match.
      if (dados.Length < 4) return false;
      var png = dados[0] == 0x89 && dados[1] == 0x50 && dados[2] == 0x4E && dados[3] == 0x47;
      var jpeg = dados[0] == 0xFF && dados[1] == 0xD8;
      var gif = dados[0] == 0x47 && dados[1] == 0x49 && dados[2] == 0x46;
      var bmp = dados[0] == 0x42 && dados[1] == 0x4D;
      return png || jpeg || gif || bmp;
    }

    private static string decodifica(byte[] dados, string tipo) {
      var codificacao = Encoding.UTF8;
      // For "text/html; charset=ISO-8859-1" the group captures "ISO-8859-1". A name that
      // GetEncoding rejects with ArgumentException is ignored, and UTF-8 is kept.
      var charset = tipo == null ? null : Regex.Match(tipo, @"charset=([\w\-]+)", RegexOptions.IgnoreCase).Groups[1].Value;
      if (!string.IsNullOrEmpty(charset)) {
        try { codificacao = Encoding.GetEncoding(charset); } catch (ArgumentException) { }
      }
      return codificacao.GetString(dados);
    }

    /// <summary>O texto visível de uma página HTML: sem scripts, estilos e marcas; quebras nos blocos e nas células.</summary>
    private static string textoDaPagina(string html) {
      // Removes whole script, style and head blocks with their content. The \1 backreference makes
      // the closing tag match the opening name, Singleline lets the lazy .*? span lines and stop
      // at the first closing tag.
      var texto = Regex.Replace(html, @"<(script|style|head)[^>]*>.*?</\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
      texto = Regex.Replace(texto, @"<br\s*/?>|</(p|div|tr|h\d|li|table)>", "\n", RegexOptions.IgnoreCase);
      // Closing cells become two spaces, so the cells of one table row stay apart on the same
      // line.
      texto = Regex.Replace(texto, @"</t[dh]>", "  ", RegexOptions.IgnoreCase);
      texto = Regex.Replace(texto, @"<[^>]+>", string.Empty);
      // Entities are decoded only after all tags are stripped, so a literal "&lt;b&gt;" survives
      // as text instead of being removed as a tag.
      texto = WebUtility.HtmlDecode(texto);
      var linhas = texto.Replace("\r", string.Empty).Split('\n')
        .Select(l => Regex.Replace(l, @"[ \t\u00A0]+", " ").Trim());
      var resultado = new List<string>();
      foreach (var l in linhas) {
        // Skips blank lines at the start and any blank that follows another blank. "A", "", "",
        // "B" becomes "A", "", "B".
        if (l.Length == 0 && (resultado.Count == 0 || resultado[resultado.Count - 1].Length == 0)) continue;
        resultado.Add(l);
      }
      return string.Join("\n", resultado).Trim();
    }

    private static byte[] desenha(string texto) {
      using (var imagem = new Bitmap(largura, altura))
      using (var g = Graphics.FromImage(imagem))
      using (var fonte = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Regular, GraphicsUnit.Point))
      using (var saida = new MemoryStream()) {
        // At 150 dpi an 11 pt font is about 23 px tall (11 / 72 x 150). Only one page is drawn;
        // text beyond the area is cut at a word boundary.
        imagem.SetResolution(150, 150);
        g.Clear(Color.White);
        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
        var area = new RectangleF(margem, margem, largura - 2 * margem, altura - 2 * margem);
        using (var formato = new StringFormat { Trimming = StringTrimming.Word })
          g.DrawString(texto, fonte, Brushes.Black, area, formato);
        imagem.Save(saida, ImageFormat.Png);
        return saida.ToArray();
      }
    }
  }
}
