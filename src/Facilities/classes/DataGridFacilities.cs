/*
 * Extension and helper methods that translate between a DataGridView's selection and row indexes,
 * and prepare multi-line column headers. SelectedIndexes collects selected rows and cells as
 * sorted, distinct row numbers, and SelectedIndex takes the first of them. SelectRows goes the
 * other way, marking rows and moving the current cell. Reading after SelectRows returns the valid
 * indexes that were passed in.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Facilities.classes {
  public static class DataGridFacilities {
    /// <summary>Os índices das linhas selecionadas, em ordem; sem seleção, a linha da célula corrente.</summary>
    public static List<int> SelectedIndexes(this DataGridView grid) {
      // Whole-row and single-cell selections are merged. Rows 3 and 1 selected plus a selected
      // cell in row 3 give [1, 3].
      var indices = grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index)
                        .Concat(grid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex))
                        .Where(i => i >= 0).Distinct().OrderBy(i => i).ToList();
      // With nothing selected, the current cell's row stands in, so one row is still returned
      // while a cell has focus.
      if (indices.Count == 0 && grid.CurrentCell != null) indices.Add(grid.CurrentCell.RowIndex);
      return indices;
    }

    public static int SelectedIndex(this DataGridView grid) {
      var indices = SelectedIndexes(grid);
      // Returns -1 when there is neither a selection nor a current cell.
      return indices.Count == 0 ? -1 : indices[0];
    }

    /// <summary>
    /// An empty grid gives -1. When the grid shows its new-row line, that line is counted.
    /// </summary>
    public static int LastRowIndex(this DataGridView grid) => grid.Rows.Count - 1;

    public static void SelectRow(DataGridView grid, int indice) => SelectRows(grid, new[] { indice });

    /// <summary>Seleciona as linhas indicadas (as que existem) e põe a primeira como corrente.</summary>
    public static void SelectRows(DataGridView grid, IEnumerable<int> indices) {
      // Out-of-range indexes are dropped without error.
      var validos = indices.Where(i => i >= 0 && i < grid.Rows.Count).ToList();
      grid.ClearSelection();
      if (validos.Count == 0) return;
      var primeira = grid.Rows[validos[0]].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
      // Setting CurrentCell moves the WinForms selection, so it is done after ClearSelection and
      // before the rows are marked. A row with no visible cell leaves the current cell as it was.
      if (primeira != null) grid.CurrentCell = primeira;
      foreach (var i in validos) grid.Rows[i].Selected = true;
    }

    /// <summary>Quebra os títulos das colunas no "_" que o designer marca.</summary>
    public static void WrapColumnHeaders(DataGridView grid) {
      grid.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
      grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      // "Valor_Unitário" becomes a two-line header. AutoSize header height lets the second line
      // show.
      foreach (DataGridViewColumn c in grid.Columns)
        c.HeaderText = c.HeaderText?.Replace("_", "\n");
    }
  }
}
