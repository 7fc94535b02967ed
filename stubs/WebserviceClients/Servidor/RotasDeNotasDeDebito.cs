// Stand-in for the GR application server: the debit-note (nota de débito) route of ServicosAPI (the text of a document
// model with the note's data put in) and the rules over the stored notes that Services.Servicos2, Services.Vendas and
// Services.ContabilidadeGerencial share (lookup, list row, the billables that a note takes from the queue and gives back).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using DataTransfer.DTO;
using DataTransfer.Proxy;

namespace WebserviceClients.Servidor {
  public static class RotasDeNotasDeDebito {
    /// <summary>A tabela do histórico das notas de débito (o que a tela pede ao histórico de transações).</summary>
    public const string Objeto = "NOTAS DE DÉBITOS";
    /// <summary>A origem dos itens que vêm da fila de faturamento (IdOrigem é o serviço a faturar).</summary>
    public const string OrigemFilaDeFaturamento = "Fila de Faturamento";
    /// <summary>A origem das faturas de notas de débito (FaturaGravada.Origem).</summary>
    public const string OrigemDaFatura = "Notas de débito";
    public const string TipoDoModelo = "NOTA DE DÉBITO";
    private static readonly CultureInfo ptBR = CultureInfo.GetCultureInfo("pt-BR");

    public static void Registra() {
      Rotas.Get("ServicosAPI/NotasDeDebito/{id}/Texto", a => Texto(Convert.ToInt32(a[0]), Convert.ToInt32(a[1])));
    }

    internal static NotaDeDebitoDTO Consulta(int id) => Banco.NotasDeDebito.FirstOrDefault(n => n.Id == id);

    internal static NotaDeDebitoDTO Busca(int id) => Consulta(id) ?? throw new Exception("Nota não encontrada!");

    internal static decimal Total(NotaDeDebitoDTO n) => (n.Itens ?? new List<NotaDeDebitoDTO.Item>()).Sum(i => i.Valor);

    internal static string valor(decimal v) => v.ToString("C2", ptBR);

    internal static NotaDeDebitoProxy Proxy(NotaDeDebitoDTO n) {
      var saldo = RotasDeFaturaveis.SaldoFaturamentoAntecipado(n.IdEmpresa, n.IdCliente);
      return new NotaDeDebitoProxy {
        Id = n.Id,
        DataDeEmissao = n.DataDeEmissao,
        IdEmpresa = n.IdEmpresa,
        IdCliente = n.IdCliente,
        NomeDoCliente = RotasDeFaturaveis.NomeDoClienteFornecedor(n.IdCliente) ?? n.NomeDoCliente,
        IdFatura = n.IdFatura,
        DataDaFatura = n.DataDaFatura,
        ValorTotal = Total(n),
        SaldoDeAdiantamentos = saldo == 0 ? (decimal?)null : saldo
      };
    }

    /// <summary>Os nomes atuais da empresa e da conta de crédito (os do cadastro).</summary>
    internal static void AtualizaNomes(NotaDeDebitoDTO n) {
      n.NomeDaEmpresa = Banco.Empresas.FirstOrDefault(e => e.Id == n.IdEmpresa)?.Nome ?? n.NomeDaEmpresa;
      var conta = Banco.ContasContabeis.FirstOrDefault(c => c.Id == n.IdContaCredito);
      if (conta != null) n.NomeDaContaDeCredito = conta.Nome;
      n.Itens = n.Itens ?? new List<NotaDeDebitoDTO.Item>();
    }

    #region Serviços a faturar da fila

    internal static IEnumerable<NotaDeDebitoDTO.Item> ItensDaFila(NotaDeDebitoDTO n) =>
      (n.Itens ?? new List<NotaDeDebitoDTO.Item>()).Where(i => i.Origem == OrigemFilaDeFaturamento && i.IdOrigem != 0);

    /// <summary>O serviço a faturar deixa a fila: faturado pela nota de débito, ligado ao item.</summary>
    internal static void RetiraDaFila(FaturavelGravado f, NotaDeDebitoDTO nota, NotaDeDebitoDTO.Item item) {
      var situacao = f.Situacao;
      f.Situacao = "Faturado";
      f.NumeroDaNotaFiscal = $"ND {nota.Id}";
      f.IdItemDeNotaDeDebito = item.Id;
      f.TimeStamp = Banco.NovoTimeStamp();
      RotasDeFaturaveis.AtualizaParcelaDoContrato(f);
      Banco.RegistraTransacao(RotasDeFaturaveis.Objeto, f.Id, "Faturamento",
                              (situacao == "Faturado" ? "Faturado" : $"Situação alterada de {situacao} para Faturado") +
                              $": nota de débito {nota.Id}");
    }

    /// <summary>O serviço a faturar volta à fila, com faturamento autorizado (o item saiu da nota ou a nota foi excluída).</summary>
    internal static void DevolveAFila(int idFaturavel, NotaDeDebitoDTO nota, NotaDeDebitoDTO.Item item) {
      var f = Banco.Faturaveis.FirstOrDefault(x => x.Id == idFaturavel);
      if (f == null || f.IdItemDeNotaDeDebito != item.Id) return;
      var situacao = f.Situacao;
      f.Situacao = "Faturamento autorizado";
      f.NumeroDaNotaFiscal = null;
      f.IdItemDeNotaDeDebito = null;
      f.TimeStamp = Banco.NovoTimeStamp();
      RotasDeFaturaveis.AtualizaParcelaDoContrato(f);
      Banco.RegistraTransacao(RotasDeFaturaveis.Objeto, f.Id, "Estorno",
                              $"Situação alterada de {situacao} para Faturamento autorizado: saiu da nota de débito {nota.Id}");
    }

