/*
 * A document's owner is identified by TipoDeDocumento and IdDocumento together; the whole file
 * travels in memory as the Conteudo bytes.
 */
using System;

namespace DataTransfer.DTO {
  /// <summary>Um arquivo anexado a um documento (contrato, nota...).</summary>
  public class DocumentoCompartilhadoDTO {
    public int Id { get; set; }
    public string TipoDeDocumento { get; set; }
    public int IdDocumento { get; set; }
    public string Descricao { get; set; }
    public string NomeDoArquivo { get; set; }
    public DateTime DataDeInclusao { get; set; }
    public byte[] Conteudo { get; set; }
  }
}
