/*
 * Caches companies from their route. Empresas returns the cached list itself, so changes made to
 * it change the cache, while EmpresasAtivas builds a new list.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace Facilities.Caches {
  public class EmpresaCacheType : CacheDeLista<EmpresaDTO> {
    public EmpresaCacheType() : base("CadastrosAPI/Empresas") { }

    public List<EmpresaDTO> Empresas => Itens;

    public List<EmpresaDTO> EmpresasAtivas => Itens.Where(e => e.Ativo).ToList();

    public EmpresaDTO Consulta(int? idEmpresa) => Itens.FirstOrDefault(e => e.Id == idEmpresa);
  }
}
