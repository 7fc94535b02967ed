/*
 * Holds one service entry of a service sheet, with the client, payer, contract item, execution
 * period, quantity, unit, prices, due day and note number. The ids, dates and note number are
 * nullable, so an entry may omit them.
 */
using System;
using Infra.Type;

namespace Domain.entity {
  /// <summary>Um serviço lançado na folha; a linha TOTAL da grade é um item com IsTotal.</summary>
  public class ItemDeFolhaDeServicos {
    public int Id { get; set; }
    public bool IsTotal { get; set; }
    public State State { get; set; }
    public DateTime? DataDeExecucao { get; set; }
    public int? IdCliente { get; set; }
    public string NomeDoCliente { get; set; }
    public int? IdSacado { get; set; }
    public int? IdItemDeContrato { get; set; }
    public string CaptionDoContrato { get; set; }
    public string DescricaoDosServicos { get; set; }
    public DateTime? DataHoraDeExecucaoInicial { get; set; }
    public DateTime? DataHoraDeExecucaoFinal { get; set; }
    public decimal Quantidade { get; set; }
    public int? IdUnidade { get; set; }
    public string NomeDaUnidade { get; set; }
    public decimal ValorUnitario { get; set; }
    public decimal Valor { get; set; }
    public int DiaDeVencimento { get; set; }
    public string DescricaoParaNF { get; set; }
    public int? NumeroDaNotaOuRPS { get; set; }

    /// <summary>
    /// MemberwiseClone copies every field's value into a new object. Editing the copy's numbers,
    /// dates or strings leaves the original unchanged, but any reference-typed field stays shared
    /// by both objects.
    /// </summary>
    public ItemDeFolhaDeServicos Clone() => (ItemDeFolhaDeServicos)MemberwiseClone();
  }
}
