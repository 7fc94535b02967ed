/*
 * Holds the edit state for adjusting a billable's value and sends the change to the web service.
 * The view model reads and writes straight into the adjustment DTO it receives. Setters change
 * that DTO, SalvaAlteracao checks it, and then it calls Servicos2.AjustaValorDeFaturavel. The view
 * closes only when that whole sequence succeeds; otherwise it stays open and shows the error.
 */
using System;
using System.Text;
using DataTransfer.DTO;
using Facilities.classes;
using GRBase.generico;
using GRBase.viewModel;
using Infra.TypeExtension;
using Infra.UpdatingHelpers;
using WebserviceClients.Services;

namespace QuateVel.ViewModels
{
	public class AjusteDeValorDeFaturavelViewModel: VmBase
	{
		private readonly IView view;
		private readonly AjusteDeValorDeFaturavelDTO ajuste;

		public decimal ValorMateriais
		{ get { return ajuste.ValorMateriais; } }
		public decimal ValorServicos
		{ get { return ajuste.ValorServicos; } }
		public decimal ValorTotal
		{ get { return ajuste.ValorTotal; } }
		public decimal ValorAjuste
		{
			get { return ajuste.ValorAjuste; }
			// An equal value returns early, so no change notification is raised. A real change
			// also names ValorTotalAjustado, because that value is read from the same DTO that
			// this setter writes.
			set
			{
				if (decimal.Equals(ValorAjuste, value))
					return;
				ajuste.ValorAjuste = value;
				notify("ValorTotalAjustado");
				OnPropertyChanged();
			}
		}
		public decimal ValorTotalAjustado
		{ get { return ajuste.ValorTotalAjustado; } }
		public string Justificativa
		{
			get { return ajuste.Justificativa; }
			set
			{
				if (string.Equals(Justificativa, value, StringComparison.Ordinal))
					return;
				ajuste.Justificativa = value;
				OnPropertyChanged();
			}
		}


		public AjusteDeValorDeFaturavelViewModel(IView view, AjusteDeValorDeFaturavelDTO ajuste)
		{
			this.view = view;
			this.ajuste = ajuste;
		}


		public void SalvaAlteracao()
		{
			try
			{
				// showDefaultCursor in the finally block restores the cursor on both success and
				// failure.
				this.view.showWaitCursor();
				this.valida();
				// The timestamp returned by the service replaces the DTO's, so the same DTO
				// carries the new value afterwards. Fecha(true) is reached only if validation and
				// this call both succeed.
				this.ajuste.TimeStamp = Servicos2.AjustaValorDeFaturavel(Login.SessionId, this.ajuste);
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
			// A justification is required only when the adjustment is non-zero. Null, empty and
			// whitespace-only text all count as missing, so "   " with an adjustment of 10 fails,
			// while an adjustment of 0 needs no text.
			if (this.ajuste.ValorAjuste != decimal.Zero && (ajuste.Justificativa == null || ajuste.Justificativa.Trim().Length == 0))
				sb.AppendLine("Justificativa não informada!");
			if (sb.Length > 0)
				throw new Exception(sb.ToString());
		}
	}
}
