using System;
using System.Collections.Generic;

namespace DataTransfer.DTO {
  /// <summary>Uma nota de débito (despesas a reembolsar pelo cliente) com os dados do cliente e os seus itens.</summary>
  public class NotaDeDebitoDTO {
    public int Id { get; set; }
    public int IdEmpresa { get; set; }
    public string NomeDaEmpresa { get; set; }
    public int IdCliente { get; set; }
    public string NomeDoCliente { get; set; }
    public string CnpjCpfDoCliente { get; set; }
    public string InscricaoEstadualDoCliente { get; set; }
    public string EnderecoDoClienteLogradouro { get; set; }
    public string EnderecoDoClienteComplemento { get; set; }
    public string EnderecoDoClienteBairro { get; set; }
    public string EnderecoDoClienteCep { get; set; }
    public string EnderecoDoClienteNomeDoMunicipio { get; set; }
    public string EnderecoDoClienteSiglaDoEstado { get; set; }
    public DateTime DataDeEmissao { get; set; }
    public DateTime? DataDeVencimento { get; set; }
    public int IdContaCredito { get; set; }
    public string NomeDaContaDeCredito { get; set; }
    /// <summary>A fatura da nota; null enquanto a nota não foi faturada.</summary>
    public int? IdFatura { get; set; }
    public DateTime? DataDaFatura { get; set; }
    public List<Item> Itens { get; set; } = new List<Item>();
    public byte[] TimeStamp { get; set; }

    /// <summary>Uma despesa da nota; o id é único entre os itens de todas as notas.</summary>
    public class Item {
      public int Id { get; set; }
      public int IdNota { get; set; }
      public DateTime? DataDoDocumento { get; set; }
      public string NumeroDoDocumento { get; set; }
      public int? IdFornecedor { get; set; }
      public string NomeDoFornecedor { get; set; }
      public string Descricao { get; set; }
      public decimal Valor { get; set; }
      /// <summary>"Fila de Faturamento" quando o item veio de um serviço a faturar (IdOrigem); null quando digitado.</summary>
      public string Origem { get; set; }
      public int IdOrigem { get; set; }
      public byte[] TimeStamp { get; set; }
    }
  }
}
