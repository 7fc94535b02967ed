/*
 * Carries a service sheet header and its entries as a plain entity with no behavior. ValorTotal is
 * stored rather than summed from Itens, and nothing here ties it to ValorUnitario. Customer,
 * payer, contract item and unit are nullable ids, so a sheet can exist without them, while the
 * company id is required.
 */
using System;
using System.Collections.Generic;

namespace Domain.entity {
  /// <summary>Folha de serviços: o cabeçalho (empresa, cliente, contrato, unidade) e os serviços lançados.</summary>
  public class FolhaDeServicos {
    public int Id { get; set; }
    public DateTime DataDeAbertura { get; set; }
    public int IdEmpresa { get; set; }
    public string NomeDaEmpresa { get; set; }
    public int? IdCliente { get; set; }
    public string NomeDoCliente { get; set; }
    public int? IdSacado { get; set; }
    public int? IdItemDeContrato { get; set; }
    public string CaptionDoContrato { get; set; }
    public string Profissional { get; set; }
    public DateTime? DataDeReferenciaInicial { get; set; }
    public DateTime? DataDeReferenciaFinal { get; set; }
    public string DescricaoDosServicos { get; set; }
    public int? IdUnidade { get; set; }
    public string NomeDaUnidade { get; set; }
    public decimal ValorUnitario { get; set; }
    /// <summary>
    /// Both a nullable due date and a required day of the month are kept, and nothing in this class
    /// reconciles the two.
    /// </summary>
    public DateTime? DataDeVencimento { get; set; }
    public int DiaDeVencimento { get; set; }
    public string DescricaoParaNF { get; set; }
    public decimal ValorTotal { get; set; }
    public List<ItemDeFolhaDeServicos> Itens { get; set; } = new List<ItemDeFolhaDeServicos>();
  }
}
