/*
 * Backs the screen that edits or displays a service invoice (NFSe), keeping the note DTO as the
 * working copy that every bound property reads from and writes to. The NFSe platform is derived
 * from the company's municipality and decides which fields are shown or enabled and which ISS
 * services are offered. Setters that change amounts, client, due date or tax nature re-run the
 * calculator's retention-base step and then CalculaNota, so totals and tax lines stay in step with
 * the edit. The constructor loads the lookup lists unless the screen is in consultation mode.
 * Apresenta must then be called to bind the view. Salva validates the note, posts it to the REST
 * service, copies the server-assigned fields back, stores user preferences and closes the view.
 */
using Constants.VO;
using DataTransfer.DTO;
using Domain.entity;
using Domain.selectable;
using Facilities.Caches;
using Facilities.classes;
using GRBase.viewModel;
using GRNFSe.Dominio.NotaFiscal;
using QuateVel.Calculators;
using QuateVel.Factory;
using QuateVel.Interfaces;
using QuateVel.Validators;
using Infra.Type;
using Presentation.Infra.Lookup;
using System;
using System.Collections.Generic;
using System.Linq;
using WebserviceClients.Rest;
using WebserviceClients.Services;
using Infra.TypeExtension;

namespace QuateVel.ViewModels
{
	/// <summary>
	/// Raises change notifications itself. Derived values such as totals and client fields are
	/// refreshed with explicit notify(nameof(...)) calls, because they change as a side effect of
	/// other setters.
	/// </summary>
	public class NotaFiscalDeServicosViewModel : VmBase
	{
		private readonly INotaFiscalDeServicosView view;

		#region MEMORY CONTROL

		/// <summary>
		/// Lazily filled caches for lookups keyed by ids. Each setter that changes the matching id
		/// clears its field to null, so the next getter access queries again for the new id.
		/// </summary>
		private ClienteFornecedorDTO cliente;
		private ServicoISSDTO servicoISS;
		private MunicipioDTO municipioDePrestacao;
		/// <summary>
		/// Only backs its own property and is never copied into Nota. The note's municipality name
		/// is set through IdMunicipioDePrestacao instead.
		/// </summary>
		private string nomeDoMunicipioDePrestacaoDoServico;

		#endregion

		/// <summary>
		/// When true, the constructor skips loading lookups, CalculaNota and Salva do nothing, and
		/// Apresenta puts the view into read-only mode.
		/// </summary>
		public bool ModoConsulta { get; }

		public PlataformaNFSeVO Plataforma
		{
			get
			{
				// Resolved again on every access from the company's NFSe municipality. It is null
				// when no platform is found, and that null is what IsEmissaoManual treats as
				// manual issuance.
				return MunicipioNFSeVO.Municipio(Empresa.MunicipioNFSe)?.Plataforma;
			}
		}

		public bool IsCustomizacaoFrotas => Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("JMK_CUSTOMIZACAO_COMPRAS");

		/// <summary>
		/// Platforms are matched by Nome rather than by reference, so a separately built instance
		/// with the same name still counts.
		/// </summary>
		public bool IsPlataformaNFSeCuritiba => Plataforma != null && Plataforma.Nome == PlataformaNFSeVO.Curitiba.Nome;

		public bool IsPlataformaNFSeElotech => Plataforma != null && Plataforma.Nome == PlataformaNFSeVO.Elotech.Nome;

		public bool IsPlataformaNFSeIpm => Plataforma != null && Plataforma.Nome == PlataformaNFSeVO.Ipm.Nome;

		public bool IsPlataformaNFSeSonner => Plataforma != null && Plataforma.Nome == PlataformaNFSeVO.Sonner.Nome;

		public bool IsPlataformaNFSeGif => Plataforma != null && Plataforma.Nome == PlataformaNFSeVO.Gif.Nome;
		
		public bool IsPlataformaNFSeBethaSistemas => Plataforma != null && Plataforma.Nome == PlataformaNFSeVO.BethaSistemas.Nome;

		public bool IsEmissaoManual => Plataforma == null;

		public bool IsSerieVisivel => IsPlataformaNFSeGif || IsEmissaoManual;

		public bool IsDescricaoResumidaVisivel => IsPlataformaNFSeGif;

		public bool IsReembolsoVisivel => IsPlataformaNFSeGif;

		public bool IsNaturezaTributacaoMunicipalVisivel => !IsPlataformaNFSeGif;

		public bool IsValorDescontoCondicionadoVisivel => !IsPlataformaNFSeGif;

		public bool IsNumeroDaNotaHabilitado => IsEmissaoManual;

		/// <summary>
		/// The series stays editable in manual issuance, or on a platform while the note has no
		/// number yet (NumeroDaNota of 0).
		/// </summary>
		public bool IsSerieHabilitada => IsEmissaoManual || Nota.NumeroDaNota == 0;

