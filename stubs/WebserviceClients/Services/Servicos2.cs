// Stand-in for the GR application server's Servicos2 service: it runs in-process over the store of
// WebserviceClients.Servidor; arguments and results cross it as JSON copies (Banco.Copia), as over the
// wire, and each operation runs under lock (Banco.Trava). The session id is accepted as is.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Constants.VO;
using DataTransfer.DTO;
using DataTransfer.Proxy;
using WebserviceClients.Servidor;

namespace WebserviceClients.Services {
  public static partial class Servicos2 {
    private const string ObjetoRequisitos = "REQUISITOS PARA FATURAMENTO";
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

    /// <summary>O que o serviço a faturar tem (valores de peças e de serviços, notas fiscais de entrada válidas com os seus
    /// arquivos) e o que o seu cliente exige; a comparação com a tolerância de diferenças é feita na tela.</summary>
    public static VerificacaoDeFaturavelDTO VerificaFaturavel(string sessionId, int idFaturavel) => executa(() => {
      var f = RotasDeFaturaveis.Busca(idFaturavel);
      var requisitos = requisitosDo(f.IdCliente);
      return new VerificacaoDeFaturavelDTO {
        ValorPecas = f.ValorMateriais,
        ValorServicos = f.ValorServicos,
        ExigeNotaFiscalEmPdf = requisitos?.NotaFiscalEmPdf ?? false,
        ExigeNotaFiscalEmXml = requisitos?.NotaFiscalEmXml ?? false,
        ExigeRequisicaoDeServicoExterno = requisitos?.RequisicaoDeServicoExterno ?? false,
        NotasFiscais = f.NotasFiscaisDeEntrada.Where(n => !n.Cancelada).Select(n => new VerificacaoDeFaturavelDTO.NotaFiscal {
          IdNota = n.IdNota,
          NumeroDaNota = n.NumeroDaNota,
          DataDeEntrada = n.DataDeEntrada,
          NomeDoFornecedor = n.NomeDoFornecedor,
          CnpjDoFornecedor = n.CnpjDoFornecedor,
          ValorPecas = n.ValorPecas,
          ValorServicos = n.ValorServicos,
          IdArquivoPdf = n.IdArquivoPdf,
          IdArquivoXml = n.IdArquivoXml,
          IdArquivoRSE = n.IdArquivoRSE
        }).ToList()
      };
    });

    /// <summary>Os requisitos gravados do cliente, ou nenhum requisito se ele ainda não os tem.</summary>
    public static RequisitosParaFaturamentoDTO ConsultaRequisitosParaFaturamento(string sessionId, int idCliente) => executa(() => {
      var cliente = Banco.ClientesFornecedores.FirstOrDefault(c => c.Id == idCliente)
                    ?? throw new Exception($"Cliente {idCliente} não encontrado!");
      var requisitos = Banco.Copia<RequisitosParaFaturamentoDTO>(requisitosDo(idCliente))
                       ?? new RequisitosParaFaturamentoDTO { IdCliente = idCliente };
      requisitos.NomeDoCliente = cliente.Nome;
      return requisitos;
    });

    /// <summary>Grava os requisitos do cliente; valem para todos os seus serviços a faturar a partir da próxima consulta.</summary>
    public static void SalvaRequisitosParaFaturamento(string sessionId, RequisitosParaFaturamentoDTO requisitos) {
      requisitos = Banco.Copia<RequisitosParaFaturamentoDTO>(requisitos) ?? throw new Exception("Informe os requisitos!");
      executa<object>(() => {
        var cliente = Banco.ClientesFornecedores.FirstOrDefault(c => c.Id == requisitos.IdCliente)
                      ?? throw new Exception($"Cliente {requisitos.IdCliente} não encontrado!");
        var gravados = requisitosDo(cliente.Id);
        var antes = gravados == null ? "nenhum" : descricao(gravados);
        requisitos.NomeDoCliente = null;
        if (gravados == null) Banco.RequisitosParaFaturamento.Add(requisitos);
        else {
          gravados.NotaFiscalEmPdf = requisitos.NotaFiscalEmPdf;
          gravados.NotaFiscalEmXml = requisitos.NotaFiscalEmXml;
          gravados.RequisicaoDeServicoExterno = requisitos.RequisicaoDeServicoExterno;
          gravados.AutorizacaoDeServico = requisitos.AutorizacaoDeServico;
        }
        var depois = descricao(requisitos);
        if (antes != depois)
          Banco.RegistraTransacao(ObjetoRequisitos, cliente.Id, gravados == null ? "Inclusão" : "Alteração",
                                  $"Requisitos para faturamento do cliente {cliente.Nome} alterados de {antes} para {depois}");
        return null;
      });
    }

