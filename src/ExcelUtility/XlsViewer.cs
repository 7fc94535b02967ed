/*
 * Writes a DataGridView to an .xlsx with ClosedXML. The title, filter lines, header row and
 * visible rows are laid out top to bottom, and the top block is frozen. The workbook is saved to
 * memory, handed to FileWriter for a temporary file and opened before the path is returned. Each
 * cell's Excel number format is translated from the grid column's .NET format string by
 * FormatoDoExcel. The sheet name is sanitized by NomeDaPlanilha.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ClosedXML.Excel;
using Facilities.classes;

namespace ExcelUtility {
  /// <summary>Exporta grades para planilhas do Excel.</summary>
  public static class XlsViewer {
    /// <summary>Grava o título, os cabeçalhos das colunas visíveis e as linhas da grade num .xlsx temporário, abre-o e devolve o caminho.
    /// Números e datas vão como valores; o resto, como o texto mostrado na grade. As linhas (filtros) vão abaixo do título.</summary>
    public static string View(DataGridView grid, string nomeDoAplicativo, string titulo, params string[] linhas) {
      var colunas = ConteudoDaGrade.ColunasVisiveis(grid);
      using (var pasta = new XLWorkbook())
      using (var stream = new MemoryStream()) {
        pasta.Properties.Author = nomeDoAplicativo;
        pasta.Properties.Title = titulo;
        var planilha = pasta.Worksheets.Add(NomeDaPlanilha(titulo));
        planilha.Cell(1, 1).Value = titulo ?? string.Empty;
        planilha.Cell(1, 1).Style.Font.Bold = true;
        planilha.Cell(1, 1).Style.Font.FontSize = 14;
        for (int l = 0; l < linhas.Length; l++) planilha.Cell(l + 2, 1).Value = linhas[l];
        // With two filter lines, the title is row 1, the filters are rows 2–3, the headers are row
        // 4 and data starts at row 5.
        var topo = linhas.Length + 2;
        for (int c = 0; c < colunas.Count; c++) {
          var cabecalho = planilha.Cell(topo, c + 1);
          cabecalho.Value = ConteudoDaGrade.Cabecalho(colunas[c]);
          cabecalho.Style.Font.Bold = true;
          cabecalho.Style.Fill.BackgroundColor = XLColor.LightGray;
        }
        int numero = topo + 1;
        foreach (var linha in ConteudoDaGrade.Linhas(grid)) {
          for (int c = 0; c < colunas.Count; c++) {
            // Cells are read by the column's model Index, while the sheet column follows display
            // order, so reordered grid columns come out as shown.
            var celula = linha.Cells[colunas[c].Index];
            var destino = planilha.Cell(numero, c + 1);
            var valor = celula.Value;
            // The non-empty text check keeps cells that the grid displays as blank blank in the
            // sheet, even when their underlying value is numeric.
            if ((ConteudoDaGrade.EhNumero(valor) || valor is DateTime) && ConteudoDaGrade.Texto(celula).Length > 0) {
              // Values are converted under the current culture, matching how the grid formatted
              // them.
              destino.Value = XLCellValue.FromObject(valor, CultureInfo.CurrentCulture);
              destino.Style.NumberFormat.Format = FormatoDoExcel(valor, celula.InheritedStyle.Format);
            } else {
              destino.Value = ConteudoDaGrade.Texto(celula);
            }
          }
          numero++;
        }
        if (colunas.Count > 0)
          planilha.Columns(1, colunas.Count).AdjustToContents(topo, numero - 1);
        // Freezing through the header row keeps the title, filters and headers visible while
        // scrolling.
        planilha.SheetView.FreezeRows(topo);
        planilha.PageSetup.Footer.Left.AddText(nomeDoAplicativo ?? string.Empty);
        pasta.SaveAs(stream);
        var caminho = FileWriter.Write(stream, ".xlsx");
        // The file is opened before returning. When no program is associated, it simply stays on
        // disk.
        AbridorDeArquivo.Abre(caminho);
        return caminho;
      }
    }

    /// <summary>Nome de planilha aceito pelo Excel: sem : \ / ? * [ ] ', com até 31 caracteres.</summary>
    private static string NomeDaPlanilha(string titulo) {
      // "Receita: a/b" becomes "Receita  a b", with each forbidden character replaced by a space.
      var nome = Regex.Replace(titulo ?? string.Empty, @"[:\\/?*\[\]']", " ").Trim();
      if (nome.Length > 31)
        nome = nome.Substring(0, 31).Trim();
      // The result is trimmed again after truncation so no trailing space remains. An empty result
      // falls back to "Planilha".
      return nome.Length == 0 ? "Planilha" : nome;
    }

    /// <summary>O formato do Excel equivalente ao formato .NET da coluna (N2, C2, F0, #,##0.00...).</summary>
    private static string FormatoDoExcel(object valor, string formato) {
      if (valor is DateTime && (formato == "t" || formato == "HH:mm")) return "hh:mm";
      if (valor is DateTime data)
        return data.TimeOfDay == TimeSpan.Zero && !Regex.IsMatch(formato ?? string.Empty, "[HhgGt]") ? "dd/mm/yyyy" : "dd/mm/yyyy hh:mm";
      var padrao = Regex.Match(formato ?? string.Empty, @"^([NnCcFf])(\d*)$");
      if (padrao.Success) {
        // "N2" and "C2" give "#,##0.00", "F0" gives "0", and a bare "N" defaults to two decimals.
        // The currency symbol of "C" is dropped.
        var casas = padrao.Groups[2].Value.Length > 0 ? int.Parse(padrao.Groups[2].Value) : 2;
        var inteiro = char.ToUpper(padrao.Groups[1].Value[0]) == 'F' ? "0" : "#,##0";
        return casas > 0 ? inteiro + "." + new string('0', casas) : inteiro;
      }
      // Custom formats built only from #, 0, comma and dot pass through unchanged. Anything else
      // becomes "General".
      return Regex.IsMatch(formato ?? string.Empty, "^[#0,.]+$") ? formato : "General";
    }
  }
}