		public bool IsDataDeEmissaoHabilitada => Login.PodeAcessar(1140);

		public bool IsDataDeReferenciaHabilitada => Login.PodeAcessar(1140);

		public bool IsDataDeReferenciaVisivel => IsPlataformaNFSeGif;
		
		public bool IsCodigoDeVerificacaoHabilitado => IsEmissaoManual;
		
		public NotaFiscalDeServicosDTO Nota { get; }

		public ContaContabilDTO ContaContabilReceitasGestaoDeFrotas => Cache.ContaContabilCache.ConsultaContaParametrizada("CONTA_CONTABIL_RECEITAS_GESTAO_DE_FROTAS");

		public EmpresaDTO Empresa { get; }

		public string DataDeEmissao
		{
			// DateTime.MinValue stands for "not set" and is shown as an empty string.
			get => Nota.DataDeEmissao == DateTime.MinValue ? string.Empty : Nota.DataDeEmissao.ToString("dd/MM/yyyy");
			set
			{
				// Comparing with the getter's formatted text stops a write-back of identical text
				// from resetting the reference date below.
				if (string.Equals(DataDeEmissao, value, StringComparison.Ordinal)) return;
				Nota.DataDeEmissao = value.FormatAndParse();
				// Every change of emission date overwrites any reference date entered by hand with
				// the new emission date.
				Nota.DataDeReferencia = Nota.DataDeEmissao;
				notify(nameof(DataDeReferencia));
				notify();
			}
		}

		public string DataDeReferencia
		{
			get => !Nota.DataDeReferencia.HasValue ? string.Empty : Nota.DataDeReferencia.Value.ToString("dd/MM/yyyy");
			set
			{
				if (string.Equals(DataDeReferencia, value, StringComparison.Ordinal)) return;
				// An unparseable or empty value is handed to ParseNull, so the reference date can
				// be cleared, unlike the emission date.
				Nota.DataDeReferencia = value.ParseNull();
				notify();
			}
		}
		
		public string CodigoDeVerificacao
		{
			get => Nota.CodigoDeVerificacao;
			set
			{
				if (string.Equals(CodigoDeVerificacao, value, StringComparison.Ordinal)) return;
				Nota.CodigoDeVerificacao = value;
				notify();
			}
		}

		public decimal ValorMinimoRetencaoPisCofinsCsll => Cache.ParametroDeSistemaCache.ValorDeParametroAsDecimal("VALOR_MINIMO_RETENCAO_PIS_COFINS_CSLL");

		public int? NaturezaTributacaoMunicipal
		{
			get => Nota.NaturezaTributacaoMunicipal;
			set
			{
				if (NaturezaTributacaoMunicipal == value) return;
				Nota.NaturezaTributacaoMunicipal = value;
				// Tax nature value 3 removes the ISS tax line. Any other value, including null,
				// adds ISS if it is missing, and only then are retentions and totals recalculated
				// over the new tax list.
				if (Nota.NaturezaTributacaoMunicipal == 3) removeISS(); else acrescentaISS();
				Calculator.CalculaBaseDasRetencoes(Plataforma, Nota, ValorMinimoRetencaoPisCofinsCsll);
				CalculaNota();
				notify();
			}
		}

		public ContaContabilDTO ContaDeReembolsoFrotas
		{
			get
			{
				// A client id of 0 means no client is chosen. Otherwise the first integration
				// origin for that client supplies the debit account, and a missing origin yields
				// null.
				if(Nota.IdCliente == 0) return null;
				var origem = CacheLocal.OrigensDeIntegracao.FirstOrDefault(o => o.IdCliente == Nota.IdCliente);
				return origem == null ? null : Cache.ContaContabilCache.ConsultaContaPorId(origem.IdContaDebito);
			}
		}

		public string NomeDoMunicipioDePrestacaoDoServico
		{
			get => nomeDoMunicipioDePrestacaoDoServico;
			set
			{
				if(string.Equals(nomeDoMunicipioDePrestacaoDoServico, value, StringComparison.Ordinal)) return;
				nomeDoMunicipioDePrestacaoDoServico = value;
				notify();
			}
		}

		public string CodigoEDescricaoDoServicoISS
		{
			get
			{
				return Nota.CodigoDoServicoISS + " - " + Nota.DescricaoDoServicoISS.Truncate(80);
			}
		}

		public string NomeDaEmpresa => Nota.NomeDaEmpresa;

		public List<UnidadeDeNegocioDTO> UnidadesDeNegocio => Cache.UnidadeDeNegocioCache.UnidadesFilhasAtivas;

		#region PROPRIEDADES PARA AMARRAÇÃO COM TELA

		#region INFORMAÇÕES GERAIS

		#region INFORMAÇÕES DO CLIENTE

