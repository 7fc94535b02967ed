/*
 * Checks a service invoice DTO against its issuing company before it is saved. Each rule that
 * fails adds one line to a shared StringBuilder, and after every check has run a single Exception
 * carrying all the lines is thrown. The company's NFS-e municipality selects a platform, and that
 * platform decides whether the invoice number and the municipal taxation nature are checked.
 * validaReceitas and validaReembolsos write to the same builder, so their messages come after the
 * header and value checks.
 */
using System;
using System.Linq;
using System.Text;
using Constants.VO;
using DataTransfer.DTO;

namespace QuateVel.Validators {
  /// <summary>Valida uma nota fiscal de serviços (RPS) antes de gravá-la: lança uma exceção com todas as pendências,
  /// uma por linha.</summary>
  public class NotaFiscalDeServicosValidator {
    public void Valida(NotaFiscalDeServicosDTO nota, EmpresaDTO empresa) {
      if (nota == null) throw new ArgumentNullException(nameof(nota));

      var sb = new StringBuilder();
      // plataforma stays null when there is no company or when no municipality matches the
      // company's code, and isGif is then false.
      var plataforma = empresa == null ? null : MunicipioNFSeVO.Municipio(empresa.MunicipioNFSe)?.Plataforma;
      var isGif = plataforma != null && plataforma.Nome == PlataformaNFSeVO.Gif.Nome;

      if (empresa == null)
        sb.AppendLine("Empresa não informada!");
      if (nota.DataDoCancelamento.HasValue)
        sb.AppendLine("Nota cancelada não pode ser alterada!");
      if (nota.IdCliente == 0)
        sb.AppendLine("Cliente não informado!");
      if (nota.DataDeEmissao == DateTime.MinValue)
        sb.AppendLine("Data de emissão não informada!");
      if (!nota.DataDeVencimento.HasValue || nota.DataDeVencimento.Value == DateTime.MinValue)
        sb.AppendLine("Data de vencimento não informada!");
      if (nota.IdServicoISS.GetValueOrDefault() == 0)
        sb.AppendLine("Serviço (código da atividade) não informado!");
      if (string.IsNullOrWhiteSpace(nota.NomeDoMunicipioDePrestacao))
        sb.AppendLine("Município de prestação do serviço não informado!");
      // The number is required only when no platform was found; when a platform exists, any
      // number, including zero, passes this check.
      if (plataforma == null && nota.NumeroDaNota <= 0)
        sb.AppendLine("Número da nota não informado!");

      if (!isGif) {
        // Without a platform, the Curitiba natures are used. A null or empty list accepts any
        // nonzero nature; against codes 1 and 2, nature 5 gives the invalid message.
        var naturezas = (plataforma ?? PlataformaNFSeVO.Curitiba).NaturezasDeTributacaoMunicipal;
        if (!nota.NaturezaTributacaoMunicipal.HasValue || nota.NaturezaTributacaoMunicipal.Value == 0)
          sb.AppendLine("Natureza de tributação não informada!");
        else if (naturezas != null && naturezas.Any() && naturezas.All(n => n.Codigo != nota.NaturezaTributacaoMunicipal.Value))
          sb.AppendLine("Natureza de tributação inválida para o município de emissão da empresa!");
      }

      if (string.IsNullOrWhiteSpace(nota.DiscriminacaoDosServicos))
        sb.AppendLine("Discriminação dos serviços não informada!");

      if (nota.ValorTotalDosServicos <= 0)
        sb.AppendLine("Valor dos serviços não informado!");
      // Negative values are reported first and skip the sum check. For example, a total of 100
      // with deductions of 30 and discounts of 50 and 30 sums to 110 and fails.
      if (nota.ValorDeducoes < 0 || nota.ValorDescontoIncondicionado < 0 || nota.ValorDescontoCondicionado < 0)
        sb.AppendLine("Deduções e descontos não podem ser negativos!");
      else if (nota.ValorDeducoes + nota.ValorDescontoIncondicionado + nota.ValorDescontoCondicionado > nota.ValorTotalDosServicos)
        sb.AppendLine("As deduções e os descontos excedem o valor dos serviços!");
      if (nota.ValorTotalLiquido < 0)
        sb.AppendLine("O valor líquido da nota não pode ser negativo!");

      validaReceitas(nota, sb);
      validaReembolsos(nota, sb);

      // The trailing newline is trimmed. An empty builder means the invoice passed, and nothing is
      // thrown.
      if (sb.Length > 0)
        throw new Exception(sb.ToString().TrimEnd());
    }

    /// <summary>Ao menos uma receita, todas com conta; com mais de uma, a soma delas é o valor da nota antes das retenções
    /// (com uma só, o cálculo da nota já lhe dá esse valor).</summary>
    private static void validaReceitas(NotaFiscalDeServicosDTO nota, StringBuilder sb) {
      // With no revenues, both the account check and the sum check are skipped, so only this one
      // message appears.
      if (nota.Receitas == null || nota.Receitas.Count == 0) {
        sb.AppendLine("Conta de receita não informada!");
        return;
      }
      if (nota.Receitas.Any(r => r.IdContaContabil == 0))
        sb.AppendLine("Conta de receita não informada!");
      if (nota.Receitas.Count > 1) {
        // The target is the net value plus retained taxes. For example, a net of 900 with 100
        // retained requires the revenues to sum to exactly 1000.
        var total = nota.ValorTotalLiquido + nota.ValorImpostosRetidos;
        var soma = nota.Receitas.Sum(r => r.Valor);
        if (soma != total)
          sb.AppendLine($"A soma dos valores das receitas ({soma:#,##0.00}) difere do valor da nota ({total:#,##0.00})!");
      }
    }

    private static void validaReembolsos(NotaFiscalDeServicosDTO nota, StringBuilder sb) {
      if (nota.Reembolsos == null) return;
      // Each refund adds its own messages, so two faulty refunds repeat the same line.
      foreach (var r in nota.Reembolsos) {
        if (string.IsNullOrWhiteSpace(r.Descricao))
          sb.AppendLine("Descrição do reembolso não informada!");
        // The discount is checked only when the refund value is positive, and a discount equal to
        // the refund value is allowed.
        if (r.ValorDoReembolso <= 0)
          sb.AppendLine("Valor do reembolso não informado!");
        else if (r.ValorDoDesconto < 0 || r.ValorDoDesconto > r.ValorDoReembolso)
          sb.AppendLine("Desconto do reembolso inválido!");
      }
    }
  }
}
