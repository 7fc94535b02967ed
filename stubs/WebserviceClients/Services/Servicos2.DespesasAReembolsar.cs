// Stand-in for the GR application server's Servicos2 service: the reimbursable-expense (despesas a reembolsar) operations,
// over the debit notes of the store of WebserviceClients.Servidor (the tree, the ledger, the open notes, an expense item:
// lookup, save with the TimeStamp check, delete, move between notes), each save writing the note's history.
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using DataTransfer.Proxy;
using Infra.Type;
using WebserviceClients.Servidor;

namespace WebserviceClients.Services {
  public static partial class Servicos2 {
    /// <summary>As empresas e os clientes com notas de débito ou faturas delas, por nome.</summary>
    public static HierarquiaDeDespesasAReembolsarDTO ConsultaHierarquiaDeDespesasAReembolsar(string sessionId) => executa(() => {
      var pares = Banco.NotasDeDebito.Select(n => (n.IdEmpresa, n.IdCliente))
        .Concat(Banco.Faturas.Where(f => f.Origem == RotasDeNotasDeDebito.OrigemDaFatura).Select(f => (f.IdEmpresa, f.IdCliente))).Distinct();
      return new HierarquiaDeDespesasAReembolsarDTO {
        Empresas = pares.GroupBy(p => p.IdEmpresa).Select(g => new HierarquiaDeDespesasAReembolsarDTO.Empresa {
          Id = g.Key,
          Nome = Banco.Empresas.FirstOrDefault(e => e.Id == g.Key)?.Nome,
          Clientes = g.Select(p => new HierarquiaDeDespesasAReembolsarDTO.Cliente { Id = p.IdCliente, Nome = RotasDeFaturaveis.NomeDoClienteFornecedor(p.IdCliente) })
                      .OrderBy(c => c.Nome).ToList()
        }).OrderBy(e => e.Nome).ToList()
      };
    });

    /// <summary>O razão das despesas do cliente na empresa, com o saldo corrente.</summary>
    public static DespesasAReembolsarDTO ListaDespesasAReembolsar(string sessionId, int idEmpresa, int idCliente) =>
      executa(() => RotasDeDespesasAReembolsar.Razao(idEmpresa, idCliente));

    /// <summary>As notas ainda não faturadas do cliente na empresa, por data de emissão e id.</summary>
    public static List<NotaDeDebitoProxy> ListaNotasDeDebitoNaoFaturadas(string sessionId, int idEmpresa, int idCliente) => executa(() =>
      Banco.NotasDeDebito.Where(n => n.IdEmpresa == idEmpresa && n.IdCliente == idCliente && n.IdFatura == null)
        .OrderBy(n => n.DataDeEmissao).ThenBy(n => n.Id).Select(RotasDeNotasDeDebito.Proxy).ToList());

    /// <summary>O item (de qualquer nota) pelo id; null quando não existe.</summary>
    public static NotaDeDebitoDTO.Item ConsultaItemDeNotaDeDebito(string sessionId, int idItem) => executa(() => itemDeNota(idItem).item);

