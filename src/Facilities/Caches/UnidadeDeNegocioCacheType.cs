/*
 * Caches business units from their route. One property returns a new name-ordered list of the
 * active units. Consulta returns the first unit with the given id, or null.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace Facilities.Caches {
  public class UnidadeDeNegocioCacheType : CacheDeLista<UnidadeDeNegocioDTO> {
    public UnidadeDeNegocioCacheType() : base("CadastrosAPI/UnidadesDeNegocio") { }

    public List<UnidadeDeNegocioDTO> UnidadesFilhasAtivas => Itens.Where(u => u.Ativo).OrderBy(u => u.Nome).ToList();

    public UnidadeDeNegocioDTO Consulta(int? idUnidade) => Itens.FirstOrDefault(u => u.Id == idUnidade);
  }
}