		public int IdCliente
		{
			get => Nota.IdCliente;
			set
			{
				if(IdCliente == value) return;
				// Clearing the cached client before assigning the id makes the Cliente getter
				// below load the new client. If the lookup finds nothing, every copied field
				// becomes null and ClientePessoaJuridica becomes false.
				cliente = null;
				Nota.IdCliente = value;
				Nota.NumeroDoEnderecoDoCliente = Cliente?.Numero;
				Nota.NomeFantasiaDoCliente = Cliente?.NomeFantasia;
				Nota.NomeDoCliente = Cliente?.Nome;
				Nota.MunicipioDoCliente = Cliente?.Municipio?.Nome;
				Nota.InscricaoMunicipalDoCliente = Cliente?.InscricaoMunicipal;
				Nota.InscricaoEstadualDoCliente = Cliente?.InscricaoEstadual;
				Nota.EstadoDoCliente = Cliente?.Municipio?.SiglaDoEstado;
				Nota.EnderecoDoCliente = Cliente?.Logradouro;
				Nota.ComplementoDoEnderecoDoCliente = Cliente?.Complemento;
				Nota.CodigoTomDoMunicipioDoCliente = Cliente?.Municipio?.CodigoTom;
				Nota.CodigoDoIbgeDoMunicipioDoCliente = Cliente?.Municipio?.CodigoIBGE;
				Nota.ClientePessoaJuridica = Cliente?.Juridica ?? false;
				Nota.CepDoCliente = Cliente?.Cep;
				Nota.BairroDoCliente = Cliente?.Bairro;
				// Only one of CNPJ and CPF is filled, chosen by the client's Juridica flag; the
				// other is set to an empty string.
				Nota.CnpjDoCliente = Cliente != null && Cliente.Juridica ? Cliente.Cnpj.Formatted("##.###.###/####-##") : string.Empty;
				Nota.CpfDoCliente = Cliente != null && !Cliente.Juridica ? Cliente.Cpf.Formatted("###.###.###-##") : string.Empty;
				// The e-mail is stored only for clients with automatic NFSe sending, and is
				// otherwise null.
				Nota.EmailDoCliente = Cliente != null && Cliente.IsEnvioAutomaticoNFSe ? Cliente.Email : null;

				notify(nameof(NomeDoCliente));
				notify(nameof(NomeFantasiaDoCliente));
				notify(nameof(EnderecoCompletoDoCliente));
				notify(nameof(MunicipioDoCliente));
				notify(nameof(CnpjCpfDoCliente));
				notify(nameof(InscricaoEstadualDoCliente));
				notify(nameof(InscricaoMunicipalDoCliente));
				
				// Recalculation runs after all client fields are copied into Nota, so the
				// calculator works on the new client's data.
				Calculator.CalculaBaseDasRetencoes(Plataforma, Nota, ValorMinimoRetencaoPisCofinsCsll);
				CalculaNota();
				// With the fleet customization on, the first revenue line is moved to the client's
				// reimbursement account and its business unit is cleared. ResetBindings then makes
				// the grid show the changed line.
				if (IsCustomizacaoFrotas)
				{
					var receita = Nota.Receitas.FirstOrDefault();
					if (receita != null)
					{
						var contaContabil = ContaDeReembolsoFrotas;
						if (contaContabil != null)
						{
							receita.IdContaContabil = contaContabil.Id;
							receita.CodigoReduzidoDaContaContabil = contaContabil.CodigoReduzido;
							receita.NomeDaContaContabil = $"{contaContabil.CodigoReduzido} - {contaContabil.Nome}";
							receita.IdUnidadeDeNegocio = null;
							receita.NomeDaUnidadeDeNegocio = null;
							Nota.Receitas.ResetBindings();
						}
					}
				}
				notify();
			}
		}

		/// <summary>
		/// Unlike its neighbours, this reads the cached client rather than the copy stored in Nota.
		/// </summary>
		public string NomeDoCliente => Cliente?.Nome;

		public string NomeFantasiaDoCliente => Nota.NomeFantasiaDoCliente;

		public string EnderecoCompletoDoCliente => Nota.EnderecoCompletoDoCliente;

		public string MunicipioDoCliente => Nota.MunicipioDoCliente;

		public string CnpjCpfDoCliente => Nota.CnpjCpfDoCliente;

		public string InscricaoEstadualDoCliente => Nota.InscricaoEstadualDoCliente;

		public string InscricaoMunicipalDoCliente => Nota.InscricaoMunicipalDoCliente;

		#endregion

		#region INFORMAÇÕES DO PRESTADOR | SERVIÇO

