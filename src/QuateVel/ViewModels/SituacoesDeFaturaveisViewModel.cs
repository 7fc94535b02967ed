/*
 * Edits a set of on/off statuses of a billable. Each boolean setter writes straight into the DTO
 * and raises a change only when the value really changes. Two visibility flags come from the same
 * system parameter with opposite results, so of AguardandoEncaminhamento and Compensado exactly
 * one is shown at a time. AplicaAlteracoes does no checking and makes no service call; it only
 * closes the view with a positive result.
 */
using System;
using Constants;
using DataTransfer.DTO;
using static Facilities.Caches.Cache;
using Facilities.classes;
using GRBase.generico;
using GRBase.viewModel;
using Infra.UpdatingHelpers;
using WebserviceClients.Services;

namespace QuateVel.ViewModels
{
	internal class SituacoesDeFaturaveisViewModel: VmBase
	{
		private readonly IView view;
		private readonly SituacoesDeFaturaveisDTO situacoes;

		/// <summary>
		/// The flags are independent, so nothing here stops several of them from being true
		/// together.
		/// </summary>
		public bool AguardandoEncaminhamento
		{
			get { return this.situacoes.AguardandoEncaminhamento; }
			set
			{
				if (AguardandoEncaminhamento ==  value)
					return;
				situacoes.AguardandoEncaminhamento = value;
				OnPropertyChanged();
			}
		}
		public bool AguardandoAutorizacao
		{
			get => this.situacoes.AguardandoAutorizacao; 
			set
			{
				if (AguardandoAutorizacao == value)
					return;
				this.situacoes.AguardandoAutorizacao = value;
				OnPropertyChanged();
			}
		}
		public bool FaturamentoAutorizado
		{
			get { return this.situacoes.FaturamentoAutorizado; }
			set
			{
				if (FaturamentoAutorizado == value)
					return;
				this.situacoes.FaturamentoAutorizado = value;
				OnPropertyChanged();
			}
		}
		public bool RecebidoPorAdiantamento
		{
			get { return this.situacoes.RecebidoPorAdiantamento; }
			set
			{
				if (RecebidoPorAdiantamento == value)
					return;
				this.situacoes.RecebidoPorAdiantamento = value;
				OnPropertyChanged();
			}
		}
		public bool Faturado
		{
			get { return this.situacoes.Faturado; }
			set
			{
				if (Faturado == value)
					return;
				this.situacoes.Faturado = value;
				OnPropertyChanged();
			}
		}
		public bool Cancelado
		{
			get { return this.situacoes.Cancelado; }
			set
			{
				if (Cancelado == value)
					return;
				this.situacoes.Cancelado = value;
				OnPropertyChanged();
			}
		}
		public bool Compensado
		{
			get { return this.situacoes.Compensado; }
			set
			{
				if (Compensado == value)
					return;
				this.situacoes.Compensado = value;
				OnPropertyChanged();
			}
		}

		public bool AguardandoEncaminhamentoVisivel
		{ get { return ParametroDeSistemaCache.ValorDeParametroAsBool("DORNEVO_CUSTOMIZACAO_COMPRAS"); } }

		public bool CompensadoVisivel
		{ get { return !ParametroDeSistemaCache.ValorDeParametroAsBool("DORNEVO_CUSTOMIZACAO_COMPRAS"); } }


		public SituacoesDeFaturaveisViewModel(IView view, SituacoesDeFaturaveisDTO situacoes)
		{
			this.view = view;
			this.situacoes = situacoes;
		}


		public void AplicaAlteracoes()
		{
			try
			{
				// The DTO already holds every change because the setters write through, so closing
				// with true is all that is left to do here.
				this.view.Fecha(true);
			}
			catch (Exception ex)
			{
				this.view.showMessage(ex);
			}
			finally
			{
				this.view.showDefaultCursor();
			}
		}
	}
}
