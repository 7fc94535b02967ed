using System;

namespace Infra.TypeExtension {
  public static class MyDate {
    /// <summary>O vencimento no dia indicado, <paramref name="numeroDeMeses"/> meses após a data base (limitado ao último dia do mês).</summary>
    public static DateTime ProximoVencimento(int diaDeVencimento, DateTime dataBase, int numeroDeMeses) {
      var mes = new DateTime(dataBase.Year, dataBase.Month, 1).AddMonths(numeroDeMeses);
      return new DateTime(mes.Year, mes.Month, Math.Min(Math.Max(diaDeVencimento, 1), DateTime.DaysInMonth(mes.Year, mes.Month)));
    }
  }
}
