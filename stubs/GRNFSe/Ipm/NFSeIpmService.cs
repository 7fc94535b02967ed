// Stand-in for the IPM NFS-e web service (one NFS-e per RPS, no batches; cancellation with a justification), which
// cannot be had here: the prefeitura is simulated over the GR server's in-memory store (GRNFSe.PrefeituraSimulada).
// No network. No GR server call follows the emission, so the NFS-e data are written to the stored notes here.
using System;
using DataTransfer.DTO;

namespace GRNFSe.Ipm {
  public static class NFSeIpmService {
    internal const string Plataforma = "IPM";
    private const int TamanhoMinimoDaJustificativa = 15;
    private const int TamanhoMaximoDaJustificativa = 100;

    /// <summary>Emite uma NFS-e para cada RPS do lote; um RPS recusado recusa o envio (exceção com as mensagens).</summary>
    public static void EnviaNFSe(EmpresaDTO empresa, LoteDeRPSDTO lote) {
      PrefeituraSimulada.EmiteNotasAvulsas(Plataforma, empresa, lote);
    }

    /// <summary>Cancela a NFS-e na prefeitura com a justificativa (de 15 a 100 caracteres).</summary>
    public static void CancelaNota(EmpresaDTO empresa, NotaFiscalDeServicosDTO nota, string justificativa) {
      var tamanho = justificativa?.Trim().Length ?? 0;
      if (tamanho < TamanhoMinimoDaJustificativa || tamanho > TamanhoMaximoDaJustificativa)
        throw new Exception($"A justificativa do cancelamento deve ter de {TamanhoMinimoDaJustificativa} a {TamanhoMaximoDaJustificativa} caracteres!");
      PrefeituraSimulada.CancelaNota(Plataforma, empresa, nota, justificativa);
    }
  }
}
