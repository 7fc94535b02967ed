// Stand-in for the GR application server's Servicos service (the older services proxy, beside Servicos2): it runs
// in-process over the store of WebserviceClients.Servidor; arguments and results cross it as JSON copies (Banco.Copia),
// as over the wire, and each operation runs under lock (Banco.Trava). The session id is accepted as is.
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using WebserviceClients.Servidor;

namespace WebserviceClients.Services {
  public static partial class Servicos {
    private const string OrigemDaFatura = RotasDeNotasFiscais.OrigemDaFatura;
    private const string TipoDoModeloDeEmail = "Nota fiscal de serviços";

    /// <summary>Os meses de cada empresa com notas emitidas (canceladas inclusive), por empresa, ano e mês.</summary>
    public static List<ResumoDeNotasFiscaisDeServicosDTO> ListaResumoDeNotasFiscaisDeServicos(string sessionId) => executa(() =>
      Banco.NotasFiscaisDeServicos
        .GroupBy(n => new { n.IdEmpresa, n.DataDeEmissao.Year, n.DataDeEmissao.Month })
        .Select(g => new ResumoDeNotasFiscaisDeServicosDTO {
          IdEmpresa = g.Key.IdEmpresa,
          NomeDaEmpresa = Banco.Empresas.FirstOrDefault(e => e.Id == g.Key.IdEmpresa)?.Nome ?? g.First().NomeDaEmpresa,
          Ano = g.Key.Year,
          Mes = g.Key.Month
        })
        .OrderBy(r => r.NomeDaEmpresa).ThenBy(r => r.Ano).ThenBy(r => r.Mes).ToList());

    /// <summary>As notas completas, na ordem dos ids.</summary>
    public static List<NotaFiscalDeServicosDTO> ListaNotasIdentificadas(string sessionId, List<int> idsNotas) => executa(() =>
      (idsNotas ?? new List<int>()).Distinct().OrderBy(id => id).Select(RotasDeNotasFiscais.Busca).ToList());

    /// <summary>Inclui as notas geradas da fila como RPSs, todas ou nenhuma.</summary>
    public static void IncluiRPSs(string sessionId, List<NotaFiscalDeServicosDTO> rpss) {
      rpss = Banco.Copia<List<NotaFiscalDeServicosDTO>>(rpss);
      executa<object>(() => {
        if (rpss == null || rpss.Count == 0) throw new Exception("Nenhuma nota a incluir!");
        if (rpss.Any(n => n.Id != 0)) throw new Exception("Apenas notas novas podem ser incluídas como RPS!");
        var faturaveis = rpss.SelectMany(n => n.Itens ?? new List<NotaFiscalDeServicosDTO.Item>())
                             .Where(i => i.IdFaturavel.HasValue).Select(i => i.IdFaturavel.Value).ToList();
        if (faturaveis.Count != faturaveis.Distinct().Count()) throw new Exception("Um serviço a faturar está em mais de uma nota!");
        foreach (var nota in rpss) RotasDeNotasFiscais.VerificaInclusao(nota);
        foreach (var nota in rpss) RotasDeNotasFiscais.Inclui(nota);
        return null;
      });
    }

