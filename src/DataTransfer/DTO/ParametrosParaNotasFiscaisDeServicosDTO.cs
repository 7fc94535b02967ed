using System;
using System.Collections.Generic;

namespace DataTransfer.DTO {
  /// <summary>O pedido de criação de notas fiscais de serviços: a nota em branco da empresa, ou as notas dos serviços a
  /// faturar escolhidos na fila.</summary>
  public class ParametrosParaNotasFiscaisDeServicosDTO {
    public int IdEmpresa { get; set; }
    public int? IdServicoISS { get; set; }
    public int IdContaDeReceita { get; set; }
    public int? IdUnidadeDeNegocio { get; set; }
    public string ModoDeDescricaoDosServicos { get; set; }
    public DateTime? DataDeVencimento { get; set; }
    public int IdCfop { get; set; }
    public int? IdModeloDeDocumento { get; set; }
    public int? IdMunicipioDePrestacao { get; set; }
    public int NaturezaTributacaoMunicipal { get; set; }
    public PreferenciasDeServicosAFaturarDTO Preferencias { get; set; }
    public List<Faturavel> Faturaveis { get; set; } = new List<Faturavel>();

    public class Faturavel {
      public int Id { get; set; }
      public decimal ValorAFaturar { get; set; }
      public decimal ValorPecas { get; set; }
      public decimal ValorServicos { get; set; }
      public decimal ValorRetencoes { get; set; }
    }
  }
}
