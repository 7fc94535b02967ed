// Stand-in for the GR application server's database: a company's bank account as the store keeps it.
using DataTransfer.DTO;

namespace WebserviceClients.Servidor {
  public class ContaCorrenteGravada : ContaCorrenteDTO {
    public int IdEmpresa { get; set; }
    public bool ParaDeposito { get; set; }
  }
}
