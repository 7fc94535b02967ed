/*
 * Declares the view contract for service invoices. It covers editing a note together with its
 * issuing company, showing it, choosing a path and entering an NFSe cancellation justification. It
 * also covers emailing notes, refreshing the tree for a note, picking billables, editing
 * parameters, listing batches and editing an email template.
 */
using System;
using System.Collections.Generic;
using GRBase.generico;
using DataTransfer.DTO;

namespace QuateVel.Interfaces
{
    public interface INotasFiscaisDeServicosView : IView
    {
        Boolean EditaNota(NotaFiscalDeServicosDTO nota, EmpresaDTO empresa, Boolean isModoConsulta);
        
        /// <summary>
        /// Takes a starting path and returns a path string.
        /// </summary>
        String SelectPath(String defaultPath);

        void ApresentaNota(NotaFiscalDeServicosDTO nota);

        String EditaJustificativaDeCancelamentoDeNFSe();

        Boolean EnviaEmail(EnvioDeNotasFiscaisDeServicosPorEmailDTO envio);

        void AtualizaArvore(NotaFiscalDeServicosDTO nota);
        
        List<FaturavelDTO> SelecionaFaturaveis(Int32 idEmpresa, PreferenciasDeServicosAFaturarDTO preferencias);

        Boolean EditaParametros(ParametrosParaNotasFiscaisDeServicosDTO parametros, EmpresaDTO empresa);

        void ListaLotes();

        /// <summary>
        /// Email accounts and variable names are passed in alongside the template being edited.
        /// </summary>
        void EditaModeloDeEmail(List<ContaDeEmailDTO> contasDeEmail, ModeloDeEmailDTO modelo, List<String> variaveis);
    }
}
