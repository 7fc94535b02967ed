using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Facilities.classes {
  /// <summary>O que as exportações de grade leem: colunas visíveis na ordem da tela, linhas visíveis e textos das células.</summary>
  internal static class ConteudoDaGrade {
    internal static List<DataGridViewColumn> ColunasVisiveis(DataGridView grid) {
      return grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
    }

    internal static string Cabecalho(DataGridViewColumn coluna) {
      return (coluna.HeaderText ?? string.Empty).Replace("\r\n", " ").Replace("\n", " ");
    }

    /// <summary>As linhas visíveis, sem a linha nova de edição.</summary>
    internal static IEnumerable<DataGridViewRow> Linhas(DataGridView grid) {
      for (int i = 0; i < grid.Rows.Count; i++) {
        var linha = grid.Rows[i];
        if (!linha.IsNewRow && linha.Visible)
          yield return linha;
      }
    }

    /// <summary>O valor formatado da célula como texto; marcações viram "Sim"/"Não" e imagens ficam em branco.</summary>
    internal static string Texto(DataGridViewCell celula) {
      var valor = celula.FormattedValue;
      switch (valor) {
        case null:
        case Image _:
          return string.Empty;
        case bool marcado:
          return marcado ? "Sim" : "Não";
        case CheckState estado:
          return estado == CheckState.Unchecked ? "Não" : "Sim";
        default:
          return valor.ToString();
      }
    }

    internal static bool EhNumero(object valor) {
      return valor is sbyte || valor is byte || valor is short || valor is ushort || valor is int || valor is uint
        || valor is long || valor is ulong || valor is float || valor is double || valor is decimal;
    }

    /// <summary>Coluna de números: pelo tipo, pelo alinhamento à direita ou pelo primeiro valor preenchido.</summary>
    internal static bool EhNumerica(DataGridView grid, DataGridViewColumn coluna) {
      var alinhamento = coluna.DefaultCellStyle.Alignment;
      if (alinhamento == DataGridViewContentAlignment.TopRight || alinhamento == DataGridViewContentAlignment.MiddleRight || alinhamento == DataGridViewContentAlignment.BottomRight)
        return true;
      var tipo = coluna.ValueType == null ? null : Nullable.GetUnderlyingType(coluna.ValueType) ?? coluna.ValueType;
      if (tipo != null && tipo != typeof(object))
        return tipo.IsPrimitive && tipo != typeof(bool) && tipo != typeof(char) || tipo == typeof(decimal);
      var primeiro = Linhas(grid).Select(l => l.Cells[coluna.Index].Value).FirstOrDefault(v => v != null && v != DBNull.Value);
      return EhNumero(primeiro);
    }
  }
}
