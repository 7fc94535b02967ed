/*
 * Builds the free-text service description of an invoice. One overload lists items as lines with
 * an optional quantity and unit, followed by the description. The other fills a document template.
 * It first checks that the selected billable entries suit the placeholders present in the
 * template, throwing with a user-facing message when they do not. It then aggregates totals, order
 * numbers, plates and budget references and substitutes each bracketed placeholder with text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DataTransfer.DTO;
using Infra.TypeExtension;

namespace QuateVel.Factory
{
    public class DiscriminacaoDeServicosFactory
    {
        /// <summary>
        /// Quantity is shown only when positive and is formatted with up to two decimals, so 3
        /// becomes "3" and 2.456 becomes "2.46", placed before the unit. Every item ends with a
        /// line break, including the last one.
        /// </summary>
        public String CriaDiscriminacao(IEnumerable<NotaFiscalDeServicosDTO.Item> itens)
        {
            // A null item list yields an empty description rather than throwing.
            if (itens == null) return string.Empty;

            var stringDiscriminacao = new StringBuilder();
            foreach (var item in itens)
            {
                if (item.Quantidade > 0)
                {
                    var quantidade = item.Quantidade.ToString("0.##");
                    var unidade = item.UnidadeDeMedida ?? string.Empty;
                    stringDiscriminacao.Append($"{quantidade} {unidade} ");
                }
                stringDiscriminacao.AppendLine(item.Descricao);
            }
            return stringDiscriminacao.ToString();
        }

        public String CriaDiscriminacao(NotaFiscalDeServicosDTO nota, ClienteFornecedorDTO cliente, IEnumerable<FaturavelDTO> faturaveis, ModeloDeDocumentoDTO modelo)
        {
            // All validation happens before any text is built, so a failing check produces no
            // partial description.
            if (faturaveis == null || !faturaveis.Any())
                throw new Exception("Nenhum serviço a faturar selecionado!");

            // Either administration fee placeholder requires a nonzero client fee; otherwise the
            // fee would render as zero.
            if ((modelo.Texto.Contains("[Percentagem Taxa De Administracao]") || modelo.Texto.Contains("[Valor Taxa De Administracao]")) && cliente.TaxaDeAdministracao == 0)
                throw new Exception($"O modelo {modelo.Nome} requer que a taxa de administração seja previamente informada no cadastro do cliente!");

            // The department, unit and cost center checks each require every entry to have the
            // name and all entries to share one value, because the text later takes that name from
            // the first entry alone.
            if (modelo.Texto.Contains("[Nome do Departamento]"))
            {
                var invalidos = faturaveis.Where(f => string.IsNullOrEmpty(f.NomeDoDepartamento)).Any();
                if (invalidos)
                    throw new Exception($"Para utilização do modelo {modelo.Nome} selecione apenas serviços a faturar relacionados a departamentos!");

                var departamentosDistintos = faturaveis.Select(f => f.NomeDoDepartamento).Distinct().Count();
                if (departamentosDistintos > 1)
                    throw new Exception($"Para utilização do modelo {modelo.Nome} selecione serviços a faturar de apenas um departamento!");
            }

            if (modelo.Texto.Contains("[Nome da Unidade]"))
            {
                var invalidos = faturaveis.Where(f => string.IsNullOrEmpty(f.NomeDaUnidade)).Any();
                if (invalidos)
                    throw new Exception($"Para utilização do modelo {modelo.Nome} selecione apenas serviços a faturar relacionados a unidades!");

                var unidadesDistintas = faturaveis.Select(f => f.NomeDaUnidade).Distinct().Count();
                if (unidadesDistintas > 1)
                    throw new Exception($"Para utilização do modelo {modelo.Nome} selecione serviços a faturar de apenas uma unidade!");
            }

            if (modelo.Texto.Contains("[Nome do Centro de Custos]"))
            {
                var invalidos = faturaveis.Where(f => string.IsNullOrEmpty(f.NomeDoCentroDeCustos)).Any();
                if (invalidos)
                    throw new Exception($"Para utilização do modelo {modelo.Nome} selecione apenas serviços a faturar relacionados a centros de custos!");

                var centrosDeCustosDistintos = faturaveis.Select(f => f.NomeDoCentroDeCustos).Distinct().Count();
                if (centrosDeCustosDistintos > 1)
                    throw new Exception($"Para utilização do modelo {modelo.Nome} selecione serviços a faturar de apenas um centro de custos!");
            }

            // Order numbers are deduplicated, so entries 10, 10 and 12 give two numbers, passed
            // with the separator " / ".
            var strOrdens = faturaveis.Select(f => f.NumeroDaOS.ToString()).Distinct().ToSeparatedString(" / ");

            // Plates skip empty values and duplicates before being combined with ", ".
            var numerosDePlacas = faturaveis.Where(f => !String.IsNullOrEmpty(f.PlacaOuIdentificacao)).Select(f => f.PlacaOuIdentificacao).Distinct().ToList();
            var strPlacas = numerosDePlacas.FromList(", ");

            // The dotation and commitment-note strings stay empty unless their placeholders are in
            // the template. When a placeholder is present, every entry must carry a number.
            var strDotacoes = string.Empty;
            if (modelo.Texto.Contains("[Números das Dotações Orçamentárias]"))
            {
                var invalidos = faturaveis.Where(f => string.IsNullOrEmpty(f.NumeroDaDotacao)).Any();
                if (invalidos)
                    throw new Exception($"Para utilização do modelo {modelo.Nome} selecione apenas serviços a faturar que possuam o número da respectiva dotação orçamentária!");
                
                var numerosDeDotacoes = faturaveis.Select(f => f.NumeroDaDotacao).Distinct().ToList();
                strDotacoes = numerosDeDotacoes.FromList(" / ");
            }

            var strNotasDeEmpenho = string.Empty;
            if (modelo.Texto.Contains("[Números das Notas de Empenho]"))
            {
                var invalidos = faturaveis.Where(f => string.IsNullOrEmpty(f.NumeroDaNotaDeEmpenho)).Any();
                if (invalidos)
                    throw new Exception($"Para utilização do modelo {modelo.Nome} selecione apenas serviços a faturar que possuam o número da respectiva nota de empenho!");

                var numerosDeNota = faturaveis.Select(f => f.NumeroDaNotaDeEmpenho).Distinct().ToList();
                strNotasDeEmpenho = numerosDeNota.FromList(" / ");
            }

            // The materials and services sums ignore entries whose value is null, while ValorTotal
            // is summed as is.
            var valorTotal = faturaveis.Select(f => f.ValorTotal).Sum();
            var valorPecas = faturaveis.Where(f => f.ValorMateriais.HasValue).Select(f => f.ValorMateriais.Value).Sum();
            var valorServicos = faturaveis.Where(f => f.ValorServicos.HasValue).Select(f => f.ValorServicos.Value).Sum();
            var valorBaseTaxa = valorPecas + valorServicos;
            // The vehicle count is the quantity summed over entries whose origin matches the
            // administration fee text exactly.
            var numeroVeiculos = faturaveis.Where(f => f.Origem == "Taxa de administração").Select(f => f.Quantidade).Sum();
            // The fee is a percentage of materials plus services, rounded to cents: 1000 + 500 at
            // 10 gives 150.00.
            var valorTaxaDeAdministracao = decimal.Round(valorBaseTaxa * (cliente.TaxaDeAdministracao / 100), 2);

            // Bare line feeds in the template become the platform newline before placeholders are
            // replaced.
            var discriminacao = modelo.Texto.Replace("\n", Environment.NewLine);
            discriminacao = discriminacao.Replace("[Nome do Sacado]", nota.NomeDoCliente);
            // Amounts use thousands grouping and two decimals in the current culture, so 1234.5
            // shows as 1,234.50 under an English culture.
            discriminacao = discriminacao.Replace("[Valor Total]", valorTotal.ToString("#,##0.00"));
            discriminacao = discriminacao.Replace("[Valor Total das Peças]", valorPecas.ToString("#,##0.00"));
            discriminacao = discriminacao.Replace("[Valor Total dos Servicos]", valorServicos.ToString("#,##0.00"));
            discriminacao = discriminacao.Replace("[Valor Total dos Servicos]", nota.NomeDoCliente);
            discriminacao = discriminacao.Replace("[Percentagem Taxa De Administracao]", cliente.TaxaDeAdministracao.ToString("##0.00"));
            discriminacao = discriminacao.Replace("[Valor Taxa De Administracao]", valorTaxaDeAdministracao.ToString("#,##0.00"));
            // Department, unit, cost center and description come from the first entry. Only the
            // first three are checked to be uniform across entries, and only when their
            // placeholder appears.
            discriminacao = discriminacao.Replace("[Nome do Departamento]", faturaveis.First().NomeDoDepartamento);
            discriminacao = discriminacao.Replace("[Nome da Unidade]", faturaveis.First().NomeDaUnidade);
            discriminacao = discriminacao.Replace("[Nome do Centro de Custos]", faturaveis.First().NomeDoCentroDeCustos);
            discriminacao = discriminacao.Replace("[Números das Ordens de Serviços]", strOrdens);
            discriminacao = discriminacao.Replace("[Números das Dotações Orçamentárias]", strDotacoes);
            discriminacao = discriminacao.Replace("[Números das Notas de Empenho]", strNotasDeEmpenho);
            discriminacao = discriminacao.Replace("[Número de Veículos]", numeroVeiculos.ToString("#,##0"));
            discriminacao = discriminacao.Replace("[Placas dos Veículos]", strPlacas);
            discriminacao = discriminacao.Replace("[Descrição]", faturaveis.First().Descricao);
            return discriminacao;
        }
    }
}