    /// <summary>Divide o serviço a faturar nas partes pedidas, que somam os valores de peças e de serviços do original;
    /// cada parte é um novo serviço a faturar com os dados de origem do original, que deixa a fila.
    /// Devolve as partes na ordem dos segmentos.</summary>
    public static List<FaturavelDTO> SegmentaFaturavel(string sessionId, SegmentosDeFaturavelDTO segmentos) {
      segmentos = Banco.Copia<SegmentosDeFaturavelDTO>(segmentos) ?? throw new Exception("Informe as partes!");
      return executa(() => {
        var f = RotasDeFaturaveis.Busca(segmentos.IdFaturavel);
        Banco.VerificaTimeStamp(f.TimeStamp, segmentos.TimeStamp);
        verificaAlteravel(f);
        var partes = segmentos.Segmentos ?? new List<SegmentosDeFaturavelDTO.Segmento>();
        if (partes.Count < 2) throw new Exception("Informe ao menos duas partes!");
        var erros = new List<string>();
        for (var i = 0; i < partes.Count; i++) {
          var s = partes[i];
          if (s.DataDeVencimento == DateTime.MinValue) erros.Add($"Informe a data de vencimento da parte {i + 1}!");
          if (!situacoesAplicaveis.Contains(s.Situacao)) erros.Add($"Situação inválida na parte {i + 1}: {s.Situacao}!");
          if (s.ValorMateriais < 0) erros.Add($"Valor das peças da parte {i + 1} inferior a zero!");
          if (s.ValorServicos < 0) erros.Add($"Valor dos serviços da parte {i + 1} inferior a zero!");
          if (s.ValorTotal == 0) erros.Add($"Valor total da parte {i + 1} igual a zero!");
        }
        var pecasDiferentes = segmentos.ValorTotalMateriais != (f.ValorMateriais ?? 0m);
        var servicosDiferentes = segmentos.ValorTotalServicos != (f.ValorServicos ?? 0m);
        if (pecasDiferentes) erros.Add("Valor das peças está diferente do original!");
        if (servicosDiferentes) erros.Add("Valor dos serviços está diferente do original!");
        if (!pecasDiferentes && !servicosDiferentes && segmentos.ValorTotal != f.ValorTotal)
          erros.Add("Valor total está diferente do original!");
        if (partes[0].ValorTotal + f.ValorAjuste < 0)
          erros.Add($"O ajuste de valor ({valor(f.ValorAjuste)}) torna negativo o valor total da parte 1!");
        if (erros.Any()) throw new Exception(string.Join(Environment.NewLine, erros));

        var novos = new List<FaturavelGravado>();
        for (var i = 0; i < partes.Count; i++) {
          var s = partes[i];
          var p = Banco.Copia<FaturavelGravado>(f);
          p.Id = Banco.NovoId(Banco.Faturaveis.Concat(novos), x => x.Id);
          p.DataDeVencimento = s.DataDeVencimento.Date;
          p.Situacao = s.Situacao;
          p.ValorMateriais = s.ValorMateriais;
          p.ValorServicos = s.ValorServicos;
          p.ValorTotal = s.ValorTotal;
          p.ValorAjuste = i == 0 ? f.ValorAjuste : 0m;
          p.ValorUnitario = p.Quantidade > 0 ? Math.Round(p.ValorTotal / p.Quantidade, 2) : p.ValorTotal;
          // As notas fiscais de entrada ficam com as partes cujos valores elas cobrem.
          p.NotasFiscaisDeEntrada = p.NotasFiscaisDeEntrada
            .Where(n => (n.ValorPecas == 0 && n.ValorServicos == 0) ||
                        (n.ValorPecas != 0 && s.ValorMateriais != 0) || (n.ValorServicos != 0 && s.ValorServicos != 0))
            .ToList();
          novos.Add(p);
        }
        RotasDeFaturaveis.VerificaRetiradaDeAdiantamentos(new[] {
          (f, f.ValorTotalAjustado - novos.Where(p => p.Situacao == f.Situacao).Sum(p => p.ValorTotalAjustado)) });

        var indice = Banco.Faturaveis.IndexOf(f);
        Banco.Faturaveis.RemoveAt(indice);
        Banco.Faturaveis.InsertRange(indice, novos);
        Banco.RegistraTransacao(RotasDeFaturaveis.Objeto, f.Id, "Segmentação",
                                $"Segmentado nos serviços a faturar {string.Join(", ", novos.Select(p => p.Id))}");
        for (var i = 0; i < novos.Count; i++) {
          var p = novos[i];
          registra(p, "Inclusão", $"Parte {i + 1} do serviço a faturar {f.Id} (segmentação): vencimento {p.DataDeVencimento:dd/MM/yyyy}, " +
                                  $"{p.Situacao}, {valores(p)}");
        }
        return novos.Select(faturavel).ToList();
      });
    }

