/*
 * Prepares a service invoice (NFSe) for viewing and e-mailing. It resolves the company's
 * municipality platform through the company cache and, from that, builds either a validation link
 * or a local PDF path. It also fills an e-mail template's subject and body from the invoice
 * fields. The platform flags feed UrlBase and Url, and the Url result then feeds the PDF getters
 * and the [LinkConsulta] placeholder. The e-mail template and account are fetched over REST once
 * and kept in fields; the account lookup needs the template's IdConta, so it loads the template
 * first. Most getters throw an Exception with a Portuguese message when a required value is
 * missing.
 */
using System;
using System.IO;
using System.Net;
using Constants.VO;
using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using GRBase.viewModel;
using GRNFSe.Gif;
using Infra.TypeExtension;
using PdfUtility;
using QuateVel.Model.Aplicacao;
using WebserviceClients.Rest;

namespace QuateVel.ViewModels
{
    public class ConsultaNotaFiscalDeServicosViewModel : VmBase
    {
        /// <summary>
        /// The invoice that every member reads from; it is set once in the constructor.
        /// </summary>
        readonly NotaFiscalDeServicosDTO nota;
        ModeloDeEmailDTO modeloDeEmail;
        ContaDeEmailDTO contaDeEmail;
        /// <summary>
        /// Holds the generated Curitiba PDF path, so the image download and the PDF build run only
        /// once per instance.
        /// </summary>
        string pdfFileName;
        
        /// <summary>
        /// Each platform flag goes through MunicipioNFSe, which queries the company cache again on
        /// every access. A null platform makes every specific flag false.
        /// </summary>
        public bool IsPlataformaNFSeNula => MunicipioNFSe?.Plataforma == null;

        public bool IsPlataformaNFSeCuritiba => MunicipioNFSe?.Plataforma == null ? false : MunicipioNFSe.Plataforma == PlataformaNFSeVO.Curitiba;

        public bool IsPlataformaNFSeElotech => MunicipioNFSe?.Plataforma == null ? false : MunicipioNFSe.Plataforma == PlataformaNFSeVO.Elotech;

        public bool IsPlataformaNFSeIpm => MunicipioNFSe?.Plataforma == null ? false : MunicipioNFSe.Plataforma == PlataformaNFSeVO.Ipm;

        public bool IsPlataformaNFSeSonner => MunicipioNFSe?.Plataforma == null ? false : MunicipioNFSe.Plataforma == PlataformaNFSeVO.Sonner;

        public bool IsPlataformaNFSeGif => MunicipioNFSe?.Plataforma == null ? false : MunicipioNFSe.Plataforma == PlataformaNFSeVO.Gif;

        public bool IsPlataformaNFSeBethaSistemas => MunicipioNFSe?.Plataforma == null ? false : MunicipioNFSe.Plataforma == PlataformaNFSeVO.BethaSistemas;

        /// <summary>
        /// Reads the viewer address from the ENDERECO_VISUALIZACAO_NFSE system parameter, and
        /// resolves only for Curitiba, Elotech, Sonner and Betha Sistemas. Any other platform, or a
        /// blank parameter, ends in the exception below.
        /// </summary>
        public string UrlBase
        {
            get
            {
                string url = null;
                if(IsPlataformaNFSeCuritiba)
                    url = Cache.ParametroDeSistemaCache.ValorDeParametro("ENDERECO_VISUALIZACAO_NFSE").Trim();
                
                if (IsPlataformaNFSeElotech)
                    url = Cache.ParametroDeSistemaCache.ValorDeParametro("ENDERECO_VISUALIZACAO_NFSE").Trim();
                
                if (IsPlataformaNFSeSonner)
                    url = Cache.ParametroDeSistemaCache.ValorDeParametro("ENDERECO_VISUALIZACAO_NFSE").Trim();
               
                if (IsPlataformaNFSeBethaSistemas)
                    url = Cache.ParametroDeSistemaCache.ValorDeParametro("ENDERECO_VISUALIZACAO_NFSE").Trim();

                if (String.IsNullOrWhiteSpace(url))
                    throw new Exception("Endereço de validação da nota fiscal de serviços não parametrizado!");

                return url; 
            }
        }

