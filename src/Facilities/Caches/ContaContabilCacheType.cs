using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace Facilities.Caches {
  public class ContaContabilCacheType : CacheDeLista<ContaContabilDTO> {
    public ContaContabilCacheType() : base("CadastrosAPI/ContasContabeis") { }

    public List<ContaContabilDTO> ContasDeReceita => Itens.Where(c => c.Ativo && c.Tipo == "Receita").ToList();
  }
}
