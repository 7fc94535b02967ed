using System.Collections.Generic;
using System.Linq;
using Constants.VO;
using DataTransfer.DTO;

namespace Domain.normalizer {
  /// <summary>A fila de faturamento viaja com os nomes de empresas, clientes e sacados uma vez só, em tabelas:
  /// Normalize as monta a partir dos itens (e apaga os nomes deles); Denormalize devolve os nomes aos itens.</summary>
  public static class FilaDeFaturamentoNormalizer {
    public static void Normalize(FilaDeFaturamentoDTO fila) {
      fila.Empresas = tabela(fila.Itens.Select(i => new GenericoVO { Id = i.IdEmpresa, Nome = i.NomeDaEmpresa }));
      fila.ClientesFornecedores = tabela(fila.Itens.Select(i => new GenericoVO { Id = i.IdCliente, Nome = i.NomeDoCliente })
                                    .Concat(fila.Itens.Select(i => new GenericoVO { Id = i.IdSacado, Nome = i.NomeDoSacado })));
      foreach (var i in fila.Itens) {
        i.NomeDaEmpresa = null;
        i.NomeDoCliente = null;
        i.NomeDoSacado = null;
      }
    }

    public static void Denormalize(FilaDeFaturamentoDTO fila) {
      var empresas = (fila.Empresas ?? new List<GenericoVO>()).ToDictionary(e => e.Id, e => e.Nome);
      var clientes = (fila.ClientesFornecedores ?? new List<GenericoVO>()).ToDictionary(c => c.Id, c => c.Nome);
      foreach (var i in fila.Itens) {
        i.NomeDaEmpresa = empresas.TryGetValue(i.IdEmpresa, out var empresa) ? empresa : null;
        i.NomeDoCliente = clientes.TryGetValue(i.IdCliente, out var cliente) ? cliente : null;
        i.NomeDoSacado = clientes.TryGetValue(i.IdSacado, out var sacado) ? sacado : null;
      }
    }

    private static List<GenericoVO> tabela(IEnumerable<GenericoVO> registros) =>
      registros.GroupBy(r => r.Id).Select(g => g.First()).ToList();
  }
}
