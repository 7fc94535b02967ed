/*
 * Serves municipalities from a lazily fetched list, sorted by name then state, with lookups by id
 * or IBGE code.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace Facilities.Caches {
  public class MunicipioCacheType : CacheDeLista<MunicipioDTO> {
    public MunicipioCacheType() : base("CadastrosAPI/Municipios") { }

    public List<MunicipioDTO> Municipios => Itens.OrderBy(m => m.Nome).ThenBy(m => m.SiglaDoEstado).ToList();

    public MunicipioDTO Consulta(int? idMunicipio) => Itens.FirstOrDefault(m => m.Id == idMunicipio);

    /// <summary>
    /// Blank input gives null; only the argument is trimmed before comparing.
    /// </summary>
    public MunicipioDTO ConsultaPeloCodigoDoIBGE(string codigoIbge) =>
      string.IsNullOrWhiteSpace(codigoIbge) ? null : Itens.FirstOrDefault(m => m.CodigoIBGE == codigoIbge.Trim());
  }
}
