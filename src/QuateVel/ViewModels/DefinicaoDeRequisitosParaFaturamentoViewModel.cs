/*
 * Exposes a client's billing requirements to the view as four switches bound directly onto a
 * RequisitosParaFaturamentoDTO, and Salva sends that DTO to the web service, showing a wait cursor
 * during the call and reporting any exception as an error.
 */
using DataTransfer.DTO;
using Facilities.classes;
using GRBase.Interfaces;
using System;
using WebserviceClients.Services;

namespace QuateVel.ViewModels
{
    public class DefinicaoDeRequisitosParaFaturamentoViewModel
    {
        private readonly IViewServices viewServices;
        private readonly RequisitosParaFaturamentoDTO requisitos;
        /// <summary>
        /// Each property reads and writes the DTO itself, with no copy, so Salva sends exactly what
        /// the view last set; the properties need the DTO given to the second constructor.
        /// </summary>
        public string NomeDoCliente => requisitos.NomeDoCliente;
        public bool NotaFiscalEmPdf { get => requisitos.NotaFiscalEmPdf; set => requisitos.NotaFiscalEmPdf = value; }
        public bool NotaFiscalEmXml { get => requisitos.NotaFiscalEmXml; set => requisitos.NotaFiscalEmXml = value; }
        public bool RequisicaoDeServicoExterno { get => requisitos.RequisicaoDeServicoExterno; set => requisitos.RequisicaoDeServicoExterno = value; }
        public bool AutorizacaoDeServico { get => requisitos.AutorizacaoDeServico; set => requisitos.AutorizacaoDeServico = value; }

        public DefinicaoDeRequisitosParaFaturamentoViewModel() { }

        public DefinicaoDeRequisitosParaFaturamentoViewModel(IViewServices viewServices, RequisitosParaFaturamentoDTO requisitos)
        {
            this.viewServices = viewServices;
            this.requisitos = requisitos;
        }

        /// <summary>
        /// Returns true after the service call succeeds, or false after showing the exception; the
        /// finally block restores the default cursor either way.
        /// </summary>
        public bool Salva()
        {
            try
            {
                viewServices.ShowWaitCursor();
                Servicos2.SalvaRequisitosParaFaturamento(Login.SessionId, requisitos);
                return true;
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
                return false;
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }
    }
}
