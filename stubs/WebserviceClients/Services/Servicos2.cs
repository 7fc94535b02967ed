// Stand-in for the GR application server's Servicos2 service: it runs in-process over the store of
// WebserviceClients.Servidor; arguments and results cross it as JSON copies (Banco.Copia), as over the
// wire, and each operation runs under lock (Banco.Trava). The session id is accepted as is.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Constants.VO;
using DataTransfer.DTO;
using WebserviceClients.Servidor;

namespace WebserviceClients.Services {
  public static class Servicos2 {
    private static readonly CultureInfo ptBR = CultureInfo.GetCultureInfo("pt-BR");
    private static readonly string[] situacoesAplicaveis = {
      "Aguardando encaminhamento", "Aguardando autorização", "Faturamento autorizado", "Faturado", "Recebido por adiantamento", "Cancelado" };

    /// <summary>Os clientes que têm algum serviço a faturar, por nome.</summary>
    public static List<GenericoVO> ListaClientesRelacionadosAFaturaveis(string sessionId) => executa(() =>
      Banco.Faturaveis.Select(f => f.IdCliente).Distinct()
        .Select(id => new GenericoVO { Id = id, Nome = RotasDeFaturaveis.NomeDoClienteFornecedor(id) })
        .OrderBy(c => c.Nome).ToList());

    public static List<IdentificadorDTO> AlteraSituacaoDeFaturaveis(string sessionId, AlteracaoDeSituacaoDTO alteracao) {
      alteracao = Banco.Copia<AlteracaoDeSituacaoDTO>(alteracao);
      var situacao = alteracao?.Situacao;
      if (situacao == "Compensado")
        throw new Exception("A situação Compensado só é aplicada pela compensação com faturamento antecipado!");
      if (!situacoesAplicaveis.Contains(situacao)) throw new Exception($"Situação inválida: {situacao}!");
      return executa(() => alteraEmLote(alteracao.Identificadores, f => f.Situacao != situacao,
        alterados => RotasDeFaturaveis.VerificaRetiradaDeAdiantamentos(alterados.Select(f => (f, f.ValorTotalAjustado))),
        f => {
          var texto = $"Situação alterada de {f.Situacao} para {situacao}";
          f.Situacao = situacao;
          return texto;
        }));
    }

    public static List<IdentificadorDTO> AlteraSacadoDeFaturaveis(string sessionId, AlteracaoDeSacadoDTO alteracao) {
      alteracao = Banco.Copia<AlteracaoDeSacadoDTO>(alteracao);
      return executa(() => {
        var sacado = Banco.ClientesFornecedores.FirstOrDefault(c => c.Id == alteracao?.IdSacado && c.Ativo)
                     ?? throw new Exception("Sacado não encontrado ou inativo!");
        return alteraEmLote(alteracao.Identificadores, f => f.IdSacado != sacado.Id,
          alterados => RotasDeFaturaveis.VerificaRetiradaDeAdiantamentos(alterados.Select(f => (f, f.ValorTotalAjustado))),
          f => {
            var texto = $"Sacado alterado de {RotasDeFaturaveis.NomeDoClienteFornecedor(f.IdSacado)} para {sacado.Nome}";
            f.IdSacado = sacado.Id;
            return texto;
          });
      });
    }

    public static List<IdentificadorDTO> AlteraDataDeVencimentoDeFaturaveis(string sessionId, AlteracaoDeVencimentoDeFaturavelDTO alteracao) {
      alteracao = Banco.Copia<AlteracaoDeVencimentoDeFaturavelDTO>(alteracao);
      var data = (alteracao?.DataDeVencimento ?? DateTime.MinValue).Date;
      if (data == DateTime.MinValue) throw new Exception("Informe a data de vencimento!");
      return executa(() => alteraEmLote(alteracao.Identificadores, f => f.DataDeVencimento.Date != data, _ => { },
        f => {
          var texto = $"Vencimento alterado de {f.DataDeVencimento:dd/MM/yyyy} para {data:dd/MM/yyyy}";
          f.DataDeVencimento = data;
          return texto;
        }));
    }

    /// <summary>Altera os valores de um rebate; devolve a nova versão do faturável.</summary>
    public static byte[] AlteraValoresDeFaturavel(string sessionId, ValoresDeFaturavelDTO valores) {
      valores = Banco.Copia<ValoresDeFaturavelDTO>(valores) ?? throw new Exception("Informe os valores!");
      return executa(() => {
        var f = RotasDeFaturaveis.Busca(valores.IdFaturavel);
        Banco.VerificaTimeStamp(f.TimeStamp, valores.TimeStamp);
        if (f.Origem != "Rebate") throw new Exception("Operação permitida apenas para rebates!");
        verificaAlteravel(f);
        var erros = new List<string>();
        var total = valores.ValorMateriais + valores.ValorServicos;
        if (valores.ValorMateriais < 0) erros.Add("Valor dos materiais inferior a zero!");
        if (valores.ValorServicos < 0) erros.Add("Valor dos serviços inferior a zero!");
        if (total < 0) erros.Add("Valor total inferior a zero!");
        if (total == 0) erros.Add("Valor total igual a zero!");
        if (erros.Any()) throw new Exception(string.Join(Environment.NewLine, erros));
        RotasDeFaturaveis.VerificaRetiradaDeAdiantamentos(new[] { (f, f.ValorTotal - total) });

        var texto = $"Valores alterados de {valor(f.ValorMateriais)} + {valor(f.ValorServicos)} = {valor(f.ValorTotal)} " +
                    $"para {valor(valores.ValorMateriais)} + {valor(valores.ValorServicos)} = {valor(total)}";
        f.ValorMateriais = valores.ValorMateriais;
        f.ValorServicos = valores.ValorServicos;
        f.ValorTotal = total;
        if (f.Quantidade > 0) f.ValorUnitario = Math.Round(total / f.Quantidade, 2);
        registra(f, "Alteração", texto);
        return f.TimeStamp;
      });
    }

