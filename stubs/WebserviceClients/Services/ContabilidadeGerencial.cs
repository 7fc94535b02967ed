// Stand-in for the GR application server's ContabilidadeGerencial service: it runs in-process over the store of
// WebserviceClients.Servidor; results cross it as JSON copies (Banco.Copia), as over the wire, and each operation runs under
// lock (Banco.Trava). The session id is accepted as is. The store keeps no accounting entries: the entry of a document is
// drawn from the document's data (the entry that the server would have made when the document was issued).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using DataTransfer.DTO;
using WebserviceClients.Servidor;

namespace WebserviceClients.Services {
  public static partial class ContabilidadeGerencial {
    private const string OrigemNotaFiscalDeServicos = "NotaFiscalDeServicos";
    private const string OrigemNotaFiscalDeServicosReceita = "NotaFiscalDeServicosReceita";
    private const string OrigemNotaFiscalDeServicosImpostos = "NotaFiscalDeServicosImpostos";
    private const string OrigemNotaDeDebito = "NotaDeDebito";

    /// <summary>
    /// O lançamento contábil do documento de origem, ou null quando o documento não foi contabilizado. Notas fiscais de
    /// serviços: "NotaFiscalDeServicosReceita" (ou "NotaFiscalDeServicos") é o da receita, a débito de clientes e a crédito das
    /// contas de receita da nota, com os impostos retidos pelo tomador a débito de impostos a compensar e a crédito de clientes;
    /// "NotaFiscalDeServicosImpostos" é o dos impostos devidos, a débito de impostos sobre serviços e a crédito de impostos a
    /// recolher. Os lançamentos são feitos quando a nota é faturada: só a nota faturada e não cancelada é contabilizada.
    /// </summary>
    public static LancamentoContabilDTO ConsultaLancamentoContabilPorOrigem(string sessionId, string origem, int idOrigem) => executa(() => {
      switch (origem) {
        case OrigemNotaFiscalDeServicos:
        case OrigemNotaFiscalDeServicosReceita:
          return lancamentoDaReceita(origem, notaContabilizada(idOrigem));
        case OrigemNotaFiscalDeServicosImpostos:
          return lancamentoDosImpostos(origem, notaContabilizada(idOrigem));
        case OrigemNotaDeDebito:
          return lancamentoDaNotaDeDebito(origem, RotasDeNotasDeDebito.Consulta(idOrigem));
        case OrigemReciboDeServicos:
          return lancamentoDoRecibo(origem, RotasDeRecibosDeServicos.Consulta(idOrigem));
        default:
          throw new Exception($"Origem de lançamento contábil desconhecida: {origem}!");
      }
    });

    private static NotaFiscalDeServicosDTO notaContabilizada(int id) {
      var nota = RotasDeNotasFiscais.Busca(id);
      return nota.IdFatura.HasValue && !nota.DataDoCancelamento.HasValue ? nota : null;
    }

    private static LancamentoContabilDTO lancamentoDaReceita(string origem, NotaFiscalDeServicosDTO nota) {
      if (nota == null) return null;
      var lancamento = cabecalho(origem, nota, $"Receita da NFS-e {nota.NumeroDaNota} - {nota.NomeDoCliente}");
      var clientes = conta("Ativo", new[] { "CLIENTES" }, $"CLIENTES - {nota.NomeDoCliente}");
      var receitas = (nota.Receitas ?? new System.ComponentModel.BindingList<NotaFiscalDeServicosDTO.Receita>()).Where(r => r.Valor != 0).ToList();
      if (receitas.Count == 0) {
        var primeira = nota.Receitas?.FirstOrDefault();
        receitas.Add(new NotaFiscalDeServicosDTO.Receita {
          IdContaContabil = primeira?.IdContaContabil ?? 0, NomeDaContaContabil = primeira?.NomeDaContaContabil,
          Valor = nota.ValorTotalDosServicos
        });
      }
      foreach (var r in receitas.Where(r => r.Valor > 0)) {
        var credito = contaDaReceita(r);
        lancamento.Partidas.Add(partida(clientes, credito, r.Valor, $"Receita da NFS-e {nota.NumeroDaNota} - {nota.NomeDoCliente}"));
      }
      foreach (var i in impostos(nota).Where(i => i.ValorRetido > 0)) {
        var debito = conta("Ativo", new[] { i.NomeDoImposto, "RETIDO" }, $"{i.NomeDoImposto} RETIDO NA FONTE A COMPENSAR");
        lancamento.Partidas.Add(partida(debito, clientes, i.ValorRetido, $"{i.NomeDoImposto} retido pelo tomador na NFS-e {nota.NumeroDaNota}"));
      }
      return lancamento.Partidas.Count == 0 ? null : lancamento;
    }

