/*
 * Drives a debit-note screen. It loads the notes of one company, year and month into a bindable
 * list and always ends that list with a summary row that totals the notes above it. It forwards
 * create, edit, delete, billing, document, log and accounting-entry actions to the view and the
 * remote services. Most row actions check the selected indices against a bound one short of the
 * summary row, then work on the first selected note. Grid refreshes are batched by switching
 * list-change events off and calling ResetBindings once, so a single repaint follows each bulk
 * change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using DataTransfer.DTO;
using DataTransfer.Proxy;
using Domain.selectable;
using Facilities.Caches;
using Facilities.classes;
using GRBase.facilities;
using GRBase.viewModel;
using QuateVel.Interfaces;
using Infra.Type;
using Newtonsoft.Json;
using WebserviceClients.Rest;
using WebserviceClients.Services;

namespace QuateVel.ViewModels
{
	public class NotasDeDebitoViewModel : VmBase
	{
		#region Constructor

		public NotasDeDebitoViewModel(INotasDeDebitoView view)
		{
			this.view = view;
		}

		#endregion

		#region View & DTOs

		private readonly INotasDeDebitoView view;

		/// <summary>
		/// Cached by the Resumos getter. It stays null while a load fails, so the next read tries
		/// the service again.
		/// </summary>
		private List<ResumoDeNotasDeDebitosDTO> resumos;

		private PreferenciasDeServicosAFaturarDTO preferencias;

		#endregion

		#region Properties

		public List<ResumoDeNotasDeDebitosDTO> Resumos
		{
			get
			{
				try
				{
					// A failed load returns a fresh empty list without caching it. Every later
					// read calls the service until one call succeeds.
					if (this.resumos != null) return this.resumos;
					this.view.showWaitCursor();
					this.resumos = Servicos2.ListaResumoDeNotasDeDebitos(Login.SessionId);
					return this.resumos;
				}
				catch (Exception e)
				{
					this.view.showMessage(e);
					return new List<ResumoDeNotasDeDebitosDTO>();
				}
				finally
				{
					this.view.showDefaultCursor();
				}
			}
		}

		private string textoParaBusca;

		public string TextoParaBusca
		{
			get { return textoParaBusca; }
			set
			{
				if( textoParaBusca == value ) return;
				textoParaBusca = value;
				OnPropertyChanged(nameof(TextoParaBusca));
				// Each change of the search text filters the grid right away. A repeated value
				// returns early, so it does not search again.
				pesquisaNotas();
			}
		}

		/// <summary>
		/// Setting IdEmpresa, Ano or Mes does not reload anything. CarregaNotas must be called
		/// after them.
		/// </summary>
		private int idEmpresa;
		public int IdEmpresa
		{
			get { return idEmpresa; }
			set
			{
				if( idEmpresa == value ) return;
				idEmpresa = value;
				OnPropertyChanged(nameof(IdEmpresa));
			}
		}
		private int ano;
		public int Ano
		{
			get { return ano; }
			set
			{
				if( ano == value) return;
				ano = value;
				OnPropertyChanged(nameof(Ano));
			}
		}

		private int mes;
		public int Mes
		{
			get { return mes; }
			set
			{
				if( mes == value ) return;
				mes = value;
				OnPropertyChanged(nameof(Mes));
			}
		}

		public bool IsCustomizacaoDORNEVO
		{
			get
			{
				return Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("DORNEVO_CUSTOMIZACAO_COMPRAS");
			}
		}

		public bool IsInclusaoHabilitada
		{
			// Rotina Inclui Nota de Débito = 365
			get
			{
				return Login.PodeAcessar(365);
			}
		}

		public bool IsAlteracaoHabilitada
		{
			// Rotina Altera Nota de Débito = 366
			get
			{
				return Login.PodeAcessar(366);
			}
		}

		public bool IsExclusaoHabilitada
		{
			// Rotina Exclui Nota de Débito = 367
			get
			{
				return Login.PodeAcessar(367);
			}
		}

		public bool IsInclusaoAPartirDaFilaVisivel
		{
			get
			{
				return IsCustomizacaoDORNEVO;
			}
		}

		public bool IsInclusaoAPartirDaFilaHabilitada
		{
			// Rotina Inclui Nota de Débito = 365
			get
			{
				return Login.PodeAcessar(365);
			}
		}

		public bool IsFaturamentoVisivel
		{
			get
			{
				return IsCustomizacaoDORNEVO;
			}
		}

		public bool IsFaturamentoHabilitado
		{
			// Rotina Faturamento = 325
			get
			{
				return Login.PodeAcessar(325);
			}
		}

		public bool IsGerenciamentoDeModelosHabilitado
		{
			// Rotina = 865 Gerencia Modelos de Documentos de Serviços
			get
			{
				return Login.PodeAcessar(865);
			}
		}

		// ReSharper disable once MemberCanBePrivate.Global
		public PreferenciasDeServicosAFaturarDTO Preferencias
		{
			get
			{
				// Loaded once from the user's stored preference JSON. When none is stored,
				// defaults are used: one month to bill, notes for the same payer consolidated, and
				// notes editable. The defaults are not saved here.
				if (this.preferencias != null) return this.preferencias;
				var serial = Login.GetPreferencia("PreferenciasDeServicosAFaturar", null);
				if (serial != null)
					this.preferencias = JsonConvert.DeserializeObject<PreferenciasDeServicosAFaturarDTO>(serial);
				else
				{
					this.preferencias = new PreferenciasDeServicosAFaturarDTO
					{
						NumeroDeMesesParaFaturamento = 1,
						IsConsolidarNotasDoMesmoSacado = true,
						IsEditarNotas = true
					};
				}
				return this.preferencias;
			}
		}

		public List<ModeloDeDocumentoDTO> ModelosDeNotas
		{
			get
			{
				// When this list is non-empty, GeraDocumento uses a template instead of the
				// built-in PDF.
				return Cache.ModeloDeDocumentoCache.Lista("NOTA DE DÉBITO");
			}
		}

		// ReSharper disable once MemberCanBePrivate.Global
		public ExtendedBindingList<NotaViewModel> Notas { get; } = new ExtendedBindingList<NotaViewModel>();

		#endregion

		#region View

		public void Ordena(string nomeDaPropriedade)
		{
			try
			{
				this.view.showWaitCursor();
				this.Notas.Sort(nomeDaPropriedade, ListSortDirection.Descending);
			}
			catch (Exception e)
			{
				this.view.showMessage(e);
			}
			finally
			{
				this.view.showDefaultCursor();
			}
		}

		public void AtualizaView()
		{
			// Refreshes the cached lookups that the note editor and criaNota read, then reloads
			// the grid.
			Cache.Atualiza(new List<CacheBase> { Cache.EmpresaCache, Cache.AnoAgricolaCache, Cache.UnidadeDeNegocioCache, Cache.ClienteFornecedorCache });
			CarregaNotas();
		}

		public void CarregaNotas()
		{
			try
			{
				// Events stay off while rows are added, so the grid repaints once at ResetBindings
				// rather than once per row.
				this.Notas.ClearAll();
				this.Notas.RaiseListChangedEvents = false;
				this.view.showWaitCursor();
				// A zero company or year means no period is selected. The grid then holds only the
				// summary row.
				var notas = (IdEmpresa == 0 || Ano == 0) ? new List<NotaDeDebitoProxy>() : Servicos2.ListaNotasDeDebitoDaEmpresaNoMes(Login.SessionId, this.IdEmpresa, this.Ano, this.Mes);
				foreach (var nota in notas) this.Notas.AddItem(new NotaViewModel(nota));
				// The summary row must stay last. Every index check uses LastIndex - 1 as its
				// bound, and the summary sums every row before LastIndex.
				this.Notas.AddItem(new SumarioViewModel(this.Notas));
				this.Notas.RaiseListChangedEvents = true;
				this.Notas.ResetBindings();
			}
			catch (Exception e)
			{
				// Restores the summary-last rule after a partial load. Without this, a failure
				// would leave the grid with no total row and with events still off.
				if (!(this.Notas.LastOrDefault() is SumarioViewModel)) this.Notas.AddItem(new SumarioViewModel(this.Notas));
				this.Notas.RaiseListChangedEvents = true;
				this.Notas.ResetBindings();
				this.view.showMessage(e);
			}
			finally
			{
				this.view.showDefaultCursor();
			}
		}

		public void IncluiNota()
		{
			try
			{
				// The default credit account comes from the user preference, with 0 when it is
				// unset. An unknown id leaves the account fields at 0 and empty.
				var contaDeCredito = Cache.ContaContabilCache.ConsultaContaPorId(Login.GetPreferenciaAsInt("ID_CONTA_CREDITO_REEMBOLSO_DESPESAS", 0));
				// A company is pre-filled only when exactly one is active. Otherwise IdEmpresa
				// starts at 0 and the user picks one in the editor.
				var empresa = Cache.EmpresaCache.EmpresasAtivas.Count == 1 ? Cache.EmpresaCache.EmpresasAtivas.First() : null;
				var nota = new NotaDeDebitoDTO
				{
					DataDeEmissao = DateTime.Today,
					IdEmpresa = empresa?.Id ?? 0,
					IdContaCredito = contaDeCredito?.Id ?? 0,
					NomeDaContaDeCredito = contaDeCredito?.Nome ?? string.Empty,
					NomeDaEmpresa = empresa?.Nome,
					Itens = new List<NotaDeDebitoDTO.Item>()
				};
				var isToConfirm = this.view.EditaNota(nota, false);
				if (!isToConfirm) return;
				// After a confirmed insert, the tree moves to the note's company and the year and
				// month of its emission date. The grid is not reloaded here.
				this.view.AtualizaTreeView(nota.IdEmpresa, nota.NomeDaEmpresa, nota.DataDeEmissao.Year, nota.DataDeEmissao.Month);
			}
			catch (Exception e)
			{
				this.view.showMessage(e);
			}
			finally
			{
				this.view.showDefaultCursor();
			}
		}

		public void IncluiNotaAPartirDaFilaDeFaturamento()
		{
			try
			{
				// Selecionar Empresa
				var empresa = Cache.EmpresaCache.EmpresasAtivas.Count == 1 ? Cache.EmpresaCache.EmpresasAtivas.First() : this.view.SelecionaEmpresa();
				if (empresa == null) return;

				// Selecionar Faturáveis
				var todosOsFaturaveis = this.view.SelecionaServicosAFaturar(empresa.Id, this.Preferencias);
				if (todosOsFaturaveis == null) return;

				this.view.showWaitCursor();
				// Replaces the user's selection with the server's full records for the same ids.
				// These records carry the payer, due date and DadosParaND that criaNota reads.
				todosOsFaturaveis = Servicos2.ListaFaturaveisIdentificados(Login.SessionId, todosOsFaturaveis.Select(f => f.Id).ToList());
				this.view.showDefaultCursor();

				// The anonymous-type key compares by value. Items with the same payer and the same
				// due date share a note, and each distinct pair gets its own note.
				var porSacado = todosOsFaturaveis.ToLookup(f => new { Sacado = f.IdSacado, DataDeVencimento = f.DataDeVencimento });

				NotaDeDebitoDTO nota = null;
				// Criar Nota agrupando por sacado
				foreach (var grupo in porSacado)
				{
					nota = criaNota(empresa, grupo);
					var isToConfirm = this.view.EditaNota(nota, false);
					// Cancelling one editor stops the remaining groups. Notes confirmed in earlier
					// iterations are not undone.
					if (!isToConfirm) return;
				}
				if(nota == null) return;
				// The tree follows only the last note built. When there are no groups, nota stays
				// null and nothing moves.
				this.view.AtualizaTreeView(nota.IdEmpresa, nota.NomeDaEmpresa, nota.DataDeEmissao.Year, nota.DataDeEmissao.Month);
			}
			catch (Exception e)
			{
				this.view.showMessage(e);
			}
			finally
			{
				this.view.showDefaultCursor();
			}
		}

		public void AlteraNota(IEnumerable<int> indices)
		{
			try
			{
				// The bound stops one short of LastIndex, so the summary row can never be chosen.
				// An ArgumentOutOfRangeException from this check ends the action silently, with no
				// message.
				ValidadorDeIndices.Valida(indices, this.Notas.LastIndex - 1, true);
				var proxy = this.Notas[indices.First()];
				// A note with an invoice id is opened read-only through ConsultaNota instead of
				// being edited.
				if (proxy.IdFatura != null)
				{
					ConsultaNota(indices);
					return;
				}

				this.view.showWaitCursor();
				// Edits a fresh copy from the server, not the grid row. The row is updated from
				// that copy only after the user confirms.
				var nota = Servicos2.ConsultaNotaDeDebito(Login.SessionId, proxy.Id.Value);
				if (nota == null) throw new Exception("Nota não encontrada!");

				var isToConfirm = this.view.EditaNota(nota, false);
				if (!isToConfirm) return;

				adapta(nota, proxy.Nota);
				this.Notas.ResetBindings();
			}
			catch (ArgumentOutOfRangeException) { }
			catch (Exception e) { this.view.showMessage(e); }
			finally { this.view.showDefaultCursor(); }
		}

		public void ExcluiNota(IEnumerable<int> indices)
		{
			try
			{
				ValidadorDeIndices.Valida(indices, this.Notas.LastIndex - 1, true);
				var proxy = this.Notas[indices.First()];
				if(proxy.IdFatura != null)
				{
					this.view.showInfo(@"Operação não permitida para notas de débito já faturadas!");
					return;
				}

				// The server delete comes before the row removal. If the delete throws, the row
				// stays in the grid.
				if (!this.view.Confirma(@"Confirma exclusão?")) return;

				this.view.showWaitCursor();
				Servicos2.ExcluiNotaDeDebito(Login.SessionId, proxy.Id.Value);
				this.Notas.Remove(proxy);
				this.Notas.ResetBindings();
			}
			catch (ArgumentOutOfRangeException) { }
			catch (Exception e) { this.view.showMessage(e); }
			finally { this.view.showDefaultCursor(); }
		}

		public void FaturaNotas(IEnumerable<int> indices)
		{
			try
			{
				// No third argument is passed here, unlike the single-note actions. The whole
				// selection is billed, and the notes' ids go together into one invoice.
				ValidadorDeIndices.Valida(indices, this.Notas.LastIndex - 1);
				// ReSharper disable once PossibleMultipleEnumeration
				var notas = indices.Select(i => this.Notas[i].Nota).ToList();
				if (notas.Any(n => n.IdFatura != null)) throw new Exception("Uma ou mais notas já foram faturadas!");

				this.view.showWaitCursor();
				var ids = notas.Select(n => n.Id).ToArray();
				// The invoice is built from every selected note before the user sees it. The rows
				// are only marked as billed when the editor is confirmed.
				var fatura = Vendas.CriaFaturaDeNotasDeDebito(Login.SessionId, ids);
				fatura.Observing = true;

				// Fazer o faturamento após a confirmação da fatura
				var isToConfirm = this.view.EditaFatura(fatura, false);
				if (!isToConfirm) return;

				foreach (var nota in notas)
				{
					// Marks the rows locally so that later edits and deletes are refused without a
					// reload.
					nota.IdFatura = fatura.Id;
					nota.DataDaFatura = fatura.DataDeEmissao;
				}
				this.Notas.ResetBindings();
			}
			catch (ArgumentOutOfRangeException) { }
			catch (Exception e) { this.view.showMessage(e); }
			finally { this.view.showDefaultCursor(); }
		}

		public void ConsultaNota(IEnumerable<int> indices)
		{
			try
			{
				ValidadorDeIndices.Valida(indices, this.Notas.LastIndex - 1, true);
				var nota = this.Notas[indices.First()];

				this.view.showWaitCursor();
				var dto = Servicos2.ConsultaNotaDeDebito(Login.SessionId, nota.Id.Value);
				if (dto == null) throw new Exception("Nota não encontrada!");

				this.view.EditaNota(dto, true);
			}
			catch (ArgumentOutOfRangeException) { }
			catch (Exception e) { this.view.showMessage(e); }
			finally { this.view.showDefaultCursor(); }
		}

		public string GeraDocumento(IEnumerable<int> indices)
		{
			try
			{
				ValidadorDeIndices.Valida(indices, this.Notas.LastIndex - 1, true);
				var nota = this.Notas[indices.First()];

				// Returns the path of the generated file: an RTF from a template, or the built-in
				// PDF. It returns null on cancel or failure.
				return ModelosDeNotas.Any() ? geraDocumentoAPartirDeModelo(nota.Id.Value) : geraDocumentoPadrao(nota.Id.Value);
			}
			catch (ArgumentOutOfRangeException) { return null; }
			catch (Exception e) { this.view.showMessage(e); return null; }
			finally { this.view.showDefaultCursor(); }
		}

		public void ConsultaLog(IEnumerable<int> indices)
		{
			try
			{
				ValidadorDeIndices.Valida(indices, this.Notas.LastIndex - 1, true);
				var nota = this.Notas[indices.First()];
				var titulo = $"Nota de débito {nota.Id.Value}";
				this.view.ApresentaHistoricoDeTransacoes("NOTAS DE DÉBITOS", nota.Id.Value, titulo);
			}
			catch (ArgumentOutOfRangeException) { }
			catch (Exception e) { this.view.showMessage(e); }
			finally { this.view.showDefaultCursor(); }
		}

		public void ConsultaLancamentoContabil(IEnumerable<int> indices)
		{
			try
			{
				ValidadorDeIndices.Valida(indices, this.Notas.LastIndex - 1, true);
				var proxy = this.Notas[indices.First()];
				var lancamento = ContabilidadeGerencial.ConsultaLancamentoContabilPorOrigem(Login.SessionId, "NotaDeDebito", proxy.Id.Value);
				// A null entry means the note has no accounting entry yet. That is reported as
				// information, not as an error.
				if (lancamento == null)
				{
					this.view.showInfo("Nota ainda não contabilizada.\nA contabilização ocorrerá no faturamento!");
					return;
				}

				this.view.showDefaultCursor();
				this.view.ApresentaLancamentoContabil(lancamento);
			}
			catch (ArgumentOutOfRangeException) { }
			catch (Exception e) { this.view.showMessage(e); }
			finally { this.view.showDefaultCursor(); }
		}

		#endregion

		#region Utils

		/// <summary>
		/// Transfere as propriedades do DTO para o Proxy utilizado na tela
		/// Nova propriedades novas serem transferidas, adicionar aqui
		/// </summary>
		/// <param name="dto"></param>
		/// <param name="proxy"></param>
		private void adapta(NotaDeDebitoDTO dto, NotaDeDebitoProxy proxy)
		{
			proxy.DataDaFatura = dto.DataDaFatura;
			proxy.DataDeEmissao = dto.DataDeEmissao;
			proxy.Id = dto.Id;
			proxy.IdEmpresa = dto.IdEmpresa;
			proxy.IdFatura = dto.IdFatura;
			proxy.NomeDoCliente = dto.NomeDoCliente;
			// The total is recomputed from the items rather than copied. For example, items of 40
			// and 60 give 100. Proxy fields not assigned here keep their old values.
			proxy.ValorTotal = dto.Itens.Sum(i => i.Valor);
		}

		private NotaDeDebitoDTO criaNota(EmpresaDTO empresa, IEnumerable<FaturavelDTO> faturaveis)
		{
			// The first item supplies the payer, due date and company for the whole note. The
			// caller's grouping guarantees that payer and due date are the same across the group.
			var primeiro = faturaveis.First();
			var cliente = Cache.ClienteFornecedorCache.Consulta(primeiro.IdSacado);
			if (cliente == null) throw new Exception($"Cliente {primeiro.IdSacado} não encontrado!");
			
			var contaDeCredito = Cache.ContaContabilCache.ConsultaContaPorId(cliente.IdContaDeReceita);
			var nota =  new NotaDeDebitoDTO
			{
				CnpjCpfDoCliente = cliente.CpfCnpj,
				DataDeEmissao = DateTime.Today,
				DataDeVencimento = primeiro.DataDeVencimento,
				EnderecoDoClienteBairro = cliente.Bairro,
				EnderecoDoClienteCep = cliente.Cep,
				EnderecoDoClienteComplemento = cliente.Complemento,
				EnderecoDoClienteLogradouro = cliente.Logradouro,
				EnderecoDoClienteNomeDoMunicipio = cliente.Municipio.Nome,
				EnderecoDoClienteSiglaDoEstado = cliente.Municipio.SiglaDoEstado,
				IdCliente = primeiro.IdSacado,
				IdContaCredito = cliente.IdContaDeReceita ?? 0,
				IdEmpresa = primeiro.IdEmpresa,
				InscricaoEstadualDoCliente = cliente.InscricaoEstadual,
				NomeDaContaDeCredito = contaDeCredito?.Nome,
				NomeDaEmpresa = empresa.Nome,
				NomeDoCliente = cliente.Nome,
				Itens = new List<NotaDeDebitoDTO.Item>(),
			};
			foreach (var f in faturaveis)
			{
				// Items without debit-note data are skipped. A group of three where one item lacks
				// it yields a note with two items.
				if (f.DadosParaND == null) continue;
				var item = new NotaDeDebitoDTO.Item
				{
					DataDoDocumento = f.DadosParaND.DataDeEmissao,
					Descricao = $@"NF {f.DadosParaND.NumeroNotaFiscal} - OS {f.NumeroDaOS}",
					IdFornecedor = f.DadosParaND.IdFornecedor,
					IdOrigem = f.Id,
					NomeDoFornecedor = f.DadosParaND.NomeDoFornecedor,
					NumeroDoDocumento = $@"OS {f.NumeroDaOS}",
					Origem = @"Fila de Faturamento",
					Valor = f.DadosParaND.Valor,
				};
				nota.Itens.Add(item);
			}

			return nota;
		}

		private string geraDocumentoAPartirDeModelo(int idNota)
		{
			var idModelo = 0;
			// A single template is used without asking. With several, the user's choice is matched
			// back by id, and a cancel or an unmatched choice returns null.
			if (ModelosDeNotas.Count == 1) idModelo = ModelosDeNotas.First().Id;
			else
			{
				var factory = new ExtendedSelectableListFactory();
				var lista = factory.Create(ModelosDeNotas, null);
				var opcao = this.view.SelecionaItem("Selecione o modelo", lista);
				if (opcao == null) return null;
				var modelo = ModelosDeNotas.FirstOrDefault(m => m.Id == opcao.Id);
				if (modelo == null) return null;
				idModelo = modelo.Id;
			}
			
			this.view.showWaitCursor();

			// The server renders the note text with the chosen template. The result is written as
			// an RTF file under a generated temporary name.
			var texto = RestClient.Get<string>($@"ServicosAPI/NotasDeDebito/{idNota}/Texto", idModelo);
			this.view.showDefaultCursor();

			var file = new TempFileFacilities().GenerateFileName("rtf");
			// A null text becomes an empty file rather than an exception.
			var stream = new MemoryStream(Encoding.Default.GetBytes(texto ?? ""));
			FileWriter.Write(stream, Path.GetFileName(file));
			return file;
		}

		private string geraDocumentoPadrao(int idNota)
		{
			this.view.showWaitCursor();
			// The default PDF needs the note, its company from the cache, and the company's
			// deposit accounts. A missing note or company throws, and GeraDocumento reports it.
			var nota = Servicos2.ConsultaNotaDeDebito(Login.SessionId, idNota);
			if (nota == null) throw new Exception("Nota não encontrada!");
			var empresa = Cache.EmpresaCache.Consulta(nota.IdEmpresa);
			if (empresa==null) throw new Exception(@"Empresa não encontrada!");
			var contas = Financeiro.ListaContasCorrentesParaDeposito(Login.SessionId, nota.IdEmpresa);
			var stream = NotaDeDebitoPdfBuilder.GeraPdf(nota, empresa, contas);
			var nome = FileWriter.Write(stream);
			return nome;
		}

		private void pesquisaNotas()
		{
			try
			{
				this.view.showWaitCursor();
				this.Notas.RaiseListChangedEvents = false;
				this.Notas.Search(TextoParaBusca);
			}
			catch (Exception e)
			{
				this.view.showMessage(e);
			}
			finally
			{
				// Re-enabled in finally, so a failed search cannot leave the grid frozen with
				// events off.
				this.Notas.RaiseListChangedEvents = true;
				this.Notas.ResetBindings();
				this.view.showDefaultCursor();
			}
		}

		#endregion

		#region Nested Class

		/// <summary>
		/// A grid row wrapping one note proxy. Its members are virtual so the summary row can
		/// replace each column. The parameterless constructor leaves Nota null.
		/// </summary>
		public class NotaViewModel : VmBase
		{
			public NotaDeDebitoProxy Nota;

			public virtual bool IsSumario => false;

			public virtual int? Id => Nota.Id;
			public virtual DateTime? DataDeEmissao => Nota.DataDeEmissao;
			public virtual string NomeDoCliente => Nota.NomeDoCliente;
			public virtual int? IdFatura => Nota.IdFatura;
			public virtual DateTime? DataDaFatura => Nota.DataDaFatura;
			public virtual decimal ValorTotal => Nota.ValorTotal;
			public virtual decimal? SaldoDeAdiantamentos => Nota.SaldoDeAdiantamentos;

			public NotaViewModel(){}

			public NotaViewModel(NotaDeDebitoProxy nota)
			{
				Nota = nota;
			}
		}

		/// <summary>
		/// The trailing total row. It shows null in every column except the value.
		/// </summary>
		public class SumarioViewModel : NotaViewModel
		{
			/// <summary>
			/// Shares the live grid list, so the total follows later removals and edits without
			/// being rebuilt.
			/// </summary>
			private readonly ExtendedBindingList<NotaViewModel> notas;
			public override bool IsSumario => true;
			public override int? Id => null;
			public override DateTime? DataDeEmissao => null;
			public override string NomeDoCliente => null;
			public override int? IdFatura => null;
			public override DateTime? DataDaFatura => null;
			/// <summary>
			/// Sums every row before LastIndex, which leaves out this row itself. With notes of 100
			/// and 250, the list is [100, 250, summary]: LastIndex is 2, and Take(2) gives 350.
			/// </summary>
			public override decimal ValorTotal => notas.Take(notas.LastIndex).Sum(n => n.ValorTotal);
			public override decimal? SaldoDeAdiantamentos => null;
			
			public SumarioViewModel(ExtendedBindingList<NotaViewModel> notas)
			{
				this.notas = notas;
			}
		}
		#endregion
	}
}
