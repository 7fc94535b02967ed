namespace Constants.Constants {
  /// <summary>As unidades de medida cobradas por hora: com elas a folha lança o horário de início e de término.</summary>
  public static class UnidadesParaHorasTrabalhadas {
    private static readonly string[] unidades = { "h" };

    /// <summary>
    /// Exact, case-sensitive match, so "H" or " h" is not an hour unit. A null abbreviation returns
    /// false.
    /// </summary>
    public static bool Contains(string abreviatura) => System.Array.IndexOf(unidades, abreviatura) >= 0;
  }
}
