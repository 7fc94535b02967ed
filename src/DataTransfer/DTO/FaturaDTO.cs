using System;
using System.Collections.Generic;

namespace DataTransfer.DTO {
  /// <summary>Uma fatura de notas de débito: o rascunho que Vendas.CriaFaturaDeNotasDeDebito devolve (Id 0) e que
  /// Vendas.SalvaFatura grava.</summary>
  public class FaturaDTO {
    public int Id { get; set; }
    public int IdEmpresa { get; set; }
    public string NomeDaEmpresa { get; set; }
    public int IdCliente { get; set; }
    public string NomeDoCliente { get; set; }
    public DateTime DataDeEmissao { get; set; }
    public DateTime DataDeVencimento { get; set; }
    public decimal Valor { get; set; }
    public string Observacoes { get; set; }
    /// <summary>As notas de débito que a fatura cobra.</summary>
    public List<int> IdsNotasDeDebito { get; set; } = new List<int>();
    /// <summary>Liga o acompanhamento de alterações do formulário de edição; não atravessa o servidor.</summary>
    [Newtonsoft.Json.JsonIgnore]
    public bool Observing { get; set; }
  }
}
