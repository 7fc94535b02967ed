/*
 * Fixed lists of option strings for payment methods, service billing schemes, billable origins and
 * statuses, and the placeholders an NFS-e email template may contain. Each property cannot be
 * reassigned, but one List instance is built once and shared by every caller.
 */
using System.Collections.Generic;

namespace Constants.Constants {
  public static class FormasDeCobranca {
    public static List<string> Opcoes { get; } = new List<string> { "Boleto", "Depósito em conta", "Cartão de crédito", "Dinheiro", "Cheque" };
  }

  public static class FormasDeRemuneracaoDeServicos {
    public static List<string> Formas { get; } = new List<string> {
      "Mensalidade fixa", "Valor fixo - bimestral", "Valor fixo - trimestral", "Valor fixo - semestral", "Valor fixo - anual",
      "Apuração mensal", "Orçamento", "Sem faturamento" };

    /// <summary>
    /// The first five entries of Formas, spelled identically, so matching by exact string finds
    /// them in both lists.
    /// </summary>
    public static List<string> FormasComValorFixo { get; } = new List<string> {
      "Mensalidade fixa", "Valor fixo - bimestral", "Valor fixo - trimestral", "Valor fixo - semestral", "Valor fixo - anual" };

    /// <summary>
    /// Adds "Apuração mensal" to the fixed-value schemes; "Orçamento" and "Sem faturamento" appear
    /// in neither subset.
    /// </summary>
    public static List<string> FormasComDiaDeVencimento { get; } = new List<string> {
      "Mensalidade fixa", "Valor fixo - bimestral", "Valor fixo - trimestral", "Valor fixo - semestral", "Valor fixo - anual",
      "Apuração mensal" };
  }

  public static class OrigensDeFaturaveis {
    public static List<string> Origens { get; } = new List<string> {
      "Contrato de serviços", "Ordem de serviço", "Rebate", "Taxa de administração", "Serviço avulso" };
  }

  public static class SituacoesDeFaturaveis {
    public static List<string> Situacoes { get; } = new List<string> {
      "Aguardando encaminhamento", "Aguardando autorização", "Faturamento autorizado", "Faturado",
      "Recebido por adiantamento", "Cancelado", "Compensado" };
  }

  /// <summary>As variáveis que o modelo de e-mail de envio de NFS-e pode conter.</summary>
  public static class VariaveisDeNotaFiscalDeServicos {
    /// <summary>
    /// Each entry includes its square brackets, as written in the template text.
    /// </summary>
    public static List<string> Variaveis { get; } = new List<string> {
      "[LinkConsulta]", "[NomeDaEmpresa]", "[NomeDoCliente]", "[NumeroDaNota]", "[DataDeVencimento]", "[ValorTotalLiquido]" };
  }
}
