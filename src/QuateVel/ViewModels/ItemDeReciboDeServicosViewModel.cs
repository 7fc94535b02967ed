/*
 * Wraps one service-receipt item for an edit dialog and offers revenue accounts, active child
 * business units and services from the caches as pick lists. The Altera methods copy the chosen
 * entry's id and name into the item, and Salva leaves validation to the item's Valida.
 */
using System;
using System.Collections.Generic;
using Domain.entity;
using DataTransfer.DTO;
using Facilities.Caches;
using GRBase.viewModel;

namespace QuateVel.ViewModels
{
    public class ItemDeReciboDeServicosViewModel: VmBase
    {
        DataTransfer.DTO.ReciboDeServicosDTO.Item item = default;
        /// <summary>
        /// The setter is private and raises a notice only when the value differs, so the item is
        /// fixed after construction.
        /// </summary>
        public DataTransfer.DTO.ReciboDeServicosDTO.Item Item { get => item; 
            private set 
            {
                if (object.Equals(item, value))
                    return;
                item = value;
                notify();
            } 
        }

        public List<ContaContabilDTO> Contas => Cache.ContaContabilCache.ContasDeReceita;

        public List<UnidadeDeNegocioDTO> UnidadesDeNegocio => Cache.UnidadeDeNegocioCache.UnidadesFilhasAtivas;

        public List<Servico> Servicos => Facilities.Caches.CacheLocal.Servicos;

        bool modoConsulta = default;
        /// <summary>
        /// Read-only flag set once in the constructor; the Altera methods here do not check it.
        /// </summary>
        public bool ModoConsulta { get => modoConsulta; 
            private set 
            {
                if (modoConsulta == value)
                    return;
                modoConsulta = value;
                notify();
            } 
        }

        public ItemDeReciboDeServicosViewModel(DataTransfer.DTO.ReciboDeServicosDTO.Item item, bool modoConsulta)
        {
            Item = item;
            ModoConsulta = modoConsulta;
        }

        public void Salva()
        {
            Item.Valida();
        }

        /// <summary>
        /// The id and the display name are written together, so the item's account reference and
        /// its label stay in step.
        /// </summary>
        public void AlteraContaDeCredito(ContaContabilDTO conta)
        {
            Item.IdContaCredito = conta.Id;
            Item.NomeDaContaDeCredito = conta.Nome;
        }

        public void AlteraUnidadeDeNegocio(UnidadeDeNegocioDTO unidadeDeNegocio)
        {
            Item.IdUnidadeDeNegocio = unidadeDeNegocio.Id;
            Item.NomeDaUnidadeDeNegocio = unidadeDeNegocio.Nome;
        }

        public void AlteraDescricao(Servico servico)
        {
            // Only the description is taken from the chosen service; no service id is stored on
            // the item.
            Item.Descricao = servico.Nome;
        }
    }
}
