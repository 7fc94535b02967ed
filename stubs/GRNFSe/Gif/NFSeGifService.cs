// Stand-in for the GIF NFS-e web service (asynchronous RPS batches of one series, access key built with the IBGE code
// of the issuer's state, PDF of the NFS-e served in base64), which cannot be had here: the prefeitura is simulated
// over the GR server's in-memory store (GRNFSe.PrefeituraSimulada). No network.
using DataTransfer.DTO;

namespace GRNFSe.Gif {
  public static class NFSeGifService {
    private const string Plataforma = "GIF";

    /// <summary>
    /// Envia o lote de RPS (de uma só série); <paramref name="codigoIbgeUfEmitente"/> é o código IBGE da UF do
    /// emitente com dois dígitos. Um código inválido recusa o envio; as NFS-e emitidas recebem a chave de acesso.
    /// </summary>
    public static void EnviaLote(EmpresaDTO empresa, string codigoIbgeUfEmitente, LoteDeRPSDTO lote) {
      PrefeituraSimulada.VerificaCodigoIbgeDaUF(codigoIbgeUfEmitente);
      PrefeituraSimulada.ProcessaLote(Plataforma, false, empresa, lote, codigoIbgeUfEmitente.Trim());
    }

    /// <summary>Consulta de novo a situação do lote enviado: devolve no lote a situação, as mensagens de retorno e as NFS-e.</summary>
    public static void ConsultaLote(EmpresaDTO empresa, LoteDeRPSDTO lote) {
      PrefeituraSimulada.ConsultaLote(empresa, lote);
    }

    /// <summary>Cancela a NFS-e na prefeitura; lança exceção quando o cancelamento é recusado.</summary>
    public static void CancelaNota(EmpresaDTO empresa, NotaFiscalDeServicosDTO nota) {
      PrefeituraSimulada.CancelaNota(Plataforma, empresa, nota);
    }

    /// <summary>
    /// O PDF da NFS-e do prestador, codificado em base64. <paramref name="serie"/> é a série da nota ou o trecho da
    /// chave de acesso que a contém (posições 18 a 20), com ou sem zeros à esquerda.
    /// </summary>
    public static string ObtemNotaEmPdf(EmpresaDTO empresa, int? numeroDaNota, string serie) {
      return PrefeituraSimulada.ObtemNotaEmPdfBase64(Plataforma, empresa, numeroDaNota, serie);
    }
  }
}
