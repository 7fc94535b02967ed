using System.Collections.Generic;

namespace DataTransfer.DTO {
  /// <summary>As empresas e, em cada uma, os clientes com despesas a reembolsar (a árvore da tela).</summary>
  public class HierarquiaDeDespesasAReembolsarDTO {
    public List<Empresa> Empresas { get; set; } = new List<Empresa>();

    public class Empresa {
      public int Id { get; set; }
      public string Nome { get; set; }
      public List<Cliente> Clientes { get; set; } = new List<Cliente>();
    }

    public class Cliente {
      public int Id { get; set; }
      public string Nome { get; set; }
    }
  }
}
