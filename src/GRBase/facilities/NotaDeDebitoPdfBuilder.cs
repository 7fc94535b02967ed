/*
 * Builds a debit note PDF on the base writer's document as four stacked tables, in a fixed order:
 * issuer header, client block, expense items with their total, and deposit accounts. Each section
 * method replaces the inherited table field with a new table. It fills that table through linha,
 * celula or AddCell and adds it to the document before the next section starts. GeraPdf creates a
 * new builder for every call, so each note starts with its own document and table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataTransfer.DTO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using PdfUtility;

namespace GRBase.facilities {
  /// <summary>O documento padrão de uma nota de débito (sem modelo): emitente, cliente, as despesas com o total
  /// e as contas correntes da empresa para depósito.</summary>
  public class NotaDeDebitoPdfBuilder : BasicPdfWriter {
    /// <summary>
    /// Private, so PDFs are built only through GeraPdf, which supplies a new instance.
    /// </summary>
    private NotaDeDebitoPdfBuilder() { }

    /// <summary>O PDF da nota, posicionado no início.</summary>
    public static MemoryStream GeraPdf(NotaDeDebitoDTO nota, EmpresaDTO empresa, List<ContaCorrenteDTO> contasParaDeposito) {
      // A null note is rejected before any document work starts.
      if (nota == null) throw new ArgumentNullException(nameof(nota));
      // A null account list becomes an empty one, so montaContas simply skips its table.
      return new NotaDeDebitoPdfBuilder().gera(nota, empresa, contasParaDeposito ?? new List<ContaCorrenteDTO>());
    }

    private MemoryStream gera(NotaDeDebitoDTO nota, EmpresaDTO empresa, List<ContaCorrenteDTO> contas) {
      // The page is A4 with a 30-point margin on each side.
      initDocument(PageSize.A4, 30, 30, 30, 30);
      // The footer is set before Open so it applies from the first page. The true argument makes
      // iTextSharp append the page number after "Página ". The timestamp is taken once, when
      // generation starts.
      document.Footer = new HeaderFooter(new Phrase($"{DateTime.Now:dd/MM/yyyy HH:mm} - Página ", ARIAL_8_NORMAL), true) { Alignment = Element.ALIGN_CENTER, BorderWidth = 0 };
      document.Open();
      // Sections are added in reading order. Each one replaces the table field, so one section's
      // cells never end up in another section's table.
      montaCabecalho(nota, empresa);
      montaCliente(nota);
      montaItens(nota);
      montaContas(contas);
      document.Close();
      return GetMemoryStream();
    }

    private void montaCabecalho(NotaDeDebitoDTO nota, EmpresaDTO empresa) {
      table = criaTabela(new[] { 100 });
      // The name falls back from RazaoSocial to Nome, then to the note's own company name, then to
      // empty, so ToUpper never gets null. For example, a null empresa with NomeDaEmpresa "abc"
      // prints "ABC".
      linha((empresa?.RazaoSocial ?? empresa?.Nome ?? nota.NomeDaEmpresa ?? string.Empty).ToUpper(), ARIAL_10_BOLD, HORIZONTAL_ALIGN_CENTER);
      if (!string.IsNullOrEmpty(empresa?.CnpjCpf)) linha("CNPJ: " + empresa.CnpjCpf, ARIAL_10_NORMAL, HORIZONTAL_ALIGN_CENTER);
      linha($"NOTA DE DÉBITO Nº {nota.Id}", ARIAL_10_BOLD, HORIZONTAL_ALIGN_CENTER);
      var datas = $"Emissão: {nota.DataDeEmissao:dd/MM/yyyy}";
      // The due date is appended only when present, four spaces after the issue date on the same
      // centered line.
      if (nota.DataDeVencimento.HasValue) datas += $"    Vencimento: {nota.DataDeVencimento:dd/MM/yyyy}";
      linha(datas, ARIAL_10_NORMAL, HORIZONTAL_ALIGN_CENTER);
      document.Add(table);
    }

    private void montaCliente(NotaDeDebitoDTO nota) {
      table = criaTabela(new[] { 100 });
      table.SpacingBefore = 12;
      linha("CLIENTE: " + (nota.NomeDoCliente ?? string.Empty), ARIAL_10_BOLD, HORIZONTAL_ALIGN_LEFT);
      // Only non-empty identifiers are kept. With just one of them there is no dangling separator,
      // and with neither the line is omitted.
      var documentos = string.Join("    ", new[] {
        string.IsNullOrEmpty(nota.CnpjCpfDoCliente) ? null : "CNPJ/CPF: " + nota.CnpjCpfDoCliente,
        string.IsNullOrEmpty(nota.InscricaoEstadualDoCliente) ? null : "IE: " + nota.InscricaoEstadualDoCliente
      }.Where(t => t != null));
      if (documentos.Length > 0) linha(documentos, ARIAL_8_NORMAL, HORIZONTAL_ALIGN_LEFT);
      // The city gets "/UF" only when the state is filled. Without a city there is no city part at
      // all, even if the state is set.
      var municipio = string.IsNullOrEmpty(nota.EnderecoDoClienteNomeDoMunicipio) ? null
        : nota.EnderecoDoClienteNomeDoMunicipio + (string.IsNullOrEmpty(nota.EnderecoDoClienteSiglaDoEstado) ? "" : "/" + nota.EnderecoDoClienteSiglaDoEstado);
      // Null, empty and whitespace-only parts are dropped before joining with ", ". If every part
      // is dropped, the address line is skipped.
      var endereco = string.Join(", ", new[] {
        nota.EnderecoDoClienteLogradouro, nota.EnderecoDoClienteComplemento, nota.EnderecoDoClienteBairro,
        string.IsNullOrEmpty(nota.EnderecoDoClienteCep) ? null : "CEP " + nota.EnderecoDoClienteCep, municipio
      }.Where(t => !string.IsNullOrWhiteSpace(t)));
      if (endereco.Length > 0) linha(endereco, ARIAL_8_NORMAL, HORIZONTAL_ALIGN_LEFT);
      document.Add(table);
    }

    private void montaItens(NotaDeDebitoDTO nota) {
      // Five relative widths summing to 100, for date, document, supplier, description and value.
      table = criaTabela(new[] { 12, 14, 24, 36, 14 });
      // HeaderRows = 1 repeats the column headings on each page the item table spans.
      table.HeaderRows = 1;
      table.SpacingBefore = 12;
      // currentFont is bold only while the heading labels are added and is switched back to normal
      // before the rows.
      currentFont = ARIAL_8_BOLD;
      AddCell("Data", HORIZONTAL_ALIGN_CENTER);
      AddCell("Documento", HORIZONTAL_ALIGN_CENTER);
      AddCell("Fornecedor", HORIZONTAL_ALIGN_CENTER);
      AddCell("Descrição", HORIZONTAL_ALIGN_CENTER);
      AddCell("Valor", HORIZONTAL_ALIGN_CENTER);
      currentFont = ARIAL_8_NORMAL;
      // Null items are treated as an empty list, which gives only the headings and a total of
      // 0.00.
      var itens = nota.Itens ?? new List<NotaDeDebitoDTO.Item>();
      foreach (var item in itens) {
        // A missing document date yields a null text for that cell.
        AddCell(item.DataDoDocumento?.ToString("dd/MM/yyyy"), HORIZONTAL_ALIGN_CENTER);
        AddCell(item.NumeroDoDocumento, HORIZONTAL_ALIGN_LEFT);
        AddCell(item.NomeDoFornecedor, HORIZONTAL_ALIGN_LEFT);
        AddCell(item.Descricao, HORIZONTAL_ALIGN_LEFT);
        AddCell(item.Valor.ToString("#,##0.00"), HORIZONTAL_ALIGN_RIGHT);
      }
      // The label spans the first four columns. The fifth holds the sum recomputed here from the
      // item values; for example, 100.00 and 50.50 give 150.50.
      table.AddCell(celula("TOTAL", 4, HORIZONTAL_ALIGN_RIGHT, null));
      table.AddCell(celula(itens.Sum(i => i.Valor).ToString("#,##0.00"), 1, HORIZONTAL_ALIGN_RIGHT, null));
      document.Add(table);
    }

    private void montaContas(List<ContaCorrenteDTO> contas) {
      // Without deposit accounts no account table is added.
      if (!contas.Any()) return;
      table = criaTabela(new[] { 40, 15, 20, 25 });
      // Two header rows, so both the title banner and the column headings repeat on a page break.
      table.HeaderRows = 2;
      table.SpacingBefore = 16;
      table.AddCell(celula("CONTAS PARA DEPÓSITO", 4, HORIZONTAL_ALIGN_CENTER, TABLE_HEADER_BACKGROUND_COLOR));
      currentFont = ARIAL_8_BOLD;
      AddCell("Conta", HORIZONTAL_ALIGN_CENTER);
      AddCell("Banco", HORIZONTAL_ALIGN_CENTER);
      AddCell("Agência", HORIZONTAL_ALIGN_CENTER);
      AddCell("Número da conta", HORIZONTAL_ALIGN_CENTER);
      currentFont = ARIAL_8_NORMAL;
      foreach (var conta in contas) {
        AddCell(conta.Descricao, HORIZONTAL_ALIGN_LEFT);
        AddCell(conta.CodigoDoBanco, HORIZONTAL_ALIGN_CENTER);
        AddCell(conta.Agencia, HORIZONTAL_ALIGN_CENTER);
        AddCell(conta.NumeroDaConta, HORIZONTAL_ALIGN_CENTER);
      }
      document.Add(table);
    }

    /// <summary>
    /// Builds a bold cell spanning the given number of columns. A null background leaves the cell's
    /// default.
    /// </summary>
    private static PdfPCell celula(string texto, int colunas, int alinhamento, Color fundo) {
      var cell = new PdfPCell(new Phrase(texto, ARIAL_8_BOLD)) { Colspan = colunas, HorizontalAlignment = alinhamento, BorderColor = Color.LIGHT_GRAY, BorderWidth = 0.2f };
      if (fundo != null) cell.BackgroundColor = fundo;
      return cell;
    }

    /// <summary>
    /// Adds a one-column text row. Top and bottom borders are disabled so consecutive rows read as
    /// one box with only side borders.
    /// </summary>
    private void linha(string texto, Font fonte, int alinhamento) {
      var cell = new PdfPCell(new Phrase(texto, fonte)) { HorizontalAlignment = alinhamento, BorderColor = Color.LIGHT_GRAY, BorderWidth = 0.2f };
      cell.DisableBorderSide(PdfPCell.TOP);
      cell.DisableBorderSide(PdfPCell.BOTTOM);
      table.AddCell(cell);
    }

    /// <summary>
    /// Creates a full-width table from relative widths. DefaultCell styling does not reach the
    /// cells built by linha and celula, which set their own borders.
    /// </summary>
    private static PdfPTable criaTabela(int[] larguras) {
      var tabela = new PdfPTable(larguras.Length) { HeaderRows = 0, WidthPercentage = 100 };
      tabela.SetWidths(larguras);
      tabela.DefaultCell.BackgroundColor = TABLE_HEADER_BACKGROUND_COLOR;
      tabela.DefaultCell.BorderColor = Color.LIGHT_GRAY;
      tabela.DefaultCell.BorderWidth = 0.2f;
      return tabela;
    }
  }
}
