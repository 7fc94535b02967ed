// Stand-in for the GR application server's Servicos service: the contract items that a service sheet bills
// (the client's active contracts paid by "Apuração mensal", a unit price per unit of measure).
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using WebserviceClients.Servidor;

namespace WebserviceClients.Services {
  public static partial class Servicos {
    /// <summary>Os itens de remuneração variável dos contratos ativos do cliente, com o número do contrato e a unidade do serviço.</summary>
    public static List<ContratoDeServicosDTO.ItemDTO> ListaItensDeContratosComRemuneracaoVariavel(string sessionId, int idCliente) => executa(() =>
      Banco.Contratos.Where(c => c.Ativo && c.IdCliente == idCliente)
        .SelectMany(c => c.Itens.Where(i => i.FormaDeRemuneracao == "Apuração mensal").Select(i => {
          var item = Banco.Copia<ContratoDeServicosDTO.ItemDTO>(i);
          var servico = Banco.Servicos.FirstOrDefault(s => s.Id == i.IdServico);
          item.NumeroContrato = c.NumeroContrato;
          item.NomeDoServico = servico?.Nome;
          item.IdUnidadeDeMedida = servico?.IdUnidadeDeMedida;
          item.AbreviaturaDaUnidadeDeMedida = servico?.AbreviaturaDaUnidadeDeMedida ?? i.AbreviaturaDaUnidadeDeMedida;
          return item;
        }))
        .OrderBy(i => i.NumeroContrato).ThenBy(i => i.Id).ToList());
  }
}
