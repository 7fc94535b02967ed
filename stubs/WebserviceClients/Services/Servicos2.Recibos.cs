// Stand-in for the GR application server's Servicos2 service: the service-receipt (recibo de serviços) operations, over
// the store of WebserviceClients.Servidor, as copies and under lock like the rest of Servicos2.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DataTransfer.DTO;
using DataTransfer.Proxy;
using WebserviceClients.Servidor;

namespace WebserviceClients.Services {
  public static partial class Servicos2 {
    /// <summary>Os meses de cada empresa com recibos emitidos, por nome da empresa, ano e mês.</summary>
    public static List<ResumoDeRecibosDeServicosDTO> ListaResumoDeRecibosDeServicos(string sessionId) => executa(() =>
      Banco.RecibosDeServicos
        .GroupBy(r => new { r.IdEmpresa, r.DataDeEmissao.Year, r.DataDeEmissao.Month })
        .Select(g => new ResumoDeRecibosDeServicosDTO {
          IdEmpresa = g.Key.IdEmpresa,
          NomeDaEmpresa = Banco.Empresas.FirstOrDefault(e => e.Id == g.Key.IdEmpresa)?.Nome ?? g.First().NomeDaEmpresa,
          Ano = g.Key.Year,
          Mes = g.Key.Month
        })
        .OrderBy(r => r.NomeDaEmpresa).ThenBy(r => r.Ano).ThenBy(r => r.Mes).ToList());

    /// <summary>Os recibos da empresa no mês, por data de emissão e id.</summary>
    public static List<ReciboDeServicosProxy> ListaRecibosDeServicosDaEmpresaNoMes(string sessionId, int idEmpresa, int ano, int mes) => executa(() =>
      Banco.RecibosDeServicos
        .Where(r => r.IdEmpresa == idEmpresa && r.DataDeEmissao.Year == ano && r.DataDeEmissao.Month == mes)
        .OrderBy(r => r.DataDeEmissao).ThenBy(r => r.Id)
        .Select(RotasDeRecibosDeServicos.Proxy).ToList());

    /// <summary>O recibo completo, com os itens; null quando não existe.</summary>
    public static ReciboDeServicosDTO ConsultaReciboDeServicos(string sessionId, int id) => executa(() => RotasDeRecibosDeServicos.Consulta(id));

