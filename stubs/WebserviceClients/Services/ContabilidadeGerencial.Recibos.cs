// Stand-in for the GR application server's ContabilidadeGerencial service: the accounting entry of a service receipt
// ("Recibo de Serviços"), drawn from the receipt's data like the other entries.
using System.Linq;
using DataTransfer.DTO;
using WebserviceClients.Servidor;

namespace WebserviceClients.Services {
  public static partial class ContabilidadeGerencial {
    private const string OrigemReciboDeServicos = "Recibo de Serviços";

    /// <summary>Contabilizado no faturamento (null antes dele), na data da fatura: a débito de clientes e a crédito da conta de
    /// cada item, pelo valor dele; o desconto, a débito de descontos concedidos e a crédito de clientes.</summary>
    private static LancamentoContabilDTO lancamentoDoRecibo(string origem, ReciboDeServicosDTO recibo) {
      if (recibo == null || !recibo.IdFatura.HasValue) return null;
      var historico = $"Recibo de serviços {recibo.Id} - {recibo.NomeDoCliente} (fatura {recibo.IdFatura})";
      var clientes = conta("Ativo", new[] { "CLIENTES" }, $"CLIENTES - {recibo.NomeDoCliente}");
      var lancamento = new LancamentoContabilDTO {
        IdEmpresa = recibo.IdEmpresa, NomeDaEmpresa = Banco.Empresas.FirstOrDefault(e => e.Id == recibo.IdEmpresa)?.Nome ?? recibo.NomeDaEmpresa,
        Data = (recibo.DataDaFatura ?? recibo.DataDeEmissao).Date, Origem = origem, IdOrigem = recibo.Id, Historico = historico
      };
      foreach (var i in recibo.Itens) {
        var c = Banco.ContasContabeis.FirstOrDefault(x => x.Id == i.IdContaCredito);
        lancamento.Partidas.Add(partida(clientes, c != null ? ((int?)c.Id, nome(c)) : ((int?)i.IdContaCredito, i.NomeDaContaDeCredito), i.Valor, $"{i.Descricao} - {historico}"));
      }
      if (recibo.ValorDoDesconto > 0)
        lancamento.Partidas.Add(partida(conta("Despesa", new[] { "DESCONTOS" }, "DESCONTOS CONCEDIDOS"), clientes, recibo.ValorDoDesconto, $"Desconto - {historico}"));
      return lancamento;
    }
  }
}