        /// <summary>
        /// Builds the link per platform. Ipm and Betha Sistemas use the link stored on the invoice,
        /// while Curitiba, Elotech and Sonner append a query string or a path to UrlBase. Gif
        /// returns a temp PDF path instead of a web address. Example for Curitiba: base B, CNPJ
        /// digits 123, note 45 and code X give B?doc=123&amp;num=45&amp;cod=X. When no platform
        /// matches, url stays null and the getter throws.
        /// </summary>
        public string Url
        {
            get
            {
                string url = null;

                if (IsPlataformaNFSeIpm)
                    url = nota.LinkNFSe;
                
                if (IsPlataformaNFSeCuritiba)
                    url = $"{UrlBase}?doc={nota.CnpjDaEmpresaApenasNumeros}&num={nota.NumeroDaNota}&cod={nota.CodigoDeVerificacao}";

                if (IsPlataformaNFSeElotech)
                    url = $"{UrlBase}?cpfCnpjPrestador={nota.CnpjDaEmpresaApenasNumeros}&numeroNFSe={nota.NumeroDaNota}&codigoAutenticidade={nota.CodigoDeVerificacao}&dataEmissao={nota.DataDeEmissao:yyyy-MM-dd}";

                if (IsPlataformaNFSeSonner)
                    url = $"{UrlBase}/{nota.CodigoDeVerificacao}";

                if (IsPlataformaNFSeBethaSistemas)
                    url = nota.LinkNFSe;

                if (IsPlataformaNFSeGif)
                {
                    // Every read on the Gif platform fetches the PDF again and writes a new
                    // timestamp-named file in the temp folder.
                    var empresaOrigem = Cache.EmpresaCache.Consulta(nota.IdEmpresa);

                    if (empresaOrigem == null)
                        throw new Exception("Empresa não encontrada");
                    
                    var arquivo = NFSeGifService.ObtemNotaEmPdf(empresaOrigem, nota.NumeroDaNota, nota.Serie);
                    var arquivoTemporario = Path.GetTempPath() + FileNameFacilities.FileNameFromCurrentDateTime() + ".pdf";
                    
                    // The Gif service returns the PDF as Base64 text; decoding it yields the bytes
                    // written to disk.
                    File.WriteAllBytes(arquivoTemporario, Convert.FromBase64String(arquivo));
                    
                    url = arquivoTemporario;
                }

                if (url == null)
                    throw new Exception("Falha ao montar a url de validação da NFSe!");

                return url;
            }
        }

        public string RemetenteDoEmail => nota.NomeDaEmpresa;

        public string DestinatarioDoEmail => nota.EmailParaEnvioDaNota;

        /// <summary>
        /// Both e-mail texts go through substituiTexto, so reading either one loads ModeloDeEmail
        /// and resolves the link, which means Url on platforms other than Gif.
        /// </summary>
        public string AssuntoDoEmail => substituiTexto(ModeloDeEmail.Assunto);

        public string CorpoDoEmail => substituiTexto(ModeloDeEmail.Texto);

        public string PdfFileNameCuritiba
        {
            get
            {
                if (pdfFileName != null)
                    return pdfFileName;

                // Loads the image behind Url and wraps it in a PDF. FileWriter then stores the
                // bytes and returns the file name that pdfFileName keeps.
                var image = new NotaFiscalDeServicosLoader().LoadImage(Url);
                var pdfInBytes = new NotaFiscalDeServicosPdfBuilder().GeraPdf(image);

                pdfFileName = FileWriter.Write(pdfInBytes);

                return pdfFileName;
            }
        }

        /// <summary>
        /// Not cached: each read downloads the municipal page at Url, finds the report link in it
        /// and downloads the PDF again to a new temp file.
        /// </summary>
        public string PdfFileNameSonner
        {
            get
            {
                using var webClient = new WebClient();
                var htmlPage = webClient.DownloadString(Url);
                var indice = htmlPage.IndexOf("relatorioNotaFiscal.action?id=", StringComparison.Ordinal);
                if (indice < 0) throw new Exception("Link do relatório da nota não encontrado na página da prefeitura!");
                // Takes at most 100 characters from the start of the link, prefixes UrlBase and
                // removes every "/documento". For example, a page with
                // relatorioNotaFiscal.action?id=77" followed by markup gives
                // UrlBase/relatorioNotaFiscal.action?id=77" plus that markup. The next two lines
                // cut this at the first double quote.
                var reportUrl = (UrlBase + "/" + htmlPage.Substring(indice, Math.Min(100, htmlPage.Length - indice))).Replace("/documento", string.Empty);
                var index = reportUrl.IndexOf("\"", StringComparison.Ordinal);
                var url = reportUrl.Truncate(index);
                // GetTempPath normally ends with a separator already, so this can produce a
                // doubled backslash. The Replace after the download collapses it only in the
                // returned name.
                var pdfFileName = Path.GetTempPath() + "\\" + FileNameFacilities.FileNameFromCurrentDateTime() + ".pdf";
                
                webClient.DownloadFile(url, pdfFileName);

                pdfFileName = pdfFileName.Replace("\\\\", "\\");

                return pdfFileName;
            }
        }

