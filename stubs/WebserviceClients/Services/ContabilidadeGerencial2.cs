// Stand-in for the GR application server's ContabilidadeGerencial2 service: it runs in-process over the store of
// WebserviceClients.Servidor; results cross it as JSON copies (Banco.Copia), as over the wire, and each operation runs
// under lock (Banco.Trava). The session id is accepted as is.
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using WebserviceClients.Servidor;

namespace WebserviceClients.Services {
  public static partial class ContabilidadeGerencial2 {
    /// <summary>Os impostos sobre serviços da empresa, ativos ou não.</summary>
    public static List<ImpostoDTO> ListaImpostos(string sessionId, int idEmpresa) => executa(() =>
      Banco.Impostos.Where(i => i.IdEmpresa == idEmpresa).OrderBy(i => i.Id).ToList());

    private static T executa<T>(Func<T> operacao) {
      lock (Banco.Trava) return Banco.Copia<T>(operacao());
    }
  }
}
