using Constants.VO;
using DataTransfer.DTO;
using Facilities.classes;
using static Facilities.Caches.Cache;
using GRBase.facilities;
using GRBase.viewModel;
using QuateVel.Interfaces;
using QuateVel.Model.Aplicacao;
using Infra.Email;
using Infra.Service;
using Infra.Type;
using Infra.TypeExtension;
using PdfUtility;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using WebserviceClients.Services;

namespace QuateVel.ViewModels
{
    public class EnvioDeNotasFiscaisDeServicosPorEmailViewModel : VmBase
    {
        private readonly IEnvioDeNotasFiscaisDeServicosPorEmailView view;
        private readonly EnvioDeNotasFiscaisDeServicosPorEmailDTO envio;

        public bool IsAlteracaoDeEmailsVisivel => Facilities.classes.Login.PodeAcessar(410);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isBotoesHabilitados;
        public bool IsBotoesHabilitados
        {
            get { return this.isBotoesHabilitados; }
            private set
            {
                // PropertyChanged is raised only on an actual change.
                if (this.isBotoesHabilitados == value)
                    return;
                this.isBotoesHabilitados = value;
                this.OnPropertyChanged(nameof(IsBotoesHabilitados));
            }
        }

        public bool IsAnexarNotasEmPdfVisivel => this.IsPlataformaNFSeGif;

        public bool IsAnexarNotasEmPdf
        {
            // This is false unless the platform is Gif, whatever the stored preference says.
            // Turning the preference on has no effect for other municipalities.
            get => (this.IsAnexarNotasEmPdfVisivel && Facilities.classes.Login.GetPreferenciaAsBool("AnexarNotasFiscaisDeServicosEmPdf"));
            set
            {
                if (IsAnexarNotasEmPdf == value)
                    return;
                Facilities.classes.Login.SetPreferencia("AnexarNotasFiscaisDeServicosEmPdf", value);
                this.OnPropertyChanged(nameof(IsAnexarNotasEmPdf));
            }
        }

        public bool IsPlataformaNFSeNula => this.MunicipioNFSe == null || this.MunicipioNFSe.Plataforma == null;
        public bool IsPlataformaNFSeCuritiba => this.MunicipioNFSe?.Plataforma != null && this.MunicipioNFSe.Plataforma == PlataformaNFSeVO.Curitiba;
        public bool IsPlataformaNFSeElotech => this.MunicipioNFSe?.Plataforma != null && this.MunicipioNFSe.Plataforma == PlataformaNFSeVO.Elotech;
        public bool IsPlataformaNFSeIpm => this.MunicipioNFSe?.Plataforma != null && this.MunicipioNFSe.Plataforma == PlataformaNFSeVO.Ipm;
        public bool IsPlataformaNFSeSonner => this.MunicipioNFSe?.Plataforma != null && this.MunicipioNFSe.Plataforma == PlataformaNFSeVO.Sonner;
        public bool IsPlataformaNFSeGif => this.MunicipioNFSe?.Plataforma != null && this.MunicipioNFSe.Plataforma == PlataformaNFSeVO.Gif;
        public bool IsPlataformaNFSeBethaSistemas => this.MunicipioNFSe?.Plataforma != null && this.MunicipioNFSe.Plataforma == PlataformaNFSeVO.BethaSistemas;

        public bool IsSolicitarConfirmacaoDeLeitura
        {
            get => Facilities.classes.Login.GetPreferenciaAsBool("NotasFiscaisDeServicosSolicitarConfirmacaoDeLeituraDeEmail");
            set
            {
                if (this.IsSolicitarConfirmacaoDeLeitura == value)
                    return;
                Facilities.classes.Login.SetPreferencia("NotasFiscaisDeServicosSolicitarConfirmacaoDeLeituraDeEmail", value);
                this.OnPropertyChanged(nameof(IsSolicitarConfirmacaoDeLeitura));
            }
        }

        public EmpresaDTO Empresa => EmpresaCache.Consulta(this.envio.IdEmpresa);
        public MunicipioNFSeVO MunicipioNFSe => MunicipioNFSeVO.Municipio(this.Empresa.MunicipioNFSe);
        public ExtendedBindingList<ClienteVM> Clientes { get; } = new ExtendedBindingList<ClienteVM>();

