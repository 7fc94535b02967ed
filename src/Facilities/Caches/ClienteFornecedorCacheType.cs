/*
 * Caches client/supplier records from their route. ClientesAtivos returns a new name-ordered list
 * of the active ones. Consulta returns the first record with the given id, or null.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace Facilities.Caches {
  public class ClienteFornecedorCacheType : CacheDeLista<ClienteFornecedorDTO> {
    public ClienteFornecedorCacheType() : base("CadastrosAPI/ClientesFornecedores") { }

    public List<ClienteFornecedorDTO> ClientesAtivos => Itens.Where(c => c.Ativo).OrderBy(c => c.Nome).ToList();

    public ClienteFornecedorDTO Consulta(int? idClienteFornecedor) => Itens.FirstOrDefault(c => c.Id == idClienteFornecedor);
  }
}
