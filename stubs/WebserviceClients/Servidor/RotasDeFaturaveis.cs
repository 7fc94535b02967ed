// Stand-in for the GR application server: the billing queue (fila de faturamento) of ServicosAPI, the
// system parameters that it reads, and the rules over the stored billables that Services.Servicos2 shares.
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.normalizer;

namespace WebserviceClients.Servidor {
  public static class RotasDeFaturaveis {
    public const string Objeto = "FILA DE FATURAMENTO";

    public static void Registra() {
      Rotas.Post<FiltroDeFaturaveisDTO>("ServicosAPI/ListaFilaDeFaturamento", lista);
      Rotas.Get("CadastrosAPI/ParametrosDeSistema", _ => Banco.Parametros);
    }

    private static FilaDeFaturamentoDTO lista(FiltroDeFaturaveisDTO filtro) {
      filtro = filtro ?? new FiltroDeFaturaveisDTO();
      var situacoes = situacoesDo(filtro);
      var fila = new FilaDeFaturamentoDTO();
      var faturaveis = Banco.Faturaveis
        .Where(f => filtro.IdsEmpresas == null || filtro.IdsEmpresas.Count == 0 || filtro.IdsEmpresas.Contains(f.IdEmpresa))
        .Where(f => filtro.IdsClientes == null || filtro.IdsClientes.Count == 0 || filtro.IdsClientes.Contains(f.IdCliente))
        .Where(f => filtro.Origens == null || filtro.Origens.Count == 0 || filtro.Origens.Contains(f.Origem))
        .Where(f => noPeriodo(filtro.PeriodoDeCriacao, f.DataDeCriacao) && noPeriodo(filtro.PeriodoDeVencimento, f.DataDeVencimento))
        .Where(f => situacoes.Count == 0 || situacoes.Contains(f.Situacao))
        .OrderBy(f => f.DataDeVencimento).ThenBy(f => f.Id);
      foreach (var f in faturaveis) fila.Itens.Add(item(f));
      FilaDeFaturamentoNormalizer.Normalize(fila);
      return fila;
    }

    private static List<string> situacoesDo(FiltroDeFaturaveisDTO filtro) {
      var situacoes = new List<string>();
      if (filtro.ConsiderarAguardandoEncaminhamento) situacoes.Add("Aguardando encaminhamento");
      if (filtro.ConsiderarAguardandoAutorizacao) situacoes.Add("Aguardando autorização");
      if (filtro.ConsiderarFaturamentoAutorizado) situacoes.Add("Faturamento autorizado");
      if (filtro.ConsiderarFaturado) situacoes.Add("Faturado");
      if (filtro.ConsiderarRecebidoPorAdiantamento) situacoes.Add("Recebido por adiantamento");
      if (filtro.ConsiderarCancelado) situacoes.Add("Cancelado");
      if (filtro.ConsiderarCompensado) situacoes.Add("Compensado");
      return situacoes;
    }

    private static bool noPeriodo(BasicPeriodoDTO periodo, DateTime data) =>
      periodo == null ||
      ((!periodo.ConsiderarDataInicial || data.Date >= periodo.DataInicial.Date) &&
       (!periodo.ConsiderarDataFinal || data.Date <= periodo.DataFinal.Date));

