using System;
using System.Collections.Generic;

namespace DataTransfer.DTO {
  /// <summary>O razão das despesas a reembolsar de um cliente numa empresa: as despesas (débitos) das notas de débito e os
  /// reembolsos recebidos (créditos), por data, com o saldo corrente.</summary>
  public class DespesasAReembolsarDTO {
    public List<Item> Itens { get; set; } = new List<Item>();

    /// <summary>O saldo de cada linha, na ordem da lista: créditos menos débitos até ela (negativo: o cliente deve).</summary>
    public void CalculaSaldos() {
      var saldo = 0m;
      foreach (var item in Itens) {
        saldo += item.ValorCredito - item.ValorDebito;
        item.ValorSaldo = saldo;
      }
    }

    /// <summary>Uma linha do razão: uma despesa (item de nota de débito) ou um crédito (IdNotaDeDebito null).</summary>
    public class Item {
      public int Id { get; set; }
      public int IdEmpresa { get; set; }
      public int IdCliente { get; set; }
      public int? IdNotaDeDebito { get; set; }
      public int? IdFatura { get; set; }
      public DateTime? DataDoDocumento { get; set; }
      public string NumeroDoDocumento { get; set; }
      public int? IdFornecedor { get; set; }
      public string NomeDoFornecedor { get; set; }
      public string Descricao { get; set; }
      public string Origem { get; set; }
      public int IdOrigem { get; set; }
      public decimal ValorDebito { get; set; }
      public decimal ValorCredito { get; set; }
      public decimal ValorSaldo { get; set; }
    }
  }
}
