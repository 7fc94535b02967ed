// Stand-in for the GR application server: the reimbursable-expense (despesas a reembolsar) route of ServicosAPI (the cost
// letter, "carta de custas", from a "NOTA DE DÉBITO" document model) and the ledger of a client in a company that
// Services.Servicos2 lists: the items of its debit notes (debits) and what was received on their invoices (credits).
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace WebserviceClients.Servidor {
  public static class RotasDeDespesasAReembolsar {
    public static void Registra() {
      Rotas.Post<ParametrosParaEmissaoCartaDeCustasDTO>("ServicosAPI/CartaDeCustas/GeraTexto", CartaDeCustas);
    }

    /// <summary>As faturas de notas de débito do cliente na empresa.</summary>
    internal static IEnumerable<FaturaGravada> Faturas(int idEmpresa, int idCliente) =>
      Banco.Faturas.Where(f => f.Origem == RotasDeNotasDeDebito.OrigemDaFatura && f.IdEmpresa == idEmpresa && f.IdCliente == idCliente);

    /// <summary>
    /// O razão: uma linha de débito por item das notas do cliente na empresa (faturadas ou não) e uma de crédito pelo que foi
    /// recebido de cada parcela das faturas dessas notas (na data da parcela); por data, débitos antes de créditos, com o saldo.
    /// </summary>
    internal static DespesasAReembolsarDTO Razao(int idEmpresa, int idCliente) {
      var debitos = Banco.NotasDeDebito.Where(n => n.IdEmpresa == idEmpresa && n.IdCliente == idCliente)
        .SelectMany(n => n.Itens.Select(i => new DespesasAReembolsarDTO.Item {
          Id = i.Id, IdEmpresa = idEmpresa, IdCliente = idCliente, IdNotaDeDebito = n.Id, IdFatura = n.IdFatura,
          DataDoDocumento = i.DataDoDocumento, NumeroDoDocumento = i.NumeroDoDocumento, IdFornecedor = i.IdFornecedor,
          NomeDoFornecedor = i.NomeDoFornecedor, Descricao = i.Descricao, Origem = i.Origem, IdOrigem = i.IdOrigem, ValorDebito = i.Valor
        }));
      var creditos = Faturas(idEmpresa, idCliente)
        .SelectMany(f => f.ContasAReceber.Where(c => c.Valor > c.SaldoAReceber).Select(c => new DespesasAReembolsarDTO.Item {
          Id = c.Id, IdEmpresa = idEmpresa, IdCliente = idCliente, IdFatura = f.Id, DataDoDocumento = c.DataVencimento,
          NumeroDoDocumento = c.Documento, Descricao = $"Reembolso recebido da fatura {f.Id}", ValorCredito = c.Valor - c.SaldoAReceber
        }));
      var razao = new DespesasAReembolsarDTO {
        Itens = debitos.Concat(creditos).OrderBy(i => i.DataDoDocumento).ThenBy(i => i.ValorCredito).ThenBy(i => i.Id).ToList()
      };
      razao.CalculaSaldos();
      return razao;
    }

    /// <summary>
    /// A carta de custas: o modelo com as despesas do cliente na empresa, as das notas da fatura pedida ou, sem fatura, as das
    /// notas ainda não faturadas ([Número da Nota] lista as notas, [Itens] e [Valor Total] somam todas).
    /// </summary>
    internal static string CartaDeCustas(ParametrosParaEmissaoCartaDeCustasDTO p) {
      var notas = Banco.NotasDeDebito.Where(n => n.IdEmpresa == p.IdEmpresa && n.IdCliente == p.IdCliente && n.IdFatura == p.IdFatura)
                                     .OrderBy(n => n.Id).ToList();
      if (!notas.Any()) throw new Exception("Não há despesas para a carta de custas!");
      var carta = Banco.Copia<NotaDeDebitoDTO>(notas.Last());
      carta.Itens = notas.SelectMany(n => n.Itens).ToList();
      var variaveis = RotasDeNotasDeDebito.Variaveis(carta);
      variaveis["[Número da Nota]"] = string.Join(", ", notas.Select(n => n.Id));
      return RotasDeNotasDeDebito.Texto(p.idModeloDeDocumento, variaveis);
    }
  }
}
