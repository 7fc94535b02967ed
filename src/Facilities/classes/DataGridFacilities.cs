using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Facilities.classes {
  public static class DataGridFacilities {
    /// <summary>Os índices das linhas selecionadas, em ordem; sem seleção, a linha da célula corrente.</summary>
    public static List<int> SelectedIndexes(this DataGridView grid) {
      var indices = grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index)
                        .Concat(grid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex))
                        .Where(i => i >= 0).Distinct().OrderBy(i => i).ToList();
      if (indices.Count == 0 && grid.CurrentCell != null) indices.Add(grid.CurrentCell.RowIndex);
      return indices;
    }

    public static int SelectedIndex(this DataGridView grid) {
      var indices = SelectedIndexes(grid);
      return indices.Count == 0 ? -1 : indices[0];
    }

    /// <summary>Quebra em duas linhas os títulos de coluna com mais de uma palavra.</summary>
    public static void WrapColumnHeaders(DataGridView grid) {
      grid.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
      grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      foreach (DataGridViewColumn c in grid.Columns) {
        var texto = c.HeaderText ?? string.Empty;
        if (texto.Contains("\n")) continue;
        var espacos = Enumerable.Range(0, texto.Length).Where(i => texto[i] == ' ').ToList();
        if (espacos.Count == 0) continue;
        var meio = espacos.OrderBy(i => System.Math.Abs(i - texto.Length / 2)).First();
        c.HeaderText = texto.Substring(0, meio) + "\n" + texto.Substring(meio + 1);
      }
    }
  }
}
