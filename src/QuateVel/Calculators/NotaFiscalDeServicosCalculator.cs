/*
 * Computes the money fields of a service invoice DTO in place: the services total from its items,
 * each tax's retention base, then the retained and owed amounts, a TOTAL row, the invoice and net
 * totals and the value of a single revenue. CalculaNota reads ValorTotalDosServicos and each tax's
 * BaseDeCalculoDaRetencao as they stand, so CalculaValorTotalDosServicos and
 * CalculaBaseDasRetencoes must run before it for the figures to be current. A municipal taxation
 * nature whose IsTributada is false zeroes the tax figures, while a nature that cannot be found
 * counts as taxed.
 */
using System.Linq;
using Constants.VO;
using DataTransfer.DTO;

namespace QuateVel.Calculators
{
    public class NotaFiscalDeServicosCalculator
    {
        public void CalculaValorTotalDosServicos(NotaFiscalDeServicosDTO nota)
        {
            // With no item list the previous services total is kept unchanged.
            if (nota.Itens == null) return;

            try
            {
                // Reimbursement is taken out of the item sum here and added back in
                // CalculaValorTotalDaNota; items summing to 1000 with a reimbursement of 100 give
                // 900.
                nota.ValorTotalDosServicos = nota.Itens.Sum(i => i.Valor) - nota.ValorDoReembolso;
            }
            catch
            {
                // Any exception from the sum, such as a null item or a decimal overflow, leaves
                // the total at zero instead of propagating.
                nota.ValorTotalDosServicos = 0;
            }
        }
        
        public void CalculaValorTotalDaNota(NotaFiscalDeServicosDTO nota)
        {
            // Continuing the example, 900 minus an unconditional discount of 50 plus the
            // reimbursement of 100 gives 950.
            nota.ValorTotalDaNota = nota.ValorTotalDosServicos - nota.ValorDescontoIncondicionado - nota.ValorDescontoCondicionado + nota.ValorDoReembolso;
        }

        public void CalculaBaseDasRetencoes(PlataformaNFSeVO plataforma, NotaFiscalDeServicosDTO nota, decimal valorMinimoRetencaoPisCofinsCsll)
        {
            // Without a platform a fixed default nature is used. With a platform whose list lacks
            // the code, the result is null and counts as taxed.
            var naturezaDeTributacao = plataforma != null
                                       ? plataforma.NaturezasDeTributacaoMunicipal?.FirstOrDefault(n => n.Codigo == nota.NaturezaTributacaoMunicipal)
                                       : NaturezaTributacaoMunicipalVO.CuritibaTributacaoNoMunicipio;
            var isTributado = naturezaDeTributacao?.IsTributada ?? true;

            foreach (var imposto in nota.Impostos)
            {
                // Retention applies only to legal-entity clients; for other clients every tax gets
                // a zero base.
                if (!nota.ClientePessoaJuridica)
                {
                    imposto.BaseDeCalculoDaRetencao = 0;
                    continue;
                }

                if (!isTributado)
                {
                    imposto.BaseDeCalculoDaRetencao = 0;
                    continue;
                }

                if (imposto.NomeDoImposto == "ISS")
                {
                    // The ISS base excludes deductions and the unconditional discount, while the
                    // other taxes use the full services total.
                    imposto.BaseDeCalculoDaRetencao = nota.ValorTotalDosServicos - nota.ValorDeducoes - nota.ValorDescontoIncondicionado;
                }
                else
                {
                    if (nota.BaseDeCalculoPersonalizada)
                    {
                        // o usuário personalizou o calculo basepara o campo apenas será utilizado o valor informado pelo usuário
                        continue;
                    }
                    // The minimum is a strict threshold: with a minimum of 5000, a total of
                    // exactly 5000 gives a zero base for PIS, COFINS and CSLL.
                    if (imposto.NomeDoImposto == "PIS")
                    {
                        imposto.BaseDeCalculoDaRetencao = nota.ValorTotalDosServicos > valorMinimoRetencaoPisCofinsCsll
                            ? nota.ValorTotalDosServicos
                            : 0m;
                    }
                    else if (imposto.NomeDoImposto == "COFINS")
                    {
                        imposto.BaseDeCalculoDaRetencao = nota.ValorTotalDosServicos > valorMinimoRetencaoPisCofinsCsll
                            ? nota.ValorTotalDosServicos
                            : 0m;
                    }
                    else if (imposto.NomeDoImposto == "CSLL")
                    {
                        imposto.BaseDeCalculoDaRetencao = nota.ValorTotalDosServicos > valorMinimoRetencaoPisCofinsCsll
                            ? nota.ValorTotalDosServicos
                            : 0m;
                    }
                    else
                        imposto.BaseDeCalculoDaRetencao = nota.ValorTotalDosServicos;
                }

            }
        }

