using System;
using System.Collections.Generic;

namespace DataTransfer.DTO {
  /// <summary>Um lote de RPS enviado à prefeitura: as notas completas e, depois do envio, a situação
  /// (Constants.SituacaoNFSeEnum), o protocolo e as mensagens de retorno.</summary>
  public class LoteDeRPSDTO {
    public int Id { get; set; }
    public int NumeroDoLote { get; set; }
    public int IdEmpresa { get; set; }
    public string NomeDaEmpresa { get; set; }
    public string Serie { get; set; }
    public int Situacao { get; set; }
    public string DescricaoDaSituacao { get; set; }
    public string Protocolo { get; set; }
    public DateTime? DataDeEnvio { get; set; }
    public List<NotaFiscalDeServicosDTO> Notas { get; set; } = new List<NotaFiscalDeServicosDTO>();
    public List<MensagemDeRetornoNfeDTO> Mensagens { get; set; } = new List<MensagemDeRetornoNfeDTO>();
  }
}