    /// <summary>Junta num só os serviços a faturar de uma mesma ordem de serviço e cliente: os valores se somam, as notas
    /// fiscais de entrada se reúnem, os demais dados vêm do primeiro; os originais deixam a fila.</summary>
    public static FaturavelDTO ConsolidaFaturaveis(string sessionId, List<IdentificadorDTO> identificadores) {
      identificadores = Banco.Copia<List<IdentificadorDTO>>(identificadores) ?? new List<IdentificadorDTO>();
      return executa(() => {
        var unicos = identificadores.GroupBy(i => i.Id).Select(g => g.First()).ToList();
        if (unicos.Count < 2) throw new Exception("Para esta operação selecione dois ou mais itens!");
        var originais = new List<FaturavelGravado>();
        foreach (var id in unicos) {
          var f = RotasDeFaturaveis.Busca(id.Id);
          Banco.VerificaTimeStamp(f.TimeStamp, id.TimeStamp);
          originais.Add(f);
        }
        if (originais.Any(f => f.Origem != "Ordem de serviço"))
          throw new Exception("Para esta operação selecione apenas itens originados em ordens de serviços!");
        if (originais.Select(f => f.IdOrigem).Distinct().Count() > 1)
          throw new Exception("Operação não permitida para ordens de serviços diferentes!");
        if (originais.Select(f => f.IdCliente).Distinct().Count() > 1)
          throw new Exception("Operação não permitida para clientes diferentes!");
        if (originais.Select(f => f.IdEmpresa).Distinct().Count() > 1)
          throw new Exception("Operação não permitida para empresas diferentes!");
        foreach (var f in originais) {
          verificaAlteravel(f);
          if (f.Situacao == "Cancelado") throw new Exception($"O serviço a faturar {f.Id} está cancelado e não pode ser consolidado!");
        }

        var primeiro = originais[0];
        var c = Banco.Copia<FaturavelGravado>(primeiro);
        c.Id = Banco.NovoId(Banco.Faturaveis, x => x.Id);
        c.Descricao = juntos(originais.Select(f => f.Descricao), " / ");
        c.Observacoes = juntos(originais.Select(f => f.Observacoes), "; ");
        c.ValorMateriais = originais.Any(f => f.ValorMateriais.HasValue) ? originais.Sum(f => f.ValorMateriais ?? 0m) : (decimal?)null;
        c.ValorServicos = originais.Any(f => f.ValorServicos.HasValue) ? originais.Sum(f => f.ValorServicos ?? 0m) : (decimal?)null;
        c.ValorTotal = originais.Sum(f => f.ValorTotal);
        c.ValorAjuste = originais.Sum(f => f.ValorAjuste);
        c.ValorUnitario = c.Quantidade > 0 ? Math.Round(c.ValorTotal / c.Quantidade, 2) : c.ValorTotal;
        c.NotasFiscaisDeEntrada = Banco.Copia<List<FaturavelGravado.NotaFiscalDeEntrada>>(
          originais.SelectMany(f => f.NotasFiscaisDeEntrada).GroupBy(n => n.IdNota).Select(g => g.First()).ToList());
        RotasDeFaturaveis.VerificaRetiradaDeAdiantamentos(originais
          .Where(f => f.Situacao != c.Situacao || f.IdSacado != c.IdSacado)
          .Select(f => (f, f.ValorTotalAjustado)));

        var indice = Banco.Faturaveis.IndexOf(primeiro);
        foreach (var f in originais) Banco.Faturaveis.Remove(f);
        Banco.Faturaveis.Insert(Math.Min(indice, Banco.Faturaveis.Count), c);
        foreach (var f in originais)
          Banco.RegistraTransacao(RotasDeFaturaveis.Objeto, f.Id, "Consolidação", $"Consolidado no serviço a faturar {c.Id}");
        registra(c, "Inclusão", $"Consolidação dos serviços a faturar {string.Join(", ", originais.Select(f => f.Id))}: {valores(c)}");
        return faturavel(c);
      });
    }