        public void CalculaNota(PlataformaNFSeVO plataforma, NotaFiscalDeServicosDTO nota)
        {
            // Unlike CalculaBaseDasRetencoes, a null platform here yields no nature at all, so the
            // invoice is treated as taxed.
            var naturezaDeTributacao = plataforma?.NaturezasDeTributacaoMunicipal?.FirstOrDefault(n => n.Codigo == nota.NaturezaTributacaoMunicipal);
            var isTributado = naturezaDeTributacao?.IsTributada ?? true;

            foreach (var imposto in nota.Impostos)
            {
                if (!isTributado)
                {
                    imposto.ValorRetido = 0;
                    imposto.BaseDeCalculoDoImposto = 0;
                    imposto.BaseDeCalculoDaRetencao = 0;
                    imposto.ValorDevido = 0;
                    imposto.ValorFormacaoDePreco = 0;
                }
                else
                {
                    // Rounded to cents with banker's rounding, so a base of 1000 at 1.5% gives
                    // 15.00 and 0.125 rounds to 0.12. A result below the tax's minimum retention,
                    // such as 8.00 against 10.00, is dropped to zero.
                    imposto.ValorRetido = decimal.Round(imposto.BaseDeCalculoDaRetencao * imposto.PercentagemRetencao / 100, 2, System.MidpointRounding.ToEven);
                    if (imposto.ValorRetido < imposto.ValorMinimoRetencao)
                        imposto.ValorRetido = 0.0m;

                    imposto.BaseDeCalculoDoImposto = imposto.NomeDoImposto == "ISS"
                        ? nota.ValorTotalDosServicos - nota.ValorDeducoes - nota.ValorDescontoIncondicionado
                        : nota.ValorTotalDosServicos;

                    imposto.ValorDevido = decimal.Round(imposto.BaseDeCalculoDoImposto * imposto.Aliquota / 100, 2, System.MidpointRounding.ToEven);
                    imposto.ValorFormacaoDePreco = decimal.Round(imposto.BaseDeCalculoDoImposto * imposto.AliquotaFormacaoDePreco / 100, 2, System.MidpointRounding.ToEven);
                }
            }

            // The TOTAL row is created once and reused on later calls. It is left out of the sum
            // so that it never counts itself.
            var impostoTotal = nota.Impostos.Where(imposto => imposto.IsTotal).FirstOrDefault();
            if (impostoTotal == null)
            {
                impostoTotal = new NotaFiscalDeServicosDTO.Imposto() { NomeDoImposto = "TOTAL", IsTotal = true };
                nota.Impostos.Add(impostoTotal);
            }

            impostoTotal.ValorRetido = nota.Impostos
                .Where(imposto => !imposto.IsTotal)
                .Select(imposto => imposto.ValorRetido)
                .Sum();

            nota.ValorImpostosRetidos = impostoTotal.ValorRetido;
            
            CalculaValorTotalDaNota(nota);

            // The net total repeats the invoice-total formula minus the retained taxes: 950 - 15 =
            // 935.
            nota.ValorTotalLiquido = nota.ValorTotalDosServicos - nota.ValorDescontoIncondicionado - nota.ValorDescontoCondicionado + nota.ValorDoReembolso - nota.ValorImpostosRetidos;

            // Only a single revenue is adjusted, and its value becomes net plus retained, which
            // equals the invoice total. With zero or several revenues, none is changed.
            if (nota.Receitas.Count == 1)
            {
                var receita = nota.Receitas.First();
                receita.Valor = nota.ValorTotalLiquido + nota.ValorImpostosRetidos;
            }
        }
    }
}
