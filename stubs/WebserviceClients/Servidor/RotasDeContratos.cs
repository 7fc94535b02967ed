// Stand-in for the GR application server: the service-contract routes of ServicosAPI.
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace WebserviceClients.Servidor {
  public static class RotasDeContratos {
    private const string Objeto = "CONTRATOS DE SERVIÇOS";

    public static void Registra() {
      Rotas.Get("ServicosAPI/ContratosDeServicos", a => lista((bool)a[0], (bool)a[1]));
      Rotas.Get("ServicosAPI/ContratosDeServicos/Contrato", a => consulta(Convert.ToInt32(a[0])));
      Rotas.Post<ContratoDeServicosDTO>("ServicosAPI/ContratosDeServicos/SalvaContrato", salva);
      Rotas.Post<int>("ServicosAPI/ContratosDeServicos/ExcluiContrato", id => { exclui(id); return null; });
    }

    private static ContratosDeServicosDTO lista(bool ativos, bool inativos) {
      var r = new ContratosDeServicosDTO();
      foreach (var c in Banco.Contratos.Where(c => (c.Ativo && ativos) || (!c.Ativo && inativos))) {
        r.Itens.Add(new ContratosDeServicosDTO.Item {
          Id = c.Id, NumeroContrato = c.NumeroContrato, DataContratacao = c.DataContratacao,
          IdEmpresa = c.IdEmpresa, IdUnidadeDeNegocio = c.IdUnidadeDeNegocio, IdCliente = c.IdCliente,
          IdRepresentante = c.IdRepresentante, DataInicio = c.DataInicio, DataTermino = c.DataTermino,
          FormaDeCobranca = c.FormaDeCobranca, NomeDoIndiceDeReajuste = c.NomeDoIndiceDeReajuste,
          DataDoUltimoReajuste = c.DataDoUltimoReajuste, NomeDoProjeto = c.NomeDoProjeto,
          SituacaoDoProjeto = c.SituacaoDoProjeto, Ativo = c.Ativo, FormaDeRemuneracao = c.FormaDeRemuneracao,
          Valor = c.Valor, ValorFaturado = c.ValorFaturado, ValorRecebido = c.ValorRecebido,
          NumeroDeArquivos = Banco.Documentos.Count(d => d.TipoDeDocumento == "Contrato de Serviços" && d.IdDocumento == c.Id)
        });
      }
      return r;
    }

    private static ContratoDeServicosDTO busca(int id) =>
      Banco.Contratos.FirstOrDefault(c => c.Id == id) ?? throw new Exception($"Contrato de serviços {id} não encontrado.");

    private static string nome(int? idClienteFornecedor) => Banco.ClientesFornecedores.FirstOrDefault(c => c.Id == idClienteFornecedor)?.Nome;

    private static ContratoDeServicosDTO consulta(int id) {
      var c = Banco.Copia<ContratoDeServicosDTO>(busca(id));
      c.NomeDaEmpresa = Banco.Empresas.FirstOrDefault(e => e.Id == c.IdEmpresa)?.Nome;
      c.NomeDaUnidadeDeNegocio = Banco.UnidadesDeNegocio.FirstOrDefault(u => u.Id == c.IdUnidadeDeNegocio)?.Nome;
      c.NomeDoCliente = nome(c.IdCliente);
      c.NomeDoRepresentante = nome(c.IdRepresentante);
      foreach (var i in c.Itens) {
        i.NomeDoServico = Banco.Servicos.FirstOrDefault(s => s.Id == i.IdServico)?.NomeEUnidade ?? i.NomeDoServico;
        i.NomeDoSacado = nome(i.IdSacado);
        foreach (var p in i.Parcelas) p.NomeDoSacado = nome(p.IdSacado);
      }
      return c;
    }

    private static ContratoDeServicosDTO salva(ContratoDeServicosDTO contrato) {
      valida(contrato);
      var inclusao = contrato.Id == 0;
      if (inclusao) {
        contrato.Id = Banco.NovoId(Banco.Contratos, c => c.Id);
        contrato.ValorRecebido = 0;
      } else {
        var gravado = busca(contrato.Id);
        Banco.VerificaTimeStamp(gravado.TimeStamp, contrato.TimeStamp);
        preservaFaturamento(gravado, contrato);
        contrato.ValorRecebido = gravado.ValorRecebido;
        Banco.Contratos.Remove(gravado);
      }
      var proximoItem = Banco.NovoId(Banco.Contratos.SelectMany(c => c.Itens), i => i.Id);
      var proximaParcela = Banco.NovoId(Banco.Contratos.SelectMany(c => c.Itens).SelectMany(i => i.Parcelas), p => p.Id);
      foreach (var i in contrato.Itens) {
        if (i.Id == 0) i.Id = proximoItem++;
        foreach (var p in i.Parcelas.Where(p => p.Id == 0)) p.Id = proximaParcela++;
      }
      contrato.TimeStamp = Banco.NovoTimeStamp();
      Banco.Contratos.Add(contrato);
      Banco.RegistraTransacao(Objeto, contrato.Id, inclusao ? "Inclusão" : "Alteração",
                              $"{(inclusao ? "Inclusão" : "Alteração")} do contrato de serviços {contrato.Id} ({contrato.NumeroContrato})");
      return contrato;
    }

    /// <summary>As parcelas faturadas ou compensadas só mudam pelo faturamento: não podem ser alteradas nem excluídas aqui.</summary>
    private static void preservaFaturamento(ContratoDeServicosDTO gravado, ContratoDeServicosDTO recebido) {
      foreach (var p in gravado.Itens.SelectMany(i => i.Parcelas).Where(p => p.IsFaturada)) {
        var nova = recebido.Itens.SelectMany(i => i.Parcelas).FirstOrDefault(x => x.Id == p.Id);
        if (nova == null) throw new Exception("Parcelas faturadas não podem ser excluídas.");
        nova.Situacao = p.Situacao;
        nova.Valor = p.Valor;
        nova.DataDeVencimento = p.DataDeVencimento;
        nova.NumeroDaNotaFiscal = p.NumeroDaNotaFiscal;
      }
    }

    private static void valida(ContratoDeServicosDTO c) {
      var erros = new List<string>();
      if (c.DataContratacao == DateTime.MinValue) erros.Add("Informe a data de contratação.");
      if (c.DataInicio > c.DataTermino) erros.Add("A data de início deve ser anterior à data de término.");
      if (c.IdUnidadeDeNegocio == 0) erros.Add("Informe a unidade de negócio.");
      if (c.IdCliente == 0) erros.Add("Informe o cliente.");
      if (!c.Itens.Any()) erros.Add("Informe ao menos um item.");
      if (erros.Any()) throw new Exception(string.Join(Environment.NewLine, erros));
    }

    private static void exclui(int id) {
      var c = busca(id);
      if (c.Itens.SelectMany(i => i.Parcelas).Any(p => p.IsFaturada))
        throw new Exception("O contrato possui parcelas faturadas e não pode ser excluído.");
      Banco.Contratos.Remove(c);
      Banco.RegistraTransacao(Objeto, id, "Exclusão", $"Exclusão do contrato de serviços {id} ({c.NumeroContrato})");
    }
  }
}