    private static FilaDeFaturamentoDTO.Item item(FaturavelGravado f) {
      var validas = f.NotasFiscaisDeEntrada.Where(n => !n.Cancelada).ToList();
      var fornecedor = validas.FirstOrDefault();
      var numeroDoContrato = Banco.Contratos.FirstOrDefault(c => c.Id == f.IdContrato)?.NumeroContrato ?? f.NumeroDoContrato;
      var requisitos = Banco.RequisitosParaFaturamento.FirstOrDefault(r => r.IdCliente == f.IdCliente);
      return new FilaDeFaturamentoDTO.Item {
        Id = f.Id,
        IdEmpresa = f.IdEmpresa,
        NomeDaEmpresa = Banco.Empresas.FirstOrDefault(e => e.Id == f.IdEmpresa)?.Nome,
        IdCliente = f.IdCliente,
        NomeDoCliente = NomeDoClienteFornecedor(f.IdCliente),
        IdSacado = f.IdSacado,
        NomeDoSacado = NomeDoClienteFornecedor(f.IdSacado),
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
        Medicao = f.Medicao,
        NumeroDoOrcamento = f.NumeroDoOrcamento,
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
        NumeroDaNotaFiscalDeEntrada = fornecedor?.NumeroDaNota,
        NomeDoFornecedor = fornecedor?.NomeDoFornecedor,
        CnpjDoFornecedor = fornecedor?.CnpjDoFornecedor,
        NumeroNFPecas = numeros(validas.Where(n => n.ValorPecas > 0)),
        NumeroNFServicos = numeros(validas.Where(n => n.ValorServicos > 0)),
        ValorNFPecas = validas.Sum(n => n.ValorPecas),
        ValorNFServicos = validas.Sum(n => n.ValorServicos),
        ValorRetencoes = validas.Sum(n => n.ValorRetencoes),
        NumerosNFsCanceladas = numeros(f.NotasFiscaisDeEntrada.Where(n => n.Cancelada)),
        Observacoes = f.Observacoes,
        PossuiObservacoes = !string.IsNullOrEmpty(f.Observacoes),
        PossuiRSE = validas.Any(n => n.IdArquivoRSE.HasValue),
        ExigeNotaFiscalEmPdf = requisitos?.NotaFiscalEmPdf ?? false,
        ExigeNotaFiscalEmXml = requisitos?.NotaFiscalEmXml ?? false,
        ExigeRequisicaoDeServicoExterno = requisitos?.RequisicaoDeServicoExterno ?? false,
        SaldoFaturamentoAntecipado = SaldoFaturamentoAntecipado(f.IdEmpresa, f.IdSacado),
        TimeStamp = f.TimeStamp
      };
    }

    private static string numeros(IEnumerable<FaturavelGravado.NotaFiscalDeEntrada> notas) {
      var texto = string.Join(", ", notas.Select(n => n.NumeroDaNota));
      return texto.Length == 0 ? null : texto;
    }

    internal static string NomeDoClienteFornecedor(int id) => Banco.ClientesFornecedores.FirstOrDefault(c => c.Id == id)?.Nome;

    internal static FaturavelGravado Busca(int id) =>
      Banco.Faturaveis.FirstOrDefault(f => f.Id == id) ?? throw new Exception($"Serviço a faturar {id} não encontrado!");

    /// <summary>O que o sacado pagou adiantado na empresa (recebido por adiantamento) e ainda não foi compensado.</summary>
    internal static decimal SaldoFaturamentoAntecipado(int idEmpresa, int idSacado) {
      var doSacado = Banco.Faturaveis.Where(f => f.IdEmpresa == idEmpresa && f.IdSacado == idSacado).ToList();
      return doSacado.Where(f => f.Situacao == "Recebido por adiantamento").Sum(f => f.ValorTotalAjustado) -
             doSacado.Where(f => f.Situacao == "Compensado").Sum(f => f.ValorTotalAjustado);
    }

    /// <summary>Recusa retirar de adiantamentos (mudando a situação, o sacado ou o valor) o que já foi compensado.</summary>
    internal static void VerificaRetiradaDeAdiantamentos(IEnumerable<(FaturavelGravado faturavel, decimal valor)> retiradas) {
      foreach (var g in retiradas.Where(r => r.faturavel.Situacao == "Recebido por adiantamento" && r.valor > 0)
                                 .GroupBy(r => (r.faturavel.IdEmpresa, r.faturavel.IdSacado))) {
        if (SaldoFaturamentoAntecipado(g.Key.IdEmpresa, g.Key.IdSacado) - g.Sum(r => r.valor) < 0)
          throw new Exception($"O faturamento antecipado do sacado {NomeDoClienteFornecedor(g.Key.IdSacado)} já foi compensado " +
                              $"e não pode ser retirado (serviço a faturar {string.Join(", ", g.Select(r => r.faturavel.Id))})!");
      }
    }

    /// <summary>Um faturável originado numa parcela de contrato leva à parcela a situação, o vencimento e o sacado.</summary>
    internal static void AtualizaParcelaDoContrato(FaturavelGravado f) {
      if (f.Origem != "Contrato de serviços" || f.IdContrato == null) return;
      var contrato = Banco.Contratos.FirstOrDefault(c => c.Id == f.IdContrato);
      var parcela = contrato?.Itens.SelectMany(i => i.Parcelas).FirstOrDefault(p => p.Id == f.IdOrigem);
      if (parcela == null) return;
      parcela.Situacao = f.Situacao;
      parcela.DataDeVencimento = f.DataDeVencimento;
      parcela.IdSacado = f.IdSacado;
      contrato.TimeStamp = Banco.NovoTimeStamp();
    }
  }
}
