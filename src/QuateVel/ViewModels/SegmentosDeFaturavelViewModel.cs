/*
 * Splits one billable into two parts, each with its own due date, status, material value and
 * service value. The original totals of the billable stay visible for comparison. The properties
 * numbered 1 and 2 read and write Segmentos[0] and Segmentos[1], so the DTO must carry at least
 * two segments. Salva validates that both parts are non-zero and add up to the original amounts.
 * It then sends the DTO to Servicos2.SegmentaFaturavel, keeps the returned billables and closes
 * the view.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Constants;
using DataTransfer.DTO;
using Facilities.classes;
using GRBase.generico;
using GRBase.viewModel;
using Infra.TypeExtension;
using Infra.UpdatingHelpers;
using WebserviceClients.Services;

namespace QuateVel.ViewModels
{
	public class SegmentosDeFaturavelViewModel: VmBase
	{
		private readonly IView view;
		private readonly SegmentosDeFaturavelDTO segmentos;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<FaturavelDTO> faturaveis;


		/// <summary>
		/// DateTime.MinValue stands for "no date" and is shown as an empty string. Any other date
		/// is shown in dd/MM/yyyy format.
		/// </summary>
		public string DataDeVencimentoOriginal
		{ get { return segmentos.DataDeVencimentoOriginal == DateTime.MinValue ? string.Empty : segmentos.DataDeVencimentoOriginal.ToString("dd/MM/yyyy"); } }
		public string SituacaoOriginal
		{ get { return segmentos.SituacaoOriginal; } }
		public decimal ValorMateriaisOriginal
		{ get { return segmentos.ValorMateriaisOriginal; } }
		public decimal ValorServicosOriginal
		{ get { return segmentos.ValorServicosOriginal; } }
		public decimal ValorTotalOriginal
		{ get { return segmentos.ValorTotalOriginal; } }

		public string DataDeVencimento1
		{
			get { return segmentos.Segmentos[0].DataDeVencimento == DateTime.MinValue ? string.Empty : segmentos.Segmentos[0].DataDeVencimento.ToString("dd/MM/yyyy"); }
			set
			{
				// The comparison is made against the formatted text, so typing the date that is
				// already shown changes nothing. A new text is turned back into a DateTime by
				// FormatAndParse.
				if (string.Equals(DataDeVencimento1, value, StringComparison.Ordinal))
					return;
				segmentos.Segmentos[0].DataDeVencimento = value.FormatAndParse();
				OnPropertyChanged();
			}
		}
		public string Situacao1
		{
			get { return segmentos.Segmentos[0].Situacao; }
			set
			{
				if (string.Equals(Situacao1, value, StringComparison.Ordinal))
					return;
				segmentos.Segmentos[0].Situacao = value;
				OnPropertyChanged();
			}
		}
		public decimal ValorMateriais1
		{
			get { return segmentos.Segmentos[0].ValorMateriais; }
			set
			{
				if (decimal.Equals(ValorMateriais1, value))
					return;
				segmentos.Segmentos[0].ValorMateriais = value;
				// One materials value feeds three totals: this part's total, the combined
				// materials total and the grand total. All three are named so that bound views
				// refresh them.
				notify("ValorTotal1");
				notify("ValorTotalMateriais");
				notify("ValorTotal");
				OnPropertyChanged();
			}
		}
		public decimal ValorServicos1
		{
			get { return segmentos.Segmentos[0].ValorServicos; }
			set
			{
				if (decimal.Equals(ValorServicos1, value))
					return;
				segmentos.Segmentos[0].ValorServicos = value;
				notify("ValorTotal1");
				notify("ValorTotalServicos");
				notify("ValorTotal");
				OnPropertyChanged();
			}
		}
		public decimal ValorTotal1
		{ get { return segmentos.Segmentos[0].ValorMateriais + segmentos.Segmentos[0].ValorServicos; } }

		public string DataDeVencimento2
		{
			get { return segmentos.Segmentos[1].DataDeVencimento == DateTime.MinValue ? string.Empty : segmentos.Segmentos[1].DataDeVencimento.ToString("dd/MM/yyyy"); }
			set
			{
				if (string.Equals(DataDeVencimento2, value, StringComparison.Ordinal))
					return;
				segmentos.Segmentos[1].DataDeVencimento = value.FormatAndParse();
				OnPropertyChanged();
			}
		}
		public string Situacao2
		{
			get { return segmentos.Segmentos[1].Situacao; }
			set
			{
				if (string.Equals(Situacao2, value, StringComparison.Ordinal))
					return;
				segmentos.Segmentos[1].Situacao = value;
				OnPropertyChanged();
			}
		}
		public decimal ValorMateriais2
		{
			get { return segmentos.Segmentos[1].ValorMateriais; }
			set
			{
				if (decimal.Equals(ValorMateriais2, value))
					return;
				segmentos.Segmentos[1].ValorMateriais = value;
				notify("ValorTotal2");
				notify("ValorTotalMateriais");
				notify("ValorTotal");
				OnPropertyChanged();
			}
		}
		public decimal ValorServicos2
		{
			get { return segmentos.Segmentos[1].ValorServicos; }
			set
			{
				if (decimal.Equals(ValorServicos2, value))
					return;
				segmentos.Segmentos[1].ValorServicos = value;
				notify("ValorTotal2");
				notify("ValorTotalServicos");
				notify("ValorTotal");
				OnPropertyChanged();
			}
		}
		public decimal ValorTotal2
		{ get { return segmentos.Segmentos[1].ValorMateriais + segmentos.Segmentos[1].ValorServicos; } }

		public decimal ValorTotalMateriais
		{ get { return segmentos.ValorTotalMateriais; } }
		public decimal ValorTotalServicos
		{ get { return segmentos.ValorTotalServicos; } }
		public decimal ValorTotal
		{ get { return segmentos.ValorTotal; } }

		public List<string> Situacoes
		{ get { return Constants.Constants.SituacoesDeFaturaveis.Situacoes; } }

		/// <summary>
		/// Filled only by Salva, with the billables the service returns after the split. It stays
		/// null until Salva succeeds.
		/// </summary>
		public List<FaturavelDTO> Faturaveis
		{
			get => faturaveis;
			private set
			{
				if (Equals(faturaveis, value))
					return;
				faturaveis = value;
				OnPropertyChanged();
			}
		}


		public SegmentosDeFaturavelViewModel(IView view, SegmentosDeFaturavelDTO segmentos)
		{
			this.view = view;
			this.segmentos = segmentos;
		}

		public void Salva()
		{
			try
			{
				this.view.showWaitCursor();
				this.valida();
				// If validation throws, the service is never called, Faturaveis keeps its old
				// value and the view stays open.
				this.Faturaveis = Servicos2.SegmentaFaturavel(Login.SessionId, this.segmentos);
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
			// A part with a total of zero is rejected, so each of the two parts must carry some
			// value.
			if (this.segmentos.Segmentos[0].ValorTotal == decimal.Zero)
				sb.AppendLine("Valor total da parte 1 igual a zero!");
			if (this.segmentos.Segmentos[1].ValorTotal == decimal.Zero)
				sb.AppendLine("Valor total da parte 2 igual a zero!");
			// The split may only redistribute the amounts. For example, original materials of 100
			// split as 60 and 40 passes, while 60 and 30 fails; services are checked the same way.
			// All failures are gathered into one message.
			if (this.segmentos.ValorTotalMateriais != this.segmentos.ValorMateriaisOriginal)
				sb.AppendLine("Valor das peças está diferente do original!");
			if (this.segmentos.ValorTotalServicos != this.segmentos.ValorServicosOriginal)
				sb.AppendLine("Valor dos serviços está diferente do original!");
			if (sb.Length > 0)
				throw new Exception(sb.ToString());
		}
	}
}
