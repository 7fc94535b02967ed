/*
 * Declares the view contract for debit notes. It covers editing a note or invoice with a
 * consultation-mode flag, refreshing a tree keyed by company, year and month, and choosing
 * services to bill.
 */
using System;
using System.Collections.Generic;
using GRBase.generico;
using DataTransfer.DTO;

namespace QuateVel.Interfaces
{
    public interface INotasDeDebitoView : IView
    {
        Boolean EditaNota(NotaDeDebitoDTO nota, Boolean isModoConsulta);

        void AtualizaTreeView(Int32 idEmpresa, String nomeDaEmpresa, Int32 ano, Int32 mes);

        /// <summary>
        /// Selection is scoped to one company id and shaped by the given preferences, returning
        /// billable DTOs.
        /// </summary>
        List<FaturavelDTO> SelecionaServicosAFaturar(Int32 idEmpresa, PreferenciasDeServicosAFaturarDTO preferencias);

        Boolean EditaFatura(FaturaDTO faturaDTO, Boolean modoConsulta);
    }
}
