// Stand-in for the Sonner city portal (the NFS-e viewing site named by the system parameter ENDERECO_VISUALIZACAO_NFSE),
// which cannot be had here: a small HTTP server on this machine (System.Net.HttpListener) at the address of that parameter.
// {endereço}/{código de verificação} gives the page of the note, which holds the link relatorioNotaFiscal.action?id=…;
// that link gives the note's PDF, drawn from its data (GRNFSe.PrefeituraSimulada). The notes are the NFS-e of the GR
// server's in-memory store converted for the companies of a Sonner city.
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Constants.VO;
using DataTransfer.DTO;
using WebserviceClients.Servidor;

namespace GRNFSe.Sonner {
  public static class PortalSonner {
    private const string Relatorio = "relatorioNotaFiscal.action";
    private static HttpListener ouvinte;

    /// <summary>Começa a atender no endereço do parâmetro ENDERECO_VISUALIZACAO_NFSE (uma vez por execução). Com a porta
    /// tomada por outra execução do programa, as notas desta não são servidas.</summary>
    public static void Inicia() {
      if (ouvinte != null) return;
      var endereco = Banco.Parametros.FirstOrDefault(p => p.Nome == "ENDERECO_VISUALIZACAO_NFSE")?.Valor?.Trim();
      if (string.IsNullOrEmpty(endereco)) return;
      var servidor = new HttpListener();
      servidor.Prefixes.Add(new Uri(endereco).GetLeftPart(UriPartial.Authority) + "/");
      try {
        servidor.Start();
      } catch (Exception ex) when (ex is HttpListenerException || ex is SocketException) {
        return;
      }
      ouvinte = servidor;
      new Thread(atende) { IsBackground = true, Name = "Portal Sonner" }.Start();
    }

    private static void atende() {
      while (true) {
        var contexto = ouvinte.GetContext();
        try {
          responde(contexto);
        } catch (Exception ex) {
          try {
            escreve(contexto.Response, 500, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(ex.Message));
          } catch (Exception) {
            contexto.Response.Abort();
          }
        }
      }
    }

    private static void responde(HttpListenerContext contexto) {
      var caminho = contexto.Request.Url.AbsolutePath.TrimEnd('/');
      var ultimo = Uri.UnescapeDataString(caminho.Substring(caminho.LastIndexOf('/') + 1));
      NotaFiscalDeServicosDTO nota;
      EmpresaDTO empresa;
      lock (Banco.Trava) {
        nota = Banco.NotasFiscaisDeServicos.FirstOrDefault(n => n.NumeroDaNota > 0 && !string.IsNullOrEmpty(n.CodigoDeVerificacao) && daSonner(n) && (ultimo == Relatorio
          ? n.Id.ToString("D16") == contexto.Request.QueryString["id"] : n.CodigoDeVerificacao == ultimo));
        nota = Banco.Copia<NotaFiscalDeServicosDTO>(nota);
        empresa = Banco.Copia<EmpresaDTO>(Banco.Empresas.FirstOrDefault(e => e.Id == nota?.IdEmpresa));
      }
      if (nota == null) {
        escreve(contexto.Response, 404, "text/html; charset=utf-8", Encoding.UTF8.GetBytes("<html><body>NFS-e não localizada.</body></html>"));
        return;
      }
      if (ultimo == Relatorio) {
        using (var pdf = PrefeituraSimulada.GeraPdf(NFSeSonnerService.Plataforma, empresa, nota))
          escreve(contexto.Response, 200, "application/pdf", pdf.ToArray());
        return;
      }
      string h(string texto) => WebUtility.HtmlEncode(texto);
      var pagina = $"<html><head><meta charset=\"utf-8\"><title>NFS-e {nota.NumeroDaNota}</title></head><body>\n" +
        $"<h1>Prefeitura Municipal de {h(empresa?.MunicipioNFSe)} - Nota Fiscal de Serviços Eletrônica</h1>\n" +
        $"<p><a href=\"{Relatorio}?id={nota.Id:D16}\">Visualizar a NFS-e</a></p>\n<table>\n" +
        $"<tr><td>Número</td><td>{nota.NumeroDaNota}</td></tr>\n<tr><td>Código de verificação</td><td>{h(nota.CodigoDeVerificacao)}</td></tr>\n" +
        $"<tr><td>Emissão</td><td>{nota.DataDeEmissao:dd/MM/yyyy}</td></tr>\n<tr><td>Prestador</td><td>{h(empresa?.RazaoSocial)}</td></tr>\n" +
        $"<tr><td>Tomador</td><td>{h(nota.NomeDoCliente)}</td></tr>\n<tr><td>Valor dos serviços</td><td>{nota.ValorTotalDosServicos.ToString("N2", new CultureInfo("pt-BR"))}</td></tr>\n" +
        $"<tr><td>Situação</td><td>{(nota.DataDoCancelamento.HasValue ? "Cancelada" : "Normal")}</td></tr>\n</table></body></html>";
      escreve(contexto.Response, 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(pagina));
    }

    private static bool daSonner(NotaFiscalDeServicosDTO nota) =>
      MunicipioNFSeVO.Municipio(Banco.Empresas.FirstOrDefault(e => e.Id == nota.IdEmpresa)?.MunicipioNFSe)?.Plataforma == PlataformaNFSeVO.Sonner;

    private static void escreve(HttpListenerResponse resposta, int situacao, string tipo, byte[] conteudo) {
      resposta.StatusCode = situacao;
      resposta.ContentType = tipo;
      resposta.ContentLength64 = conteudo.Length;
      resposta.OutputStream.Write(conteudo, 0, conteudo.Length);
      resposta.Close();
    }
  }
}
