/*
 * Declares the view contract for editing one item of a service contract, with a consultation-mode
 * flag.
 */
using System;
using GRBase.generico;
using DataTransfer.DTO;

namespace QuateVel.Interfaces
{
    public interface IContratoDeServicosView : IView
    {
        Boolean EditaItemDeContrato(ContratoDeServicosDTO contrato, ContratoDeServicosDTO.ItemDTO item, Boolean isModoConsulta);
    }
}
