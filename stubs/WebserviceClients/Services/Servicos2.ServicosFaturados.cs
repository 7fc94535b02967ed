// Stand-in for the GR application server's Servicos2 service: the billed services, one row per item of an
// invoiced receipt (Banco.RecibosDeServicos), with its invoice's total and the amount received on its receivables.
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using WebserviceClients.Servidor;

namespace WebserviceClients.Services {
  public static partial class Servicos2 {
    /// <summary>Os serviços dos recibos faturados no período de faturamento e de vencimento (ponta nula: aberta, datas inclusivas).</summary>
    public static List<ServicoFaturadoDTO> ListaServicosFaturados(string sessionId, DateTime? dataInicialDeFaturamento, DateTime? dataFinalDeFaturamento,
                                                                  DateTime? dataInicialDeVencimento, DateTime? dataFinalDeVencimento) => executa(() =>
      (from r in Banco.RecibosDeServicos
       join f in Banco.Faturas on r.IdFatura equals (int?)f.Id
       where (dataInicialDeFaturamento == null || f.DataDeEmissao.Date >= dataInicialDeFaturamento.Value.Date)
          && (dataFinalDeFaturamento == null || f.DataDeEmissao.Date <= dataFinalDeFaturamento.Value.Date)
          && (dataInicialDeVencimento == null || r.DataDeVencimento.Date >= dataInicialDeVencimento.Value.Date)
          && (dataFinalDeVencimento == null || r.DataDeVencimento.Date <= dataFinalDeVencimento.Value.Date)
       from i in r.Itens
       orderby f.DataDeEmissao, f.Id, i.Id
       select new ServicoFaturadoDTO {
         IdRecibo = r.Id,
         IdFatura = f.Id,
         DataDeFaturamento = f.DataDeEmissao,
         DataDeVencimento = r.DataDeVencimento,
         NomeDoCliente = RotasDeFaturaveis.NomeDoClienteFornecedor(r.IdCliente),
         DescricaoDoServico = i.Descricao,
         ValorDoServico = i.Valor,
         ValorTotalDaFatura = f.Valor,
         ValorRecebido = f.ContasAReceber.Sum(c => c.Valor - c.SaldoAReceber)
       }).ToList());
  }
}
