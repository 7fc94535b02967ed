/*
 * Declares the view contract for a single service invoice, letting its list of reimbursements be
 * edited, optionally in consultation mode.
 */
using System;
using System.Collections.Generic;
using GRBase.generico;
using DataTransfer.DTO;

namespace QuateVel.Interfaces
{
    public interface INotaFiscalDeServicosView : IView
    {
        Boolean EditaReembolsos(List<NotaFiscalDeServicosDTO.Reembolso> reembolsos, Boolean isModoConsulta);
    }
}
