/*
 * Builds a read-only check of a billable against its supplier invoices. Invoice sums of parts and
 * services are compared with the billable's values within a tolerance taken from a system
 * parameter. The file checks also look at whether PDF, XML and external service request (RSE)
 * documents are present or justified. The DTO is read on each property access, except for
 * Detalhes, which is filled once in the constructor with one Detalhe row per invoice. Detalhe
 * wraps an invoice for display: it formats the supplier CNPJ and turns values that are not
 * positive into null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using static Facilities.Caches.Cache;
using GRBase.viewModel;
using Infra.Service;
using Infra.Type;

namespace QuateVel.ViewModels
{
	internal class VerificacaoDeFaturavelViewModel: VmBase
	{
		private readonly VerificacaoDeFaturavelDTO verificacao;
		/// <summary>
		/// Filled only by the constructor. Later changes to the DTO's invoice list are not
		/// reflected here.
		/// </summary>
		private readonly ExtendedBindingList<Detalhe> detalhes = new ExtendedBindingList<Detalhe>();

		private decimal Tolerancia
		{ get { return ParametroDeSistemaCache.ValorDeParametroAsDecimal("DORNEVO_TOLERANCIA_DIFERENCAS_VALORES_COMPRAS"); } }

		public ExtendedBindingList<Detalhe> Detalhes
		{ get { return this.detalhes; } }
		
		public bool PecasOk
		{
			get
			{
				decimal valorPecasDasNotas = this.verificacao.NotasFiscais
					.Where(n => n.ValorPecas != decimal.Zero)
					.Select(n => n.ValorPecas)
					.Sum();
				// A null ValorPecas counts as 0. For example, with a tolerance of 0.05, a billable
				// value of 100.00 and invoices of 60.00 + 39.97 = 99.97, the difference is 0.03
				// and the check passes. ServicosOk uses the same rule for services.
				return Math.Abs(this.verificacao.ValorPecas.GetValueOrDefault() - valorPecasDasNotas) <= this.Tolerancia;
			}
		}
		public bool ErroPecas
		{ get { return !this.PecasOk; } }
		
		public bool ServicosOk
		{
			get
			{
				decimal valorServicosDasNotas = this.verificacao.NotasFiscais
					.Where(n => n.ValorServicos != decimal.Zero)
					.Select(n => n.ValorServicos)
					.Sum();
				return Math.Abs(this.verificacao.ValorServicos.GetValueOrDefault() - valorServicosDasNotas) <= this.Tolerancia;
			}
		}
		public bool ErroServicos
		{ get { return !this.ServicosOk; } }

		public bool PdfsOk
		{
			get
			{
				int quantidadeDeNotas = this.verificacao.NotasFiscais.Count;
				int notasAtendidas = this.verificacao.NotasFiscais.Count(nf => nf.IdArquivoPdf.HasValue || nf.JustificativasPdf > 0);
				// The check is false when PDFs are not required, or when there are no invoices.
				// Otherwise every invoice needs either a PDF file id or at least one
				// justification.
				return this.verificacao.ExigeNotaFiscalEmPdf && (quantidadeDeNotas != 0 && notasAtendidas == quantidadeDeNotas);
			}
		}
		public bool ErroPdfs
		{ get { return this.verificacao.ExigeNotaFiscalEmPdf && !this.PdfsOk; } }
		
		public bool XmlsOk
		{
			get
			{
				decimal valorPecasDasNotas = this.verificacao.NotasFiscais
					.Sum(n => n.ValorPecas);
				// When the invoices carry no parts value at all, the check passes whether or not
				// XML is required. Otherwise only invoices with a positive parts value are
				// counted, and each of them needs an XML file id or a justification.
				if (valorPecasDasNotas == decimal.Zero)
					return true;

				var notas = this.verificacao.NotasFiscais
					.Where(n => n.ValorPecas > decimal.Zero)
					.ToList();
				int quantidadeDeNotas = notas.Count;
				int notasAtendidas = notas.Count(nf => nf.IdArquivoXml.HasValue || nf.JustificativasXml > 0);
				return this.verificacao.ExigeNotaFiscalEmXml && (quantidadeDeNotas != 0 && notasAtendidas == quantidadeDeNotas);
			}
		}
		public bool ErroXmls
		{ get { return this.verificacao.ExigeNotaFiscalEmXml && !this.XmlsOk; } }

		public bool RSEOk
		{
			get
			{
				int quantidadeDeNotas = this.verificacao.NotasFiscais.Count;
				int notasAtendidas = this.verificacao.NotasFiscais.Count(nf => nf.IdArquivoRSE.HasValue || nf.JustificativasRse > 0);
				// Unlike the PDF and XML checks, a single invoice with an RSE file or a
				// justification is enough. For example, 1 of 3 invoices meets it and the check
				// passes.
				return this.verificacao.ExigeRequisicaoDeServicoExterno && (quantidadeDeNotas != 0 && notasAtendidas > 0);
			}
		}
		public bool ErroRSE
		{ get { return this.verificacao.ExigeRequisicaoDeServicoExterno && !this.RSEOk; } }

		public bool ExigeNotaFiscalEmPdf
		{ get { return this.verificacao.ExigeNotaFiscalEmPdf; } }
		public bool ExigeNotaFiscalEmXml
		{ get { return this.verificacao.ExigeNotaFiscalEmXml; } }
		public bool ExigeRequisicaoDeServicoExterno
		{ get { return this.verificacao.ExigeRequisicaoDeServicoExterno; } }

		public string TextoJustificativas
		{ get { return this.verificacao.TextoJustificativas; } }
		public bool IsTextoJustificativasVisivel
		{ get { return !string.IsNullOrEmpty(this.verificacao.TextoJustificativas); } }


		public VerificacaoDeFaturavelViewModel(VerificacaoDeFaturavelDTO verificacao)
		{
			this.verificacao = verificacao;
			// The field initializer has already created the empty list, so these rows are added to
			// that instance.
			carregaDetalhes(verificacao);
		}

		private void carregaDetalhes(VerificacaoDeFaturavelDTO verificacao)
		{
			foreach (var nf in verificacao.NotasFiscais)
			{
				this.detalhes.AddItem(new Detalhe(nf));
			}
		}


		#region Detalhe
		public class Detalhe
		{
			private readonly VerificacaoDeFaturavelDTO.NotaFiscal nota;


			public int IdNota
			{ get { return this.nota.IdNota; } }
			public int NumeroDaNota
			{ get { return this.nota.NumeroDaNota; } }
			public DateTime? DataDeEntrada
			{ get { return this.nota.DataDeEntrada; } }
			public string NomeDoFornecedor
			{ get { return this.nota.NomeDoFornecedor; } }
			/// <summary>
			/// A new formatter is created on each read.
			/// </summary>
			public string CnpjDoFornecedor
			{ get { return new FormatadorDeCnpjCpf().Formata(this.nota.CnpjDoFornecedor); } }
			public decimal? ValorPecas
			{ get { return this.nota.ValorPecas > decimal.Zero ? (decimal?)this.nota.ValorPecas : null; } }
			public decimal? ValorServicos
			{ get { return this.nota.ValorServicos > decimal.Zero ? (decimal?)this.nota.ValorServicos : null; } }
			public int? IdArquivoPdf
			{ get { return this.nota.IdArquivoPdf; } }
			public int? IdArquivoXml
			{ get { return this.nota.IdArquivoXml; } }
			public int? IdArquivoRSE
			{ get { return this.nota.IdArquivoRSE; } }


			public Detalhe(VerificacaoDeFaturavelDTO.NotaFiscal nota)
			{
				this.nota = nota;
			}
		}
		#endregion // Detalhe
	}
}
