/*
 * Carries a new due date for every record in Identificadores, each with the TimeStamp the client
 * read.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO {
  public class AlteracaoDeVencimentoDeFaturavelDTO {
    public DateTime DataDeVencimento { get; set; }
    public List<IdentificadorDTO> Identificadores { get; set; } = new List<IdentificadorDTO>();
  }
}