    /// <summary>Grava o ajuste (positivo ou negativo) do valor do serviço a faturar e a justificativa, que passa a ser
    /// a sua observação; devolve a nova versão do faturável.</summary>
    public static byte[] AjustaValorDeFaturavel(string sessionId, AjusteDeValorDeFaturavelDTO ajuste) {
      ajuste = Banco.Copia<AjusteDeValorDeFaturavelDTO>(ajuste) ?? throw new Exception("Informe o ajuste!");
      return executa(() => {
        var f = RotasDeFaturaveis.Busca(ajuste.IdFaturavel);
        Banco.VerificaTimeStamp(f.TimeStamp, ajuste.TimeStamp);
        verificaAlteravel(f);
        var justificativa = string.IsNullOrWhiteSpace(ajuste.Justificativa) ? null : ajuste.Justificativa;
        if (ajuste.ValorAjuste != 0 && justificativa == null) throw new Exception("Informe a justificativa do ajuste!");
        if (f.ValorTotal + ajuste.ValorAjuste < 0)
          throw new Exception($"O ajuste ({valor(ajuste.ValorAjuste)}) torna negativo o valor total ({valor(f.ValorTotal)})!");
        if (ajuste.ValorAjuste == f.ValorAjuste && justificativa == f.Observacoes) return f.TimeStamp;
        RotasDeFaturaveis.VerificaRetiradaDeAdiantamentos(new[] { (f, f.ValorAjuste - ajuste.ValorAjuste) });

        var texto = $"Ajuste de valor alterado de {valor(f.ValorAjuste)} para {valor(ajuste.ValorAjuste)} " +
                    $"(valor total ajustado {valor(f.ValorTotal + ajuste.ValorAjuste)})" +
                    (justificativa == null ? "" : ": " + justificativa);
        f.ValorAjuste = ajuste.ValorAjuste;
        f.Observacoes = justificativa;
        registra(f, "Ajuste de valor", texto);
        return f.TimeStamp;
      });
    }

    /// <summary>Os serviços a faturar pedidos, na ordem dos ids, com os totais das notas fiscais de entrada válidas.</summary>
    public static List<FaturavelDTO> ListaFaturaveisIdentificados(string sessionId, List<int> idsFaturaveis) => executa(() =>
      (idsFaturaveis ?? new List<int>()).Distinct().OrderBy(id => id).Select(id => {
        var f = RotasDeFaturaveis.Busca(id);
        var validas = f.NotasFiscaisDeEntrada.Where(n => !n.Cancelada).ToList();
        var dto = faturavel(f);
        dto.ValorNFsFornecedores = validas.Sum(n => n.ValorPecas + n.ValorServicos);
        dto.ValorRetencoes = validas.Sum(n => n.ValorRetencoes);
        dto.DadosParaND = dadosParaND(f);
        return dto;
      }).ToList());

    #region Notas de débito

    /// <summary>Os meses de cada empresa com notas de débito emitidas, por nome da empresa, ano e mês.</summary>
    public static List<ResumoDeNotasDeDebitosDTO> ListaResumoDeNotasDeDebitos(string sessionId) => executa(() =>
      Banco.NotasDeDebito
        .GroupBy(n => new { n.IdEmpresa, n.DataDeEmissao.Year, n.DataDeEmissao.Month })
        .Select(g => new ResumoDeNotasDeDebitosDTO {
          IdEmpresa = g.Key.IdEmpresa,
          NomeDaEmpresa = Banco.Empresas.FirstOrDefault(e => e.Id == g.Key.IdEmpresa)?.Nome ?? g.First().NomeDaEmpresa,
          Ano = g.Key.Year,
          Mes = g.Key.Month
        })
        .OrderBy(r => r.NomeDaEmpresa).ThenBy(r => r.Ano).ThenBy(r => r.Mes).ToList());

