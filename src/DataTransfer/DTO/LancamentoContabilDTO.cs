using System;
using System.Collections.Generic;

namespace DataTransfer.DTO {
  /// <summary>Um lançamento contábil e as suas partidas; a origem é o documento que o gerou
  /// ("NotaFiscalDeServicosReceita", "NotaFiscalDeServicosImpostos"...) e o id dele.</summary>
  public class LancamentoContabilDTO {
    public int Id { get; set; }
    public int IdEmpresa { get; set; }
    public string NomeDaEmpresa { get; set; }
    public DateTime Data { get; set; }
    public string Origem { get; set; }
    public int IdOrigem { get; set; }
    public string Historico { get; set; }
    public List<Partida> Partidas { get; set; } = new List<Partida>();

    public class Partida {
      public int? IdContaDebito { get; set; }
      public string NomeDaContaDebito { get; set; }
      public int? IdContaCredito { get; set; }
      public string NomeDaContaCredito { get; set; }
      public decimal Valor { get; set; }
      public string Historico { get; set; }
    }
  }
}
