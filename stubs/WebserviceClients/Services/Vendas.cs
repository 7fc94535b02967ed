// Stand-in for the GR application server's Vendas service (invoices): it runs in-process over the store of
// WebserviceClients.Servidor; arguments and results cross it as JSON copies (Banco.Copia), as over the wire, and each
// operation runs under lock (Banco.Trava). The session id is accepted as is.
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using WebserviceClients.Servidor;

namespace WebserviceClients.Services {
  public static partial class Vendas {
    /// <summary>
    /// O rascunho (Id 0, nada gravado) da fatura das notas de débito: empresa e cliente das notas, emissão hoje, vencimento
    /// no maior vencimento das notas (ou hoje), valor = soma das notas. Recusado se uma nota já foi faturada ou se as notas
    /// são de empresas ou clientes diferentes. A fatura é gravada por <see cref="SalvaFatura"/>.
    /// </summary>
    public static FaturaDTO CriaFaturaDeNotasDeDebito(string sessionId, int[] idsNotas) {
      idsNotas = Banco.Copia<int[]>(idsNotas) ?? new int[0];
      return executa(() => {
        var notas = notasAFaturar(idsNotas);
        var primeira = notas[0];
        var vencimento = notas.Max(n => n.DataDeVencimento) ?? DateTime.Today;
        return new FaturaDTO {
          Id = 0,
          IdEmpresa = primeira.IdEmpresa,
          NomeDaEmpresa = Banco.Empresas.FirstOrDefault(e => e.Id == primeira.IdEmpresa)?.Nome ?? primeira.NomeDaEmpresa,
          IdCliente = primeira.IdCliente,
          NomeDoCliente = RotasDeFaturaveis.NomeDoClienteFornecedor(primeira.IdCliente) ?? primeira.NomeDoCliente,
          DataDeEmissao = DateTime.Today,
          DataDeVencimento = vencimento.Date < DateTime.Today ? DateTime.Today : vencimento.Date,
          Valor = notas.Sum(RotasDeNotasDeDebito.Total),
          Observacoes = "Notas de débito " + string.Join(", ", notas.Select(n => n.Id)),
          IdsNotasDeDebito = notas.Select(n => n.Id).ToList()
        };
      });
    }

    /// <summary>
    /// Grava a fatura (rascunho de <see cref="CriaFaturaDeNotasDeDebito"/>) com a sua conta a receber e devolve o id: as notas
    /// ficam faturadas (IdFatura, DataDaFatura = emissão da fatura) e passam a ter lançamento contábil. Todas ou nenhuma.
    /// </summary>
    public static int SalvaFatura(string sessionId, FaturaDTO fatura) {
      fatura = Banco.Copia<FaturaDTO>(fatura) ?? throw new Exception("Informe a fatura!");
      return executa(() => {
        if (fatura.Id != 0) throw new Exception($"A fatura {fatura.Id} já foi gravada!");
        var notas = notasAFaturar(fatura.IdsNotasDeDebito?.ToArray() ?? new int[0]);
        var primeira = notas[0];
        if (fatura.IdEmpresa != 0 && fatura.IdEmpresa != primeira.IdEmpresa) throw new Exception("A empresa da fatura difere da empresa das notas!");
        if (fatura.IdCliente != 0 && fatura.IdCliente != primeira.IdCliente) throw new Exception("O cliente da fatura difere do cliente das notas!");
        if (fatura.DataDeEmissao == DateTime.MinValue) throw new Exception("Informe a data de emissão da fatura!");
        if (fatura.DataDeVencimento == DateTime.MinValue) throw new Exception("Informe a data de vencimento da fatura!");
        if (fatura.DataDeVencimento.Date < fatura.DataDeEmissao.Date) throw new Exception("A data de vencimento é anterior à data de emissão!");
        var valor = notas.Sum(RotasDeNotasDeDebito.Total);
        if (valor <= 0) throw new Exception("As notas não têm valor a faturar!");

        var gravada = new FaturaGravada {
          Id = Banco.NovoId(Banco.Faturas, f => f.Id),
          IdEmpresa = primeira.IdEmpresa,
          IdCliente = primeira.IdCliente,
          Origem = RotasDeNotasDeDebito.OrigemDaFatura,
          IdOrigem = primeira.Id,
          DataDeEmissao = fatura.DataDeEmissao.Date,
          Valor = valor
        };
        gravada.ContasAReceber.Add(new ContaAReceberDTO {
          Id = Banco.NovoId(Banco.Faturas.SelectMany(f => f.ContasAReceber), c => c.Id),
          IdFatura = gravada.Id,
          IdCliente = primeira.IdCliente,
          Documento = $"ND {string.Join(", ", notas.Select(n => n.Id))} - 1/1",
          DataVencimento = fatura.DataDeVencimento.Date,
          Valor = valor,
          SaldoAReceber = valor
        });
        Banco.Faturas.Add(gravada);
        foreach (var n in notas) {
          n.IdFatura = gravada.Id;
          n.DataDaFatura = gravada.DataDeEmissao;
          n.TimeStamp = Banco.NovoTimeStamp();
          Banco.RegistraTransacao(RotasDeNotasDeDebito.Objeto, n.Id, "Faturamento",
                                  $"Fatura {gravada.Id} emitida em {gravada.DataDeEmissao:dd/MM/yyyy}: {RotasDeNotasDeDebito.valor(gravada.Valor)} " +
                                  $"com vencimento em {fatura.DataDeVencimento:dd/MM/yyyy} (notas {string.Join(", ", notas.Select(x => x.Id))})");
        }
        return gravada.Id;
      });
    }

    /// <summary>As notas, todas existentes, não faturadas, de uma só empresa e de um só cliente.</summary>
    private static List<NotaDeDebitoDTO> notasAFaturar(int[] idsNotas) {
      if (idsNotas == null || idsNotas.Length == 0) throw new Exception("Selecione as notas a faturar!");
      var notas = idsNotas.Distinct().OrderBy(id => id).Select(RotasDeNotasDeDebito.Busca).ToList();
      if (notas.Any(n => n.IdFatura.HasValue)) throw new Exception("Uma ou mais notas já foram faturadas!");
      if (notas.Select(n => n.IdEmpresa).Distinct().Count() > 1) throw new Exception("Operação não permitida para notas de empresas diferentes!");
      if (notas.Select(n => n.IdCliente).Distinct().Count() > 1) throw new Exception("Operação não permitida para notas de clientes diferentes!");
      return notas;
    }

    private static T executa<T>(Func<T> operacao) {
      lock (Banco.Trava) return Banco.Copia<T>(operacao());
    }
  }
}
