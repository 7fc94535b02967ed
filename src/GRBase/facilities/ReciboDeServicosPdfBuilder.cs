/*
 * Builds a service receipt PDF as four stacked full-width tables: issuer and title, client,
 * services with totals, and the receipt statement with a signature line. GeraPdf creates a new
 * builder, sets up and opens the document, lets gera fill it, and closes it before taking the
 * stream. gera reuses the inherited table field and replaces it for each section only after adding
 * the previous one to the document.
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
  /// <summary>O recibo de serviços impresso: o título (parâmetro do sistema), o emitente, o cliente, os serviços com os
  /// totais, a declaração de recebimento e a assinatura.</summary>
  public class ReciboDeServicosPdfBuilder : BasicPdfWriter {
    private ReciboDeServicosPdfBuilder() { }

    /// <summary>O PDF do recibo, posicionado no início.</summary>
    public static MemoryStream GeraPdf(ReciboDeServicosDTO recibo, EmpresaDTO empresa, string titulo) {
      // A null receipt is rejected. empresa may be null, in which case the receipt's own company
      // name is used.
      if (recibo == null) throw new ArgumentNullException(nameof(recibo));
      var b = new ReciboDeServicosPdfBuilder();
      b.initDocument(PageSize.A4, 30, 30, 30, 30);
      b.document.Open();
      // A null, empty or whitespace title falls back to the default heading. gera upper-cases
      // whichever title is used.
      b.gera(recibo, empresa, string.IsNullOrWhiteSpace(titulo) ? "RECIBO DE SERVIÇOS" : titulo);
      b.document.Close();
      return b.GetMemoryStream();
    }

    private void gera(ReciboDeServicosDTO r, EmpresaDTO empresa, string titulo) {
      table = tabela(100);
      linha((empresa?.RazaoSocial ?? r.NomeDaEmpresa ?? string.Empty).ToUpper(), ARIAL_10_BOLD, HORIZONTAL_ALIGN_CENTER);
      if (!string.IsNullOrEmpty(empresa?.CnpjCpf)) linha("CNPJ: " + empresa.CnpjCpf, ARIAL_10_NORMAL, HORIZONTAL_ALIGN_CENTER);
      linha($"{titulo.ToUpper()} Nº {r.Id}", ARIAL_10_BOLD, HORIZONTAL_ALIGN_CENTER);
      linha($"Emissão: {r.DataDeEmissao:dd/MM/yyyy}    Vencimento: {r.DataDeVencimento:dd/MM/yyyy}", ARIAL_10_NORMAL, HORIZONTAL_ALIGN_CENTER);
      document.Add(table);

      table = tabela(100);
      table.SpacingBefore = 12;
      linha("CLIENTE: " + r.NomeDoCliente, ARIAL_10_BOLD, HORIZONTAL_ALIGN_LEFT);
      // CNPJ wins over CPF when both are filled. With neither, the document line is skipped.
      var documento = !string.IsNullOrEmpty(r.CnpjDoCliente) ? "CNPJ: " + r.CnpjDoCliente : !string.IsNullOrEmpty(r.CpfDoCliente) ? "CPF: " + r.CpfDoCliente : null;
      if (documento != null) linha(documento, ARIAL_8_NORMAL, HORIZONTAL_ALIGN_LEFT);
      // Null, empty and whitespace parts are dropped before joining. The city, when present, is
      // followed by a slash and the state.
      var endereco = string.Join(", ", new[] {
        r.EnderecoDoClienteLogradouro, r.EnderecoDoClienteNumero, r.EnderecoDoClienteComplemento, r.EnderecoDoClienteBairro,
        string.IsNullOrEmpty(r.EnderecoDoClienteCep) ? null : "CEP " + r.EnderecoDoClienteCep,
        string.IsNullOrEmpty(r.EnderecoDoClienteNomeDoMunicipio) ? null : $"{r.EnderecoDoClienteNomeDoMunicipio}/{r.EnderecoDoClienteSiglaDoEstado}"
      }.Where(t => !string.IsNullOrWhiteSpace(t)));
      if (endereco.Length > 0) linha(endereco, ARIAL_8_NORMAL, HORIZONTAL_ALIGN_LEFT);
      document.Add(table);

      table = tabela(80, 20);
      table.HeaderRows = 1;
      table.SpacingBefore = 12;
      currentFont = ARIAL_8_BOLD;
      AddCell("Serviço", HORIZONTAL_ALIGN_CENTER);
      AddCell("Valor", HORIZONTAL_ALIGN_CENTER);
      currentFont = ARIAL_8_NORMAL;
      // A null item list is iterated as an empty one, leaving only the headings and the total
      // rows.
      foreach (var i in r.Itens ?? new System.ComponentModel.BindingList<ReciboDeServicosDTO.Item>()) {
        AddCell(i.Descricao, HORIZONTAL_ALIGN_LEFT);
        AddCell(i.Valor.ToString("#,##0.00"), HORIZONTAL_ALIGN_RIGHT);
      }
      currentFont = ARIAL_8_BOLD;
      // The three total rows print the DTO values as given; nothing is summed from the items here.
      foreach (var (rotulo, valor) in new[] { ("TOTAL", r.ValorTotal), ("DESCONTO", r.ValorDoDesconto), ("VALOR LÍQUIDO", r.ValorTotalLiquido) }) {
        AddCell(rotulo, HORIZONTAL_ALIGN_RIGHT);
        AddCell(valor.ToString("#,##0.00"), HORIZONTAL_ALIGN_RIGHT);
      }
      document.Add(table);

      table = tabela(100);
      table.SpacingBefore = 24;
      // The stated amount is the net value, after the discount.
      linha($"Recebemos de {r.NomeDoCliente} a importância de {r.ValorTotalLiquido:#,##0.00} referente aos serviços acima discriminados.",
            ARIAL_10_NORMAL, HORIZONTAL_ALIGN_LEFT);
      // The leading line breaks leave room to sign above the underline. A null company name prints
      // only the line.
      linha("\n\n________________________________________\n" + (empresa?.RazaoSocial ?? r.NomeDaEmpresa), ARIAL_10_NORMAL, HORIZONTAL_ALIGN_CENTER);
      document.Add(table);
    }

    /// <summary>
    /// Keeps all four borders, unlike the debit note's helper, and turns null text into an empty
    /// phrase.
    /// </summary>
    private void linha(string texto, Font fonte, int alinhamento) {
      var cell = new PdfPCell(new Phrase(texto ?? string.Empty, fonte)) { HorizontalAlignment = alinhamento, BorderColor = Color.LIGHT_GRAY, BorderWidth = 0.2f };
      table.AddCell(cell);
    }

    /// <summary>
    /// Widths are relative; for example, tabela(80, 20) gives two columns split 80/20.
    /// </summary>
    private static PdfPTable tabela(params int[] larguras) {
      var t = new PdfPTable(larguras.Length) { WidthPercentage = 100 };
      t.SetWidths(larguras);
      t.DefaultCell.BorderColor = Color.LIGHT_GRAY;
      t.DefaultCell.BorderWidth = 0.2f;
      return t;
    }
  }
}
