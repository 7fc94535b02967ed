using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PdfUtility {
  /// <summary>Base dos relatórios em PDF montados com tabelas: o documento gravado em memória, a tabela corrente,
  /// as fontes, os alinhamentos e a célula de texto simples.</summary>
  public abstract class BasicPdfWriter {
    protected const int HORIZONTAL_ALIGN_LEFT = Element.ALIGN_LEFT;
    protected const int HORIZONTAL_ALIGN_CENTER = Element.ALIGN_CENTER;
    protected const int HORIZONTAL_ALIGN_RIGHT = Element.ALIGN_RIGHT;
    protected const int VERTICAL_ALIGN_CENTER = Element.ALIGN_MIDDLE;

    /// <summary>
    /// Named Arial but built on Helvetica, one of the standard PDF base fonts.
    /// </summary>
    protected static readonly Font ARIAL_8_NORMAL = new Font(Font.HELVETICA, 8, Font.NORMAL);
    protected static readonly Font ARIAL_8_BOLD = new Font(Font.HELVETICA, 8, Font.BOLD);
    protected static readonly Font ARIAL_10_NORMAL = new Font(Font.HELVETICA, 10, Font.NORMAL);
    protected static readonly Font ARIAL_10_BOLD = new Font(Font.HELVETICA, 10, Font.BOLD);

    /// <summary>Fundo das linhas de cabeçalho das tabelas.</summary>
    protected static readonly Color TABLE_HEADER_BACKGROUND_COLOR = new Color(225, 225, 225);

    /// <summary>O documento criado por <see cref="initDocument"/>.</summary>
    protected Document document;
    /// <summary>A tabela que <see cref="AddCell"/> preenche.</summary>
    protected PdfPTable table;
    /// <summary>A fonte das células acrescentadas por <see cref="AddCell"/>.</summary>
    protected Font currentFont = ARIAL_8_NORMAL;

    private MemoryStream stream;

    /// <summary>Cria o documento (ainda fechado) com o tamanho de página e as margens dadas, gravando num fluxo em memória.</summary>
    protected void initDocument(Rectangle pageSize, float marginLeft, float marginRight, float marginTop, float marginBottom) {
      stream = new MemoryStream();
      document = new Document(pageSize, marginLeft, marginRight, marginTop, marginBottom);
      // With CloseStream false, closing the document leaves the MemoryStream open for
      // GetMemoryStream.
      PdfWriter.GetInstance(document, stream).CloseStream = false;
      // Reset so a reused writer starts with no table and the default font.
      table = null;
      currentFont = ARIAL_8_NORMAL;
    }

    /// <summary>O PDF gravado (chamar depois de fechar o documento), posicionado no início.</summary>
    protected MemoryStream GetMemoryStream() {
      // Rewound so readers start at the first byte.
      stream.Position = 0;
      return stream;
    }

    /// <summary>Acrescenta a <see cref="table"/> uma célula com <paramref name="texto"/> em <see cref="currentFont"/>,
    /// alinhada como pedido e com as bordas, cores e margens da célula padrão da tabela; o fundo da célula padrão
    /// só pinta as linhas de cabeçalho (<see cref="PdfPTable.HeaderRows"/>).</summary>
    protected void AddCell(string texto, int alinhamentoHorizontal) {
      // table must be set first; a null table throws NullReferenceException here.
      var modelo = table.DefaultCell;
      var fundo = modelo.BackgroundColor;
      // table.Size counts completed rows. Once it reaches HeaderRows the cell is a body cell and
      // gets no background: with HeaderRows 1, only first-row cells are painted.
      if (table.Size >= table.HeaderRows)
        modelo.BackgroundColor = null;
      modelo.HorizontalAlignment = alinhamentoHorizontal;
      table.AddCell(new Phrase(texto ?? string.Empty, currentFont));
      // Restored so the next header cell still gets the background.
      modelo.BackgroundColor = fundo;
    }
  }
}
