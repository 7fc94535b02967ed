// Stand-in for the GR application server's Financeiro service: runs in-process over the store
// of WebserviceClients.Servidor; arguments and results cross it as JSON copies.
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using WebserviceClients.Servidor;

namespace WebserviceClients.Services {
  public static partial class Financeiro {
    /// <summary>As contas correntes da empresa em que os clientes podem depositar.</summary>
    public static List<ContaCorrenteDTO> ListaContasCorrentesParaDeposito(string sessionId, int idEmpresa) {
      lock (Banco.Trava)
        return Banco.Copia<List<ContaCorrenteDTO>>(Banco.ContasCorrentes.Where(c => c.IdEmpresa == idEmpresa && c.ParaDeposito).ToList());
    }
  }
}