    /// <summary>
    /// Inclui (Id 0) o item na nota IdNota ou altera o item na versão lida (um IdNota diferente o leva a essa nota); a nota
    /// faturada não muda. A origem do item gravado fica. Devolve o id e a nova versão.
    /// </summary>
    public static IdentificadorDTO SalvaItemDeNotaDeDebito(string sessionId, NotaDeDebitoDTO.Item item) {
      item = Banco.Copia<NotaDeDebitoDTO.Item>(item) ?? throw new Exception("Informe o item!");
      return executa(() => {
        var (origem, gravado) = item.Id == 0 ? (null, null) : itemDeNota(item.Id);
        if (item.Id != 0 && gravado == null) throw new Exception("Item não encontrado!");
        if (gravado != null) Banco.VerificaTimeStamp(gravado.TimeStamp, item.TimeStamp);
        var nota = RotasDeNotasDeDebito.Busca(item.IdNota);
        if (nota.IdFatura.HasValue || origem?.IdFatura != null) throw new Exception("Operação não permitida para itens já faturados!");
        if (origem != null && (origem.IdEmpresa != nota.IdEmpresa || origem.IdCliente != nota.IdCliente))
          throw new Exception("A nota de destino é de outra empresa ou de outro cliente!");
        if (string.IsNullOrWhiteSpace(item.Descricao)) throw new Exception("Informe a descrição!");
        if (item.Valor <= 0) throw new Exception("O valor deve ser maior que zero!");

        if (gravado == null) item.Id = Banco.NovoId(Banco.NotasDeDebito.SelectMany(n => n.Itens), i => i.Id);
        else {
          item.Origem = gravado.Origem;
          item.IdOrigem = gravado.IdOrigem;
          origem.Itens.Remove(gravado);
        }
        item.TimeStamp = Banco.NovoTimeStamp();
        nota.Itens.Add(item);
        if (origem != null && origem != nota) moveDaFila(new[] { item }, origem, nota);
        foreach (var n in new[] { origem, nota }.Where(n => n != null).Distinct()) n.TimeStamp = Banco.NovoTimeStamp();
        Banco.RegistraTransacao(RotasDeNotasDeDebito.Objeto, nota.Id, "Alteração",
                                $"{(gravado == null ? "Inclusão" : "Alteração")} da despesa {item.Id} ({item.Descricao}): " +
                                (gravado == null ? "" : $"{RotasDeNotasDeDebito.valor(gravado.Valor)} para ") + RotasDeNotasDeDebito.valor(item.Valor) +
                                (origem != null && origem != nota ? $", vinda da nota {origem.Id}" : ""));
        if (origem != null && origem != nota)
          Banco.RegistraTransacao(RotasDeNotasDeDebito.Objeto, origem.Id, "Alteração", $"Despesa {item.Id} levada à nota {nota.Id}");
        return new IdentificadorDTO(item.Id, item.TimeStamp);
      });
    }

    /// <summary>Exclui os itens (nota, item), todos ou nenhum: cada item deve ser da nota indicada e a nota não pode estar
    /// faturada. As notas ficam, mesmo vazias; os serviços a faturar dos itens voltam à fila.</summary>
    public static void ExcluiItensDeNotasDeDebito(string sessionId, List<IntegersPair> pares) {
      pares = Banco.Copia<List<IntegersPair>>(pares) ?? new List<IntegersPair>();
      executa<object>(() => {
        if (!pares.Any()) throw new Exception("Selecione as despesas a excluir!");
        var itens = pares.Select(p => {
          var nota = RotasDeNotasDeDebito.Busca(p.First);
          var item = nota.Itens.FirstOrDefault(i => i.Id == p.Second) ?? throw new Exception($"A despesa {p.Second} não é da nota {p.First}!");
          if (nota.IdFatura.HasValue) throw new Exception("Operação não permitida para itens já faturados!");
          return (nota, item);
        }).ToList();
        foreach (var (nota, item) in itens) {
          nota.Itens.Remove(item);
          nota.TimeStamp = Banco.NovoTimeStamp();
          if (item.Origem == RotasDeNotasDeDebito.OrigemFilaDeFaturamento) RotasDeNotasDeDebito.DevolveAFila(item.IdOrigem, nota, item);
          Banco.RegistraTransacao(RotasDeNotasDeDebito.Objeto, nota.Id, "Alteração",
                                  $"Exclusão da despesa {item.Id} ({item.Descricao}): {RotasDeNotasDeDebito.valor(item.Valor)}");
        }
        return null;
      });
    }

