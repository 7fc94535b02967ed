/*
 * Defines the fixed set of NFS-e platforms, each with the list of municipal taxation natures it
 * accepts: either the ABRASF 1 operation natures (codes 1 to 6) or the ABRASF 2 ISS exigibilities
 * (codes 1 to 7). Both factory methods build new lists and new objects on every call, so each
 * static platform owns its own list, and changing one does not touch another. Equality, the hash
 * code and the == and != operators all go by Nome alone, so two instances with the same name are
 * equal even if their lists differ.
 */
using System.Collections.Generic;

namespace Constants.VO {
  /// <summary>A plataforma (provedor) de NFS-e de um município. Duas instâncias com o mesmo nome são a mesma plataforma.</summary>
  public class PlataformaNFSeVO {
    /// <summary>Natureza da operação do padrão ABRASF 1.</summary>
    private static List<NaturezaTributacaoMunicipalVO> naturezasDaOperacao() => new List<NaturezaTributacaoMunicipalVO> {
      new NaturezaTributacaoMunicipalVO(1, "Tributação no município", true),
      new NaturezaTributacaoMunicipalVO(2, "Tributação fora do município", true),
      new NaturezaTributacaoMunicipalVO(3, "Isenção", false),
      new NaturezaTributacaoMunicipalVO(4, "Imune", false),
      new NaturezaTributacaoMunicipalVO(5, "Exigibilidade suspensa por decisão judicial", false),
      new NaturezaTributacaoMunicipalVO(6, "Exigibilidade suspensa por procedimento administrativo", false)
    };

    /// <summary>Exigibilidade do ISS do padrão ABRASF 2.</summary>
    private static List<NaturezaTributacaoMunicipalVO> exigibilidadesDoIss() => new List<NaturezaTributacaoMunicipalVO> {
      new NaturezaTributacaoMunicipalVO(1, "Exigível", true),
      new NaturezaTributacaoMunicipalVO(2, "Não incidência", false),
      new NaturezaTributacaoMunicipalVO(3, "Isenção", false),
      new NaturezaTributacaoMunicipalVO(4, "Exportação", false),
      new NaturezaTributacaoMunicipalVO(5, "Imunidade", false),
      new NaturezaTributacaoMunicipalVO(6, "Exigibilidade suspensa por decisão judicial", false),
      new NaturezaTributacaoMunicipalVO(7, "Exigibilidade suspensa por processo administrativo", false)
    };

    /// <summary>
    /// Code 1 here matches NaturezaTributacaoMunicipalVO.CuritibaTributacaoNoMunicipio but is a
    /// different object, and NaturezaTributacaoMunicipalVO does not override Equals, so compare
    /// natures by Codigo rather than by reference.
    /// </summary>
    public static readonly PlataformaNFSeVO Curitiba = new PlataformaNFSeVO("Curitiba", naturezasDaOperacao());
    public static readonly PlataformaNFSeVO Elotech = new PlataformaNFSeVO("Elotech", exigibilidadesDoIss());
    public static readonly PlataformaNFSeVO Ipm = new PlataformaNFSeVO("Ipm", exigibilidadesDoIss());
    public static readonly PlataformaNFSeVO Sonner = new PlataformaNFSeVO("Sonner", naturezasDaOperacao());
    public static readonly PlataformaNFSeVO Gif = new PlataformaNFSeVO("Gif", naturezasDaOperacao());
    public static readonly PlataformaNFSeVO BethaSistemas = new PlataformaNFSeVO("Betha Sistemas", exigibilidadesDoIss());

    public string Nome { get; }
    public List<NaturezaTributacaoMunicipalVO> NaturezasDeTributacaoMunicipal { get; }

    private PlataformaNFSeVO(string nome, List<NaturezaTributacaoMunicipalVO> naturezas) {
      Nome = nome;
      NaturezasDeTributacaoMunicipal = naturezas;
    }

    public override bool Equals(object obj) => obj is PlataformaNFSeVO outra && outra.Nome == Nome;

    /// <summary>
    /// Hashes Nome to stay consistent with Equals, so equal platforms land in the same bucket;
    /// every static instance passes a non-null name to the private constructor.
    /// </summary>
    public override int GetHashCode() => Nome.GetHashCode();

    /// <summary>
    /// ReferenceEquals is used instead of == so the operator does not call itself; two nulls are
    /// equal, null and an instance are not, otherwise names are compared.
    /// MunicipioNFSeVO.NaoSeAplica has a null Plataforma, so Plataforma == null works.
    /// </summary>
    public static bool operator ==(PlataformaNFSeVO a, PlataformaNFSeVO b) => ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);

    public static bool operator !=(PlataformaNFSeVO a, PlataformaNFSeVO b) => !(a == b);

    public override string ToString() => Nome;
  }
}
