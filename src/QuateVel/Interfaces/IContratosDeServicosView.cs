/*
 * Declares the view contract for editing a whole service contract, with a consultation-mode flag.
 */
using System;
using GRBase.generico;
using DataTransfer.DTO;

namespace QuateVel.Interfaces
{
    public interface IContratosDeServicosView : IView
    {
        Boolean EditaContrato(ContratoDeServicosDTO contrato, Boolean modoConsulta);
    }
}