    /// <summary>Emite uma fatura por nota, com a sua conta a receber (o valor líquido no vencimento da nota), todas ou nenhuma.</summary>
    public static void FaturaNotaFiscalDeServicos(string sessionId, List<int> idsNotas) {
      idsNotas = Banco.Copia<List<int>>(idsNotas);
      executa<object>(() => {
        if (idsNotas == null || idsNotas.Count == 0) throw new Exception("Selecione as notas a faturar!");
        var notas = idsNotas.Distinct().OrderBy(id => id).Select(RotasDeNotasFiscais.Busca).ToList();
        foreach (var n in notas) {
          if (n.DataDoCancelamento.HasValue) throw new Exception("Operação não permitida para notas canceladas!");
          if (n.IdFatura.HasValue) throw new Exception($"A nota {numero(n)} já foi faturada (fatura {n.IdFatura})!");
          if (n.ValorTotalLiquido <= 0) throw new Exception($"A nota {numero(n)} não tem valor a faturar!");
        }
        foreach (var n in notas) {
          var vencimento = (n.DataDeVencimento ?? n.DataDeEmissao).Date;
          var fatura = new FaturaGravada {
            Id = Banco.NovoId(Banco.Faturas, f => f.Id),
            IdEmpresa = n.IdEmpresa,
            IdCliente = n.IdCliente,
            Origem = OrigemDaFatura,
            IdOrigem = n.Id,
            DataDeEmissao = DateTime.Today,
            Valor = n.ValorTotalLiquido
          };
          fatura.ContasAReceber.Add(new ContaAReceberDTO {
            Id = Banco.NovoId(Banco.Faturas.SelectMany(f => f.ContasAReceber), c => c.Id),
            IdFatura = fatura.Id,
            IdCliente = n.IdCliente,
            Documento = $"NFS-e {numero(n)} - 1/1",
            DataVencimento = vencimento,
            Valor = n.ValorTotalLiquido,
            SaldoAReceber = n.ValorTotalLiquido
          });
          Banco.Faturas.Add(fatura);
          n.IdFatura = fatura.Id;
          n.TimeStamp = Banco.NovoTimeStamp();
          Banco.RegistraTransacao(RotasDeNotasFiscais.Objeto, n.Id, "Faturamento",
                                  $"Fatura {fatura.Id} emitida: {RotasDeNotasFiscais.valor(fatura.Valor)} com vencimento em {vencimento:dd/MM/yyyy}");
        }
        return null;
      });
    }

    /// <summary>Atribui o mês de competência às notas (null o remove), todas ou nenhuma; canceladas não mudam.</summary>
    public static void AlteraDataDeReferenciaDeNotaFiscalDeServicos(string sessionId, List<int> idsNotas, DateTime? dataDeReferencia) {
      idsNotas = Banco.Copia<List<int>>(idsNotas);
      executa<object>(() => {
        if (idsNotas == null || idsNotas.Count == 0) throw new Exception("Selecione as notas!");
        var notas = idsNotas.Distinct().Select(RotasDeNotasFiscais.Busca).ToList();
        if (notas.Any(n => n.DataDoCancelamento.HasValue)) throw new Exception("Operação não permitida para notas canceladas!");
        var data = dataDeReferencia?.Date;
        foreach (var n in notas.Where(n => n.DataDeReferencia?.Date != data)) {
          var antes = n.DataDeReferencia.HasValue ? n.DataDeReferencia.Value.ToString("MM/yyyy") : "nenhum";
          n.DataDeReferencia = data;
          n.TimeStamp = Banco.NovoTimeStamp();
          Banco.RegistraTransacao(RotasDeNotasFiscais.Objeto, n.Id, "Alteração",
                                  $"Mês de competência alterado de {antes} para {(data.HasValue ? data.Value.ToString("MM/yyyy") : "nenhum")}");
        }
        return null;
      });
    }

    /// <summary>Registra o lote novo enviado a uma prefeitura de envio assíncrono (Curitiba, Elotech, Gif): protocolo,
    /// situação e mensagens de retorno, e o lote em cada nota; recusa o lote já registrado.</summary>
    public static void RegistraEnvioDeLoteDeRPS(string sessionId, LoteDeRPSDTO lote) {
      lote = Banco.Copia<LoteDeRPSDTO>(lote);
      executa(() => RotasDeNotasFiscais.RegistraLote(lote, false));
    }

    /// <summary>Grava o resultado do lote enviado a uma prefeitura de envio síncrono (Sonner): inclui o lote ou, já registrado,
    /// atualiza-o, e leva às notas o lote, a situação e a NFS-e emitida (número, código de verificação, link).</summary>
    public static void AtualizaLoteDeRPS(string sessionId, LoteDeRPSDTO lote) {
      lote = Banco.Copia<LoteDeRPSDTO>(lote);
      executa(() => RotasDeNotasFiscais.RegistraLote(lote, true));
    }