        public EnvioDeNotasFiscaisDeServicosPorEmailViewModel(IEnvioDeNotasFiscaisDeServicosPorEmailView view, EnvioDeNotasFiscaisDeServicosPorEmailDTO envio)
        {
            this.view = view;
            this.envio = envio;
            this.IsBotoesHabilitados = true;
            this.carregaNotas();
        }

        public void AnexaArquivos(int indice)
        {
            try
            {
                var cliente = this.Clientes[indice].Cliente;

                var arquivos = this.view.SelecionaArquivos();

                // A null result means the user cancelled the selection.
                if (arquivos == null)
                    return;

                if (cliente.Arquivos == null)
                    cliente.Arquivos = new List<string>();

                cliente.Arquivos.AddRange(arquivos);

                // ResetBindings refreshes each row so Imagem shows the attachment icon.
                this.Clientes.ResetBindings();
            }
            catch (ArgumentOutOfRangeException) { }
            catch (Exception ex)
            {
                this.view.showMessage(ex);
            }
        }
        public void Envia()
        {
            try
            {
                this.valida();
                this.view.showWaitCursor();
                // The buttons are re-enabled only on failure. On success the view closes.
                this.IsBotoesHabilitados = false;
                // URLs must be built before PDF generation, because geraPdfsCuritiba loads its
                // image from nota.Url.
                this.montaUrls();

                if (this.IsAnexarNotasEmPdf)
                {
                    if (IsPlataformaNFSeNula)
                        throw new Exception("Município de emissão da NFS-e não definido no cadastro da empresa!");

                    var erroNotas = string.Empty;
                    var thread = new Thread(() =>
                    {
                        // Only Curitiba and Gif produce PDFs. Any other platform leaves erroNotas
                        // empty and sends without note attachments.
                        if (this.IsPlataformaNFSeCuritiba)
                            erroNotas = this.geraPdfsCuritiba();
                        else if (this.IsPlataformaNFSeGif)
                            erroNotas = this.geraPdfsGif();
                    });
                    // The PDF work runs on its own single-threaded-apartment thread, and Join
                    // blocks until it ends. An exception thrown there would not reach this
                    // method's catch, so each generator returns its error as a string instead.
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                    thread.Join();

                    if (!string.IsNullOrEmpty(erroNotas))
                        throw new Exception(erroNotas);
                }

                this.enviaEmails();
                this.registraEnvioNoLog();
                this.view.Fecha(true);
            }
            catch (Exception ex)
            {
                this.IsBotoesHabilitados = true;
                this.view.showMessage(ex);
            }
            finally
            {
                this.view.showDefaultCursor();
            }
        }