    /// <summary>Inclui (Id 0) ou altera o recibo, na versão lida; devolve o id e a nova versão. O recibo faturado não muda; o item
    /// que sai do recibo devolve à fila os serviços a faturar dele.</summary>
    public static IdentificadorDTO SalvaReciboDeServicos(string sessionId, ReciboDeServicosDTO recibo) {
      recibo = Banco.Copia<ReciboDeServicosDTO>(recibo) ?? throw new Exception("Informe o recibo!");
      return executa(() => {
        var gravado = recibo.Id == 0 ? null : RotasDeRecibosDeServicos.Busca(recibo.Id);
        if (gravado != null) {
          Banco.VerificaTimeStamp(gravado.TimeStamp, recibo.TimeStamp);
          if (gravado.IdFatura.HasValue) throw new Exception("Recibo já faturado. Alteração não permitida!");
        }
        recibo.Itens = recibo.Itens ?? new BindingList<ReciboDeServicosDTO.Item>();
        var empresa = Banco.Empresas.FirstOrDefault(e => e.Id == recibo.IdEmpresa) ?? throw new Exception("Empresa não informada!");
        var cliente = Banco.ClientesFornecedores.FirstOrDefault(c => c.Id == recibo.IdCliente) ?? throw new Exception("Cliente não informado!");
        if (recibo.DataDeVencimento.Date < recibo.DataDeEmissao.Date) throw new Exception("A data de vencimento é anterior à data de emissão!");
        if (recibo.Itens.Count == 0) throw new Exception("Informe os itens do recibo!");
        foreach (var i in recibo.Itens) i.Valida();
        if (recibo.ValorDoDesconto < 0 || recibo.ValorDoDesconto > recibo.ValorTotal) throw new Exception("Valor do desconto inválido!");

        if (gravado == null) recibo.Id = Banco.NovoId(Banco.RecibosDeServicos, r => r.Id);
        var proximoItem = Banco.NovoId(Banco.RecibosDeServicos.SelectMany(r => r.Itens), i => i.Id);
        foreach (var i in recibo.Itens)
          if (gravado?.Itens.Any(x => x.Id == i.Id && i.Id > 0) != true) i.Id = proximoItem++;
        recibo.NomeDaEmpresa = empresa.Nome;
        recibo.NomeDoCliente = cliente.Nome;
        recibo.IdFatura = null;
        recibo.DataDaFatura = null;
        recibo.TimeStamp = Banco.NovoTimeStamp();
        if (gravado == null) Banco.RecibosDeServicos.Add(recibo);
        else {
          Banco.RecibosDeServicos[Banco.RecibosDeServicos.IndexOf(gravado)] = recibo;
          foreach (var saiu in gravado.Itens.Where(x => recibo.Itens.All(i => i.Id != x.Id))) RotasDeRecibosDeServicos.DevolveAFila(recibo, saiu);
        }
        Banco.RegistraTransacao(RotasDeRecibosDeServicos.Objeto, recibo.Id, gravado == null ? "Inclusão" : "Alteração",
          $"{(gravado == null ? "Inclusão" : "Alteração")} do recibo {recibo.Id} para {recibo.NomeDoCliente}: {recibo.Itens.Count} item(ns), " +
          $"{valor(recibo.ValorTotalLiquido)}" + (gravado == null ? "" : $" (antes {valor(gravado.ValorTotalLiquido)})"));
        return new IdentificadorDTO(recibo.Id, recibo.TimeStamp);
      });
    }

    /// <summary>Exclui o recibo e os seus itens (recusado para o recibo faturado); os serviços a faturar dele voltam à fila.</summary>
    public static void ExcluiReciboDeServicos(string sessionId, int id) {
      executa<object>(() => {
        var recibo = RotasDeRecibosDeServicos.Busca(id);
        if (recibo.IdFatura.HasValue) throw new Exception("Recibo já faturado. Exclusão não permitida!");
        foreach (var i in recibo.Itens) RotasDeRecibosDeServicos.DevolveAFila(recibo, i);
        Banco.RecibosDeServicos.Remove(recibo);
        Banco.RegistraTransacao(RotasDeRecibosDeServicos.Objeto, recibo.Id, "Exclusão",
                                $"Exclusão do recibo {recibo.Id} de {recibo.NomeDoCliente}: {valor(recibo.ValorTotalLiquido)}");
        return null;
      });
    }