    /// <summary>As NFS-e escolhidas, de uma empresa, não canceladas e já emitidas, agrupadas por tomador com o e-mail do cadastro
    /// dele, com o modelo de e-mail de notas fiscais de serviços da empresa e a conta que o envia.</summary>
    public static EnvioDeNotasFiscaisDeServicosPorEmailDTO ListaNotasFiscaisParaEnvioPorEmail(string sessionId, List<int> idsNotas) {
      idsNotas = Banco.Copia<List<int>>(idsNotas);
      return executa(() => {
        if (idsNotas == null || idsNotas.Count == 0) throw new Exception("Selecione as notas a enviar!");
        var notas = idsNotas.Distinct().Select(RotasDeNotasFiscais.Busca).ToList();
        if (notas.Select(n => n.IdEmpresa).Distinct().Count() > 1) throw new Exception("Para esta operação selecione apenas notas de uma mesma empresa!");
        if (notas.Any(n => n.DataDoCancelamento.HasValue)) throw new Exception("Operação não permitida para notas canceladas!");
        var naoEmitidas = notas.Where(n => n.NumeroDaNota <= 0 || string.IsNullOrWhiteSpace(n.CodigoDeVerificacao)).ToList();
        if (naoEmitidas.Any())
          throw new Exception("Para esta operação selecione apenas RPS já convertidos em notas fiscais! " +
                              $"Não convertido(s): RPS {string.Join(", ", naoEmitidas.Select(n => n.NumeroDoRPS))}.");
        var empresa = Banco.Empresas.FirstOrDefault(e => e.Id == notas[0].IdEmpresa) ?? throw new Exception("Empresa das notas não encontrada!");
        var modelo = Banco.ModelosDeEmail.FirstOrDefault(m => m.Tipo == TipoDoModeloDeEmail && m.IdEmpresa == empresa.Id) ??
                     throw new Exception($"Modelo de e-mail de notas fiscais de serviços não cadastrado para a empresa {empresa.Nome}!");
        var conta = Banco.ContasDeEmail.FirstOrDefault(c => c.Id == modelo.IdConta) ??
                    throw new Exception($"Conta de e-mail do modelo de notas fiscais de serviços da empresa {empresa.Nome} não encontrada!");
        var cnpj = new string((empresa.CnpjCpf ?? notas[0].CnpjDaEmpresaApenasNumeros ?? "").Where(char.IsDigit).ToArray());

        var envio = new EnvioDeNotasFiscaisDeServicosPorEmailDTO {
          IdEmpresa = empresa.Id, NomeDaEmpresa = empresa.Nome, ModeloDeEmail = modelo, ContaDeEmail = conta
        };
        foreach (var g in notas.GroupBy(n => n.IdCliente)) {
          var cadastro = Banco.ClientesFornecedores.FirstOrDefault(c => c.Id == g.Key);
          var doCliente = g.OrderBy(n => n.NumeroDaNota).ToList();
          envio.Clientes.Add(new EnvioDeNotasFiscaisDeServicosPorEmailDTO.Cliente {
            IdCliente = g.Key,
            NomeDoCliente = cadastro?.Nome ?? doCliente[0].NomeDoCliente,
            Destinatarios = cadastro?.Email ?? doCliente.Select(n => n.EmailDoCliente).FirstOrDefault(e => !string.IsNullOrWhiteSpace(e)) ?? string.Empty,
            NumerosDasNotas = doCliente.Select(n => n.NumeroDaNota.ToString()).ToList(),
            Vencimentos = doCliente.Where(n => n.DataDeVencimento.HasValue).Select(n => n.DataDeVencimento.Value.Date).Distinct()
                                   .OrderBy(d => d).Select(d => d.ToString("dd/MM/yyyy")).ToList(),
            ValorTotalLiquido = doCliente.Sum(n => n.ValorTotalLiquido),
            Notas = doCliente.Select(n => new EnvioDeNotasFiscaisDeServicosPorEmailDTO.Nota {
              NumeroDaNota = n.NumeroDaNota, CodigoDeVerificacao = n.CodigoDeVerificacao, DataDeEmissao = n.DataDeEmissao,
              LinkNFSe = n.LinkNFSe, ChaveDeAcesso = n.ChaveDeAcesso, CnpjDaEmpresaSemFormatacao = cnpj
            }).ToList()
          });
        }
        envio.Clientes = envio.Clientes.OrderBy(c => c.NomeDoCliente).ToList();
        return envio;
      });
    }

