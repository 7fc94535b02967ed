/*
 * Backs the service-receipt editing dialog. It holds the receipt being edited, copies company and
 * client choices into it and tracks the selected line item. On save it validates, sends the
 * receipt to the web service under the current session and closes the view.
 */
using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using GRBase.generico;
using System;
using System.Collections.Generic;
using System.Text;
using WebserviceClients.Services;
namespace QuateVel.ViewModels
{
    public class ReciboDeServicosViewModel
    {

        private readonly IView view;
        public ReciboDeServicosDTO Recibo { get; }

        public bool IsModoConsulta { get; }

        /// <summary>
        /// Read from the cache on each access, so the list reflects whatever the cache holds at
        /// that moment.
        /// </summary>
        public List<ClienteFornecedorDTO> Clientes => Cache.ClienteFornecedorCache.ClientesAtivos;

        public ReciboDeServicosDTO.Item ItemSelecionado { get; set; }

        public int IndiceDoItemSelecionado { get; set; }

        public ReciboDeServicosViewModel(IView view, ReciboDeServicosDTO recibo, bool isModoConsulta)
        {
            this.view = view;
            Recibo = recibo;
            IsModoConsulta = isModoConsulta;
        }

        /// <summary>
        /// Validation runs before the wait cursor appears, yet its exception is still shown and the
        /// finally block still restores the cursor. The returned Id and TimeStamp are copied back
        /// onto Recibo so the caller sees the saved identity, and only a successful save closes the
        /// view with true.
        /// </summary>
        public void Salva()
        {
            try
            {
                valida();
                view.showWaitCursor();
                var identificador = Servicos2.SalvaReciboDeServicos(Login.SessionId, Recibo);
                Recibo.Id = identificador.Id;
                Recibo.TimeStamp = identificador.TimeStamp;
                view.Fecha(true);
            }
            catch (Exception erro)
            {
                view.showMessage(erro);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public void AlteraEmpresa(EmpresaDTO empresa)
        {
            Recibo.IdEmpresa = empresa.Id;
            Recibo.NomeDaEmpresa = empresa.Nome;
        }

        /// <summary>
        /// Copies the client's data into the receipt field by field, so later changes to the client
        /// object do not reach this receipt; a client whose Municipio is null throws
        /// NullReferenceException here.
        /// </summary>
        public void AlteraCliente(ClienteFornecedorDTO cliente)
        {
            Recibo.IdCliente = cliente.Id;
            Recibo.NomeDoCliente = cliente.Nome;
            Recibo.CnpjDoCliente = cliente.Cnpj;
            Recibo.CpfDoCliente = cliente.Cpf;
            Recibo.EnderecoDoClienteBairro = cliente.Bairro;
            Recibo.EnderecoDoClienteCep = cliente.Cep;
            Recibo.EnderecoDoClienteComplemento = cliente.Complemento;
            Recibo.EnderecoDoClienteLogradouro = cliente.Logradouro;
            Recibo.EnderecoDoClienteNomeDoMunicipio = cliente.Municipio.Nome;
            Recibo.EnderecoDoClienteNumero = cliente.Numero;
            Recibo.EnderecoDoClienteSiglaDoEstado = cliente.Municipio.SiglaDoEstado;
        }

        public void SelecionaItem(int indice, ReciboDeServicosDTO.Item item)
        {
            IndiceDoItemSelecionado = indice;
            ItemSelecionado = item;
        }

        /// <summary>
        /// An Id of 0 counts as not chosen; both messages are gathered before a single exception is
        /// thrown.
        /// </summary>
        public void valida()
        {
            var erros = new StringBuilder();
            if (Recibo.IdEmpresa == 0) erros.AppendLine("Empresa não informada!");
            if (Recibo.IdCliente == 0) erros.AppendLine("Cliente não informado!");
            if (erros.Length > 0)
                throw new Exception(erros.ToString());
        }
    }
}