    /// <summary>
    /// Os recibos dos serviços a faturar escolhidos (todos da mesma empresa, com faturamento autorizado): um por sacado e
    /// vencimento, emitido hoje, um item por serviço. A conta e a unidade de negócio vêm do contrato (ou do cliente); sem
    /// elas, a primeira conta de receita bruta analítica e a primeira unidade de negócio ativa. Os serviços deixam a fila.
    /// </summary>
    public static void GeraRecibosAPartirDeFaturaveis(string sessionId, List<int> idsDosFaturaveis) {
      idsDosFaturaveis = Banco.Copia<List<int>>(idsDosFaturaveis);
      executa<object>(() => {
        if (idsDosFaturaveis == null || idsDosFaturaveis.Count == 0) throw new Exception("Selecione os serviços a faturar!");
        var faturaveis = idsDosFaturaveis.Distinct().OrderBy(id => id).Select(RotasDeFaturaveis.Busca).ToList();
        var empresa = Banco.Empresas.First(e => e.Id == faturaveis[0].IdEmpresa);
        foreach (var f in faturaveis) {
          RotasDeNotasFiscais.VerificaFaturavel(f, empresa.Id);
          if (f.Situacao != "Faturamento autorizado") throw new Exception($"O serviço a faturar {f.Id} não tem faturamento autorizado!");
        }
        var grau = Banco.ContasContabeis.Select(c => c.Grau).DefaultIfEmpty(0).Max();
        var contaPadrao = Banco.ContasContabeis.Where(c => c.Ativo && c.GrupoDoDRE == "RECEITA BRUTA" && c.Grau == grau).OrderBy(c => c.Classificacao).FirstOrDefault()
                          ?? throw new Exception("Não há conta contábil de receita ativa no plano de contas!");
        var unidadePadrao = Banco.UnidadesDeNegocio.Where(u => u.Ativo).OrderBy(u => u.Nome).FirstOrDefault()
                            ?? throw new Exception("Não há unidade de negócios ativa no cadastro!");
        var proximoItem = Banco.NovoId(Banco.RecibosDeServicos.SelectMany(r => r.Itens), i => i.Id);
        foreach (var g in faturaveis.GroupBy(f => new { f.IdSacado, f.DataDeVencimento.Date })) {
          var cliente = Banco.ClientesFornecedores.FirstOrDefault(c => c.Id == g.Key.IdSacado) ?? throw new Exception("Sacado não encontrado!");
          var recibo = new ReciboDeServicosDTO {
            Id = Banco.NovoId(Banco.RecibosDeServicos, r => r.Id), IdEmpresa = empresa.Id, NomeDaEmpresa = empresa.Nome,
            IdCliente = cliente.Id, NomeDoCliente = cliente.Nome, CnpjDoCliente = cliente.Cnpj, CpfDoCliente = cliente.Cpf,
            EnderecoDoClienteLogradouro = cliente.Logradouro, EnderecoDoClienteNumero = cliente.Numero,
            EnderecoDoClienteComplemento = cliente.Complemento, EnderecoDoClienteBairro = cliente.Bairro, EnderecoDoClienteCep = cliente.Cep,
            EnderecoDoClienteNomeDoMunicipio = cliente.Municipio?.Nome, EnderecoDoClienteSiglaDoEstado = cliente.Municipio?.SiglaDoEstado,
            DataDeEmissao = DateTime.Today, DataDeVencimento = g.Key.Date < DateTime.Today ? DateTime.Today : g.Key.Date,
            TimeStamp = Banco.NovoTimeStamp()
          };
          foreach (var f in g) {
            var contrato = Banco.Contratos.FirstOrDefault(c => c.Id == f.IdContrato);
            var itemDoContrato = contrato?.Itens.FirstOrDefault(i => i.Parcelas.Any(p => p.Id == f.IdOrigem));
            var conta = Banco.ContasContabeis.FirstOrDefault(c => c.Id == itemDoContrato?.IdContaDeReceita && c.Ativo) ?? contaPadrao;
            var unidade = Banco.UnidadesDeNegocio.FirstOrDefault(u => u.Ativo && u.Id == (contrato?.IdUnidadeDeNegocio ?? cliente.IdUnidadeDeNegocio)) ?? unidadePadrao;
            recibo.Itens.Add(new ReciboDeServicosDTO.Item {
              Id = proximoItem++, IdContaCredito = conta.Id, NomeDaContaDeCredito = conta.Nome,
              IdUnidadeDeNegocio = unidade.Id, NomeDaUnidadeDeNegocio = unidade.Nome, Descricao = f.Descricao, Valor = f.ValorTotalAjustado
            });
          }
          Banco.RecibosDeServicos.Add(recibo);
          foreach (var (f, i) in g.Zip(recibo.Itens, (f, i) => (f, i))) RotasDeRecibosDeServicos.RetiraDaFila(f, recibo, i);
          Banco.RegistraTransacao(RotasDeRecibosDeServicos.Objeto, recibo.Id, "Inclusão",
                                  $"Inclusão do recibo {recibo.Id} para {recibo.NomeDoCliente} a partir da fila de faturamento: {valor(recibo.ValorTotalLiquido)}");
        }
        return null;
      });
    }
  }
}
