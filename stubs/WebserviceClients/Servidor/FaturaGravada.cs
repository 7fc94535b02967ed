// Stand-in for the GR application server: an invoice (fatura) as the store keeps it, with its receivables
// (contas a receber). Faturar a note creates one; Financeiro's routes and services read them.
using System;
using System.Collections.Generic;
using DataTransfer.DTO;

namespace WebserviceClients.Servidor {
  public class FaturaGravada {
    public int Id { get; set; }
    public int IdEmpresa { get; set; }
    public int IdCliente { get; set; }
    /// <summary>O documento faturado: "Nota fiscal de serviços"...</summary>
    public string Origem { get; set; }
    public int IdOrigem { get; set; }
    public DateTime DataDeEmissao { get; set; }
    public decimal Valor { get; set; }
    public List<ContaAReceberDTO> ContasAReceber { get; set; } = new List<ContaAReceberDTO>();
  }
}