        private void carregaNotas()
        {
            try
            {
                // List events are suppressed while filling, then one ResetBindings notifies the
                // grid.
                this.Clientes.RaiseListChangedEvents = false;
                this.Clientes.ClearAll();

                foreach (var cliente in this.envio.Clientes)
                {
                    this.Clientes.AddItem(new ClienteVM(cliente));
                }

                this.Clientes.RaiseListChangedEvents = true;
                this.Clientes.ResetBindings();
            }
            catch (Exception ex)
            {
                this.view.showMessage(ex);
            }
        }
        private void valida()
        {
            var msg = new StringBuilder();

            // All invalid clients are gathered into one message, so the user sees every problem at
            // once.
            foreach (var cliente in this.envio.Clientes)
            {
                if (!ValidadorDeEmail.Valida(cliente.Destinatarios))
                    msg.AppendLine("O endereço de e-mail do cliente " + cliente.NomeDoCliente + " é inválido!");
            }

            if (msg.Length > 0)
                throw new Exception(msg.ToString());
        }
        private void montaUrls()
        {
            var empresa = EmpresaCache.Consulta(this.envio.IdEmpresa);
            var municipio = MunicipioNFSeVO.Municipio(empresa.MunicipioNFSe);

            if (municipio.Plataforma == null)
                throw new Exception("Município de emissão da NFS-e não definido no cadastro da empresa!");

            var urlValidacao = new NotaFiscalDeServicosFacilities().MontaUrlDeValidacao(municipio.Plataforma);

            // Platforms not handled below leave nota.Url unchanged.
            foreach (var cliente in this.envio.Clientes)
            {
                foreach (var nota in cliente.Notas)
                {
                    if (municipio.Plataforma == PlataformaNFSeVO.Curitiba)
                        nota.Url = string.Format(urlValidacao, nota.CnpjDaEmpresaSemFormatacao, nota.NumeroDaNota, nota.CodigoDeVerificacao);

                    if (municipio.Plataforma == PlataformaNFSeVO.Elotech)
                        nota.Url = string.Format(urlValidacao, nota.CnpjDaEmpresaSemFormatacao, nota.NumeroDaNota, nota.CodigoDeVerificacao, nota.DataDeEmissao.Value.ToString("yyyy-MM-dd"));

                    if (municipio.Plataforma == PlataformaNFSeVO.Ipm)
                        nota.Url = nota.LinkNFSe;

                    if (municipio.Plataforma == PlataformaNFSeVO.Sonner)
                        nota.Url = string.Format(urlValidacao, nota.CodigoDeVerificacao);

                    if (municipio.Plataforma == PlataformaNFSeVO.Gif)
                        nota.Url = string.Format(urlValidacao, nota.ChaveDeAcesso);

                    if (municipio.Plataforma == PlataformaNFSeVO.BethaSistemas)
                        nota.Url = string.Format(urlValidacao, nota.CodigoDeVerificacao);
                }
            }
        }
        private string geraPdfsCuritiba()
        {
            try
            {
                var notaService = new NotaFiscalDeServicosLoader();
                var pdfBuilder = new NotaFiscalDeServicosPdfBuilder();
                foreach (var cliente in this.envio.Clientes)
                {
                    foreach (var nota in cliente.Notas)
                    {
                        // The file is named after the note number, for example "NFSe 123.pdf",
                        // inside the temp folder.
                        var fileName = string.Format("NFSe {0}.pdf", nota.NumeroDaNota);
                        var fileFullName = Path.GetTempPath() + fileName;

                        nota.NomeDoArquivoDeNota = fileFullName;

                        var imagem = notaService.LoadImage(nota.Url);
                        var pdf = pdfBuilder.GeraPdf(imagem);

                        FileWriter.Write(pdf, Path.GetTempPath(), fileName);
                    }
                }
            }
            catch(Exception ex)
            {
                // The first failure stops the loop. Files written for earlier notes stay on disk
                // and keep their NomeDoArquivoDeNota.
                return ex.Message;
            }

            return string.Empty;
        }
        private string geraPdfsGif()
        {
            try
            {
                foreach (var cliente in this.envio.Clientes)
                {
                    foreach (var nota in cliente.Notas)
                    {
                        // The city code is the three characters at positions 18–20 of the access
                        // key, with leading zeros removed; for example "007" becomes "7". A key
                        // shorter than 21 characters throws, and the message is returned as the
                        // error.
                        var codigoCidade = nota.ChaveDeAcesso.Substring(18, 3).RemoveZerosAEsquerda();

                        var pdf = GRNFSe.Gif.NFSeGifService.ObtemNotaEmPdf(this.Empresa, nota.NumeroDaNota, codigoCidade);
                        var fileFullName = Path.GetTempPath() + FileNameFacilities.FileNameFromCurrentDateTime() + ".pdf";

                        // The service returns the PDF as Base64, so it is decoded before being
                        // written to the temp folder.
                        File.WriteAllBytes(fileFullName, Convert.FromBase64String(pdf));

                        nota.NomeDoArquivoDeNota = fileFullName;
                    }
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return string.Empty;
        }
        private void enviaEmails()
        {
            foreach (var cliente in this.envio.Clientes)
            {
                var texto = this.substituiVariaveis(this.envio.ModeloDeEmail.Texto, cliente);
                // CRLF is reduced to LF before LF becomes a break, so "a\r\nb" gives "a<br/>b"
                // rather than two breaks. Lone CRs are converted afterwards.
                texto = texto.Replace("\r\n", "\n").Replace("\n", "<br/>");
                texto = texto.Replace("\r", "<br/>");
                texto = "<p style='font-family: Calibri,Tahoma, Arial; font-size: 11pt'>" + texto + "</p>";

                var parametros = new ParametrosParaEMail
                {
                    Host = this.envio.ContaDeEmail.ServidorSMTP,
                    Porta = this.envio.ContaDeEmail.Porta,
                    NomeDoUsuario = this.envio.ContaDeEmail.Usuario,
                    Senha = this.envio.ContaDeEmail.Senha,
                    Token = this.envio.ContaDeEmail.Token,
                    IsSolicitarConfirmacaoDeLeitura = this.IsSolicitarConfirmacaoDeLeitura,
                    IsSslHabilitado = this.envio.ContaDeEmail.IsSslHabilitado,
                    Remetente = this.envio.NomeDaEmpresa,
                    Texto = texto,
                    Assunto = this.substituiVariaveis(this.envio.ModeloDeEmail.Assunto, cliente),
                    Destinatarios = cliente.Destinatarios.Split(';').ToList(),
                    EmailsParaResposta = this.envio.ContaDeEmail.EmailParaResposta
                };

                var arquivosAnexosNotas = cliente.Notas.Where(n => !string.IsNullOrEmpty(n.NomeDoArquivoDeNota)).Select(n => new Attachment(n.NomeDoArquivoDeNota)).ToList();
                // The client's own files are attached after the generated note PDFs.
                var arquivosAnexosCliente = cliente.Arquivos != null ? cliente.Arquivos.Select(n => new Attachment(n)) : new List<Attachment>();
                var arquivosAnexos = new List<Attachment>();
                arquivosAnexos.AddRange(arquivosAnexosNotas);
                arquivosAnexos.AddRange(arquivosAnexosCliente);

                // Emails go out one client at a time. If a send throws, earlier clients have
                // already received theirs, and the log entry is not registered.
                new EmailSender().Send(parametros, arquivosAnexos);

                if (!cliente.AtualizarCadastro)
                    continue;

                var clienteFornecedor = ClienteFornecedorCache.Consulta(cliente.IdCliente);

                if (clienteFornecedor == null)
                    continue;

                // This updates the cached record with the addresses, cut to 255 characters.
                clienteFornecedor.Email = cliente.Destinatarios.LimitLength(255);
            }
        }
        private void registraEnvioNoLog()
        {
            Servicos.RegistraEnvioDeNFesPorEmail(Facilities.classes.Login.SessionId, this.envio);
        }
        private string substituiVariaveis(string modelo, EnvioDeNotasFiscaisDeServicosPorEmailDTO.Cliente cliente)
        {
            var texto = modelo;

            texto = texto.Replace("[LinkConsulta]", cliente.Links.FromList(string.Empty));
            texto = texto.Replace("[NomeDaEmpresa]", this.envio.NomeDaEmpresa);
            texto = texto.Replace("[NomeDoCliente]", cliente.NomeDoCliente);
            texto = texto.Replace("[NumeroDaNota]", cliente.NumerosDasNotas.FromList(", "));
            // With no due dates the placeholder becomes an empty string.
            texto = texto.Replace("[DataDeVencimento]", cliente.Vencimentos.Any() ? cliente.Vencimentos.FromList(", ") : string.Empty);
            // The format follows the current culture. For example, 1234.5 becomes "1,234.50" where
            // the comma groups thousands.
            texto = texto.Replace("[ValorTotalLiquido]", cliente.ValorTotalLiquido.ToString("#,##0.00"));

            return texto;
        }

        public class ClienteVM : VmBase
        {
            public EnvioDeNotasFiscaisDeServicosPorEmailDTO.Cliente Cliente { get; }
            public string NomeDoCliente => this.Cliente.NomeDoCliente;
            public string NumerosDasNotas => this.Cliente.NumerosDasNotas.FromList(", ");
            public string Destinatarios
            {
                get => Cliente.Destinatarios;
                set
                {
                    // The comparison is ordinal, so a change in letter case alone counts as a
                    // change and is written back.
                    if (string.Equals(this.Destinatarios, value, StringComparison.Ordinal))
                        return;
                    this.Cliente.Destinatarios = value;
                    this.OnPropertyChanged(nameof(Destinatarios));
                }
            }
            public bool AtualizarCadastro
            {
                get => Cliente.AtualizarCadastro;
                set
                {
                    if (this.AtualizarCadastro == value)
                        return;
                    this.Cliente.AtualizarCadastro = value;
                    this.OnPropertyChanged(nameof(AtualizarCadastro));
                }
            }
            /// <summary>
            /// The attachment icon is shown only when the client has at least one extra file.
            /// </summary>
            public Image Imagem => Cliente.Arquivos != null && Cliente.Arquivos.Any() ? Properties.Resources.attach : Properties.Resources.bullet_branco;

            public ClienteVM(EnvioDeNotasFiscaisDeServicosPorEmailDTO.Cliente cliente)
            {
                this.Cliente = cliente;
            }
        }
    }
}
