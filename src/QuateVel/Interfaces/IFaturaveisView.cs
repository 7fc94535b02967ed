/*
 * Declares the operations a caller hands to the billables view, each through its own DTO. They
 * cover choosing a payer from a client list and printing a report of billable detail rows for a
 * company. They also cover editing values, statuses, billing requirements, notes, splits,
 * adjustments and origins. Most of these operations return a Boolean.
 */
using System;
using System.Collections.Generic;
using GRBase.generico;
using DataTransfer.DTO;
using Domain.entity;
using Domain.selectable;
using QuateVel.ViewModels;

namespace QuateVel.Interfaces
{
    public interface IFaturaveisView : IView
    {
        ClienteFornecedorDTO SelecionaSacado(List<ClienteFornecedorDTO> clientes);

        void EmiteRelatorioDeFaturaveis(EmpresaDTO empresa, IEnumerable<FaturaveisViewModel.Detalhe> faturaveis);

        Boolean AlteraValoresDeFaturavel(ValoresDeFaturavelDTO valores);

        Boolean SelecionaSituacoes(SituacoesDeFaturaveisDTO situacoes);
        
        Boolean VerificaRequisitosParaFaturamento(VerificacaoDeFaturavelDTO verificacao);

        Boolean DefineRequisitosParaFaturamento(RequisitosParaFaturamentoDTO requisitos);

        Boolean EditaObservacoes(ObservacoesDeFaturavelDTO observacoes);

        /// <summary>
        /// Unlike the other edits, this returns the resulting list of billable DTOs rather than a
        /// Boolean.
        /// </summary>
        List<FaturavelDTO> SegmentaFaturavel(SegmentosDeFaturavelDTO segmentos);

        Boolean AjustaValorDeFaturavel(AjusteDeValorDeFaturavelDTO ajuste);

        /// <summary>
        /// The flag passes on whether picking an origin is mandatory.
        /// </summary>
        Boolean SelecionaOrigens(SelectableList opcoes, Boolean isSelecaoObrigatoria);
    }
}
