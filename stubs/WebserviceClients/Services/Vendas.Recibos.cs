// Stand-in for the GR application server's Vendas service: the invoices of service receipts (recibos de serviços),
// over the store of WebserviceClients.Servidor, under lock like the rest of Vendas.
using System;
using System.Linq;
using DataTransfer.DTO;
using WebserviceClients.Servidor;

namespace WebserviceClients.Services {
  public static partial class Vendas {
    /// <summary>Emite uma fatura por recibo, com a sua conta a receber (o valor líquido no vencimento do recibo), todas ou nenhuma;
    /// o recibo faturado passa a ter lançamento contábil. Recusado se um recibo não existe ou já foi faturado.</summary>
    public static void EmiteFaturasDeRecibosDeServicos(string sessionId, int[] idsDosRecibos) {
      idsDosRecibos = Banco.Copia<int[]>(idsDosRecibos);
      executa<object>(() => {
        if (idsDosRecibos == null || idsDosRecibos.Length == 0) throw new Exception("Selecione os recibos a faturar!");
        var recibos = idsDosRecibos.Distinct().OrderBy(id => id).Select(RotasDeRecibosDeServicos.Busca).ToList();
        foreach (var r in recibos) {
          if (r.IdFatura.HasValue) throw new Exception($"O recibo {r.Id} já foi faturado (fatura {r.IdFatura})!");
          if (r.ValorTotalLiquido <= 0) throw new Exception($"O recibo {r.Id} não tem valor a faturar!");
        }
        foreach (var r in recibos) {
          var fatura = new FaturaGravada {
            Id = Banco.NovoId(Banco.Faturas, f => f.Id), IdEmpresa = r.IdEmpresa, IdCliente = r.IdCliente,
            Origem = RotasDeRecibosDeServicos.OrigemDaFatura, IdOrigem = r.Id, DataDeEmissao = DateTime.Today, Valor = r.ValorTotalLiquido
          };
          fatura.ContasAReceber.Add(new ContaAReceberDTO {
            Id = Banco.NovoId(Banco.Faturas.SelectMany(f => f.ContasAReceber), c => c.Id), IdFatura = fatura.Id, IdCliente = r.IdCliente,
            Documento = $"REC {r.Id} - 1/1", DataVencimento = r.DataDeVencimento.Date, Valor = fatura.Valor, SaldoAReceber = fatura.Valor
          });
          Banco.Faturas.Add(fatura);
          r.IdFatura = fatura.Id;
          r.DataDaFatura = fatura.DataDeEmissao;
          r.TimeStamp = Banco.NovoTimeStamp();
          Banco.RegistraTransacao(RotasDeRecibosDeServicos.Objeto, r.Id, "Faturamento",
                                  $"Fatura {fatura.Id} emitida: {RotasDeNotasDeDebito.valor(fatura.Valor)} com vencimento em {r.DataDeVencimento:dd/MM/yyyy}");
        }
        return null;
      });
    }
  }
}