    private static LancamentoContabilDTO lancamentoDosImpostos(string origem, NotaFiscalDeServicosDTO nota) {
      if (nota == null) return null;
      var lancamento = cabecalho(origem, nota, $"Impostos da NFS-e {nota.NumeroDaNota} - {nota.NomeDoCliente}");
      foreach (var i in impostos(nota).Where(i => i.ValorDevido > 0)) {
        var debito = conta("Despesa", new[] { i.NomeDoImposto, "SERVICOS" }, $"{i.NomeDoImposto} SOBRE SERVIÇOS");
        var credito = conta("Passivo", new[] { i.NomeDoImposto, "RECOLHER" }, $"{i.NomeDoImposto} A RECOLHER");
        lancamento.Partidas.Add(partida(debito, credito, i.ValorDevido,
                                        $"{i.NomeDoImposto} ({i.Aliquota.ToString("0.00##", CultureInfo.GetCultureInfo("pt-BR"))}%) da NFS-e {nota.NumeroDaNota}"));
      }
      return lancamento.Partidas.Count == 0 ? null : lancamento;
    }

    /// <summary>Nota de débito ("NotaDeDebito"): contabilizada no faturamento (null antes dele), a débito de clientes e a
    /// crédito da conta de crédito da nota, pelo total dos itens, na data da fatura.</summary>
    private static LancamentoContabilDTO lancamentoDaNotaDeDebito(string origem, NotaDeDebitoDTO nota) {
      if (nota == null || !nota.IdFatura.HasValue) return null;
      var total = RotasDeNotasDeDebito.Total(nota);
      if (total <= 0) return null;
      var historico = $"Nota de débito {nota.Id} - {nota.NomeDoCliente} (fatura {nota.IdFatura})";
      var contaDeCredito = Banco.ContasContabeis.FirstOrDefault(c => c.Id == nota.IdContaCredito);
      var credito = contaDeCredito != null ? ((int?)contaDeCredito.Id, nome(contaDeCredito))
                                           : (nota.IdContaCredito > 0 ? nota.IdContaCredito : (int?)null, nota.NomeDaContaDeCredito ?? "REEMBOLSO DE DESPESAS");
      var lancamento = new LancamentoContabilDTO {
        IdEmpresa = nota.IdEmpresa,
        NomeDaEmpresa = Banco.Empresas.FirstOrDefault(e => e.Id == nota.IdEmpresa)?.Nome ?? nota.NomeDaEmpresa,
        Data = (nota.DataDaFatura ?? nota.DataDeEmissao).Date,
        Origem = origem,
        IdOrigem = nota.Id,
        Historico = historico
      };
      lancamento.Partidas.Add(partida(conta("Ativo", new[] { "CLIENTES" }, $"CLIENTES - {nota.NomeDoCliente}"), credito, total, historico));
      return lancamento;
    }

    private static LancamentoContabilDTO cabecalho(string origem, NotaFiscalDeServicosDTO nota, string historico) => new LancamentoContabilDTO {
      IdEmpresa = nota.IdEmpresa,
      NomeDaEmpresa = Banco.Empresas.FirstOrDefault(e => e.Id == nota.IdEmpresa)?.Nome ?? nota.NomeDaEmpresa,
      Data = nota.DataDeEmissao.Date,
      Origem = origem,
      IdOrigem = nota.Id,
      Historico = historico
    };

    private static IEnumerable<NotaFiscalDeServicosDTO.Imposto> impostos(NotaFiscalDeServicosDTO nota) =>
      (nota.Impostos ?? new System.ComponentModel.BindingList<NotaFiscalDeServicosDTO.Imposto>())
        .Where(i => i != null && !i.IsTotal && !string.IsNullOrWhiteSpace(i.NomeDoImposto));

    private static LancamentoContabilDTO.Partida partida((int? id, string nome) debito, (int? id, string nome) credito, decimal valor, string historico) =>
      new LancamentoContabilDTO.Partida {
        IdContaDebito = debito.id, NomeDaContaDebito = debito.nome,
        IdContaCredito = credito.id, NomeDaContaCredito = credito.nome,
        Valor = valor, Historico = historico
      };

    /// <summary>A conta de receita da nota, pelo plano de contas (o nome que a nota guarda quando a conta saiu do plano).</summary>
    private static (int? id, string nome) contaDaReceita(NotaFiscalDeServicosDTO.Receita r) {
      var c = Banco.ContasContabeis.FirstOrDefault(x => x.Id == r.IdContaContabil);
      if (c != null) return (c.Id, nome(c));
      return (r.IdContaContabil > 0 ? r.IdContaContabil : (int?)null, r.NomeDaContaContabil ?? "RECEITA DE SERVIÇOS");
    }

    /// <summary>A conta ativa do tipo cujo nome contém todas as palavras; sem ela no plano, a partida leva só o nome.</summary>
    private static (int? id, string nome) conta(string tipo, string[] palavras, string nomeSemConta) {
      var c = Banco.ContasContabeis.Where(x => x.Ativo && string.Equals(x.Tipo, tipo, StringComparison.OrdinalIgnoreCase))
                                   .Where(x => palavras.All(p => semAcentos(x.Nome).Contains(semAcentos(p))))
                                   .OrderBy(x => x.Codigo).FirstOrDefault();
      return c == null ? ((int?)null, nomeSemConta) : (c.Id, nome(c));
    }

    private static string nome(ContaContabilDTO c) => c.CodigoReduzido > 0 ? $"{c.CodigoReduzido} - {c.Nome}" : c.Nome;

    private static string semAcentos(string texto) =>
      new string((texto ?? "").Normalize(NormalizationForm.FormD)
                              .Where(ch => CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark).ToArray())
        .ToUpperInvariant();

    private static T executa<T>(Func<T> operacao) {
      lock (Banco.Trava) return Banco.Copia<T>(operacao());
    }
  }
}
