/*
 * Backs a WinForms screen that lists a company's service invoices (notas fiscais de serviços) for
 * a chosen year and month, and runs the actions on them: create, edit, transmit in batches to the
 * municipal NFSe platform, cancel, invoice, e-mail and save as PDF. recuperaNotas fetches the
 * month's report from the REST API, carregaNotas turns it into NotaVM rows with a SumarioVM totals
 * row always appended last, and most actions take grid indices that must exclude that final row.
 * Each outgoing or cancelling action picks the matching platform service from the company's
 * MunicipioNFSe and then records the result on the server. The view interface supplies every
 * dialog, confirmation and cursor change, so the view-model itself stays free of controls apart
 * from the e-mail template form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Constants;
using Constants.Constants;
using Constants.VO;
using Domain.selectable;
using DataTransfer.DTO;
using Facilities.classes;
using Facilities.Caches;
using GRBase.cadastro.Views;
using GRBase.generico;
using GRBase.viewModel;
using QuateVel.Calculators;
using QuateVel.Interfaces;
using QuateVel.Validators;
using Infra.Type;
using Infra.TypeExtension;
using GRNFSe.Curitiba;
using GRNFSe.Elotech;
using GRNFSe.Ipm;
using GRNFSe.Sonner;
using GRNFSe.Gif;
using GRNFSe.BethaSistemas;
using WebserviceClients.Rest;
using WebserviceClients.Services;
using EmpresaDTO = DataTransfer.DTO.EmpresaDTO;
using PdfUtility;
using static DataTransfer.DTO.NotasFiscaisDeServicosDTO;
using static DataTransfer.DTO.ParametrosParaNotasFiscaisDeServicosDTO;
using NotaFiscalDeServicosDTO = DataTransfer.DTO.NotaFiscalDeServicosDTO;
using Servicos=WebserviceClients.Services.Servicos;
using Newtonsoft.Json;

namespace QuateVel.ViewModels {

    /// <summary>
    /// View-model behind INotasFiscaisDeServicosView; it keeps the loaded report, the bound Notas
    /// list and cached preferences between actions.
    /// </summary>
    public class NotasFiscaisDeServicosViewModel : VmBase {

        readonly INotasFiscaisDeServicosView view;
        string textoParaBusca;
        /// <summary>
        /// Last report read by recuperaNotas; carregaNotas rebuilds Notas from it, so it must be
        /// set before carregaNotas runs.
        /// </summary>
        NotasFiscaisDeServicosDTO relatorio;
        /// <summary>
        /// Holds the platform's viewing address once UrlBase has read a non-blank value.
        /// </summary>
        string urlBase;
        /// <summary>
        /// Loaded on first read of Preferencias; IncluiNotasAPartirDaFilaDeFaturamento serializes
        /// this field back to the user preference.
        /// </summary>
        PreferenciasDeServicosAFaturarDTO preferencias;

        /// <summary>
        /// Reads the same system parameter as IsCustomizacaoGestaoDeFrotas.
        /// </summary>
        public bool IsCustomizacaoFrotas => Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("DORNEVO_CUSTOMIZACAO_COMPRAS");
        public bool IsFaturamentoPorEmpenho => Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("DORNEVO_FATURAMENTO_POR_EMPENHO");

        /// <summary>
        /// Batch lookup is offered only for the Curitiba, Elotech and Gif platforms.
        /// </summary>
        public bool IsConsultarLotesVisivel => IsPlataformaNFSeCuritiba || IsPlataformaNFSeElotech || IsPlataformaNFSeGif;

        /// <summary>
        /// Each of these flags asks Login for one numbered permission.
        /// </summary>
        public bool IsInclusaoHabilitada => Login.PodeAcessar(235);
        public bool IsInclusaoAPartirDaFilaHabilitada => Login.PodeAcessar(453);
        public bool IsAlteracaoHabilitada => Login.PodeAcessar(344);
        public bool IsCancelamentoHabilitado => Login.PodeAcessar(236);
        public bool IsAlteracaoDeModeloDeEmailHabilitada => Login.PodeAcessar(362);
        public bool IsGeracaoDeArquivoDeRemessaHabilitada => Login.PodeAcessar(595);
        public bool IsGerenciamentoDeModelosHabilitado => Login.PodeAcessar(624);
        public bool IsAtribuicaoDeCompetenciaHabilitada => Login.PodeAcessar(569);
    public bool IsFaturamentoPermitido => Login.PodeAcessar(994);
    /// <summary>
    /// SalvaNotasEmPdfNaoGif uses this flag to decide whether to offer one PDF per service order.
    /// </summary>
    public bool IsCustomizacaoGestaoDeFrotas => Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("DORNEVO_CUSTOMIZACAO_COMPRAS");

        /// <summary>
        /// True when the selected company has no NFSe municipality or that municipality has no
        /// platform.
        /// </summary>
        public bool IsPlataformaNFSeNula => MunicipioNFSe == null || MunicipioNFSe.Plataforma == null;

        /// <summary>
        /// Platform checks compare by Nome and are all false when the selected company has no
        /// municipality or platform.
        /// </summary>
        public bool IsPlataformaNFSeCuritiba =>
            MunicipioNFSe?.Plataforma != null
            && MunicipioNFSe.Plataforma.Nome == PlataformaNFSeVO.Curitiba.Nome;

        public bool IsPlataformaNFSeElotech =>
            MunicipioNFSe?.Plataforma !=null
            && MunicipioNFSe.Plataforma.Nome == PlataformaNFSeVO.Elotech.Nome;

        public bool IsPlataformaNFSeIpm =>
            MunicipioNFSe?.Plataforma != null
            && MunicipioNFSe.Plataforma.Nome == PlataformaNFSeVO.Ipm.Nome;
        
        public bool IsPlataformaNFSeSonner =>
            MunicipioNFSe?.Plataforma != null
            && MunicipioNFSe.Plataforma.Nome == PlataformaNFSeVO.Sonner.Nome;

        public bool IsPlataformaNFSeGif =>
            MunicipioNFSe?.Plataforma != null
            && MunicipioNFSe.Plataforma.Nome == PlataformaNFSeVO.Gif.Nome;

        public bool IsPlataformaNFSeBethaSistemas =>
            MunicipioNFSe?.Plataforma != null
            && MunicipioNFSe.Plataforma.Nome == PlataformaNFSeVO.BethaSistemas.Nome;

        /// <summary>
        /// Setting a different text filters the grid at once through pesquisaNotas; an identical
        /// value (ordinal comparison) does nothing.
        /// </summary>
        public string TextoParaBusca {
            get => textoParaBusca;
            set {
                if (string.Equals(textoParaBusca, value, StringComparison.Ordinal)) return;
                textoParaBusca = value;
                Changed();
                pesquisaNotas();
            }
        }

        /// <summary>
        /// Changing the company changes every value derived from it, so all the platform flags,
        /// Empresa, MunicipioNFSe and UrlBase are announced as changed; the notes themselves are
        /// only reloaded by an explicit RecuperaECarregaNotas.
        /// </summary>
        public int IdEmpresa {
            get {
                return _IdEmpresa;
            }
            set {
                if (_IdEmpresa == value) return;
                _IdEmpresa = value;
                Changed();
                Changed(nameof(Empresa));
                Changed(nameof(MunicipioNFSe));
                Changed(nameof(IsPlataformaNFSeNula));
                Changed(nameof(IsPlataformaNFSeCuritiba));
                Changed(nameof(IsConsultarLotesVisivel));
                Changed(nameof(UrlBase));
                Changed(nameof(IsPlataformaNFSeElotech));
                Changed(nameof(IsPlataformaNFSeIpm));
                Changed(nameof(IsPlataformaNFSeSonner));
                Changed(nameof(IsPlataformaNFSeGif));
                Changed(nameof(IsPlataformaNFSeBethaSistemas));
                Changed(nameof(IdEmpresa));
            }
        }
        int _IdEmpresa;

        /// <summary>
        /// Ano and Mes only raise change notifications; the caller reloads notes for the new
        /// period.
        /// </summary>
        public int Ano {
            get {
                return _Ano;
            }
            set {
                if (_Ano == value) return;
                _Ano = value;
                Changed();
                Changed(nameof(Ano));
            }
        }
        int _Ano;

        public int Mes {
            get {
                return _Mes;
            }
            set {
                if (_Mes == value) return;
                _Mes = value;
                Changed();
                Changed(nameof(Mes));
            }
        }
        int _Mes;

        /// <summary>
        /// Base address used to fetch a note's rendered page; only Curitiba, Elotech and Sonner
        /// read it from ENDERECO_VISUALIZACAO_NFSE, any other platform or a blank value throws.
        /// </summary>
        public string UrlBase {
            get {
                // The first non-blank value is kept and returned on every later read.
                if (urlBase != null) return urlBase;
                if (IsPlataformaNFSeCuritiba) urlBase = Cache.ParametroDeSistemaCache.ValorDeParametro(@"ENDERECO_VISUALIZACAO_NFSE").Trim();
                if (IsPlataformaNFSeElotech) urlBase = Cache.ParametroDeSistemaCache.ValorDeParametro("ENDERECO_VISUALIZACAO_NFSE").Trim();
                if (IsPlataformaNFSeSonner) urlBase = Cache.ParametroDeSistemaCache.ValorDeParametro("ENDERECO_VISUALIZACAO_NFSE").Trim();
                if (String.IsNullOrWhiteSpace(urlBase)) throw new Exception("Endereço de validação da nota fiscal de serviços não parametrizado!");
                return urlBase;
            }
        }

        /// <summary>
        /// Billing preferences saved per user as JSON under PreferenciasDeServicosAFaturar.
        /// </summary>
        public PreferenciasDeServicosAFaturarDTO Preferencias
        {
            get{
                if (preferencias != null) return preferencias;
                var preferenciasBruta = Login.GetPreferencia("PreferenciasDeServicosAFaturar");
                // With no stored preference the defaults are one month, consolidation of notes for
                // the same payer, and note editing on.
                if (preferenciasBruta!=null) preferencias = JsonConvert.DeserializeObject<PreferenciasDeServicosAFaturarDTO>(preferenciasBruta);
                else {
                    preferencias = new PreferenciasDeServicosAFaturarDTO
                    {
                        NumeroDeMesesParaFaturamento = 1,
                        IsConsolidarNotasDoMesmoSacado = true,
                        IsEditarNotas = true
                    };
                }
                return preferencias;
            }
        }

        public decimal ValorMinimoRetencaoPisCofinsCsll => Cache.ParametroDeSistemaCache.ValorDeParametroAsDecimal("VALOR_MINIMO_RETENCAO_PIS_COFINS_CSLL");
        /// <summary>
        /// Each read shows the wait cursor and builds a new selectable list from the cached
        /// document models of type NOTA FISCAL DE SERVIÇOS.
        /// </summary>
        public ExtendedSelectableList ModelosDeNotas {
            get{
                view.showWaitCursor();
                var modelos = Cache.ModeloDeDocumentoCache.Lista("NOTA FISCAL DE SERVIÇOS");
                return new ExtendedSelectableListFactory().Create(modelos);
            }
		}

        /// <summary>
        /// Active accounts of the RECEITA BRUTA result group at the deepest account level, sorted
        /// by classification.
        /// </summary>
        public List<ContaContabilDTO> ContasDeReceita => Cache.ContaContabilCache.ContasAtivas
            .Where(c => c.GrupoDoDRE == "RECEITA BRUTA" && c.Grau == Cache.ContaContabilCache.MaiorGrau)
            .OrderBy(c=>c.Classificacao).ToList();

        public EmpresaDTO Empresa => Cache.EmpresaCache.Consulta(IdEmpresa);

        /// <summary>
        /// Resolved from the company's MunicipioNFSe name; Empresa is null-safe here when the id is
        /// not found.
        /// </summary>
        public MunicipioNFSeVO MunicipioNFSe => MunicipioNFSeVO.Municipio(Empresa?.MunicipioNFSe);

        /// <summary>
        /// Grid rows; after carregaNotas the final row is always a SumarioVM, which the index
        /// checks below keep out of reach.
        /// </summary>
        public ExtendedBindingList<NotaVM> Notas { get; } = new ExtendedBindingList<NotaVM>();

        public NotasFiscaisDeServicosViewModel(INotasFiscaisDeServicosView view) {
            this.view = view;
        }

        /// <summary>
        /// Fetch first, then rebuild the grid; carregaNotas reads the relatorio set by
        /// recuperaNotas.
        /// </summary>
        public void RecuperaECarregaNotas() {
            recuperaNotas();
            carregaNotas();
        }

        /// <summary>
        /// Empties the grid without a summary row, for example before any period is loaded.
        /// </summary>
        public void GeraListaDeNotasVazia() {
            try {
                Notas.ClearAll();
            }catch(Exception ex){
                view.showMessage(ex);
            }
        }

        /// <summary>
        /// Always sorts descending by the named property.
        /// </summary>
        public void Ordena(string nomeDaPropriedade) {
            Notas.Sort(nomeDaPropriedade, ListSortDirection.Descending);
        }

        /// <summary>
        /// Sends the selected RPS as one new batch to the company's NFSe platform and then records
        /// the batch on the server.
        /// </summary>
        public void TransmiteNotas(IEnumerable<int> indices) {
            try {
                // LastIndex - 1 is passed as the highest allowed index so the summary row appended
                // last by carregaNotas cannot be selected.
                ValidadorDeIndices.Valida(indices, Notas.LastIndex - 1);
                // Notes are ordered by Id so the batch lists them in creation order.
                var notasSelecionadas = indices.Select( i => Notas[i]).OrderBy(n=>n.Nota.Id).ToList();
                var idsDasNotasSelecionadas = notasSelecionadas.Select(n => n.Nota.Id).ToList();
                var notasCompletas = Servicos.ListaNotasIdentificadas(Login.SessionId, idsDasNotasSelecionadas).ToList();
                if (notasCompletas.Any(nota => nota.DataDoCancelamento.HasValue))
                    throw new Exception("Operação não permitida para notas canceladas!");
                // For Ipm a note counts as sent once it has a number above zero; elsewhere once it
                // belongs to a batch, unless that batch was processed with error and no
                // verification code came back. Example: a note in a batch with ProcessadoComErro
                // and an empty code may be sent again. This rule follows the screen's company,
                // while the dispatch below follows the notes' company.
                var notasJaTransmitidas =
                    IsPlataformaNFSeIpm
                        ? notasCompletas.Where(n => n.NumeroDaNota > 0)
                        : notasCompletas.Where(nota => nota.IdLoteDeRPS > 0 && (nota.SituacaoDoLoteDeRPS != SituacaoNFSeEnum.ProcessadoComErro || !string.IsNullOrWhiteSpace(nota.CodigoDeVerificacao)));
                if (notasJaTransmitidas.Any()) throw new Exception("Entre as notas selecionadas há uma ou mais que já foram transmitidas!");

                if (!view.Confirma("Confirma envio do lote?")) return;

                view.showWaitCursor();
                // Company and series come from the last note after the Id ordering.
                var empresa = Cache.EmpresaCache.Consulta(notasCompletas.Last().IdEmpresa);
                if (empresa == null) throw new Exception("Cadastro da empresa não localizado!");
                if (empresa.EnderecoDaSede==null) throw new Exception("Empresa sem cadastro de endereço sede!");

                // Gif batches take the series from the notes and require one single series; other
                // platforms use the company's NFSe series.
                string SerieDoLoteNFSe() {
                    if (IsPlataformaNFSeGif==false) return empresa.SerieNFServicos;
                    var series = notasCompletas.Select(n => n.Serie).Distinct().ToList();
                    if (series.Count > 1) throw new Exception(@"Para esta operação selecione apenas notas da mesma série!");
                    return series.FirstOrDefault();
                }

                // Batch number is the server's last batch number for this company and series plus
                // one.
                var lote = new LoteDeRPSDTO {
                    NumeroDoLote = RestClient.Get<int>("ServicosAPI/NumeroDoUltimoLote", empresa.Id, SerieDoLoteNFSe()) + 1,
                    IdEmpresa = empresa.Id,
                    NomeDaEmpresa = empresa.Nome,
                    Notas = notasCompletas.ToList()
                };

                // Each platform has its own send call; Ipm records nothing afterwards, Sonner
                // updates the batch, Betha saves it as a synchronous batch, and the rest register
                // the sent batch.
                var plataformaMunicipio = MunicipioNFSeVO.Municipio(empresa.MunicipioNFSe)?.Plataforma;

                if (plataformaMunicipio == PlataformaNFSeVO.Curitiba){
                    NFSeCuritibaService.EnviaLote(empresa, lote);
                    Servicos.RegistraEnvioDeLoteDeRPS(Login.SessionId, lote);
                }else if (plataformaMunicipio == PlataformaNFSeVO.Elotech){
                    NFSeElotechService.EnviaLote(empresa, lote);
                    Servicos.RegistraEnvioDeLoteDeRPS(Login.SessionId, lote);
                }else if (plataformaMunicipio == PlataformaNFSeVO.Ipm) {
                    NFSeIpmService.EnviaNFSe(empresa, lote);
                }else if (plataformaMunicipio == PlataformaNFSeVO.Sonner){
                    NFSeSonnerService.EnviaLoteSincrono(empresa, lote);
                    Servicos.AtualizaLoteDeRPS(Login.SessionId, lote);
                }else if (plataformaMunicipio == PlataformaNFSeVO.BethaSistemas){
                    NFSeBethaSistemasService.EnviaLoteSincrono(empresa, lote);
                    RestClient.Post<LoteDeRPSDTO>("ServicosAPI/LotesDeRps/SalvaLoteSincrono",lote);
                }else if (plataformaMunicipio==PlataformaNFSeVO.Gif){
                    var municipio = Cache.MunicipioCache.Consulta(empresa.EnderecoDaSede.IdMunicipio);
                    if (municipio == null) throw new Exception("Município do emitente não encontrado!");
                    // Gif needs the issuer state code as two digits, so an IdEstado of 4 becomes
                    // "04".
                    string codigoIbgeUfEmitente = municipio.IdEstado.ToString("00");
                    NFSeGifService.EnviaLote(empresa,codigoIbgeUfEmitente, lote);
                    Servicos.RegistraEnvioDeLoteDeRPS(Login.SessionId, lote);
                }else{
                    throw new Exception("Município de emissão da NFSe não cadastrado!");
                }

                // Reload so batch numbers and states shown in the grid match the server before
                // reporting the batch's situation text.
                recuperaNotas();
                carregaNotas();
                view.showInfo($"Lote enviado e {lote.DescricaoDaSituacao.ToLower()}!");
            }
            catch (Exception ex) {
                view.showMessage(ex);
            } finally {
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Cancels one note on its platform and then on the server, which also removes its invoice
        /// and receivables as the confirmation warns.
        /// </summary>
        public void CancelaNota(IEnumerable<int> indices) {
            try {
                if (IsCancelamentoHabilitado == false) throw new Exception("Sem permissão!");
                // Only the first selected index is used.
                ValidadorDeIndices.Valida(indices, Notas.LastIndex - 1, true);
                view.showWaitCursor();
                var notaVM = Notas[indices.First()];
                var nota = RestClient.Get<NotaFiscalDeServicosDTO>("ServicosAPI/NotasFiscaisDeServicos/ConsultaNota",notaVM.Nota.Id);
                view.showDefaultCursor();

                if (!view.Confirma("Ao confirmar o cancelamento, a fatura e respectivas contas a receber relacionadas a esta nota serão excluídas do sistema. Confirma?")) return;

                view.showWaitCursor();
                // Server-side conditions are checked before anything is sent to the municipal
                // platform.
                RestClient.Post("ServicosAPI/NotasFiscaisDeServicos/VerificaCondicoesParaCancelamento",nota.Id);
                var empresa = Cache.EmpresaCache.Consulta(nota.IdEmpresa);
                var plataformaMunicipio = MunicipioNFSeVO.Municipio(empresa.MunicipioNFSe)?.Plataforma;

                // Platforms not listed here skip the remote cancel and go straight to the server
                // cancel below.
                if (plataformaMunicipio==PlataformaNFSeVO.Curitiba) NFSeCuritibaService.CancelaNota(empresa, nota);
                else if (plataformaMunicipio==PlataformaNFSeVO.Elotech) NFSeElotechService.CancelaNota(empresa, nota);
                else if (plataformaMunicipio==PlataformaNFSeVO.Sonner) NFSeSonnerService.CancelaNota(empresa, nota);
                else if (plataformaMunicipio==PlataformaNFSeVO.BethaSistemas) NFSeBethaSistemasService.CancelaNota(empresa, nota);
                else if (plataformaMunicipio==PlataformaNFSeVO.Gif) NFSeGifService.CancelaNota(empresa, nota);
                else if (plataformaMunicipio==PlataformaNFSeVO.Ipm){
                    // Ipm needs a justification text; a null answer aborts without touching the
                    // server.
                    string justificativaCancelamento = view.EditaJustificativaDeCancelamentoDeNFSe();
                    if (justificativaCancelamento == null) return;
                    NFSeIpmService.CancelaNota(empresa, nota, justificativaCancelamento);
                }
                RestClient.Post("ServicosAPI/NotasFiscaisDeServicos/CancelaNota",nota.Id);
                view.showDefaultCursor();
                // The row is patched locally instead of reloading: cancellation date set to today
                // and invoice link cleared.
                nota.DataDoCancelamento = DateTime.Today;
                nota.IdFatura = null;
                adapta(nota, notaVM);
                // Refreshes the summary row, whose totals exclude cancelled notes; for example
                // notes of 100, 250 and 50 total 400 before and 150 after cancelling the 250 one.
                Notas.Last().NotifyAll();
                view.showInfo("Nota cancelada com sucesso!");
            }
            catch (Exception ex) {
                view.showMessage(ex);
            } finally {
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Shows the rendered note; an RPS without a verification code has not become an NFSe yet
        /// and is refused.
        /// </summary>
        public void VisualizaNota(IEnumerable<int> indices) {
            try {
                ValidadorDeIndices.Valida(indices, Notas.LastIndex - 1, true);
                view.showWaitCursor();
                var notaVM = Notas[indices.First()];
                var nota = RestClient.Get<NotaFiscalDeServicosDTO>("ServicosAPI/NotasFiscaisDeServicos/ConsultaNota",notaVM.Nota.Id);
                view.showDefaultCursor();
                if (String.IsNullOrEmpty(nota.CodigoDeVerificacao)) throw new Exception("RPS ainda não convertido em NFSe!");
                view.ApresentaNota(nota);
            } catch (ArgumentOutOfRangeException) {
            } catch (Exception ex) {
                view.showMessage(ex);
            } finally {
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Turns the selected notes into an invoice on the server and reloads; it silently does
        /// nothing without the billing permission.
        /// </summary>
        public void Fatura(IEnumerable<int> indices) {
            try {
                if (!IsFaturamentoPermitido) return;
                ValidadorDeIndices.Valida(indices, Notas.LastIndex - 1);

                var notasSelecionadas = indices.Select(i => Notas[i].Nota).ToList();

                // Every selected note must still lack an invoice.
                if (notasSelecionadas.Any(n => n.IdFatura.HasValue)) {
                    view.showMessage("Para esta operação selecione apenas notas ainda não faturadas!");
                    return;
                }

                if (!view.Confirma("Confirma o faturamento?")) return;
                view.showWaitCursor();
                Servicos.FaturaNotaFiscalDeServicos(Login.SessionId, notasSelecionadas.Select(n => n.Id).ToList());
                recuperaNotas();
                carregaNotas();
            } catch (ArgumentOutOfRangeException) {
            } catch (Exception ex) {
                view.showMessage(ex);
            } finally {
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Writes one PDF per selected NFSe into a folder the user picks, remembered as the next
        /// default folder.
        /// </summary>
        public void SalvaNotasEmPdf(IEnumerable<int> indices) {
            try {
                // Count - 2 is the index of the last row before the summary row.
                ValidadorDeIndices.Valida(indices, Notas.Count - 2);
                // Curitiba, Elotech and Ipm notes are refused here.
                if (IsPlataformaNFSeCuritiba || IsPlataformaNFSeElotech || IsPlataformaNFSeIpm)
                    throw new Exception($"Operação não disponível para notas fiscais de {MunicipioNFSe.Nome}!");

                var notas = indices.Select(i => Notas[i].Nota);
                // Only notes that already have a verification code can be saved.
                if (notas.Any(p => string.IsNullOrEmpty(p.CodigoDeVerificacao))) {
                    view.showInfo("Para esta operação selecione apenas RPS já convertidos em notas fiscais!");
                    return;
                }

                string path = view.SelectPath(Login.GetPreferencia("NotasFiscaisDeServicosNomeDaPasta"));
                if (path == null) return;
                Login.SetPreferencia("NotasFiscaisDeServicosNomeDaPasta", path);
                
                var idsDasNotasSelecionadas = notas.Select(p => p.Id).ToList();
                view.showWaitCursor();
                var notasIdentificadas = Servicos.ListaNotasIdentificadas(Login.SessionId, idsDasNotasSelecionadas);
                view.showDefaultCursor();
                // Gif downloads the PDF from the platform; every other platform goes through
                // ObtemNotaEmPdfNaoGif.
                if (IsPlataformaNFSeGif) SalvaNotasEmPdfGif(notasIdentificadas, path);
                else SalvaNotasEmPdfNaoGif(notasIdentificadas, path);
                view.showInfo("Concluído!");
            } catch (Exception ex) {
                view.showMessage(ex);
            } finally {
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Fetches the e-mail data for the selected notes and lets the view send it; success is
        /// reported only when the view returns true.
        /// </summary>
        public void EnviaPorEmail(IEnumerable<int> indices) {
            try {
                ValidadorDeIndices.Valida(indices, Notas.LastIndex - 1);

                var idsDasNotasSelecionadas = indices.Select(i => Notas[i].Nota.Id).ToList();

                view.showWaitCursor();
                var dados = Servicos.ListaNotasFiscaisParaEnvioPorEmail(Login.SessionId, idsDasNotasSelecionadas);
                var enviado = view.EnviaEmail(dados);
                if (enviado) view.showInfo("Concluído!");

            } catch (ArgumentOutOfRangeException) {
            } catch (Exception ex) {
                view.showMessage(ex);
            } finally  {
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Creates a blank RPS on the server from the user's stored defaults, opens it for editing
        /// and, when saved, inserts it into the grid; returns whether the edit was saved.
        /// </summary>
        public bool IncluiNota() {
            try {
                var empresa = selecionaEmpresa();
                if (empresa == null) return false;
                validaEmpresa(empresa);
                // Defaults come from user preferences; the CFOP falls back to the first CFOP
                // allowed in NFSe and the due date to the most recently used one.
                var parametros = new ParametrosParaNotasFiscaisDeServicosDTO
                {
                    IdServicoISS = Login.GetPreferenciaAsInt("ID_SERVICO_ISS"),
                    IdContaDeReceita = Login.GetPreferenciaAsInt("ID_CONTA_DE_RECEITA", 0),
                    IdUnidadeDeNegocio = Login.GetPreferenciaAsInt("ID_UNIDADE_DE_NEGOCIO"),
                    IdEmpresa = empresa.Id,
                    ModoDeDescricaoDosServicos = Login.GetPreferencia("MODO_DE_DESCRICAO_DOS_SERVICOS","Texto"),
                    DataDeVencimento = RecentData.NotaFiscalDeServicos?.DataDeVencimento,
                    IdCfop = Login.GetPreferenciaAsInt("CFOP", CacheLocal.CfopsUtilizaveisEmNFSe.First().Id)
                };
                var notaCriada = RestClient.Post<NotaFiscalDeServicosDTO>("ServicosAPI/NotasFiscaisDeServicos/CriaNota",parametros);
                var rpsCriado = view.EditaNota(notaCriada, empresa, false);
                // A cancelled edit returns false and the grid is left unchanged.
                if (!rpsCriado) return false;
                var nota = new NotaVM(new Nota());
                adapta(notaCriada, nota);
                // The new row goes at LastIndex so the summary row stays last; with an empty grid
                // nothing is inserted and only the tree is refreshed.
                if (Notas.Any()) Notas.InsertNewItem(Notas.LastIndex, nota);
                view.AtualizaArvore(notaCriada);
                return true;
            }catch(Exception ex){
                view.showMessage(ex);
                return false;
            }finally{
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Generates RPS from billable items picked by the user, then either opens each note for
        /// editing or validates and sends them all at once, depending on IsEditarNotas.
        /// </summary>
        public void IncluiNotasAPartirDaFilaDeFaturamento() {
            try {

                var empresa = selecionaEmpresa();
                if (empresa == null) return;
                validaEmpresa(empresa);
                var faturaveisSelecionados = view.SelecionaFaturaveis(empresa.Id, Preferencias);
                if (faturaveisSelecionados == null) return;
                // Reading Preferencias above filled the field, so the options the view may have
                // changed are persisted here.
                Login.SetPreferencia("PreferenciasDeServicosAFaturar", JsonConvert.SerializeObject(preferencias));
                ModeloDeDocumentoDTO modelo = null;
                // A description model is asked for only under billing by commitment and when
                // models exist; cancelling the choice aborts.
                if (IsFaturamentoPorEmpenho && ModelosDeNotas.Any()) {
                    var modeloSelecionado = view.SelecionaItem("Selecione o modelo de discriminação dos serviços", ModelosDeNotas);
                    if (modeloSelecionado == null) return;
                    modelo = Cache.ModeloDeDocumentoCache.Consulta(modeloSelecionado.Id);
                }
                var parametros = new ParametrosParaNotasFiscaisDeServicosDTO
                {
                    IdEmpresa = empresa.Id,
                    IdModeloDeDocumento = modelo?.Id,
                    Preferencias = Preferencias,
                    Faturaveis = GetFaturaveis(faturaveisSelecionados),
                    IdCfop = Login.GetPreferenciaAsInt("CFOP", CacheLocal.CfopsUtilizaveisEmNFSe.First().Id),
                    IdServicoISS = Login.GetPreferenciaAsInt("ID_SERVICO_ISS"),
                    IdMunicipioDePrestacao = Login.GetPreferenciaAsInt("IdMunicipioPrestacaoDoServico",empresa.EnderecoDaSede.IdMunicipio),
                    NaturezaTributacaoMunicipal = Login.GetPreferenciaAsInt("NaturezaTributacaoMunicipal",empresa.NaturezaTributacaoMunicipal ?? 0)
                };
                // Without per-note editing the user edits the shared parameters once, and three of
                // them are stored as the defaults read above next time.
                if (!Preferencias.IsEditarNotas) {
                    var temParametros = view.EditaParametros(parametros, empresa);
                    if (!temParametros) return;
                    Login.SetPreferencia("NaturezaTributacaoMunicipal",parametros.NaturezaTributacaoMunicipal);
                    Login.SetPreferencia("ID_SERVICO_ISS",parametros.IdServicoISS);
                    Login.SetPreferencia("IdMunicipioPrestacaoDoServico",parametros.IdMunicipioDePrestacao);
                }
                var notasGeradas = RestClient.Post<List<NotaFiscalDeServicosDTO>>("ServicosAPI/NotasFiscaisDeServicos/CriaNotas",parametros);
                if (!notasGeradas.Any()) return;
                // Retention bases are computed before the note totals for each generated note,
                // using the platform and the minimum PIS/COFINS/CSLL retention value.
                var calculadoraDeNotas = new NotaFiscalDeServicosCalculator();
                var plataformaMunicipio = MunicipioNFSeVO.Municipio(empresa.MunicipioNFSe).Plataforma;
                foreach (var nota in notasGeradas) {
                    calculadoraDeNotas.CalculaBaseDasRetencoes(plataformaMunicipio, nota, ValorMinimoRetencaoPisCofinsCsll);
                    calculadoraDeNotas.CalculaNota(plataformaMunicipio, nota);
                }

                if (Preferencias.IsEditarNotas) {
                    var notaModelo = notasGeradas.First();
                    // Each note starts with the ISS service and CNAE of the previously edited
                    // note; for example a service changed on note 1 becomes the starting value of
                    // note 2. Cancelling one edit stops the loop, leaving earlier notes already
                    // included.
                    foreach (var nota in notasGeradas) {
                        nota.IdServicoISS = notaModelo.IdServicoISS;
                        nota.DescricaoDoServicoISS = notaModelo.DescricaoDoServicoISS;
                        nota.CodigoCnae = notaModelo.CodigoCnae;
                        var incluida = IncluiNota(nota, empresa);
                        if (!incluida) return;
                        notaModelo = nota;
                    }
                } else {
                    // Each note is validated against the company before the whole set is sent to
                    // the server in one call.
                    foreach (var nota in notasGeradas) {
                        new NotaFiscalDeServicosValidator().Valida(nota, empresa);
                        // The last tax entry of each note is dropped before sending.
                        if (nota.Impostos.Any()) nota.Impostos.Remove(nota.Impostos.Last());
                    }
                    view.showWaitCursor();
                    Servicos.IncluiRPSs(Login.SessionId, notasGeradas);
                    view.showDefaultCursor();
                    view.AtualizaArvore(notasGeradas.Last());
                }
            } catch (Exception ex) {
                view.showMessage(ex);
            } finally {
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Opens the note for editing, or read-only through ConsultaNota when editing is not
        /// permitted, the note is cancelled or it already has a verification code.
        /// </summary>
        public void AlteraNota(IEnumerable<int> indices) {
            try {
                if (IsAlteracaoHabilitada == false) {
                    ConsultaNota(indices);
                    return;
                }
                ValidadorDeIndices.Valida(indices, Notas.LastIndex - 1, true);
                view.showWaitCursor();
                var notaVM = Notas[indices.First()];
                var nota = RestClient.Get<NotaFiscalDeServicosDTO>("ServicosAPI/NotasFiscaisDeServicos/ConsultaNota",notaVM.Nota.Id);
                if (nota.DataDoCancelamento.HasValue) {
                    ConsultaNota(indices);
                    return;
                }
                 
                // A verification code means the RPS was converted into an NFSe, so it can only be
                // viewed.
                if (!string.IsNullOrWhiteSpace(nota.CodigoDeVerificacao)) {
                    ConsultaNota(indices);
                    return;
				}
				
                var empresa = Cache.EmpresaCache.Consulta(nota.IdEmpresa);
                var atualizada = view.EditaNota(nota, empresa, false);
                if (!atualizada) return;
                adapta(nota, notaVM);
                // Refreshes the summary row after the edited row was patched by adapta.
                Notas.Last().NotifyAll();
            } catch (Exception ex) {
                view.showMessage(ex);
            } finally {
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Fetches the full note again and opens it in read-only mode.
        /// </summary>
        public void ConsultaNota(IEnumerable<int> indices) {
            try {
                ValidadorDeIndices.Valida(indices, Notas.LastIndex - 1, true);
                view.showWaitCursor();
                var notaVM = Notas[indices.First()];
                var nota = RestClient.Get<NotaFiscalDeServicosDTO>("ServicosAPI/NotasFiscaisDeServicos/ConsultaNota",notaVM.Nota.Id);
                var empresa = Cache.EmpresaCache.Consulta(nota.IdEmpresa);
                view.EditaNota(nota, empresa, true);
            } catch (Exception ex) {
                view.showMessage(ex);
            } finally {
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Refreshes the shared caches, clears the local lists held in CacheLocal and reloads the
        /// current period.
        /// </summary>
        public void AtualizaView() {
            try {
                view.showWaitCursor();
                Cache.Atualiza(new List<Facilities.Caches.CacheBase>{
                    Cache.EmpresaCache,Cache.AnoAgricolaCache,Cache.UnidadeDeNegocioCache,Cache.MunicipioCache,
                    Cache.ClienteFornecedorCache,Cache.ModeloDeDocumentoCache
                });
                CacheLocal.ContasDeEmail = null;
                CacheLocal.ContratosDeServicosAtivos = null;
                CacheLocal.Servicos = null;
                RecuperaECarregaNotas();
            } catch (Exception ex) {
                view.showMessage(ex);
            } finally {
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Opens the batch dialog and reloads the notes after it returns.
        /// </summary>
        public void ListaLotes() {
            try {
                view.ListaLotes();
                RecuperaECarregaNotas();
            } catch (Exception ex) {
                view.showMessage(ex);
            }
        }

        /// <summary>
        /// Edits the e-mail template for service invoices of one company able to issue them.
        /// </summary>
        public void AlteraModeloDeEmail() {
            try {
                // Companies qualify when they have an NFSe municipality other than NaoSeAplica.
                var empresas =
                    Cache.EmpresaCache.EmpresasAtivas
                        .Where(e => !string.IsNullOrWhiteSpace(e.MunicipioNFSe) && e.MunicipioNFSe != MunicipioNFSeVO.NaoSeAplica.Nome)
                        .OrderBy(e => e.Nome).ToList();
                if (!empresas.Any()) throw new Exception("Não há empresas habilitadas a emitir NF de serviços!");
                var empresa = empresas.First();
                // With one qualifying company it is used directly; otherwise the user chooses and
                // may cancel.
                if (empresas.Count > 1) {
                    empresa = view.SelecionaEmpresa();
                    if (empresa == null) return;
                }
                var contas = CacheLocal.ContasDeEmail.OrderBy(conta => conta.Descricao).ToList();
                view.showWaitCursor();
                // No stored template yields a new blank one tied to the company and the
                // service-invoice type.
                var modelo = RestClient.Get<ModeloDeEmailDTO>("AdministracaoAPI/ModelosDeEmail/Modelo","Nota fiscal de serviços",empresa.Id) ?? new ModeloDeEmailDTO {
                    IdEmpresa = empresa.Id,
                    Tipo = "Nota fiscal de serviços"
                };
                view.showDefaultCursor();
                using var formulario = new ModeloDeEmailView(contas,modelo,VariaveisDeNotaFiscalDeServicos.Variaveis);
                formulario.ShowDialog();
            } catch (Exception ex) {
                view.showMessage(ex);
            } finally {
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Loads the report for IdEmpresa, Ano and Mes; on a failed request the message is shown
        /// and relatorio keeps its previous value.
        /// </summary>
        void recuperaNotas() {
            try {
                view.showWaitCursor();
                relatorio = RestClient.Get<NotasFiscaisDeServicosDTO>("ServicosAPI/NotasFiscaisDeServicos/ListaNotas", IdEmpresa,Ano,Mes);
                relatorio.Denormaliza();
            } catch (Exception ex) {
                view.showMessage(ex);
            } finally {
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Rebuilds the grid from relatorio with change events paused, so the grid is reset once
        /// instead of once per added row.
        /// </summary>
        void carregaNotas() {
            try {
                Notas.RaiseListChangedEvents = false;
                Notas.ClearAll();
                foreach (var nota in relatorio.Notas) {
                    Notas.AddItem(new NotaVM(nota));
                }
                // The summary row holds a reference to the same list and computes its totals from
                // the rows before it.
                Notas.AddItem(new SumarioVM(Notas));
                Notas.RaiseListChangedEvents = true;
                Notas.ResetBindings();
            } catch (Exception ex) {
                view.showMessage(ex);
            } finally {
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Filters the grid by TextoParaBusca; events are switched back on and the bindings reset
        /// in the finally block even when the search fails.
        /// </summary>
        void pesquisaNotas() {
            try {
                view.showWaitCursor();
                Notas.RaiseListChangedEvents = false;
                Notas.Search(TextoParaBusca);
            } catch (Exception ex) {
                view.showMessage(ex);
            } finally {
                Notas.RaiseListChangedEvents = true;
                Notas.ResetBindings();
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// All active companies sorted by name; a single one is returned without asking, otherwise
        /// the view's choice, which may be null.
        /// </summary>
        EmpresaDTO selecionaEmpresa() {
            var empresas = Cache.EmpresaCache.EmpresasAtivas.OrderBy(e => e.Nome).ToList();
            if (!empresas.Any()) throw new Exception("Não há empresas habilitadas a emitir NF de serviços!");
            return empresas.Count == 1 ? empresas.First() : view.SelecionaEmpresa();
        }

        /// <summary>
        /// Rules a company must meet before notes are created for it; each failure throws with a
        /// message naming the company.
        /// </summary>
        void validaEmpresa(EmpresaDTO empresa) {
            if (empresa.EnderecoDaSede == null) throw new Exception($"Para emitir notas fiscais é necessário definir o endereço da sede da empresa {empresa.Nome} no cadastro de empresas!");
            var plataforma = MunicipioNFSeVO.Municipio(empresa.MunicipioNFSe)?.Plataforma;
            // Municipal tax nature is required unless the platform is Gif, Curitiba or absent.
            if (plataforma != PlataformaNFSeVO.Gif && plataforma != PlataformaNFSeVO.Curitiba && plataforma != null && !empresa.NaturezaTributacaoMunicipal.HasValue)
                throw new Exception($"É necessário definir o código de natureza da operação no cadastro da empresa {empresa.Nome}!");
            // Companies whose NFSe municipality is Curitiba-PR must state Simples Nacional option
            // and cultural incentive participation.
            if (empresa.MunicipioNFSe == MunicipioNFSeVO.CuritibaPR.Nome && empresa.OptanteSimplesNacional == null)
                throw new Exception($"É necessário informar no cadastro da empresa {empresa.Nome} se a mesma é optante pelo Simples Nacional!");
            if (empresa.MunicipioNFSe == MunicipioNFSeVO.CuritibaPR.Nome && empresa.IncentivadorCultural == null)
                throw new Exception($"É necessário informar no cadastro da empresa {empresa.Nome} se a mesma participa do programa de incentivo à cultura!");
        }

        /// <summary>
        /// Copies the server note into the row's existing Nota and notifies the grid of every
        /// property, keeping the same row object in place.
        /// </summary>
        void adapta(NotaFiscalDeServicosDTO nota, NotaVM notaVM) {
            notaVM.Nota.Cliente = new Cliente {
              Id = nota.IdCliente,
              Nome = nota.NomeDoCliente
            };
            notaVM.Nota.CodigoDeVerificacao = nota.CodigoDeVerificacao;
            notaVM.Nota.DataDeEmissao = nota.DataDeEmissao.ToUtc();
            notaVM.Nota.DataDeReferencia = nota.DataDeReferencia;
            notaVM.Nota.DataDoCancelamento = nota.DataDoCancelamento;
            notaVM.Nota.FormaDeCobranca = nota.FormaDeCobranca;
            notaVM.Nota.Id = nota.Id;
            notaVM.Nota.IdEmpresa = nota.IdEmpresa;
            notaVM.Nota.IdFatura = nota.IdFatura;
            notaVM.Nota.NumeroDaNota = nota.NumeroDaNota;
            notaVM.Nota.NumeroDoLoteDeRPS = nota.NumeroDoLoteDeRPS;
            notaVM.Nota.NumeroDoRPS = nota.NumeroDoRPS;
            notaVM.Nota.SituacaoDoLoteDeRPS = nota.SituacaoDoLoteDeRPS;
            notaVM.Nota.Serie = nota.Serie;
            // The row's gross value is the services total of the note.
            notaVM.Nota.ValorTotalBruto = nota.ValorTotalDosServicos;
            notaVM.Nota.ValorTotalLiquido = nota.ValorTotalLiquido;
            notaVM.Nota.IdCliente = nota.IdCliente;
            // Revenue account and business unit come from the first revenue line, or null when
            // there is none.
            notaVM.Nota.IdContaDeReceita = nota.Receitas.FirstOrDefault()?.IdContaContabil;
            notaVM.Nota.IdUnidadeDeNegocio = nota.Receitas.FirstOrDefault()?.IdUnidadeDeNegocio;
            notaVM.NotifyAll();
        }

        /// <summary>
        /// Downloads each Gif note as Base64 and writes the decoded bytes as a PDF named after the
        /// note number, client and cost centre, unit or department.
        /// </summary>
        void SalvaNotasEmPdfGif(List<NotaFiscalDeServicosDTO> notasSelecionadas, string path) {
            // Removes every character outside letters, digits, whitespace, semicolon, hyphen and
            // the listed accented letters; for example "123 - ACME S.A. - Obras" becomes "123 -
            // ACME SA - Obras".
            Regex exp = new Regex("[^a-z;A-Z;0-9;\\s;áéíóúàèìòùâêîôûãõçÁÉÍÓÚÀÈÌÒÙÂÊÎÔÛÃÕÇ-]");
            foreach (var notaSelecionada in notasSelecionadas) {
                string complemento = GetCentroDeCustosUnidadeOuDepartamento(notaSelecionada);
                // An empty complement uses a pattern without the third separator, so no trailing "
                // - " is left.
                var nomeBase = String.IsNullOrEmpty(complemento) ? "{0} - {1}{2}" : "{0} - {1} - {2}";
                string nomeArquivo = String.Format(nomeBase, notaSelecionada.NumeroDaNota, notaSelecionada.NomeDoCliente, complemento);
                nomeArquivo = Path.Combine(path, exp.Replace(nomeArquivo, "") + ".pdf");
                string base64 = NFSeGifService.ObtemNotaEmPdf(Empresa,notaSelecionada.NumeroDaNota,notaSelecionada.Serie);
                File.WriteAllBytes(nomeArquivo, Convert.FromBase64String(base64));
            }
        }

        /// <summary>
        /// Writes PDFs for non-Gif platforms, named like the Gif files or, on request, one file per
        /// item of the note.
        /// </summary>
        void SalvaNotasEmPdfNaoGif(List<NotaFiscalDeServicosDTO> notasSelecionadas, string path) {

            Regex exp = new Regex("[^a-z;A-Z;0-9;\\s;áéíóúàèìòùâêîôûãõçÁÉÍÓÚÀÈÌÒÙÂÊÎÔÛÃÕÇ-]");
            // The per-order question is asked once for the whole run, only when the fleet
            // customization is on.
            bool isUmArquivoPorOS = IsCustomizacaoGestaoDeFrotas && view.Confirma("Gerar um arquivo por OS?");
            foreach (var notaSelecionada in notasSelecionadas) {
                var nota = ObtemNotaEmPdfNaoGif(notaSelecionada);
                if (nota == null) continue;
                // The same PDF is written once per item, each named after the note number and the
                // item description.
                if (isUmArquivoPorOS) {
                    foreach (var item in notaSelecionada.Itens) {
                        var nomeDoArquivo = $@"NF {notaSelecionada.NumeroDaNota} - {item.Descricao.Trim()}";
                        nomeDoArquivo = exp.Replace(nomeDoArquivo, @"") + @".pdf";
                        FileWriter.Write(nota, path, nomeDoArquivo);
                    }
                } else {
                    string complemento = GetCentroDeCustosUnidadeOuDepartamento(notaSelecionada);
                    var nomeBase = String.IsNullOrEmpty(complemento) ? "{0} - {1}{2}" : "{0} - {1} - {2}";
                    string nomeArquivo = String.Format(nomeBase,notaSelecionada.NumeroDaNota,notaSelecionada.NomeDoCliente,complemento);
                    nomeArquivo = exp.Replace(nomeArquivo,"") + ".pdf";
                    FileWriter.Write(nota,path,nomeArquivo);
                }
            }

        }

        /// <summary>
        /// Returns the note's PDF for Curitiba or Sonner and null for any other platform, which
        /// makes the caller skip that note.
        /// </summary>
        MemoryStream ObtemNotaEmPdfNaoGif(NotaFiscalDeServicosDTO nota) {
            if (IsPlataformaNFSeCuritiba) {
                // Curitiba: the page is loaded from the base address with the digits-only CNPJ,
                // note number and verification code, and wrapped into a PDF.
                var url = $"{UrlBase}?doc={nota.CnpjDaEmpresaApenasNumeros}&num={nota.NumeroDaNota}&cod={nota.CodigoDeVerificacao}";
                var loader = new NotaFiscalDeServicosLoader();
                var bytes = loader.LoadImage(url);
                var pdfBuilder = new NotaFiscalDeServicosPdfBuilder();
                return pdfBuilder.GeraPdf(bytes);
            } else if (IsPlataformaNFSeSonner) {
                // Sonner: the note's HTML page is searched for the report link, which is then
                // downloaded as the PDF bytes.
                var url = UrlBase + "/" + nota.CodigoDeVerificacao;
                using var web = new WebClient();
                string html = web.DownloadString(url);
                var index = html.IndexOf(@"relatorioNotaFiscal.action?id=", StringComparison.Ordinal);
                if (index < 0) throw new Exception($"Link do relatório da nota {nota.NumeroDaNota} não encontrado na página da prefeitura!");
                // The 46 characters cover the 30-character marker plus the 16 that follow it;
                // "/documento" is removed from the combined address.
                string link = (UrlBase + "/" + html.Substring(index, 46)).Replace("/documento", string.Empty);
                var bytes = web.DownloadData(link);
                return new MemoryStream(bytes);
            }
            return null;
        }

        /// <summary>
        /// First non-blank name, trimmed, searched over all items in this order: cost centre, then
        /// unit, then department; empty string when none. Example: items with no cost centre but
        /// unit " Sede " give "Sede".
        /// </summary>
        internal static string GetCentroDeCustosUnidadeOuDepartamento(NotaFiscalDeServicosDTO nota) {

            var itemComCentroDeCusto = nota.Itens.FirstOrDefault(i => i.NomeDoCentroDeCustos != null && i.NomeDoCentroDeCustos.Trim().Length > 0);
            if (itemComCentroDeCusto != null) return itemComCentroDeCusto.NomeDoCentroDeCustos.Trim();

            var itemComUnidade = nota.Itens.FirstOrDefault(i => i.NomeDaUnidade != null && i.NomeDaUnidade.Trim().Length > 0);
            if (itemComUnidade != null) return itemComUnidade.NomeDaUnidade.Trim();

            var itemComDepartamento = nota.Itens.FirstOrDefault(i => i.NomeDoDepartamento != null && i.NomeDoDepartamento.Trim().Length > 0);
            if (itemComDepartamento != null) return itemComDepartamento.NomeDoDepartamento.Trim();

            return String.Empty;
        }

        /// <summary>
        /// Maps the chosen billable items to request items; service orders bill supplier invoice
        /// value minus retentions (1000 - 150 = 850), others the adjusted total; missing material
        /// or service values become 0.
        /// </summary>
        internal static List<Faturavel> GetFaturaveis(IEnumerable<FaturavelDTO> faturaveisSelecionados) {
            return faturaveisSelecionados.Select(f =>
                new Faturavel {
                    Id = f.Id,
                    ValorAFaturar = f.Origem == "Ordem de serviço"
                        ? f.ValorNFsFornecedores - f.ValorRetencoes
                        : f.ValorTotalAjustado,
                    ValorPecas = f.ValorMateriais.GetValueOrDefault(),
                    ValorServicos = f.ValorServicos.GetValueOrDefault(),
                    ValorRetencoes = f.ValorRetencoes
                }).ToList();
        }

        /// <summary>
        /// Edits one generated note and, if saved, adds it to the grid before the summary row and
        /// updates the tree; false tells the caller to stop.
        /// </summary>
        bool IncluiNota(NotaFiscalDeServicosDTO nota, EmpresaDTO empresa) {
            var editada = view.EditaNota(nota, empresa, false);
            if (!editada) return false;
            var novoRps = new NotaVM(new Nota());
            adapta(nota,novoRps);
            if (Notas.Any()) Notas.InsertNewItem(Notas.LastIndex, novoRps);
            view.AtualizaArvore(nota);
            return true;
        }

        /// <summary>
        /// Grid row over a Nota; its properties are virtual so SumarioVM can blank them or replace
        /// them with totals.
        /// </summary>
        public class NotaVM : VmBase {

            public Nota Nota { get; }

            public virtual DateTime? DataDeEmissao => Nota.DataDeEmissao;
            public virtual DateTime? DataDeReferencia => Nota.DataDeReferencia;
            public virtual int? NumeroDaNota => Nota.NumeroDaNota;
            public virtual string Serie => Nota.Serie;
            /// <summary>
            /// Assumes Nota.Cliente is set, as adapta and the report rows provide.
            /// </summary>
            public virtual string NomeDoCliente => Nota.Cliente.Nome;
            public virtual decimal ValorTotalBruto => Nota.ValorTotalBruto;
            public virtual decimal ValorTotalLiquido => Nota.ValorTotalLiquido;
            public virtual int? IdFatura => Nota.IdFatura;
            public virtual int? NumeroDoRPS => Nota.NumeroDoRPS;
            public virtual int? NumeroDoLoteDeRPS => Nota.NumeroDoLoteDeRPS;
            public virtual string CodigoDeVerificacao => Nota.CodigoDeVerificacao;
            public virtual string FormaDeCobranca => Nota.FormaDeCobranca;
            public virtual DateTime? DataDoCancelamento => Nota.DataDoCancelamento;

            /// <summary>
            /// One department shows its name; three show the first followed by " + 2". Unidade and
            /// CentroDeCustos follow the same rule.
            /// </summary>
            public virtual string Departamento {
                get {
                    if (Nota.Departamentos == null || !Nota.Departamentos.Any()) return null;
                    return Nota.Departamentos.Count == 1 ? Nota.Departamentos.First() : $"{Nota.Departamentos.First()} + {Nota.Departamentos.Count - 1}";
                }
            }

            public virtual string Unidade {
                get {
                    if (Nota.Unidades == null || !Nota.Unidades.Any()) return null;
                    return Nota.Unidades.Count == 1 ? Nota.Unidades.First() : $"{Nota.Unidades.First()} + {Nota.Unidades.Count - 1}";
                }
            }

            public virtual string CentroDeCustos {
                get {
                    if (Nota.CentrosDeCustos == null || !Nota.CentrosDeCustos.Any()) return null;
                    return Nota.CentrosDeCustos.Count == 1 ? Nota.CentrosDeCustos.First() : $"{Nota.CentrosDeCustos.First()} + {Nota.CentrosDeCustos.Count - 1}";
                }
            }

            public virtual string NomeDaContaDeCredito => Nota.ContaDeCredito?.Nome;
            public virtual string NomeDaUnidadeDeNegocio => Nota.UnidadeDeNegocio?.Nome;

            /// <summary>
            /// The parameterless constructor leaves Nota null, so the base property getters must
            /// not be read on such a row.
            /// </summary>
            public NotaVM() { }
            public NotaVM(Nota nota) { Nota = nota; }

        }

        /// <summary>
        /// Totals row kept last in the grid; identifying fields are empty and only the two value
        /// columns are filled.
        /// </summary>
        public class SumarioVM : NotaVM {

            readonly ExtendedBindingList<NotaVM> notas;

            /// <summary>
            /// Every row except the last one, which is this summary, leaving out cancelled notes;
            /// recomputed on each read.
            /// </summary>
            IEnumerable<NotaVM> BaseDeCalculo => notas.Take(notas.Count - 1).Where(n => !n.DataDoCancelamento.HasValue);

            public override DateTime? DataDeEmissao => default(DateTime?);

            public override DateTime? DataDeReferencia => default(DateTime?);

            public override int? NumeroDaNota => default(int?);

            public override string Serie => null;

            public override string NomeDoCliente => null;

            public override decimal ValorTotalBruto => BaseDeCalculo.Sum(b => b.ValorTotalBruto);

            public override decimal ValorTotalLiquido => BaseDeCalculo.Sum(b => b.ValorTotalLiquido);

            public override int? IdFatura => default(int?);

            public override int? NumeroDoRPS => default(int?);

            public override int? NumeroDoLoteDeRPS => default(int?);

            public override string CodigoDeVerificacao => null;

            public override string FormaDeCobranca => null;

            public override DateTime? DataDoCancelamento => null;

            public override string Departamento => null;

            public override string Unidade => null;

            public override string CentroDeCustos => null;

            public override string NomeDaContaDeCredito => null;

            public override string NomeDaUnidadeDeNegocio => null;

            /// <summary>
            /// Keeps the list it sums over, so later inserts and cancellations show up after
            /// NotifyAll.
            /// </summary>
            public SumarioVM(ExtendedBindingList<NotaVM> notas) {
                this.notas = notas;
            }

        }
    }

}