    /// <summary>Compensa o serviço com o faturamento antecipado (recebido por adiantamento) do seu sacado.</summary>
    public static void CompensaFaturavel(string sessionId, int idFaturavel) {
      executa<object>(() => {
        var f = RotasDeFaturaveis.Busca(idFaturavel);
        if (f.Situacao == "Compensado") throw new Exception($"O serviço a faturar {f.Id} já foi compensado!");
        if (f.Situacao == "Recebido por adiantamento")
          throw new Exception("Operação não permitida para serviços recebidos por adiantamento!");
        if (f.Situacao == "Cancelado") throw new Exception("Operação não permitida para serviços cancelados!");
        if (f.IsFaturado) throw new Exception("Operação não permitida para serviços já faturados!");
        var saldo = RotasDeFaturaveis.SaldoFaturamentoAntecipado(f.IdEmpresa, f.IdSacado);
        if (saldo <= 0) throw new Exception("Não há faturamento antecipado a compensar para este sacado!");
        if (saldo < f.ValorTotalAjustado)
          throw new Exception($"O saldo de faturamento antecipado do sacado ({valor(saldo)}) é menor que o valor do serviço ({valor(f.ValorTotalAjustado)})!");

        f.Situacao = "Compensado";
        registra(f, "Compensação",
                 $"Compensado com o faturamento antecipado do sacado {RotasDeFaturaveis.NomeDoClienteFornecedor(f.IdSacado)}: " +
                 $"saldo de {valor(saldo)} para {valor(saldo - f.ValorTotalAjustado)}");
        return null;
      });
    }

    public static ObservacoesDeFaturavelDTO ConsultaObservacoesDeFaturavel(string sessionId, int idFaturavel) => executa(() => {
      var f = RotasDeFaturaveis.Busca(idFaturavel);
      return new ObservacoesDeFaturavelDTO { IdFaturavel = f.Id, Texto = f.Observacoes, TimeStamp = f.TimeStamp };
    });

    /// <summary>Grava as observações (texto em branco as apaga); devolve a nova versão do faturável.</summary>
    public static byte[] SalvaObservacoesDeFaturavel(string sessionId, ObservacoesDeFaturavelDTO observacoes) {
      observacoes = Banco.Copia<ObservacoesDeFaturavelDTO>(observacoes) ?? throw new Exception("Informe as observações!");
      return executa(() => {
        var f = RotasDeFaturaveis.Busca(observacoes.IdFaturavel);
        Banco.VerificaTimeStamp(f.TimeStamp, observacoes.TimeStamp);
        var texto = string.IsNullOrWhiteSpace(observacoes.Texto) ? null : observacoes.Texto;
        if (texto == f.Observacoes) return f.TimeStamp;
        f.Observacoes = texto;
        registra(f, "Alteração", texto == null ? "Observações excluídas" : "Observações alteradas: " + texto);
        return f.TimeStamp;
      });
    }

    private static T executa<T>(Func<T> operacao) {
      lock (Banco.Trava) return Banco.Copia<T>(operacao());
    }

    /// <summary>Tudo ou nada: confere a versão e as regras de todos os faturáveis antes de alterar qualquer um;
    /// devolve os que mudaram com as suas novas versões (os que já estavam como pedido ficam de fora).</summary>
    private static List<IdentificadorDTO> alteraEmLote(List<IdentificadorDTO> identificadores, Func<FaturavelGravado, bool> muda,
                                                       Action<List<FaturavelGravado>> verificaLote, Func<FaturavelGravado, string> altera) {
      if (identificadores == null || identificadores.Count == 0) throw new Exception("Selecione os serviços a alterar!");
      var faturaveis = new List<FaturavelGravado>();
      foreach (var id in identificadores.GroupBy(i => i.Id).Select(g => g.First())) {
        var f = RotasDeFaturaveis.Busca(id.Id);
        Banco.VerificaTimeStamp(f.TimeStamp, id.TimeStamp);
        if (!muda(f)) continue;
        verificaAlteravel(f);
        faturaveis.Add(f);
      }
      verificaLote(faturaveis);

      var alterados = new List<IdentificadorDTO>();
      foreach (var f in faturaveis) {
        registra(f, "Alteração", altera(f));
        alterados.Add(new IdentificadorDTO(f.Id, f.TimeStamp));
      }
      return alterados;
    }

    /// <summary>Faturados e compensados só mudam pelo faturamento.</summary>
    private static void verificaAlteravel(FaturavelGravado f) {
      if (f.IsFaturado) throw new Exception($"O serviço a faturar {f.Id} já foi faturado e não pode ser alterado!");
      if (f.Situacao == "Compensado")
        throw new Exception($"O serviço a faturar {f.Id} foi compensado com faturamento antecipado e não pode ser alterado!");
    }

    /// <summary>Depois de cada alteração: nova versão, a parcela do contrato de origem e o histórico.</summary>
    private static void registra(FaturavelGravado f, string operacao, string descricao) {
      f.TimeStamp = Banco.NovoTimeStamp();
      RotasDeFaturaveis.AtualizaParcelaDoContrato(f);
      Banco.RegistraTransacao(RotasDeFaturaveis.Objeto, f.Id, operacao, descricao);
    }

    private static string valor(decimal? v) => (v ?? 0m).ToString("C2", ptBR);
  }
}
