/*
 * Asks to set IdSacado on each listed record, sent with the TimeStamp read.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO {
  public class AlteracaoDeSacadoDTO {
    public int IdSacado { get; set; }
    public List<IdentificadorDTO> Identificadores { get; set; } = new List<IdentificadorDTO>();
  }
}