		public int? IdServicoISS
		{
			get => Nota.IdServicoISS;
			set
			{
				if (IdServicoISS == value) return;
				servicoISS = null;
				// The id is assigned first so the ServicoISS getter can find the service, and then
				// assigned again from the found service. For example, an id absent from
				// CacheLocal.ServicosISS ends up as null, with code and description null too.
				Nota.IdServicoISS = value;
				Nota.IdServicoISS = ServicoISS?.Id;
				Nota.CodigoCnae = ServicoISS?.CodigoCnae;
				Nota.CodigoDoServicoISS = ServicoISS?.Codigo;
				Nota.CodigoMunicipalDoServico = ServicoISS?.CodigoMunicipal;
				Nota.DescricaoDoServicoISS = ServicoISS?.Descricao;
				notify(nameof(CodigoEDescricaoDoServicoISS));
				notify();
			}
		}

		public int IdMunicipioDePrestacao
		{
			// Backed by a private field and not by Nota. Nota keeps only the IBGE code, the TOM
			// code and the display name of the municipality.
			get => idMunicipioDePrestacao;
			set
			{
				if(idMunicipioDePrestacao == value) return;
				municipioDePrestacao = null;
				idMunicipioDePrestacao = value;
				notify(nameof(MunicipioDePrestacao));
				notify();
				Nota.CodigoDoIbgeDoMunicipioDePrestacao = MunicipioDePrestacao?.CodigoIBGE;
				Nota.CodigoTomDoMunicipioDePrestacao = MunicipioDePrestacao?.CodigoTom;
				// Stored as name plus " - " plus state abbreviation, or null when no municipality
				// matches the id.
				Nota.NomeDoMunicipioDePrestacao = MunicipioDePrestacao == null ? null : MunicipioDePrestacao.Nome + " - " + MunicipioDePrestacao.SiglaDoEstado;
			}
		}

		public string NomeDoMunicipioDePrestacao => Nota.NomeDoMunicipioDePrestacao;

		public int NumeroDaNota
		{
			get => Nota.NumeroDaNota;
			set
			{
				if (NumeroDaNota == value) return;
				Nota.NumeroDaNota = value;
				notify();
			}
		}

		public string Serie
		{
			get => Nota.Serie;
			set
			{
				if (string.Equals(Serie, value, StringComparison.Ordinal)) return;
				// Input is trimmed and uppercased, so " a1 " is stored as "A1".
				Nota.Serie = value?.Trim().ToUpper();
				notify();
			}
		}

		public string DiscriminacaoDosServicos
		{
			get => Nota.DiscriminacaoDosServicos;
			set
			{
				if (string.Equals(DiscriminacaoDosServicos, value, StringComparison.Ordinal)) return;
				Nota.DiscriminacaoDosServicos = value;
				notify();
			}
		}
		
		public string DescricaoResumida
		{
			get => Nota.DescricaoResumida;
			set
			{
				if(string.Equals(DescricaoResumida, value, StringComparison.Ordinal)) return;
				Nota.DescricaoResumida = value;
				notify();
			}
		}

		#endregion

		#endregion

		#region ITENS DA NFSe

		public string DataDeVencimento
		{
			get => Nota.DataDeVencimento == null ? string.Empty : Nota.DataDeVencimento.Value.ToString("dd/MM/yyyy");
			set
			{
				if (string.Equals(DataDeVencimento, value, StringComparison.Ordinal)) return;
				Nota.DataDeVencimento = value.ParseNull();
				// Lifted comparisons with a null date are false, so clearing the due date skips
				// recalculation but still notifies the view.
				if (Nota.DataDeVencimento > DateTime.MinValue && Nota.DataDeVencimento < DateTime.MaxValue)
				{
					Calculator.CalculaBaseDasRetencoes(Plataforma, Nota, ValorMinimoRetencaoPisCofinsCsll);
					CalculaNota();
				}
				notify();
			}
		}

		public decimal ValorTotalDosServicos
		{
			get => Nota.ValorTotalDosServicos;
			set
			{
				if (decimal.Equals(ValorTotalDosServicos, value)) return;
				// Evaluated before the total is assigned, so it sees the old value. A first change
				// from 0 to 150, with no line on the fleet revenue account, creates one revenue
				// line of 150. A later change to 200 creates nothing, because the old total is no
				// longer zero.
				var deveCriarReceitaGestaoDeFrotas = IsCustomizacaoFrotas && Nota.ValorTotalDosServicos == decimal.Zero && value > decimal.Zero && Nota.Receitas.All(r => r.IdContaContabil != (ContaContabilReceitasGestaoDeFrotas?.Id ?? 0));
				Nota.ValorTotalDosServicos = value;
				if(deveCriarReceitaGestaoDeFrotas) criaReceitaGestaoDeFrotas();
				Calculator.CalculaBaseDasRetencoes(Plataforma, Nota, ValorMinimoRetencaoPisCofinsCsll);
				CalculaNota();
				notify();
			}
		}