    /// <summary>As notas de débito da empresa no mês (mês 0: no ano todo), por data de emissão e id.</summary>
    public static List<NotaDeDebitoProxy> ListaNotasDeDebitoDaEmpresaNoMes(string sessionId, int idEmpresa, int ano, int mes) => executa(() =>
      Banco.NotasDeDebito
        .Where(n => n.IdEmpresa == idEmpresa && n.DataDeEmissao.Year == ano && (mes == 0 || n.DataDeEmissao.Month == mes))
        .OrderBy(n => n.DataDeEmissao).ThenBy(n => n.Id)
        .Select(RotasDeNotasDeDebito.Proxy).ToList());

    /// <summary>A nota completa, com os itens; null quando não existe.</summary>
    public static NotaDeDebitoDTO ConsultaNotaDeDebito(string sessionId, int idNota) => executa(() => {
      var nota = Banco.Copia<NotaDeDebitoDTO>(RotasDeNotasDeDebito.Consulta(idNota));
      if (nota == null) return null;
      RotasDeNotasDeDebito.AtualizaNomes(nota);
      nota.NomeDoCliente = RotasDeFaturaveis.NomeDoClienteFornecedor(nota.IdCliente) ?? nota.NomeDoCliente;
      nota.Itens = nota.Itens.OrderBy(i => i.DataDoDocumento).ThenBy(i => i.Id).ToList();
      return nota;
    });

    /// <summary>
    /// Inclui (Id 0) ou altera a nota, na versão lida; devolve o id e a nova versão. A nota faturada não muda. Os itens vindos
    /// da fila de faturamento ("Fila de Faturamento", IdOrigem = serviço a faturar) tiram o serviço da fila; o item que sai da
    /// nota o devolve à fila.
    /// </summary>
    public static IdentificadorDTO SalvaNotaDeDebito(string sessionId, NotaDeDebitoDTO nota) {
      nota = Banco.Copia<NotaDeDebitoDTO>(nota) ?? throw new Exception("Informe a nota!");
      return executa(() => {
        var gravada = nota.Id == 0 ? null : RotasDeNotasDeDebito.Busca(nota.Id);
        if (gravada != null) {
          Banco.VerificaTimeStamp(gravada.TimeStamp, nota.TimeStamp);
          if (gravada.IdFatura.HasValue) throw new Exception("Operação não permitida para notas de débito já faturadas!");
        }
        nota.Itens = nota.Itens ?? new List<NotaDeDebitoDTO.Item>();
        var erros = new List<string>();
        var empresa = Banco.Empresas.FirstOrDefault(e => e.Id == nota.IdEmpresa);
        if (empresa == null) erros.Add("Informe a empresa!");
        var cliente = Banco.ClientesFornecedores.FirstOrDefault(c => c.Id == nota.IdCliente);
        if (cliente == null) erros.Add("Informe o cliente!");
        if (nota.DataDeEmissao == DateTime.MinValue) erros.Add("Informe a data de emissão!");
        if (nota.DataDeVencimento.HasValue && nota.DataDeEmissao != DateTime.MinValue && nota.DataDeVencimento.Value.Date < nota.DataDeEmissao.Date)
          erros.Add("A data de vencimento é anterior à data de emissão!");
        if (nota.IdContaCredito != 0 && Banco.ContasContabeis.All(c => c.Id != nota.IdContaCredito)) erros.Add("Conta de crédito não encontrada!");
        if (nota.Itens.Count == 0) erros.Add("Informe os itens da nota!");
        for (var i = 0; i < nota.Itens.Count; i++) {
          if (string.IsNullOrWhiteSpace(nota.Itens[i].Descricao)) erros.Add($"Informe a descrição do item {i + 1}!");
          if (nota.Itens[i].Valor <= 0) erros.Add($"O valor do item {i + 1} deve ser maior que zero!");
        }
        if (erros.Any()) throw new Exception(string.Join(Environment.NewLine, erros));

        // Serviços a faturar: os que entram precisam estar na fila, ser da empresa e não se repetir.
        var antes = gravada == null ? new List<NotaDeDebitoDTO.Item>() : RotasDeNotasDeDebito.ItensDaFila(gravada).ToList();
        var depois = RotasDeNotasDeDebito.ItensDaFila(nota).ToList();
        if (depois.Select(i => i.IdOrigem).Distinct().Count() != depois.Count) throw new Exception("A nota tem serviços a faturar repetidos!");
        if (gravada != null && gravada.IdEmpresa != nota.IdEmpresa && (antes.Any() || depois.Any()))
          throw new Exception("A empresa de uma nota com serviços da fila de faturamento não pode ser alterada!");
        var entram = depois.Where(i => antes.All(a => a.IdOrigem != i.IdOrigem)).ToList();
        foreach (var i in entram) RotasDeNotasFiscais.VerificaFaturavel(RotasDeFaturaveis.Busca(i.IdOrigem), nota.IdEmpresa);
        var saem = antes.Where(a => depois.All(i => i.IdOrigem != a.IdOrigem)).ToList();

        if (gravada == null) nota.Id = Banco.NovoId(Banco.NotasDeDebito, n => n.Id);
        var proximoItem = Banco.NovoId(Banco.NotasDeDebito.SelectMany(n => n.Itens), i => i.Id);
        foreach (var i in nota.Itens) {
          var anterior = gravada?.Itens.FirstOrDefault(x => x.Id == i.Id && i.Id > 0) ??
                         (i.Origem == RotasDeNotasDeDebito.OrigemFilaDeFaturamento && i.IdOrigem != 0
                            ? gravada?.Itens.FirstOrDefault(x => x.Origem == i.Origem && x.IdOrigem == i.IdOrigem) : null);
          i.Id = anterior?.Id ?? proximoItem++;
          i.IdNota = nota.Id;
          i.TimeStamp = Banco.NovoTimeStamp();
        }
        nota.IdFatura = null;
        nota.DataDaFatura = null;
        nota.NomeDoCliente = cliente.Nome;
        RotasDeNotasDeDebito.AtualizaNomes(nota);
        nota.TimeStamp = Banco.NovoTimeStamp();
        if (gravada == null) Banco.NotasDeDebito.Add(nota);
        else Banco.NotasDeDebito[Banco.NotasDeDebito.IndexOf(gravada)] = nota;

        foreach (var a in saem) RotasDeNotasDeDebito.DevolveAFila(a.IdOrigem, nota, a);
        foreach (var i in entram) RotasDeNotasDeDebito.RetiraDaFila(RotasDeFaturaveis.Busca(i.IdOrigem), nota, i);
        var total = RotasDeNotasDeDebito.valor(RotasDeNotasDeDebito.Total(nota));
        Banco.RegistraTransacao(RotasDeNotasDeDebito.Objeto, nota.Id, gravada == null ? "Inclusão" : "Alteração",
          gravada == null
            ? $"Inclusão da nota de débito {nota.Id} para {nota.NomeDoCliente}: {nota.Itens.Count} item(ns), {total}"
            : $"Alteração da nota de débito {nota.Id} para {nota.NomeDoCliente}: {RotasDeNotasDeDebito.valor(RotasDeNotasDeDebito.Total(gravada))} para {total}");
        return new IdentificadorDTO(nota.Id, nota.TimeStamp);
      });
    }