    /// <summary>Registra no histórico de cada NFS-e o envio por e-mail (destinatários, anexos); com "atualizar cadastro", os
    /// destinatários passam a ser o e-mail do cadastro do cliente.</summary>
    public static void RegistraEnvioDeNFesPorEmail(string sessionId, EnvioDeNotasFiscaisDeServicosPorEmailDTO envio) {
      envio = Banco.Copia<EnvioDeNotasFiscaisDeServicosPorEmailDTO>(envio);
      executa<object>(() => {
        if (envio == null || envio.Clientes == null || envio.Clientes.Count == 0) throw new Exception("Nenhum envio de e-mail a registrar!");
        var registros = new List<(NotaFiscalDeServicosDTO nota, EnvioDeNotasFiscaisDeServicosPorEmailDTO.Cliente cliente, EnvioDeNotasFiscaisDeServicosPorEmailDTO.Nota enviada)>();
        foreach (var cliente in envio.Clientes) {
          if (string.IsNullOrWhiteSpace(cliente.Destinatarios)) throw new Exception($"Informe o e-mail do cliente {cliente.NomeDoCliente}!");
          foreach (var enviada in cliente.Notas ?? new List<EnvioDeNotasFiscaisDeServicosPorEmailDTO.Nota>()) {
            var nota = Banco.NotasFiscaisDeServicos.FirstOrDefault(n => n.IdEmpresa == envio.IdEmpresa && n.NumeroDaNota == enviada.NumeroDaNota &&
                                                                        n.NumeroDaNota > 0 && n.CodigoDeVerificacao == enviada.CodigoDeVerificacao) ??
                       throw new Exception($"NFS-e {enviada.NumeroDaNota} não encontrada!");
            registros.Add((nota, cliente, enviada));
          }
        }
        if (registros.Count == 0) throw new Exception("Nenhuma nota enviada a registrar!");
        foreach (var cliente in envio.Clientes.Where(c => c.AtualizarCadastro)) {
          var cadastro = Banco.ClientesFornecedores.FirstOrDefault(c => c.Id == cliente.IdCliente);
          if (cadastro == null) continue;
          var email = cliente.Destinatarios.Trim();
          cadastro.Email = email.Length > 255 ? email.Substring(0, 255) : email;
        }
        foreach (var (nota, cliente, enviada) in registros) {
          var anexos = new List<string>();
          if (!string.IsNullOrEmpty(enviada.NomeDoArquivoDeNota)) anexos.Add(System.IO.Path.GetFileName(enviada.NomeDoArquivoDeNota));
          anexos.AddRange((cliente.Arquivos ?? new List<string>()).Select(a => System.IO.Path.GetFileName(a)));
          Banco.RegistraTransacao(RotasDeNotasFiscais.Objeto, nota.Id, "Envio por e-mail",
                                  $"NFS-e {nota.NumeroDaNota} enviada por e-mail a {cliente.Destinatarios.Trim()}" +
                                  (envio.ContaDeEmail == null ? "" : $" pela conta {envio.ContaDeEmail.Descricao}") +
                                  (anexos.Count > 0 ? $", anexos: {string.Join(", ", anexos)}" : "") +
                                  (cliente.AtualizarCadastro ? " (e-mail gravado no cadastro do cliente)" : ""));
        }
        return null;
      });
    }

    private static string numero(NotaFiscalDeServicosDTO n) => n.NumeroDaNota > 0 ? n.NumeroDaNota.ToString() : $"RPS {n.NumeroDoRPS}";

    private static T executa<T>(Func<T> operacao) {
      lock (Banco.Trava) return Banco.Copia<T>(operacao());
    }
  }
}
