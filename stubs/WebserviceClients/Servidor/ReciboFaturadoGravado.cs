// Stand-in for the GR application server: a service receipt as the store keeps it for the billed-services list,
// with its items and the invoice (Banco.Faturas) that billed it; seeded from stubs/dados/recibosFaturados.json.
using System;
using System.Collections.Generic;

namespace WebserviceClients.Servidor {
  public class ReciboFaturadoGravado {
    public int Id { get; set; }
    public int IdEmpresa { get; set; }
    public int IdCliente { get; set; }
    public DateTime DataDeEmissao { get; set; }
    public DateTime DataDeVencimento { get; set; }
    public int? IdFatura { get; set; }
    public List<Item> Itens { get; set; } = new List<Item>();

    public class Item {
      public int Id { get; set; }
      public string Descricao { get; set; }
      public decimal Valor { get; set; }
    }
  }
}
