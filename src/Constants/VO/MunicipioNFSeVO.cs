using System.Collections.Generic;
using System.Linq;

namespace Constants.VO {
  /// <summary>O município em que a empresa emite NFS-e (EmpresaDTO.MunicipioNFSe guarda o seu nome) e a plataforma dele.
  /// Sem plataforma a nota é de emissão manual.</summary>
  public class MunicipioNFSeVO {
    public static readonly MunicipioNFSeVO NaoSeAplica = new MunicipioNFSeVO("Não se aplica", null);
    public static readonly MunicipioNFSeVO CuritibaPR = new MunicipioNFSeVO("Curitiba - PR", PlataformaNFSeVO.Curitiba);

    private static readonly List<MunicipioNFSeVO> municipios = new List<MunicipioNFSeVO> {
      NaoSeAplica,
      CuritibaPR,
      new MunicipioNFSeVO("Maringá - PR", PlataformaNFSeVO.Elotech),
      new MunicipioNFSeVO("Ponta Grossa - PR", PlataformaNFSeVO.Gif),
      new MunicipioNFSeVO("Joinville - SC", PlataformaNFSeVO.Ipm),
      new MunicipioNFSeVO("Guarapuava - PR", PlataformaNFSeVO.Sonner),
      new MunicipioNFSeVO("Criciúma - SC", PlataformaNFSeVO.BethaSistemas)
    };

    public string Nome { get; }
    public PlataformaNFSeVO Plataforma { get; }

    private MunicipioNFSeVO(string nome, PlataformaNFSeVO plataforma) {
      Nome = nome;
      Plataforma = plataforma;
    }

    /// <summary>O município pelo nome, ou null quando o nome não é de um município de NFS-e.</summary>
    public static MunicipioNFSeVO Municipio(string nome) => municipios.FirstOrDefault(m => m.Nome == nome);

    public override string ToString() => Nome;
  }
}