		public decimal ValorDeducoes
		{
			get => Nota.ValorDeducoes;
			set
			{
				if (decimal.Equals(ValorDeducoes, value)) return;
				Nota.ValorDeducoes = value;
				Calculator.CalculaBaseDasRetencoes(Plataforma, Nota, ValorMinimoRetencaoPisCofinsCsll);
				CalculaNota();
				notify();
			}
		}

		public decimal ValorDescontoIncondicionado
		{
			get => Nota.ValorDescontoIncondicionado;
			set
			{
				if (decimal.Equals(ValorDescontoIncondicionado, value)) return;
				Nota.ValorDescontoIncondicionado = value;
				Calculator.CalculaBaseDasRetencoes(Plataforma, Nota, ValorMinimoRetencaoPisCofinsCsll);
				CalculaNota();
				notify();
			}
		}

		public decimal ValorDescontoCondicionado
		{
			get => Nota.ValorDescontoCondicionado;
			set
			{
				if(decimal.Equals(ValorDescontoCondicionado, value)) return;
				Nota.ValorDescontoCondicionado = value;
				Calculator.CalculaBaseDasRetencoes(Plataforma, Nota, ValorMinimoRetencaoPisCofinsCsll);
				CalculaNota();
				notify();
			}
		}

		/// <summary>
		/// These totals are read-only here. CalculaNota and EditaReembolsos notify them after
		/// recalculating.
		/// </summary>
		public decimal ValorDoReembolso => Nota.ValorDoReembolso;

		public decimal ValorTotalDaNota => Nota.ValorTotalDaNota;

		public decimal ValorImpostosRetidos => Nota.ValorImpostosRetidos;

		public decimal ValorTotalLiquido => Nota.ValorTotalLiquido;

		#endregion

		#region DATASOURCES

		/// <summary>
		/// Manual issuance, with no platform, falls back to the Curitiba list of tax natures.
		/// </summary>
		public List<NaturezaTributacaoMunicipalVO> NaturezasTributacaoMunicipal => 
			Plataforma == null ?
				PlataformaNFSeVO.Curitiba.NaturezasDeTributacaoMunicipal :
				Plataforma.NaturezasDeTributacaoMunicipal;

		public List<Servico> Servicos => CacheLocal.Servicos;

		public List<ContaContabilDTO> ContasDeReceita
		{
			get
			{
				var lista = Cache.ContaContabilCache.ContasDeReceita;
				if(IsCustomizacaoFrotas)
				{
					var contaContabil = ContaDeReembolsoFrotas;
					// The client's reimbursement account is added to the list taken from the
					// cache, and only under the fleet customization.
					if (contaContabil != null) lista.Add(contaContabil);
				}
				return lista;
			}
		}

		public ExtendedBindingList<LookupItem> Clientes { get; } = new ExtendedBindingList<LookupItem>();

		public ExtendedBindingList<LookupItem> ServicosISS { get; } = new ExtendedBindingList<LookupItem>();

		public ExtendedBindingList<LookupItem> Municipios { get; } = new ExtendedBindingList<LookupItem>();

		#endregion

		#endregion

		public ClienteFornecedorDTO Cliente
		{
			get
			{
				// A null result is not cached, so a client missing from the cache is looked up
				// again on every access.
				if (cliente != null) return cliente;
				cliente = Cache.ClienteFornecedorCache.Consulta(Nota.IdCliente);
				return cliente;
			}
		}

		public ServicoISSDTO ServicoISS
		{
			get
			{
				// The first service with the note's id in the local cache is remembered until
				// IdServicoISS changes.
				return servicoISS ?? (servicoISS = CacheLocal.ServicosISS.FirstOrDefault(s => s.Id == Nota.IdServicoISS));
			}
		}

		private int idMunicipioDePrestacao;

		public MunicipioDTO MunicipioDePrestacao => municipioDePrestacao ?? (municipioDePrestacao = Cache.MunicipioCache.Consulta(idMunicipioDePrestacao));

		public NotaFiscalDeServicosCalculator Calculator { get; } = new NotaFiscalDeServicosCalculator();

		#region MÉTODOS PÚBLICOS

		/// <summary>
		/// In consultation mode it returns before the lookups load and before the municipality is
		/// resolved, so idMunicipioDePrestacao stays 0.
		/// </summary>
		public NotaFiscalDeServicosViewModel(INotaFiscalDeServicosView view,NotaFiscalDeServicosDTO nota, EmpresaDTO empresa, bool modoConsulta)
		{
			this.view = view;
			Nota = nota;
			Empresa = empresa;
			ModoConsulta = modoConsulta;
			if (modoConsulta) return;
			carregaClientes();
			carregaMunicipios();
			carregaServicosISS();
			// Sets the backing fields directly rather than through IdMunicipioDePrestacao. The
			// setter would rewrite the note's municipality fields and raise notifications while
			// the screen is still loading.
			municipioDePrestacao = Cache.MunicipioCache.ConsultaPeloCodigoDoIBGE(Nota.CodigoDoIbgeDoMunicipioDePrestacao);
			idMunicipioDePrestacao = municipioDePrestacao?.Id ?? 0;
		}