        /// <summary>
        /// Downloads the PDF straight from Url, which is the invoice's stored link on this
        /// platform, into a new temp file on every read.
        /// </summary>
        public string PdfFileNameBethaSistemas
        {
            get
            {
                    using var webClient = new WebClient();
                    var pdfFileName = Path.GetTempPath() + "\\" + FileNameFacilities.FileNameFromCurrentDateTime() + ".pdf";

                    webClient.DownloadFile(Url, pdfFileName);
                
                    pdfFileName = pdfFileName.Replace("\\\\", "\\");

                    return pdfFileName;
            }
        }

        public ModeloDeEmailDTO ModeloDeEmail
        {
            get
            {
                if (modeloDeEmail != null)
                    return modeloDeEmail;

                // Looks up the template by the fixed name "Nota fiscal de serviços" for the
                // invoice's company. A null reply becomes an exception and is not kept.
                modeloDeEmail = RestClient.Get<ModeloDeEmailDTO>("AdministracaoAPI/ModelosDeEmail/Modelo", "Nota fiscal de serviços", nota.IdEmpresa);

                if (modeloDeEmail == null)
                    throw new Exception("Modelo de email para envio de NFSe não encontrado!");

                return modeloDeEmail;
            }
        }

        public ContaDeEmailDTO ContaDeEmail
        {
            get
            {
                if (contaDeEmail != null)
                    return contaDeEmail;

                // Depends on ModeloDeEmail, so reading the account first also loads and keeps the
                // template.
                contaDeEmail = RestClient.Get<ContaDeEmailDTO>("AdministracaoAPI/ContaDeEmail", ModeloDeEmail.IdConta);

                if (contaDeEmail == null)
                    throw new Exception("Conta de email não encontrada!");

                return contaDeEmail;
            }
        }

        /// <summary>
        /// MunicipioNFSe turns the company's municipality value into its VO; both are recomputed on
        /// every access.
        /// </summary>
        public EmpresaDTO Empresa => Cache.EmpresaCache.Consulta(nota.IdEmpresa);

        public MunicipioNFSeVO MunicipioNFSe => MunicipioNFSeVO.Municipio(Empresa.MunicipioNFSe);

        public ConsultaNotaFiscalDeServicosViewModel(NotaFiscalDeServicosDTO nota)
        {
            this.nota = nota;
        }

        string substituiTexto(string texto)
        {
            // On Gif the link comes from the validation-URL template filled with the access key,
            // because Url on that platform returns a local temp PDF path rather than a web
            // address.
            var link = IsPlataformaNFSeGif ? string.Format(new NotaFiscalDeServicosFacilities().MontaUrlDeValidacao(PlataformaNFSeVO.Gif), nota.ChaveDeAcesso) : Url;
            // [LinkConsulta] becomes an HTML anchor whose text is "Nota Fiscal" followed by the
            // unformatted note number.
            texto = texto.Replace("[LinkConsulta]", $"<a href=\"{link}\">Nota Fiscal {nota.NumeroDaNota}</a>");
            texto = texto.Replace("[NomeDaEmpresa]", nota.NomeDaEmpresa);
            texto = texto.Replace("[NomeDoCliente]", nota.NomeDoCliente);
            // Values are formatted with the current culture. Note 12345 with "#,###" gives 12.345
            // under pt-BR, and a note number of 0 gives an empty string. ValorTotalLiquido 1234.5
            // with "#,##0.00" gives 1.234,50, and a missing due date gives an empty string.
            texto = texto.Replace("[NumeroDaNota]", nota.NumeroDaNota.ToString("#,###"));
            texto = texto.Replace("[DataDeVencimento]", !nota.DataDeVencimento.HasValue ? string.Empty : nota.DataDeVencimento.Value.ToString("dd/MM/yyyy"));
            texto = texto.Replace("[ValorTotalLiquido]", nota.ValorTotalLiquido.ToString("#,##0.00"));

            return texto;
        }
    }
}
