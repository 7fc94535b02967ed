using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Facilities.classes;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PdfUtility {
  /// <summary>PDFs montados a partir de telas.</summary>
  public static class PdfBuilder {
    private static readonly Font TITULO = new Font(Font.HELVETICA, 12, Font.BOLD);
    private static readonly Font NEGRITO = new Font(Font.HELVETICA, 8, Font.BOLD);
    private static readonly Font NORMAL = new Font(Font.HELVETICA, 8, Font.NORMAL);
    private static readonly Font CABECALHO = new Font(Font.HELVETICA, 7, Font.BOLD);
    private static readonly Font CORPO = new Font(Font.HELVETICA, 7, Font.NORMAL);
    private static readonly Color FUNDO_DO_CABECALHO = new Color(225, 225, 225);

    /// <summary>Os papéis de <c>FConfiguraImpressao.cbPapel</c>, na ordem da lista: A4, Carta (Letter) e Ofício (Legal), em pontos.</summary>
    private static readonly Rectangle[] PAPEIS = { PageSize.A4, new Rectangle(612, 792), new Rectangle(612, 1008) };

    /// <summary>A4 (deitado quando <paramref name="paisagem"/>) com o título, os filtros e a tabela das colunas visíveis da grade;
    /// o cabeçalho da tabela se repete em cada página e o rodapé traz o aplicativo, a data e a página.</summary>
    public static MemoryStream GeraPdfDaGrade(DataGridView grid, string titulo, Dictionary<string, string> filtros, string nomeDoAplicativo, bool paisagem) {
      return GeraPdf(grid, titulo, filtros, nomeDoAplicativo, Orienta(PageSize.A4, paisagem));
    }

    /// <summary>O mesmo PDF de <see cref="GeraPdfDaGrade"/> no papel de índice <paramref name="indice"/>
    /// (0 A4, 1 Carta, 2 Ofício, como em <c>FConfiguraImpressao.cbPapel</c>), deitado quando <paramref name="paisagem"/>.</summary>
    public static MemoryStream Build(int indice, DataGridView grid, string titulo, Dictionary<string, string> filtros, string nomeDoAplicativo, bool paisagem) {
      // An index outside 0..2 throws instead of falling back to A4.
      if (indice < 0 || indice >= PAPEIS.Length)
        throw new ArgumentOutOfRangeException(nameof(indice), indice, "Papel não suportado.");
      return GeraPdf(grid, titulo, filtros, nomeDoAplicativo, Orienta(PAPEIS[indice], paisagem));
    }

    private static Rectangle Orienta(Rectangle papel, bool paisagem) {
      // Rotate swaps width and height.
      return paisagem ? papel.Rotate() : papel;
    }

    private static MemoryStream GeraPdf(DataGridView grid, string titulo, Dictionary<string, string> filtros, string nomeDoAplicativo, Rectangle papel) {
      var colunas = ConteudoDaGrade.ColunasVisiveis(grid);
      var numericas = colunas.Select(c => ConteudoDaGrade.EhNumerica(grid, c)).ToList();
      var stream = new MemoryStream();
      var documento = new Document(papel, 20, 20, 20, 20);
      PdfWriter.GetInstance(documento, stream).CloseStream = false;
      // The time is taken once, so every page shows the same value. The text ends in "Página "
      // because a HeaderFooter built with true appends the page number.
      var rodape = string.Format("{0} - {1:dd/MM/yyyy HH:mm} - Página ", nomeDoAplicativo, DateTime.Now);
      documento.Footer = new HeaderFooter(new Phrase(rodape, CORPO), true) { Alignment = Element.ALIGN_RIGHT, BorderWidth = 0 };
      // The footer is set before Open so the first page gets it too.
      documento.Open();
      documento.Add(new Paragraph(titulo, TITULO) { Alignment = Element.ALIGN_CENTER, SpacingAfter = 6 });
      // A null filtros adds no filter lines.
      foreach (var filtro in filtros ?? new Dictionary<string, string>()) {
        var linha = new Paragraph();
        linha.Add(new Chunk(filtro.Key + ": ", NEGRITO));
        linha.Add(new Chunk(filtro.Value, NORMAL));
        documento.Add(linha);
      }
      // A grid with no visible columns gets only the title and filters.
      if (colunas.Count > 0) {
        var tabela = new PdfPTable(colunas.Count) { WidthPercentage = 100, HeaderRows = 1, SpacingBefore = 8 };
        // Widths are proportional to the grid's pixel widths: 100 and 50 px give two thirds and
        // one third. A zero width counts as 1.
        tabela.SetWidths(colunas.Select(c => Math.Max(c.Width, 1)).ToArray());
        tabela.DefaultCell.BorderColor = Color.LIGHT_GRAY;
        // The background is set for the header row only and cleared before the body rows.
        tabela.DefaultCell.BackgroundColor = FUNDO_DO_CABECALHO;
        tabela.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;
        for (int i = 0; i < colunas.Count; i++) {
          // Numeric columns are right-aligned in the header and body alike.
          tabela.DefaultCell.HorizontalAlignment = numericas[i] ? Element.ALIGN_RIGHT : Element.ALIGN_LEFT;
          tabela.AddCell(new Phrase(ConteudoDaGrade.Cabecalho(colunas[i]), CABECALHO));
        }
        tabela.DefaultCell.BackgroundColor = null;
        foreach (var linha in ConteudoDaGrade.Linhas(grid)) {
          for (int i = 0; i < colunas.Count; i++) {
            tabela.DefaultCell.HorizontalAlignment = numericas[i] ? Element.ALIGN_RIGHT : Element.ALIGN_LEFT;
            // Cells are taken by the column's Index in the grid, not by its position among the
            // visible columns.
            tabela.AddCell(new Phrase(ConteudoDaGrade.Texto(linha.Cells[colunas[i].Index]), CORPO));
          }
        }
        documento.Add(tabela);
      }
      // Close before rewinding. The stream stays open because CloseStream is false.
      documento.Close();
      stream.Position = 0;
      return stream;
    }
  }
}
