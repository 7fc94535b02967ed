/*
 * Asks to set Situacao on each listed record, sent with its TimeStamp.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO {
  public class AlteracaoDeSituacaoDTO {
    public string Situacao { get; set; }
    public List<IdentificadorDTO> Identificadores { get; set; } = new List<IdentificadorDTO>();
  }
}