    /// <summary>Leva os itens das notas de origem à nota de destino, todos ou nenhum: o destino existe, não está faturado, não
    /// é uma das origens e é da mesma empresa e do mesmo cliente; cada item é de uma origem não faturada.</summary>
    public static void MoveDespesasEntreNotasDeDebito(string sessionId, List<int> idsNotasOrigem, List<int> idsItens, int idNotaDestino) {
      idsNotasOrigem = Banco.Copia<List<int>>(idsNotasOrigem) ?? new List<int>();
      idsItens = Banco.Copia<List<int>>(idsItens) ?? new List<int>();
      executa<object>(() => {
        var destino = RotasDeNotasDeDebito.Busca(idNotaDestino);
        var origens = idsNotasOrigem.Distinct().Select(RotasDeNotasDeDebito.Busca).ToList();
        if (destino.IdFatura.HasValue || origens.Any(n => n.IdFatura.HasValue)) throw new Exception("Operação não permitida para itens já faturados!");
        if (origens.Contains(destino)) throw new Exception("A nota de destino é uma das notas de origem!");
        if (origens.Any(n => n.IdEmpresa != destino.IdEmpresa || n.IdCliente != destino.IdCliente))
          throw new Exception("A nota de destino é de outra empresa ou de outro cliente!");
        if (!idsItens.Any()) throw new Exception("Selecione as despesas a mover!");
        var itens = idsItens.Distinct().Select(id => {
          var origem = origens.FirstOrDefault(n => n.Itens.Any(i => i.Id == id)) ?? throw new Exception($"A despesa {id} não é das notas de origem!");
          return (origem, item: origem.Itens.First(i => i.Id == id));
        }).ToList();
        foreach (var g in itens.GroupBy(x => x.origem)) {
          foreach (var (origem, item) in g) {
            origem.Itens.Remove(item);
            item.IdNota = destino.Id;
            item.TimeStamp = Banco.NovoTimeStamp();
            destino.Itens.Add(item);
          }
          moveDaFila(g.Select(x => x.item), g.Key, destino);
          g.Key.TimeStamp = Banco.NovoTimeStamp();
          var ids = string.Join(", ", g.Select(x => x.item.Id));
          Banco.RegistraTransacao(RotasDeNotasDeDebito.Objeto, g.Key.Id, "Alteração", $"Despesa(s) {ids} levada(s) à nota {destino.Id}");
          Banco.RegistraTransacao(RotasDeNotasDeDebito.Objeto, destino.Id, "Alteração", $"Despesa(s) {ids} vinda(s) da nota {g.Key.Id}");
        }
        destino.TimeStamp = Banco.NovoTimeStamp();
        return null;
      });
    }

    /// <summary>A nota e o item gravados pelo id do item; (null, null) quando não existe.</summary>
    private static (NotaDeDebitoDTO nota, NotaDeDebitoDTO.Item item) itemDeNota(int idItem) {
      var nota = Banco.NotasDeDebito.FirstOrDefault(n => n.Itens.Any(i => i.Id == idItem));
      return (nota, nota?.Itens.First(i => i.Id == idItem));
    }

    /// <summary>Os serviços a faturar dos itens que mudaram de nota passam a apontar para a nota nova.</summary>
    private static void moveDaFila(IEnumerable<NotaDeDebitoDTO.Item> itens, NotaDeDebitoDTO origem, NotaDeDebitoDTO destino) {
      foreach (var i in itens.Where(i => i.Origem == RotasDeNotasDeDebito.OrigemFilaDeFaturamento)) {
        var f = Banco.Faturaveis.FirstOrDefault(x => x.Id == i.IdOrigem && x.IdItemDeNotaDeDebito == i.Id);
        if (f == null) continue;
        f.NumeroDaNotaFiscal = $"ND {destino.Id}";
        f.TimeStamp = Banco.NovoTimeStamp();
        Banco.RegistraTransacao(RotasDeFaturaveis.Objeto, f.Id, "Alteração", $"Item levado da nota de débito {origem.Id} para a nota {destino.Id}");
      }
    }
  }
}