    /// <summary>Exclui a nota e os seus itens (recusada para a nota faturada); os serviços a faturar dela voltam à fila.</summary>
    public static void ExcluiNotaDeDebito(string sessionId, int idNota) {
      executa<object>(() => {
        var nota = RotasDeNotasDeDebito.Busca(idNota);
        if (nota.IdFatura.HasValue) throw new Exception("Operação não permitida para notas de débito já faturadas!");
        foreach (var i in RotasDeNotasDeDebito.ItensDaFila(nota).ToList()) RotasDeNotasDeDebito.DevolveAFila(i.IdOrigem, nota, i);
        Banco.NotasDeDebito.Remove(nota);
        Banco.RegistraTransacao(RotasDeNotasDeDebito.Objeto, nota.Id, "Exclusão",
                                $"Exclusão da nota de débito {nota.Id} de {nota.NomeDoCliente}: {RotasDeNotasDeDebito.valor(RotasDeNotasDeDebito.Total(nota))}");
        return null;
      });
    }

    /// <summary>Os dados da nota fiscal do fornecedor (a primeira válida) para o item de nota de débito; null sem nota de fornecedor.</summary>
    private static FaturavelDTO.DadosParaNotaDeDebito dadosParaND(FaturavelGravado f) {
      var nf = f.NotasFiscaisDeEntrada.Where(n => !n.Cancelada).OrderBy(n => n.DataDeEntrada).ThenBy(n => n.IdNota).FirstOrDefault();
      if (nf == null) return null;
      var fornecedor = string.IsNullOrEmpty(nf.CnpjDoFornecedor) ? null
                       : Banco.ClientesFornecedores.FirstOrDefault(c => c.CpfCnpj == nf.CnpjDoFornecedor);
      return new FaturavelDTO.DadosParaNotaDeDebito {
        DataDeEmissao = nf.DataDeEntrada,
        NumeroNotaFiscal = nf.NumeroDaNota,
        IdFornecedor = fornecedor?.Id,
        NomeDoFornecedor = fornecedor?.Nome ?? nf.NomeDoFornecedor,
        Valor = f.ValorTotalAjustado
      };
    }

