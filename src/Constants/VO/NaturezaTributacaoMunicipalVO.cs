namespace Constants.VO {
  /// <summary>A natureza da tributação municipal (natureza da operação ou exigibilidade do ISS) de uma plataforma de NFS-e.
  /// Só as tributadas levam ISS e retenções.</summary>
  public class NaturezaTributacaoMunicipalVO {
    public static readonly NaturezaTributacaoMunicipalVO CuritibaTributacaoNoMunicipio =
      new NaturezaTributacaoMunicipalVO(1, "Tributação no município", true);

    public int Codigo { get; }
    public string Descricao { get; }
    public bool IsTributada { get; }

    public NaturezaTributacaoMunicipalVO(int codigo, string descricao, bool isTributada) {
      Codigo = codigo;
      Descricao = descricao;
      IsTributada = isTributada;
    }

    public override string ToString() => $"{Codigo} - {Descricao}";
  }
}
