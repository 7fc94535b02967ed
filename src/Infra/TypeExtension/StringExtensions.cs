using System;
using System.Collections.Generic;
using System.Globalization;

namespace Infra.TypeExtension {
  public static class StringExtensions {
    private static readonly string[] formatos = { "dd/MM/yyyy", "d/M/yyyy", "ddMMyyyy", "dd/MM/yy", "d/M/yy", "ddMMyy", "dd/MM", "d/M" };

    /// <summary>Completa e interpreta uma data digitada (dd/MM/yyyy, ddMMyyyy, dd/MM...). Texto vazio ou inválido dá DateTime.MinValue.</summary>
    public static DateTime FormatAndParse(this string texto) {
      if (string.IsNullOrWhiteSpace(texto)) return DateTime.MinValue;
      return DateTime.TryParseExact(texto.Trim(), formatos, CultureInfo.GetCultureInfo("pt-BR"), DateTimeStyles.None, out var data)
               ? data
               : DateTime.MinValue;
    }

    public static string FromList(this IEnumerable<string> itens, string separador) => string.Join(separador, itens);

    public static string ToSeparatedString(this IEnumerable<string> itens) => string.Join(", ", itens);
  }
}