    #endregion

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

    private static RequisitosParaFaturamentoDTO requisitosDo(int idCliente) =>
      Banco.RequisitosParaFaturamento.FirstOrDefault(r => r.IdCliente == idCliente);

    private static string descricao(RequisitosParaFaturamentoDTO r) {
      var exigidos = new List<string>();
      if (r.NotaFiscalEmPdf) exigidos.Add("NF em PDF");
      if (r.NotaFiscalEmXml) exigidos.Add("NF em XML");
      if (r.RequisicaoDeServicoExterno) exigidos.Add("requisição de serviço externo");
      if (r.AutorizacaoDeServico) exigidos.Add("autorização de serviço");
      return exigidos.Any() ? string.Join(", ", exigidos) : "nenhum";
    }

    private static string valores(FaturavelGravado f) =>
      $"peças {valor(f.ValorMateriais)} + serviços {valor(f.ValorServicos)} = {valor(f.ValorTotal)}" +
      (f.ValorAjuste == 0 ? "" : $", ajuste {valor(f.ValorAjuste)}");

    private static string juntos(IEnumerable<string> textos, string separador) {
      var texto = string.Join(separador, textos.Where(t => !string.IsNullOrWhiteSpace(t)).Distinct());
      return texto.Length == 0 ? null : texto;
    }

    /// <summary>O serviço a faturar como o servidor o devolve.</summary>
    private static FaturavelDTO faturavel(FaturavelGravado f) {
      var numeroDoContrato = Banco.Contratos.FirstOrDefault(c => c.Id == f.IdContrato)?.NumeroContrato ?? f.NumeroDoContrato;
      return new FaturavelDTO {
        Id = f.Id,
        IdEmpresa = f.IdEmpresa,
        IdCliente = f.IdCliente,
        IdSacado = f.IdSacado,
        Origem = f.Origem,
        IdOrigem = f.IdOrigem,
        NumeroDoContrato = numeroDoContrato,
        NumeroOuIdDoContrato = string.IsNullOrEmpty(numeroDoContrato) ? f.IdContrato?.ToString() : numeroDoContrato,
        Descricao = f.Descricao,
        DataDeCriacao = f.DataDeCriacao,
        DataDeVencimento = f.DataDeVencimento,
        Situacao = f.Situacao,
        Quantidade = f.Quantidade,
        UnidadeDeMedida = f.UnidadeDeMedida,
        ValorUnitario = f.ValorUnitario,
        ValorMateriais = f.ValorMateriais,
        ValorServicos = f.ValorServicos,
        ValorTotal = f.ValorTotal,
        ValorAjuste = f.ValorAjuste,
        NumeroDaOS = f.NumeroDaOS,
        NomeDoDepartamento = f.NomeDoDepartamento,
        NomeDaUnidade = f.NomeDaUnidade,
        NomeDoCentroDeCustos = f.NomeDoCentroDeCustos,
        NumeroDaNotaDeEmpenho = f.NumeroDaNotaDeEmpenho,
        NumeroDaDotacao = f.NumeroDaDotacao,
        PlacaOuIdentificacao = f.PlacaOuIdentificacao,
        NumeroDaNotaFiscal = f.NumeroDaNotaFiscal,
        DataDeEmissaoNFSe = f.DataDeEmissaoNFSe,
        IdItemDeNotaFiscal = f.IdItemDeNotaFiscal,
        IdItemDeRecibo = f.IdItemDeRecibo,
        NumeroDoRecibo = f.NumeroDoRecibo,
        SaldoFaturamentoAntecipado = RotasDeFaturaveis.SaldoFaturamentoAntecipado(f.IdEmpresa, f.IdSacado),
        TimeStamp = f.TimeStamp
      };
    }
  }
}
