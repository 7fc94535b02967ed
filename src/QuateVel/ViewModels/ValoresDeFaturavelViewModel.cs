/*
 * Edits the materials and services values of a billable and saves them through
 * Servicos2.AlteraValoresDeFaturavel. Each setter keeps the DTO's ValorTotal equal to materials
 * plus services and names ValorTotal so that bound views refresh it. SalvaAlteracao validates
 * first, then stores the timestamp the service returns, and closes the view only on success.
 */
using System;
using System.Text;
using DataTransfer.DTO;
using Facilities.classes;
using GRBase.generico;
using GRBase.viewModel;
using Infra.UpdatingHelpers;
using WebserviceClients.Services;

namespace QuateVel.ViewModels
{
	public class ValoresDeFaturavelViewModel: VmBase
	{
		private readonly IView view;
		private readonly ValoresDeFaturavelDTO valores;

		public decimal ValorMateriais
		{
			get { return this.valores.ValorMateriais; }
			set
			{
				if (decimal.Equals(ValorMateriais, value))
					return;
				this.valores.ValorMateriais = value;
				// The total is recomputed from both parts on every change. For example, materials
				// 30 with services 70 gives 100. This must happen before the notification so that
				// the refreshed ValorTotal is current.
				this.valores.ValorTotal = this.valores.ValorMateriais + this.ValorServicos;
				notify("ValorTotal");
				OnPropertyChanged();
			}
		}
		public decimal ValorServicos
		{
			get { return this.valores.ValorServicos; }
			set
			{
				if (decimal.Equals(ValorServicos, value))
					return;
				this.valores.ValorServicos = value;
				this.valores.ValorTotal = this.valores.ValorMateriais + this.ValorServicos;
				notify("ValorTotal");
				OnPropertyChanged();
			}
		}
		public decimal ValorTotal
		{ get { return this.valores.ValorTotal; } }


		public ValoresDeFaturavelViewModel(IView view, ValoresDeFaturavelDTO valores)
		{
			this.view = view;
			this.valores = valores;
		}

		
		public void SalvaAlteracao()
		{
			try
			{
				this.view.showWaitCursor();
				this.valida();
				// The returned timestamp overwrites the DTO's.
				this.valores.TimeStamp = Servicos2.AlteraValoresDeFaturavel(Login.SessionId, this.valores);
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

		private void valida()
		{
			var sb = new StringBuilder();
			// Every failed check adds a line and all of them are reported together. Negative parts
			// are rejected even when the total is positive, and a total of exactly zero is
			// rejected on its own check.
			if (this.valores.ValorMateriais < decimal.Zero)
				sb.AppendLine("Valor dos materiais inferior a zero!");
			if (this.valores.ValorServicos < decimal.Zero)
				sb.AppendLine("Valor dos serviços inferior a zero!");
			if (this.valores.ValorTotal < decimal.Zero)
				sb.AppendLine("Valor total inferior a zero!");
			if (this.valores.ValorTotal == decimal.Zero)
				sb.AppendLine("Valor total igual a zero!");

			if (sb.Length > 0)
				throw new Exception(sb.ToString());
		}
	}
}
