/*
 * Turns a flat list of detail rows into an A4 PDF report and returns it as a memory stream.
 * GeraPdf drives the steps in a fixed order: it opens the document, adds a boxed header and a
 * footer, groups the rows by their department/cost-centre name, writes one table per group with
 * subtotals, and ends with a grand-total table. Every step writes through the inherited document,
 * table and currentFont members. Each helper replaces table with a new one and adds it to document
 * before the next helper runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using QuateVel.ViewModels;
using iTextSharp.text;
using iTextSharp.text.pdf;
using PdfUtility;

namespace QuateVel.PdfBuilders
{
    public class RelatorioDeFaturaveisPdfBuilder : BasicPdfWriter
    {
        /// <summary>
        /// Call once per instance, since the document is initialised, opened and closed inside.
        /// Content is only added between document.Open and document.Close.
        /// </summary>
        public System.IO.MemoryStream GeraPdf(EmpresaDTO empresa, string periodo, IEnumerable<FaturaveisViewModel.Detalhe> detalhes)
        {
            initDocument(iTextSharp.text.PageSize.A4, 10, 10, 10, 20);
            document.Open();
            this.montaCabecalho(empresa, periodo);
            this.montaRodape();

            // Each group becomes its own table below, so rows with the same name end up together
            // even when they are not adjacent in the input.
            Dictionary<string, List<FaturaveisViewModel.Detalhe>> detalhesAgrupados = this.agrupaDetalhes(detalhes);
            foreach (KeyValuePair<string, List<FaturaveisViewModel.Detalhe>> grupo in detalhesAgrupados)
            {
                this.montaDetalhes(grupo.Key, grupo.Value);
            }
            // The grand total is summed again from the grouped rows rather than read back from the
            // per-group tables.
            this.montaTotalGeral(detalhesAgrupados);

            document.Close();
            // Read the stream only after Close, so that the document's content has been written
            // out.
            return GetMemoryStream();
        }

        /// <summary>
        /// Builds the buckets with a ContainsKey check before each Add. For example, names A, B, A
        /// give A → [1st, 3rd] and B → [2nd]. Empty input gives an empty dictionary, so the report
        /// then has only a header and a grand total of zeros. A null name throws
        /// ArgumentNullException, because Dictionary keys cannot be null.
        /// </summary>
        private Dictionary<string, List<FaturaveisViewModel.Detalhe>> agrupaDetalhes(IEnumerable<FaturaveisViewModel.Detalhe> detalhes)
        {
            Dictionary<string, List<FaturaveisViewModel.Detalhe>> detalhesAgrupados = new Dictionary<string, List<FaturaveisViewModel.Detalhe>>();
            foreach (var detalhe in detalhes)
            {
                if (!detalhesAgrupados.ContainsKey(detalhe.NomeDoDepartamentoUnidadeECentroDeCustos))
                    detalhesAgrupados.Add(detalhe.NomeDoDepartamentoUnidadeECentroDeCustos, new List<FaturaveisViewModel.Detalhe>());

                List<FaturaveisViewModel.Detalhe> detalhesDoGrupo = detalhesAgrupados[detalhe.NomeDoDepartamentoUnidadeECentroDeCustos];
                detalhesDoGrupo.Add(detalhe);
            }
            return detalhesAgrupados;
        }

        private void montaCabecalho(EmpresaDTO empresa, string periodo)
        {
            // The header is a one-column, full-width table. The first cell drops its bottom
            // border, the middle cells drop top and bottom, and the last drops its top, so the
            // four lines read as one bordered box.
            this.table = new PdfPTable(1);
            this.table.SetWidths(new int[] { 100 });
            this.table.HeaderRows = 0;
            this.table.WidthPercentage = 100;

            var phrase = new Phrase("FATURAMENTO", ARIAL_10_BOLD);
            var cell = new PdfPCell(phrase);
            cell.HorizontalAlignment = HORIZONTAL_ALIGN_CENTER;
            cell.DisableBorderSide(PdfPCell.BOTTOM);
            cell.BorderColor = Color.LIGHT_GRAY;
            cell.BorderWidth = 0.2f;
            cell.PaddingTop = 10;
            this.table.AddCell(cell);

            // ToUpper needs RazaoSocial to be non-null, or the report fails here.
            var prestador = "PRESTADOR: " + empresa.RazaoSocial.ToUpper();
            cell = new PdfPCell(new Phrase(prestador, ARIAL_10_NORMAL));
            cell.BorderColor = Color.LIGHT_GRAY;
            cell.BorderWidth = 0.2f;
            cell.DisableBorderSide(PdfPCell.TOP);
            cell.DisableBorderSide(PdfPCell.BOTTOM);
            cell.HorizontalAlignment = HORIZONTAL_ALIGN_CENTER;
            this.table.AddCell(cell);

            var cpfCnpj = "CNPJ: " + empresa.CnpjCpf;
            cell = new PdfPCell(new Phrase(cpfCnpj, ARIAL_10_NORMAL))
            {
                BorderColor = Color.LIGHT_GRAY,
                BorderWidth = 0.2f,
                HorizontalAlignment = HORIZONTAL_ALIGN_CENTER
            };
            cell.DisableBorderSide(PdfPCell.TOP);
            cell.DisableBorderSide(PdfPCell.BOTTOM);
            this.table.AddCell(cell);

            cell = new PdfPCell(new Phrase(periodo, ARIAL_10_NORMAL));
            cell.BorderColor = Color.LIGHT_GRAY;
            cell.BorderWidth = 0.2f;
            cell.HorizontalAlignment = HORIZONTAL_ALIGN_CENTER;
            cell.PaddingBottom = 10;
            cell.DisableBorderSide(PdfPCell.TOP);
            this.table.AddCell(cell);

            this.document.Add(this.table);
        }

        private void montaRodape()
        { 
            // The timestamp is taken at generation time in local time. The numbered HeaderFooter
            // appends the page number after "Página ".
            var footerPhrase = new Phrase(String.Format("{0:dd/MM/yyyy HH:mm} - Página ", DateTime.Now), ARIAL_8_NORMAL);
            var footer = new iTextSharp.text.HeaderFooter(footerPhrase, true) { Alignment = Element.ALIGN_CENTER, BorderWidth = 0 };
            document.Footer = footer;
        }

        /// <summary>
        /// Writes one group as a seven-column table: a title row spanning all columns, a
        /// column-header row, one row per item and a subtotal row.
        /// </summary>
        private void montaDetalhes(string nomeDoGrupo, IEnumerable<FaturaveisViewModel.Detalhe> detalhes)
        {
            this.table = this.criaTabela(new int[] { 19, 27, 12, 8, 12, 12, 12 });
            // Both the title and the column-header rows count as header rows, so they repeat when
            // the table runs onto another page.
            this.table.HeaderRows = 2;
            this.table.KeepTogether = true;
            this.table.SpacingBefore = 20;
            // An empty group name falls back to the first row's NomeDoSacado. First is safe here
            // because each group built by agrupaDetalhes holds at least one row.
            PdfPCell departamentCell = new PdfPCell(new Phrase(string.IsNullOrEmpty(nomeDoGrupo) ? detalhes.First().NomeDoSacado : nomeDoGrupo, ARIAL_8_NORMAL));
            departamentCell.HorizontalAlignment = HORIZONTAL_ALIGN_CENTER;
            departamentCell.BorderColor = Color.LIGHT_GRAY;
            departamentCell.BorderWidth = 0.2f;
            departamentCell.Colspan = 7;
            this.table.AddCell(departamentCell);

            currentFont = ARIAL_8_NORMAL;
            this.AddCell("Empenho", HORIZONTAL_ALIGN_CENTER);
            this.AddCell("Dotação", HORIZONTAL_ALIGN_CENTER);
            this.AddCell("Placa", HORIZONTAL_ALIGN_CENTER);
            this.AddCell("Ordem", HORIZONTAL_ALIGN_CENTER);
            this.AddCell("Valor Peças", HORIZONTAL_ALIGN_CENTER);
            this.AddCell("Valor Serviços", HORIZONTAL_ALIGN_CENTER);
            this.AddCell("Valor Total", HORIZONTAL_ALIGN_CENTER);

            currentFont = ARIAL_8_NORMAL;
            // Body rows have no top or bottom borders, so the item lines run together as
            // continuous columns.
            this.table.DefaultCell.DisableBorderSide(PdfPCell.TOP);
            this.table.DefaultCell.DisableBorderSide(PdfPCell.BOTTOM);
            foreach (var detalhe in detalhes)
            {
                this.AddCell(detalhe.NumeroDaNotaDeEmpenho, HORIZONTAL_ALIGN_LEFT);
                this.AddCell(detalhe.NumeroDaDotacao, HORIZONTAL_ALIGN_LEFT);
                this.AddCell(detalhe.PlacaOuIdentificacao, HORIZONTAL_ALIGN_CENTER);
                this.AddCell(detalhe.NumeroDaOS.ToString(), HORIZONTAL_ALIGN_CENTER);
                // A missing value shows as a blank cell, and the subtotal then skips it. For
                // example, 10.50, null and 2.00 total 12.50. "#,##0.00" uses the current culture's
                // separators.
                this.AddCell((detalhe.ValorMateriais == null) ? String.Empty : detalhe.ValorMateriais.Value.ToString("#,##0.00"), HORIZONTAL_ALIGN_RIGHT);
                this.AddCell((detalhe.ValorServicos == null) ? String.Empty : detalhe.ValorServicos.Value.ToString("#,##0.00"), HORIZONTAL_ALIGN_RIGHT);
                this.AddCell(detalhe.ValorTotal.ToString("#,##0.00"), HORIZONTAL_ALIGN_RIGHT);
            }
            //Soma Peças
            Decimal somaDasPecas = detalhes.Where(d => d.ValorMateriais.HasValue).Select(d => d.ValorMateriais.Value).Sum();
            Decimal somaDosServicos = detalhes.Where(d => d.ValorServicos.HasValue).Select(d => d.ValorServicos.Value).Sum();
            Decimal somaTotal = detalhes.Select(d => d.ValorTotal).Sum();
            currentFont = ARIAL_8_NORMAL;
            // The four blank cells under the text columns keep only their top border, which closes
            // off the body. All four sides are then turned back on so the three subtotal cells are
            // fully boxed.
            this.table.DefaultCell.EnableBorderSide(PdfPCell.TOP);
            this.table.DefaultCell.DisableBorderSide(PdfPCell.BOTTOM);
            this.table.DefaultCell.DisableBorderSide(PdfPCell.LEFT);
            this.table.DefaultCell.DisableBorderSide(PdfPCell.RIGHT);

            this.AddCell(String.Empty, HORIZONTAL_ALIGN_LEFT);
            this.AddCell(String.Empty, HORIZONTAL_ALIGN_LEFT);
            this.AddCell(String.Empty, HORIZONTAL_ALIGN_LEFT);
            this.AddCell(String.Empty, HORIZONTAL_ALIGN_CENTER);

            this.table.DefaultCell.EnableBorderSide(PdfPCell.TOP);
            this.table.DefaultCell.EnableBorderSide(PdfPCell.BOTTOM);
            this.table.DefaultCell.EnableBorderSide(PdfPCell.LEFT);
            this.table.DefaultCell.EnableBorderSide(PdfPCell.RIGHT);

            this.AddCell(somaDasPecas.ToString("#,##0.00"), HORIZONTAL_ALIGN_RIGHT);
            this.AddCell(somaDosServicos.ToString("#,##0.00"), HORIZONTAL_ALIGN_RIGHT);
            this.AddCell(somaTotal.ToString("#,##0.00"), HORIZONTAL_ALIGN_RIGHT);

            document.Add(table);
        }

        /// <summary>
        /// The first width of 66 matches 19+27+12+8 from montaDetalhes. This puts the three total
        /// cells directly under the parts, services and total columns of the group tables.
        /// </summary>
        private void montaTotalGeral(Dictionary<string, List<FaturaveisViewModel.Detalhe>> grupos)
        { 
            this.table = this.criaTabela(new int[] { 66, 12, 12, 12 });
            this.table.HeaderRows = 0;
            this.table.SpacingBefore = 20;

            Decimal somaDasPecas = 0;
            Decimal somaDosServicos = 0;
            Decimal somaTotal = 0;
            // Adding up the rows of every group gives the same result as adding up the printed
            // subtotals. Null part and service values again count as zero.
            foreach(var grupo in grupos)
            {
                somaDasPecas += grupo.Value.Where(d => d.ValorMateriais.HasValue).Select(d => d.ValorMateriais.Value).Sum();
                somaDosServicos += grupo.Value.Where(d => d.ValorServicos.HasValue).Select(d => d.ValorServicos.Value).Sum();
                somaTotal += grupo.Value.Select(d => d.ValorTotal).Sum();
            }

            // Bold is set after criaTabela, which resets currentFont to normal. All four borders
            // are turned on so each total cell is boxed.
            currentFont = ARIAL_8_BOLD;
            this.table.DefaultCell.EnableBorderSide(PdfPCell.LEFT);
            this.table.DefaultCell.EnableBorderSide(PdfPCell.TOP);
            this.table.DefaultCell.EnableBorderSide(PdfPCell.RIGHT);
            this.table.DefaultCell.EnableBorderSide(PdfPCell.BOTTOM);
            this.AddCell("TOTAL GERAL", HORIZONTAL_ALIGN_LEFT);
            this.AddCell(somaDasPecas.ToString("#,##0.00"), HORIZONTAL_ALIGN_RIGHT);
            this.AddCell(somaDosServicos.ToString("#,##0.00"), HORIZONTAL_ALIGN_RIGHT);
            this.AddCell(somaTotal.ToString("#,##0.00"), HORIZONTAL_ALIGN_RIGHT);

            document.Add(table);
        }

        /// <summary>
        /// Makes a full-width table whose column count comes from the length of the widths array.
        /// The widths are relative, so { 66, 12, 12, 12 } gives the first column 66/102 of the page
        /// width.
        /// </summary>
        private PdfPTable criaTabela(int[] largurasDasColunas)
        {
            PdfPTable resultado = new PdfPTable(largurasDasColunas.Length);
            resultado.HeaderRows = 0;
            resultado.WidthPercentage = 100;
            resultado.SetWidths(largurasDasColunas);

            // Every default cell, and not only the header cells, gets this background colour, a
            // thin light-grey border and vertically centred content.
            resultado.DefaultCell.BackgroundColor = TABLE_HEADER_BACKGROUND_COLOR;
            resultado.DefaultCell.BorderColor = Color.LIGHT_GRAY;
            resultado.DefaultCell.BorderWidth = 0.2f;
            resultado.DefaultCell.VerticalAlignment = VERTICAL_ALIGN_CENTER;
            resultado.DefaultCell.HorizontalAlignment = HORIZONTAL_ALIGN_LEFT;

            // This font reset affects all later cells, so a caller that wants a different font has
            // to set it after calling this.
            currentFont = ARIAL_8_NORMAL;

            return resultado;
        }
    }
}