		public void Apresenta()
		{
			// Data sources are assigned before bindings so bound controls find their lists, and
			// consultation mode is applied last, over the bound controls.
			view.AtribuiDataSources();
			view.AtribuiDataBindings();
			if (ModoConsulta) view.AplicaModoConsulta();
		}

		public void EditaReembolsos()
		{
			// The user edits clones, so cancelling the dialog leaves the note's reimbursements
			// untouched.
			var clones = Nota.ClonaReembolsos();
			var ok = view.EditaReembolsos(clones, false);
			if(!ok) return;
			Nota.Reembolsos = clones;
			// The reimbursement total is the sum of each entry's ValorLiquido, and it must be set
			// before the note total is recalculated from it.
			Nota.ValorDoReembolso = Nota.Reembolsos.Sum(r => r.ValorLiquido);
			CalculaValorTotalDaNota();
			CalculaNota();
			notify(nameof(ValorDoReembolso));
			notify(nameof(ValorTotalDaNota));
			notify(nameof(ValorImpostosRetidos));
			notify(nameof(ValorTotalLiquido));
		}

		public void Salva()
		{
			try
			{
				// The return still passes through finally, which resets the cursor and calls
				// CalculaNota, a no-op in this mode.
				if(ModoConsulta) return;
				// Any exception raised by validation, the post or the preference writes is caught
				// below and shown. In that case the view is not closed.
				new NotaFiscalDeServicosValidator().Valida(Nota, Empresa);
				var imposto = Nota.Impostos.FirstOrDefault(i => i.IsTotal);
				// The total tax line is taken out before the note is sent. The CalculaNota in
				// finally then runs again over the remaining tax lines.
				if (imposto != null) Nota.Impostos.Remove(imposto);
				view.showWaitCursor();
				#region SALVAMENTO DOS DADOS ATRAVÉS DO WEBSERVICE
				var notaFiscalDeServicosDTO = RestClient.Post<NotaFiscalDeServicosDTO>("ServicosAPI/NotasFiscaisDeServicos/SalvaNota", Nota);
				// Only fields assigned by the server are copied back. The rest of Nota is kept as
				// edited.
				Nota.Id = notaFiscalDeServicosDTO.Id;
				Nota.TimeStamp = notaFiscalDeServicosDTO.TimeStamp;
				Nota.NumeroDoRPS = notaFiscalDeServicosDTO.NumeroDoRPS;
				Nota.NumeroDaNota = notaFiscalDeServicosDTO.NumeroDaNota;
				Nota.ChaveDeAcesso = notaFiscalDeServicosDTO.ChaveDeAcesso;
				Nota.Itens = notaFiscalDeServicosDTO.Itens;
				view.showDefaultCursor();
				#endregion
				#region POPULA DADOS CACHEADOS
				RecentData.NotaFiscalDeServicos = notaFiscalDeServicosDTO;
				if (notaFiscalDeServicosDTO.IdCfop != null) Login.SetPreferencia("CFOP", notaFiscalDeServicosDTO.IdCfop);
				Login.SetPreferencia("MODO_DE_DESCRICAO_DOS_SERVICOS", notaFiscalDeServicosDTO.ModoDeDescricaoDosServicos);
				// A null service on the saved note keeps the current preference rather than
				// overwriting it.
				Login.SetPreferencia("ID_SERVICO_ISS", notaFiscalDeServicosDTO.IdServicoISS ?? Login.GetPreferenciaAsInt("ID_SERVICO_ISS", 0));
				Login.SetPreferencia("ID_CONTA_DE_RECEITA", notaFiscalDeServicosDTO.Receitas.First().IdContaContabil);
				var preferenciaIdUnidadeDeNegocio = notaFiscalDeServicosDTO.Receitas.First().IdUnidadeDeNegocio;
				// The business-unit preference is written only when the first revenue line has a
				// unit.
				if (preferenciaIdUnidadeDeNegocio != null) Login.SetPreferencia("ID_UNIDADE_DE_NEGOCIO", notaFiscalDeServicosDTO.Receitas.First().IdUnidadeDeNegocio);
				#endregion
				view.Fecha(true);
			}
			catch (Exception ex)
			{
				view.showMessage(ex);
			}
			finally
			{
				view.showDefaultCursor();
				CalculaNota();
			}
		}

		public void CalculaValorTotalDosServicos()
		{
			// Recomputes the services total from the note and notifies only that property.
			// Dependent totals are left to CalculaNota.
			Calculator.CalculaValorTotalDosServicos(Nota);
			notify(nameof(ValorTotalDosServicos));
		}

