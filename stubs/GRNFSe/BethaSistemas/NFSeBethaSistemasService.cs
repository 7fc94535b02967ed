// Stand-in for the Betha Sistemas NFS-e web service (synchronous RPS batches, link of the NFS-e in the answer),
// which cannot be had here: the prefeitura is simulated over the GR server's in-memory store
// (GRNFSe.PrefeituraSimulada). No network.
using DataTransfer.DTO;

namespace GRNFSe.BethaSistemas {
  public static class NFSeBethaSistemasService {
    internal const string Plataforma = "Betha Sistemas";

    /// <summary>Envia o lote de RPS e recebe na mesma chamada o resultado: as NFS-e (com o link) ou as mensagens de erro.</summary>
    public static void EnviaLoteSincrono(EmpresaDTO empresa, LoteDeRPSDTO lote) {
      PrefeituraSimulada.ProcessaLote(Plataforma, true, empresa, lote);
    }

    /// <summary>Cancela a NFS-e na prefeitura; lança exceção quando o cancelamento é recusado.</summary>
    public static void CancelaNota(EmpresaDTO empresa, NotaFiscalDeServicosDTO nota) {
      PrefeituraSimulada.CancelaNota(Plataforma, empresa, nota);
    }
  }
}
