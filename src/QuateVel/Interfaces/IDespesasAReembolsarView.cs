/*
 * Declares the view contract for expenses to reimburse. It covers editing debit notes, their items
 * and invoices, each with a consultation-mode flag, and refreshing a tree keyed by company and
 * client.
 */
using System;
using GRBase.generico;
using DataTransfer.DTO;

namespace QuateVel.Interfaces
{
    public interface IDespesasAReembolsarView : IView
    {
        Boolean EditaNota(NotaDeDebitoDTO nota, Boolean isModoConsulta);

        Boolean EditaItem(NotaDeDebitoDTO.Item item, Boolean isModoConsulta);

        void AtualizaTreeView(Int32 idEmpresa, String nomeDaEmpresa, Int32 idCliente, String nomeDoCliente);

        Boolean EditaFatura(FaturaDTO faturaDTO, Boolean modoConsulta);
    }
}