		public void CalculaValorTotalDaNota()
		{
			Calculator.CalculaValorTotalDaNota(Nota);
			notify(nameof(ValorTotalDaNota));
		}

		/// <summary>
		/// Does nothing in consultation mode. ResetBindings refreshes the revenue and tax grids,
		/// whose rows the calculator changes in place.
		/// </summary>
		public void CalculaNota()
		{
			if(ModoConsulta) return;
			Calculator.CalculaNota(Plataforma, Nota);
			Nota.Receitas.ResetBindings();
			Nota.Impostos.ResetBindings();
			notify(nameof(ValorTotalDaNota));
			notify(nameof(ValorImpostosRetidos));
			notify(nameof(ValorTotalLiquido));
		}

		public void GeraDiscriminacaoDosServicos()
		{
			try
			{
				// Does nothing when the note has no items. Every return inside try still passes
				// through finally, which restores the cursor.
				if (Nota.Itens == null || !Nota.Itens.Any()) return;
				#region VERIFICA SE O SISTEMA FOI CUSTOMIZADO PARA CONTROLAR FATURAMENTO POR EMPENHO
				var foiCustomizado = Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("JMK_FATURAMENTO_POR_EMPENHO");
				#endregion
				// Without the commitment-billing parameter, the description is built from the
				// items alone.
				if (!foiCustomizado)
				{
					Nota.DiscriminacaoDosServicos = new DiscriminacaoDeServicosFactory().CriaDiscriminacao(Nota.Itens);
					notify(nameof(DiscriminacaoDosServicos));
					return;
				}
				view.showWaitCursor();
				var codigos = Nota.Itens.Where(i => i.IdFaturavel.HasValue).Select(i => i.IdFaturavel.Value).ToList();
				// Only items with a billable id are sent to the service. With none, an empty list
				// is used and no request is made.
				var faturaveis = codigos.Any() ? Servicos2.ListaFaturaveisIdentificados(Login.SessionId, codigos) : new List<FaturavelDTO>();
				var lista = Cache.ModeloDeDocumentoCache.Lista("NOTA FISCAL DE SERVIÇOS");
				// When no document template exists, the plain item-based description is used even
				// with the parameter on.
				if (!lista.Any())
				{
					Nota.DiscriminacaoDosServicos = new DiscriminacaoDeServicosFactory().CriaDiscriminacao(Nota.Itens);
					notify(nameof(DiscriminacaoDosServicos));
					return;
				}
				var selectableList = new ExtendedSelectableListFactory().Create(lista, null);
				var selectableItem = view.SelecionaItem("Selecione um modelo para " + Cliente.Nome, selectableList);
				// Cancelling the template choice leaves the current description unchanged.
				if (selectableItem == null) return;
				var modelo = Cache.ModeloDeDocumentoCache.Consulta(selectableItem.Id);
				Nota.DiscriminacaoDosServicos = new DiscriminacaoDeServicosFactory().CriaDiscriminacao(Nota, Cliente, faturaveis, modelo);
				notify(nameof(DiscriminacaoDosServicos));
			}
			catch (Exception ex)
			{
				view.showMessage(ex);
			}
			finally
			{
				view.showDefaultCursor();
			}
		}

		#endregion

		#region MÉTODOS PRIVADOS

		private void carregaClientes()
		{
			try
			{
				view.showWaitCursor();
				// List-change events are suspended during the bulk load, and a single
				// ResetBindings refreshes bound controls once at the end.
				Clientes.RaiseListChangedEvents = false;
				Clientes.ClearAll();
				var clientes = Cache.ClienteFornecedorCache.ClientesAtivos;
				foreach(var cliente in clientes)
				{
					Clientes.AddItem(new LookupItem(cliente.Id, cliente.Nome + " - " + cliente.NomeFantasia, cliente));
				}
				Clientes.RaiseListChangedEvents = true;
				Clientes.ResetBindings();
			}
			catch(Exception ex)
			{
				view.showMessage(ex);
			}
			finally
			{
				view.showDefaultCursor();
			}
		}

		private void carregaServicosISS()
		{
			try
			{
				view.showWaitCursor();
				ServicosISS.RaiseListChangedEvents = false;
				ServicosISS.ClearAll();
				var lista = servicosISSDaPlataforma();
				// Items are ordered by formatted code so the lookup lists services in code order.
				foreach (var servico in lista.OrderBy(s => s.CodigoFormatado))
				{
					ServicosISS.AddItem(new LookupItem(servico.Id, servico.Caption, servico));
				}
				ServicosISS.RaiseListChangedEvents = true;
				ServicosISS.ResetBindings();
			}
			catch (Exception ex)
			{
				view.showMessage(ex);
			}
			finally
			{
				view.showDefaultCursor();
			}
		}

