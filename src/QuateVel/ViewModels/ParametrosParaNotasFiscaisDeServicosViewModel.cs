/*
 * Edits the parameters used for service invoices (NFS-e) of a company: the municipal tax nature,
 * the ISS service and the municipality where the service is provided. Setters write into the
 * parameters DTO. The company, the municipality and the ISS service objects are resolved lazily
 * from caches and stored in fields. When an id changes, its setter clears the matching field, so
 * the next read looks the object up again for the new id. AplicaAlteracoes only validates and
 * closes the view; it makes no service call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Constants.VO;
using DataTransfer.DTO;
using Facilities.Caches;
using static Facilities.Caches.Cache;
using GRBase.viewModel;
using QuateVel.Interfaces;
using Infra.Type;
using Infra.UpdatingHelpers;
using Presentation.Infra.Lookup;

namespace QuateVel.ViewModels
{
	public class ParametrosParaNotasFiscaisDeServicosViewModel: VmBase
	{
		private readonly IParametrosParaNotasFiscaisDeServicosView view;
		private readonly ParametrosParaNotasFiscaisDeServicosDTO parametros;
		private EmpresaDTO empresa;
		private MunicipioDTO municipioDePrestacao;
		private ServicoISSDTO servicoISS;


		/// <summary>
		/// Reads the empresa field directly rather than the lazy Empresa property.
		/// </summary>
		public MunicipioNFSeVO MunicipioNFSe
		{ get { return MunicipioNFSeVO.Municipio(this.empresa.MunicipioNFSe); } }
		public string NomeDaEmpresa
		{ get { return Empresa.RazaoSocial; } }

		public int NaturezaTributacaoMunicipal
		{
			get { return parametros.NaturezaTributacaoMunicipal; }
			set
			{
				if (NaturezaTributacaoMunicipal == value)
					return;
				parametros.NaturezaTributacaoMunicipal = value;
				OnPropertyChanged();
			}
		}
		public int? IdServicoISS
		{
			get { return parametros.IdServicoISS; }
			set
			{
				if (Nullable.Equals(IdServicoISS, value))
					return;
				parametros.IdServicoISS = value;
				// Clearing the cached service makes ServicoISS run its cache lookup again for the
				// new id. Naming DescricaoDoServicoISS lets the bound description refresh.
				servicoISS = null;
				notify("DescricaoDoServicoISS");
				OnPropertyChanged();
			}
		}
		public int? IdMunicipioDePrestacao
		{
			get { return parametros.IdMunicipioDePrestacao; }
			set
			{
				if (Nullable.Equals(IdMunicipioDePrestacao, value))
					return;
				parametros.IdMunicipioDePrestacao = value;
				municipioDePrestacao = null;
				notify("NomeDoMunicipioDePrestacao");
				OnPropertyChanged();
			}
		}

		public string DescricaoDoServicoISS
		{ get { return ServicoISS?.Codigo + " - " + ServicoISS?.Descricao; } }
		public string NomeDoMunicipioDePrestacao
		{ get { return MunicipioDePrestacao?.Nome + " - " + MunicipioDePrestacao?.SiglaDoEstado; } }

		/// <summary>
		/// When the municipality has no platform, or MunicipioNFSe is null, the Curitiba platform's
		/// list is used as the fallback.
		/// </summary>
		public List<NaturezaTributacaoMunicipalVO> NaturezasTributacaoMunicipal
		{ get { return MunicipioNFSe?.Plataforma == null ? PlataformaNFSeVO.Curitiba.NaturezasDeTributacaoMunicipal : MunicipioNFSe.Plataforma.NaturezasDeTributacaoMunicipal; } }

		public ExtendedBindingList<LookupItem> ServicosISS
		{
			get
			{
				// Each read builds a new list from the cache. Binding code that keeps the previous
				// instance will not see later cache contents.
				var items = new LookupItemsFactory()
					.Cria(CacheLocal.ServicosISS);
				return new ExtendedBindingList<LookupItem>(items);
			}
		}
		public ExtendedBindingList<LookupItem> Municipios
		{
			get
			{
				var items = new LookupItemsFactory()
					.Cria(MunicipioCache.Municipios);
				return new ExtendedBindingList<LookupItem>(items);
			}
		}

		public EmpresaDTO Empresa
		{ get { return empresa ?? (empresa = EmpresaCache.Consulta(this.parametros.IdEmpresa)); } }

		public MunicipioDTO MunicipioDePrestacao
		{ get { return this.municipioDePrestacao ?? (this.municipioDePrestacao = MunicipioCache.Consulta(this.parametros.IdMunicipioDePrestacao)); } }

		public ServicoISSDTO ServicoISS
		{ get { return this.servicoISS ?? (this.servicoISS = CacheLocal.ServicosISS.FirstOrDefault(s => s.Id == this.parametros.IdServicoISS)); } }


		public ParametrosParaNotasFiscaisDeServicosViewModel(IParametrosParaNotasFiscaisDeServicosView view, ParametrosParaNotasFiscaisDeServicosDTO parametros, EmpresaDTO empresa)
		{
			this.view = view;
			this.parametros = parametros;
			this.empresa = empresa;
		}

		public void AplicaAlteracoes()
		{
			try
			{
				// The edited values are already in the DTO, so passing validation is enough to
				// close with true.
				this.valida();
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
			var sb = new System.Text.StringBuilder();

			if (this.parametros.NaturezaTributacaoMunicipal == 0)
				sb.AppendLine("Tributação ISS não informada!");
			// A null id and an id of 0 are both treated as not chosen. Each failed check adds its
			// own line, so one exception message can list both errors.
			if ((this.parametros.IdServicoISS ?? 0) == 0)
				sb.AppendLine("Código da atividade não informamdo!");

			if (sb.Length > 0)
				throw new Exception(sb.ToString());
		}
	}
}