    #endregion

    #region Documento a partir de modelo

    /// <summary>O texto do modelo "NOTA DE DÉBITO" com os dados da nota, em RTF (um modelo em texto simples é posto em RTF).</summary>
    internal static string Texto(int idNota, int idModelo) => Texto(idModelo, Variaveis(Busca(idNota)));

    /// <summary>O texto do modelo "NOTA DE DÉBITO" com as variáveis postas, em RTF.</summary>
    internal static string Texto(int idModelo, Dictionary<string, string> variaveis) {
      var modelo = Banco.ModelosDeDocumentos.FirstOrDefault(m => m.Id == idModelo &&
                                                                 string.Equals(m.TipoDeDocumento, TipoDoModelo, StringComparison.OrdinalIgnoreCase))
                   ?? throw new Exception($"Modelo {idModelo} de nota de débito não encontrado!");
      var texto = modelo.Texto ?? string.Empty;
      var rtf = texto.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal);
      foreach (var v in variaveis) texto = texto.Replace(v.Key, rtf ? Rtf(v.Value) : v.Value ?? string.Empty);
      return rtf ? texto : @"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 " + Rtf(texto) + "}";
    }

    internal static Dictionary<string, string> Variaveis(NotaDeDebitoDTO nota) {
      var empresa = Banco.Empresas.FirstOrDefault(e => e.Id == nota.IdEmpresa);
      var contas = Banco.ContasCorrentes.Where(c => c.IdEmpresa == nota.IdEmpresa && c.ParaDeposito)
                                        .Select(c => $"{c.Descricao} - Banco {c.CodigoDoBanco} - Agência {c.Agencia} - Conta {c.NumeroDaConta}");
      var itens = (nota.Itens ?? new List<NotaDeDebitoDTO.Item>()).OrderBy(i => i.DataDoDocumento).ThenBy(i => i.Id)
        .Select(i => $"{i.DataDoDocumento:dd/MM/yyyy}\t{i.NumeroDoDocumento}\t{i.NomeDoFornecedor}\t{i.Descricao}\t{i.Valor.ToString("#,##0.00", ptBR)}");
      var endereco = string.Join(", ", new[] { nota.EnderecoDoClienteLogradouro, nota.EnderecoDoClienteComplemento, nota.EnderecoDoClienteBairro }
                                         .Where(t => !string.IsNullOrWhiteSpace(t)));
      return new Dictionary<string, string> {
        ["[Número da Nota]"] = nota.Id.ToString(),
        ["[Data de Emissão]"] = nota.DataDeEmissao.ToString("dd/MM/yyyy"),
        ["[Data de Vencimento]"] = nota.DataDeVencimento?.ToString("dd/MM/yyyy") ?? string.Empty,
        ["[Nome da Empresa]"] = empresa?.Nome ?? nota.NomeDaEmpresa,
        ["[Razão Social da Empresa]"] = empresa?.RazaoSocial ?? nota.NomeDaEmpresa,
        ["[CNPJ da Empresa]"] = empresa?.CnpjCpf,
        ["[Nome do Cliente]"] = nota.NomeDoCliente,
        ["[CNPJ/CPF do Cliente]"] = nota.CnpjCpfDoCliente,
        ["[Inscrição Estadual do Cliente]"] = nota.InscricaoEstadualDoCliente,
        ["[Endereço do Cliente]"] = endereco,
        ["[CEP do Cliente]"] = nota.EnderecoDoClienteCep,
        ["[Município do Cliente]"] = string.IsNullOrEmpty(nota.EnderecoDoClienteNomeDoMunicipio) ? null
                                       : $"{nota.EnderecoDoClienteNomeDoMunicipio} - {nota.EnderecoDoClienteSiglaDoEstado}",
        ["[Conta de Crédito]"] = nota.NomeDaContaDeCredito,
        ["[Itens]"] = string.Join("\n", itens),
        ["[Valor Total]"] = Total(nota).ToString("#,##0.00", ptBR),
        ["[Contas para Depósito]"] = string.Join("\n", contas),
        ["[Número da Fatura]"] = nota.IdFatura?.ToString() ?? string.Empty
      };
    }

    /// <summary>Texto posto em RTF: barras e chaves escapadas, acentos como \u, quebras como \par, tabulações como \tab.</summary>
    internal static string Rtf(string texto) {
      var sb = new StringBuilder();
      foreach (var c in (texto ?? string.Empty).Replace("\r\n", "\n")) {
        if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
        else if (c == '\n') sb.Append(@"\par ");
        else if (c == '\t') sb.Append(@"\tab ");
        else if (c > 127) sb.Append(@"\u").Append((int)(short)c).Append('?');
        else sb.Append(c);
      }
      return sb.ToString();
    }

    #endregion
  }
}