		private void carregaMunicipios()
		{
			try
			{
				view.showWaitCursor();
				Municipios.RaiseListChangedEvents = false;
				Municipios.ClearAll();
				foreach (var municipio in Cache.MunicipioCache.Municipios)
				{
					Municipios.AddItem(new LookupItem(municipio.Id, municipio.NomeESiglaDoEstado, municipio));
				}
				Municipios.RaiseListChangedEvents = true;
				Municipios.ResetBindings();
			}
			catch (Exception ex)
			{
				view.showMessage(ex);
			}
			finally
			{
				view.showDefaultCursor();
			}
		}

		private IEnumerable<ServicoISSDTO> servicosISSDaPlataforma()
		{
			if (IsPlataformaNFSeCuritiba) return CacheLocal.ServicosISS;
			if (IsPlataformaNFSeElotech) return CacheLocal.ServicosISS;
			if (IsPlataformaNFSeSonner) return CacheLocal.ServicosISS;
			// IPM offers only services with a CNAE code and GIF only those with a municipal code.
			// Every other case, including manual issuance, gets the full cached list.
			if (IsPlataformaNFSeIpm) return CacheLocal.ServicosISS.Where(s => s.CodigoCnae != null);
			if(IsPlataformaNFSeGif) return CacheLocal.ServicosISS.Where(s => s.CodigoMunicipal != null);
			if(IsPlataformaNFSeBethaSistemas) return CacheLocal.ServicosISS;
			return CacheLocal.ServicosISS;
		}

		private void removeISS()
		{
			// Removes only the first tax line named ISS. When no ISS line exists, the list is left
			// as it is.
			var imposto = Nota.Impostos.Where(i => i.NomeDoImposto == "ISS").FirstOrDefault();
			if (imposto == null) return;
			Nota.Impostos.Remove(imposto);
		}

		private void acrescentaISS()
		{
			// Adding is skipped when an ISS line already exists, so repeated calls never add a
			// second one.
			var existe = Nota.Impostos.Where(i => i.NomeDoImposto == "ISS").FirstOrDefault() != null;
			if (existe) return;
			// The company's taxes are fetched from the service on each call that gets past the
			// check above.
			var impostos = ContabilidadeGerencial2.ListaImpostos(Login.SessionId, Nota.IdEmpresa);
			var imposto = impostos.FirstOrDefault(i => i.Nome == "ISS");
			if (imposto == null) return;
			// An inactive ISS, or one whose rate and retention are both zero, adds no line.
			if (!imposto.Ativo || (imposto.Aliquota == decimal.Zero && imposto.Retencao == decimal.Zero)) return;
			var notaFiscalDeServicosDtoImposto = new NotaFiscalDeServicosDTO.Imposto
			{
				TipoDeNota = "Serviços",
				IdImposto = imposto.Id,
				NomeDoImposto = imposto.Nome,
				Aliquota = imposto.Aliquota,
				PercentagemRetencao = imposto.Retencao,
				ValorMinimoRetencao = imposto.ValorMinimoRetencao,
				AliquotaFormacaoDePreco = imposto.AliquotaFormacaoDePreco
			};
			var existeTotal = Nota.Impostos.Any(i => i.IsTotal);
			// When a total line exists, the new line goes at Count - 1, just before the last
			// entry, so a total line kept at the end stays last.
			if (existeTotal) Nota.Impostos.Insert(Nota.Impostos.Count - 1, notaFiscalDeServicosDtoImposto); else Nota.Impostos.Add(notaFiscalDeServicosDtoImposto);
		}

		private void criaReceitaGestaoDeFrotas()
		{
			var contaContabil = ContaContabilReceitasGestaoDeFrotas;
			var clienteDaNota = Cache.ClienteFornecedorCache.Consulta(Nota.IdCliente);
			var unidadeDeNegocio = Cache.UnidadeDeNegocioCache.Consulta(clienteDaNota?.IdUnidadeDeNegocio);
			// Missing account or client data falls back to 0 or null fields. The line's value is
			// the services total assigned just before this call, and the business unit name is
			// formatted as id plus " - " plus name.
			var receita = new NotaFiscalDeServicosDTO.Receita
			{
				CodigoReduzidoDaContaContabil = contaContabil?.CodigoReduzido ?? 0,
				IdContaContabil = contaContabil?.Id ?? 0,
				IdNota = Nota.Id,
				IdUnidadeDeNegocio = clienteDaNota?.IdUnidadeDeNegocio,
				NomeDaContaContabil = contaContabil == null ? null : $"{contaContabil.CodigoReduzido} - {contaContabil.Nome}",
				NomeDaUnidadeDeNegocio = unidadeDeNegocio == null ? null : $"{unidadeDeNegocio.Id} - {unidadeDeNegocio.Nome}",
				Valor = Nota.ValorTotalDosServicos
			};
			Nota.Receitas.Add(receita);
			Nota.Receitas.ResetBindings();
		}

		#endregion
	}
}
