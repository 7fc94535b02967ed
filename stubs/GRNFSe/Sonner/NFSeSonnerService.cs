// Stand-in for the Sonner NFS-e web service (synchronous RPS batches), which cannot be had here: the prefeitura is
// simulated over the GR server's in-memory store (GRNFSe.PrefeituraSimulada). No network.
using DataTransfer.DTO;

namespace GRNFSe.Sonner {
  public static class NFSeSonnerService {
    internal const string Plataforma = "Sonner";

    /// <summary>Envia o lote de RPS e recebe na mesma chamada o resultado: as NFS-e ou as mensagens de erro.</summary>
    public static void EnviaLoteSincrono(EmpresaDTO empresa, LoteDeRPSDTO lote) {
      PrefeituraSimulada.ProcessaLote(Plataforma, true, empresa, lote);
    }

    /// <summary>Cancela a NFS-e na prefeitura; lança exceção quando o cancelamento é recusado.</summary>
    public static void CancelaNota(EmpresaDTO empresa, NotaFiscalDeServicosDTO nota) {
      PrefeituraSimulada.CancelaNota(Plataforma, empresa, nota);
    }
  }
}
