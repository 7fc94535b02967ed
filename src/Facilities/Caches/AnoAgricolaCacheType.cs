/*
 * Caches AnoAgricolaDTO records from their route on first use, and hands out a new list holding
 * only the active ones.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace Facilities.Caches {
  public class AnoAgricolaCacheType : CacheDeLista<AnoAgricolaDTO> {
    public AnoAgricolaCacheType() : base("CadastrosAPI/AnosAgricolas") { }

    public List<AnoAgricolaDTO> AnosAgricolasAtivos => Itens.Where(a => a.Ativo).ToList();
  }
}
