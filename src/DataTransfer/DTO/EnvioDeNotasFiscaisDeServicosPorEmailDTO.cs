using System;
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO {
  /// <summary>O envio de notas fiscais de serviços por e-mail: a empresa, o modelo e a conta de e-mail, e um e-mail por cliente.</summary>
  public class EnvioDeNotasFiscaisDeServicosPorEmailDTO {
    public int IdEmpresa { get; set; }
    public string NomeDaEmpresa { get; set; }
    public ModeloDeEmailDTO ModeloDeEmail { get; set; }
    public ContaDeEmailDTO ContaDeEmail { get; set; }
    /// <summary>
    /// Clientes starts empty, not null.
    /// </summary>
    public List<Cliente> Clientes { get; set; } = new List<Cliente>();

    public class Cliente {
      public int IdCliente { get; set; }
      public string NomeDoCliente { get; set; }
      /// <summary>Os endereços de e-mail, separados por ";".</summary>
      public string Destinatarios { get; set; }
      public bool AtualizarCadastro { get; set; }
      /// <summary>
      /// Unlike the other lists, Arquivos has no initializer and starts null.
      /// </summary>
      public List<string> Arquivos { get; set; }
      public List<Nota> Notas { get; set; } = new List<Nota>();
      public List<string> NumerosDasNotas { get; set; } = new List<string>();
      public List<string> Vencimentos { get; set; } = new List<string>();
      public decimal ValorTotalLiquido { get; set; }

      /// <summary>Os links de consulta das notas, a partir das suas URLs.</summary>
      public List<string> Links => Notas.Where(n => !string.IsNullOrEmpty(n.Url))
                                        .Select(n => $"<a href=\"{n.Url}\">Nota Fiscal {n.NumeroDaNota}</a><br/>").ToList();
    }

    public class Nota {
      public int NumeroDaNota { get; set; }
      public string CodigoDeVerificacao { get; set; }
      public DateTime? DataDeEmissao { get; set; }
      public string LinkNFSe { get; set; }
      public string ChaveDeAcesso { get; set; }
      public string CnpjDaEmpresaSemFormatacao { get; set; }
      public string Url { get; set; }
      public string NomeDoArquivoDeNota { get; set; }
    }
  }
}
