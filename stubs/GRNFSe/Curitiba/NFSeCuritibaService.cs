// Stand-in for the NFS-e web service of Curitiba (ISS Curitiba, ABRASF, asynchronous RPS batches), which cannot be
// had here: the prefeitura is simulated over the GR server's in-memory store (GRNFSe.PrefeituraSimulada). No network.
using DataTransfer.DTO;

namespace GRNFSe.Curitiba {
  public static class NFSeCuritibaService {
    private const string Plataforma = "Curitiba";

    /// <summary>Envia o lote de RPS (recepção assíncrona): devolve o protocolo e o resultado do processamento no lote.</summary>
    public static void EnviaLote(EmpresaDTO empresa, LoteDeRPSDTO lote) {
      PrefeituraSimulada.ProcessaLote(Plataforma, false, empresa, lote);
    }

    /// <summary>Consulta de novo a situação do lote enviado: devolve no lote a situação, as mensagens de retorno e as NFS-e.</summary>
    public static void ConsultaLote(EmpresaDTO empresa, LoteDeRPSDTO lote) {
      PrefeituraSimulada.ConsultaLote(empresa, lote);
    }

    /// <summary>Cancela a NFS-e na prefeitura; lança exceção quando o cancelamento é recusado.</summary>
    public static void CancelaNota(EmpresaDTO empresa, NotaFiscalDeServicosDTO nota) {
      PrefeituraSimulada.CancelaNota(Plataforma, empresa, nota);
    }
  }
}
