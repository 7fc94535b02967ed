// Stand-in for the GR application server: the rules over the stored service receipts (recibos de serviços) that
// Services.Servicos2, Services.Vendas and Services.ContabilidadeGerencial share (lookup, list row, the billables that a
// receipt takes from the billing queue and gives back). The receipts have no REST route.
using System;
using System.Linq;
using DataTransfer.DTO;
using DataTransfer.Proxy;

namespace WebserviceClients.Servidor {
  public static class RotasDeRecibosDeServicos {
    /// <summary>A tabela do histórico dos recibos (o que a tela pede ao histórico de transações).</summary>
    public const string Objeto = "RECIBOS DE SERVIÇOS";
    /// <summary>A origem das faturas de recibos (FaturaGravada.Origem).</summary>
    public const string OrigemDaFatura = "Recibos de serviços";

    internal static ReciboDeServicosDTO Consulta(int id) => Banco.RecibosDeServicos.FirstOrDefault(r => r.Id == id);

    internal static ReciboDeServicosDTO Busca(int id) => Consulta(id) ?? throw new Exception($"Recibo {id} não localizado!");

    internal static ReciboDeServicosProxy Proxy(ReciboDeServicosDTO r) => new ReciboDeServicosProxy {
      Id = r.Id,
      DataDeEmissao = r.DataDeEmissao,
      NomeDoCliente = RotasDeFaturaveis.NomeDoClienteFornecedor(r.IdCliente) ?? r.NomeDoCliente,
      IdFatura = r.IdFatura,
      DataDaFatura = r.DataDaFatura,
      ValorTotal = r.ValorTotal,
      ValorDoDesconto = r.ValorDoDesconto,
      ValorTotalLiquido = r.ValorTotalLiquido
    };

    /// <summary>O serviço a faturar deixa a fila: faturado pelo recibo, ligado ao item.</summary>
    internal static void RetiraDaFila(FaturavelGravado f, ReciboDeServicosDTO recibo, ReciboDeServicosDTO.Item item) {
      var situacao = f.Situacao;
      f.Situacao = "Faturado";
      f.IdItemDeRecibo = item.Id;
      f.NumeroDoRecibo = recibo.Id;
      f.TimeStamp = Banco.NovoTimeStamp();
      RotasDeFaturaveis.AtualizaParcelaDoContrato(f);
      Banco.RegistraTransacao(RotasDeFaturaveis.Objeto, f.Id, "Faturamento", $"Situação alterada de {situacao} para Faturado: recibo {recibo.Id}");
    }

    /// <summary>Os serviços a faturar do item voltam à fila, com faturamento autorizado (o item saiu do recibo ou o recibo foi excluído).</summary>
    internal static void DevolveAFila(ReciboDeServicosDTO recibo, ReciboDeServicosDTO.Item item) {
      foreach (var f in Banco.Faturaveis.Where(x => x.IdItemDeRecibo == item.Id)) {
        var situacao = f.Situacao;
        f.Situacao = "Faturamento autorizado";
        f.IdItemDeRecibo = null;
        f.NumeroDoRecibo = null;
        f.TimeStamp = Banco.NovoTimeStamp();
        RotasDeFaturaveis.AtualizaParcelaDoContrato(f);
        Banco.RegistraTransacao(RotasDeFaturaveis.Objeto, f.Id, "Estorno",
                                $"Situação alterada de {situacao} para Faturamento autorizado: saiu do recibo {recibo.Id}");
      }
    }
  }
}
