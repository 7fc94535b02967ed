/*
 * Declares the view contract for one contract item: picking a Servico entity and picking a payer,
 * with the same payer signature as the billables view.
 */
using System.Collections.Generic;
using GRBase.generico;
using DataTransfer.DTO;
using Domain.entity;

namespace QuateVel.Interfaces
{
    public interface IItemDeContratoDeServicosView : IView
    {
        Servico SelecionaServico();

        ClienteFornecedorDTO SelecionaSacado(List<ClienteFornecedorDTO> clientes);
    }
}
