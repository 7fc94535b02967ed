/*
 * Caches units of measure from their route. Both properties return new lists ordered by
 * abbreviation: all the units, or only the active ones.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace Facilities.Caches {
  public class UnidadeDeMedidaCacheType : CacheDeLista<UnidadeDeMedidaDTO> {
    public UnidadeDeMedidaCacheType() : base("CadastrosAPI/UnidadesDeMedida") { }

    public List<UnidadeDeMedidaDTO> Unidades => Itens.OrderBy(u => u.Abreviatura).ToList();

    public List<UnidadeDeMedidaDTO> UnidadesAtivas => Itens.Where(u => u.Ativo).OrderBy(u => u.Abreviatura).ToList();
  }
}
