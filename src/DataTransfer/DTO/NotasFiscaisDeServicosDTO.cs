/*
 * Receives the month's invoices in compact form and rebuilds the object links on the client. Each
 * Nota arrives with ids only, and the three lookup lists travel alongside it. The navigation
 * properties on Nota are JsonIgnore'd, so they are neither serialized nor filled by
 * deserialization. Denormaliza must run after deserializing and before anything reads
 * Nota.Cliente, ContaDeCredito or UnidadeDeNegocio, which stay null until then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace DataTransfer.DTO {
  /// <summary>As notas fiscais de serviços de uma empresa num mês, como o servidor as envia: cada nota traz os ids do
  /// cliente, da conta de receita e da unidade de negócio, e os cadastros vêm uma vez só nas listas; Denormaliza liga
  /// cada nota aos seus.</summary>
  public class NotasFiscaisDeServicosDTO {
    public List<Nota> Notas { get; set; } = new List<Nota>();
    public List<Cliente> Clientes { get; set; } = new List<Cliente>();
    public List<ContaContabilDTO> ContasDeCredito { get; set; } = new List<ContaContabilDTO>();
    public List<UnidadeDeNegocioDTO> UnidadesDeNegocio { get; set; } = new List<UnidadeDeNegocioDTO>();

    /// <summary>
    /// Scans each lookup list once per note and takes the first matching id. A customer that is not
    /// found becomes a placeholder Cliente holding only the id, so Cliente is never null
    /// afterwards. A missing account or business unit, or a null id, leaves that link null. Calling
    /// the method again rebuilds every link.
    /// </summary>
    public void Denormaliza() {
      foreach (var nota in Notas) {
        nota.Cliente = Clientes.FirstOrDefault(c => c.Id == nota.IdCliente) ?? new Cliente { Id = nota.IdCliente };
        nota.ContaDeCredito = ContasDeCredito.FirstOrDefault(c => c.Id == nota.IdContaDeReceita);
        nota.UnidadeDeNegocio = UnidadesDeNegocio.FirstOrDefault(u => u.Id == nota.IdUnidadeDeNegocio);
      }
    }

    public class Nota {
      public int Id { get; set; }
      public int IdEmpresa { get; set; }
      public int IdCliente { get; set; }
      public int? IdContaDeReceita { get; set; }
      public int? IdUnidadeDeNegocio { get; set; }
      public DateTime? DataDeEmissao { get; set; }
      public DateTime? DataDeReferencia { get; set; }
      public DateTime? DataDoCancelamento { get; set; }
      public int? NumeroDoRPS { get; set; }
      public int? NumeroDaNota { get; set; }
      public string Serie { get; set; }
      public string CodigoDeVerificacao { get; set; }
      public int? NumeroDoLoteDeRPS { get; set; }
      public int SituacaoDoLoteDeRPS { get; set; }
      public string FormaDeCobranca { get; set; }
      public int? IdFatura { get; set; }
      public decimal ValorTotalBruto { get; set; }
      public decimal ValorTotalLiquido { get; set; }
      public List<string> Departamentos { get; set; } = new List<string>();
      public List<string> Unidades { get; set; } = new List<string>();
      public List<string> CentrosDeCustos { get; set; } = new List<string>();

      [JsonIgnore] public Cliente Cliente { get; set; }
      [JsonIgnore] public ContaContabilDTO ContaDeCredito { get; set; }
      [JsonIgnore] public UnidadeDeNegocioDTO UnidadeDeNegocio { get; set; }
    }

    public class Cliente {
      public int Id { get; set; }
      public string Nome { get; set; }
    }
  }
}
