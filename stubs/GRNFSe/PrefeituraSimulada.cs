// Stand-in for the municipal NFS-e web services (Betha, Curitiba, Elotech, Gif, Ipm, Sonner), which cannot be had
// here: what the six stand-ins share. The "prefeitura" keeps its NFS-e in the notes of the GR server's in-memory
// store (WebserviceClients.Servidor.Banco.NotasFiscaisDeServicos): a batch turns each of its RPSs into an NFS-e
// (number per company, verification code, link to its PDF) or is refused with the return messages that
// FListaMensagensDeLoteDeRPS shows, which a batch queried again also gives; cancelling marks the note; the PDF of a note is drawn from its data with PDFsharp.
// No network.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Constants;
using Constants.VO;
using DataTransfer.DTO;
using Facilities.classes;
using iTextSharp.text.pdf;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using WebserviceClients.Servidor;

namespace GRNFSe {
  /// <summary>A prefeitura simulada: numeração, mensagens de retorno, cancelamento e PDF das NFS-e.</summary>
  internal static class PrefeituraSimulada {
    internal const string ObjetoDoLog = "NOTAS FISCAIS DE SERVIÇOS";

    // Códigos de retorno desta prefeitura simulada (no estilo da tabela de erros ABRASF).
    private const string ErroRpsJaConvertido = "E10";
    private const string ErroRpsRepetidoNoLote = "E11";
    private const string ErroRpsCancelado = "E12";
    private const string ErroSeriesDiferentes = "E13";
    private const string ErroItemDaListaDeServicos = "E31";
    private const string ErroValorDosServicos = "E33";
    private const string ErroDiscriminacao = "E34";
    private const string ErroCnpjDoPrestador = "E46";
    private const string ErroPrestadorDiferente = "E47";
    private const string ErroDocumentoDoTomadorAusente = "E55";
    private const string ErroDocumentoDoTomadorInvalido = "E56";

    private static readonly CultureInfo ptBR = CultureInfo.GetCultureInfo("pt-BR");
    private static readonly string[] codigosIbgeDasUFs = {
      "11", "12", "13", "14", "15", "16", "17", "21", "22", "23", "24", "25", "26", "27", "28", "29",
      "31", "32", "33", "35", "41", "42", "43", "50", "51", "52", "53" };
    private const string AlfabetoDoCodigo = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

    /// <summary>A descrição de uma situação de lote de RPS (Constants.SituacaoNFSeEnum).</summary>
    internal static string DescricaoDaSituacao(int situacao) {
      switch (situacao) {
        case SituacaoNFSeEnum.NaoRecebido: return "Não recebido";
        case SituacaoNFSeEnum.NaoProcessado: return "Não processado";
        case SituacaoNFSeEnum.ProcessadoComErro: return "Processado com erro";
        case SituacaoNFSeEnum.ProcessadoComSucesso: return "Processado com sucesso";
        case SituacaoNFSeEnum.ProcessandoCancelamento: return "Processando cancelamento";
        default: return "Situação desconhecida";
      }
    }

    // ---------------------------------------------------------------------------------------------------------
    // Envio

    /// <summary>
    /// Recebe o lote e o processa: sem erros, cada RPS vira uma NFS-e e o lote fica "processado com sucesso"; com
    /// algum RPS recusado, nenhuma nota é emitida, o lote fica "processado com erro" e traz as mensagens de retorno.
    /// Nos serviços assíncronos o protocolo de recebimento é a resposta do envio (o processamento, aqui, é imediato);
    /// nos síncronos o resultado vem na própria resposta. <paramref name="codigoIbgeDaUF"/> (só o GIF) gera a chave
    /// de acesso das notas.
    /// </summary>
    internal static void ProcessaLote(string plataforma, bool sincrono, EmpresaDTO empresa, LoteDeRPSDTO lote, string codigoIbgeDaUF = null) {
      verificaEnvio(empresa, lote);
      lock (Banco.Trava) {
        // A real asynchronous ABRASF reception answers only with the protocol and processes the
        // batch later, for a later query to fetch. Here the batch is checked and its notes are
        // issued in this same call, so the lote returns already in its final situation.
        lote.Protocolo = novoProtocolo(empresa, lote);
        var mensagens = verificaRps(empresa, lote.Notas, codigoIbgeDaUF != null);
        if (mensagens.Count > 0) {
          recusa(plataforma, lote, mensagens);
          return;
        }
        var forma = sincrono ? "envio síncrono" : $"envio assíncrono, protocolo {lote.Protocolo}";
        emite(plataforma, empresa, lote.Notas, lote.NumeroDoLote, codigoIbgeDaUF, $"lote {lote.NumeroDoLote}, {forma}");
        lote.Situacao = SituacaoNFSeEnum.ProcessadoComSucesso;
        lote.DescricaoDaSituacao = DescricaoDaSituacao(SituacaoNFSeEnum.ProcessadoComSucesso);
        lote.Mensagens = new List<MensagemDeRetornoNfeDTO>();
      }
    }

    /// <summary>
    /// Emite uma NFS-e por RPS, sem lote (IPM). Um RPS recusado recusa o envio inteiro: a exceção traz as mensagens e
    /// nenhuma nota é emitida.
    /// </summary>
    internal static void EmiteNotasAvulsas(string plataforma, EmpresaDTO empresa, LoteDeRPSDTO lote) {
      verificaEnvio(empresa, lote);
      lock (Banco.Trava) {
        var mensagens = verificaRps(empresa, lote.Notas, false);
        if (mensagens.Count > 0) {
          lote.Situacao = SituacaoNFSeEnum.ProcessadoComErro;
          lote.DescricaoDaSituacao = DescricaoDaSituacao(SituacaoNFSeEnum.ProcessadoComErro);
          lote.Mensagens = mensagens;
          throw new Exception("A prefeitura recusou a emissão:" + Environment.NewLine +
            string.Join(Environment.NewLine, mensagens.Select(m => $"{m.Codigo} - {m.Mensagem} {m.Correcao}")));
        }
        emite(plataforma, empresa, lote.Notas, null, null, "emissão avulsa");
        lote.Situacao = SituacaoNFSeEnum.ProcessadoComSucesso;
        lote.DescricaoDaSituacao = DescricaoDaSituacao(SituacaoNFSeEnum.ProcessadoComSucesso);
        lote.Mensagens = new List<MensagemDeRetornoNfeDTO>();
      }
    }

    /// <summary>Valida o código IBGE (dois dígitos) da UF do emitente; um código inválido recusa o envio.</summary>
    internal static void VerificaCodigoIbgeDaUF(string codigoIbgeDaUF) {
      if (!codigosIbgeDasUFs.Contains(codigoIbgeDaUF?.Trim()))
        throw new Exception($"Código IBGE da UF do emitente inválido: '{codigoIbgeDaUF}'!");
    }

    private static void verificaEnvio(EmpresaDTO empresa, LoteDeRPSDTO lote) {
      if (empresa == null) throw new Exception("Prestador de serviços não informado!");
      if (lote == null) throw new Exception("Lote de RPS não informado!");
      if (lote.Notas == null || !lote.Notas.Any()) throw new Exception("O lote não contém RPS!");
      if (lote.Notas.Any(n => n == null)) throw new Exception("O lote contém um RPS vazio!");
    }

    private static List<MensagemDeRetornoNfeDTO> verificaRps(EmpresaDTO empresa, IEnumerable<NotaFiscalDeServicosDTO> notas, bool serieUnica) {
      var mensagens = new List<MensagemDeRetornoNfeDTO>();
      if (apenasDigitos(empresa.CnpjCpf).Length == 0)
        mensagens.Add(mensagem(ErroCnpjDoPrestador, "CNPJ do prestador não informado.", "Informe o CNPJ no cadastro da empresa."));
      if (serieUnica && notas.Select(n => n.Serie).Distinct().Count() > 1)
        mensagens.Add(mensagem(ErroSeriesDiferentes, "O lote contém RPS de séries diferentes.", "Envie em cada lote RPS de uma só série."));

      var vistos = new HashSet<string>();
      foreach (var nota in notas) {
        var rps = $"RPS {nota.NumeroDoRPS} série {nota.Serie}";
        var gravada = localiza(nota.Id);
        if (nota.IdEmpresa != empresa.Id)
          mensagens.Add(mensagem(ErroPrestadorDiferente, $"{rps}: o prestador do RPS não é o prestador do lote.", "Envie os RPS de cada empresa em lotes separados."));
        if (!vistos.Add($"{nota.NumeroDoRPS}|{nota.Serie}"))
          mensagens.Add(mensagem(ErroRpsRepetidoNoLote, $"{rps}: RPS repetido no lote.", "Retire do lote o RPS repetido."));
        if ((gravada ?? nota).DataDoCancelamento.HasValue || (gravada ?? nota).SituacaoDoLoteDeRPS == SituacaoNFSeEnum.ProcessandoCancelamento)
          mensagens.Add(mensagem(ErroRpsCancelado, $"{rps}: RPS cancelado.", "Retire do lote o RPS cancelado."));
        else if (convertida(gravada ?? nota))
          mensagens.Add(mensagem(ErroRpsJaConvertido, $"{rps}: RPS já convertido na NFS-e {(gravada ?? nota).NumeroDaNota}.", "Não envie novamente um RPS já convertido em NFS-e."));

        var documento = apenasDigitos(nota.CnpjCpfDoCliente);
        if (documento.Length == 0)
          mensagens.Add(mensagem(ErroDocumentoDoTomadorAusente, $"{rps}: CPF/CNPJ do tomador ({nota.NomeDoCliente}) não informado.", "Informe o CPF ou o CNPJ no cadastro do cliente e na nota."));
        else if (documento.Length != 11 && documento.Length != 14)
          mensagens.Add(mensagem(ErroDocumentoDoTomadorInvalido, $"{rps}: CPF/CNPJ do tomador ({nota.NomeDoCliente}) inválido: {nota.CnpjCpfDoCliente}.", "Corrija o CPF ou o CNPJ no cadastro do cliente e na nota."));
        if (nota.ValorTotalDosServicos <= 0)
          mensagens.Add(mensagem(ErroValorDosServicos, $"{rps}: o valor dos serviços deve ser maior que zero.", "Informe o valor dos serviços."));
        if (string.IsNullOrWhiteSpace(nota.DiscriminacaoDosServicos))
          mensagens.Add(mensagem(ErroDiscriminacao, $"{rps}: discriminação dos serviços não informada.", "Informe a discriminação dos serviços."));
        if (string.IsNullOrWhiteSpace(nota.CodigoDoServicoISS))
          mensagens.Add(mensagem(ErroItemDaListaDeServicos, $"{rps}: item da lista de serviços (LC 116/2003) não informado.", "Informe o serviço ISS da nota."));
      }
      return mensagens;
    }

    private static void recusa(string plataforma, LoteDeRPSDTO lote, List<MensagemDeRetornoNfeDTO> mensagens) {
      lote.Situacao = SituacaoNFSeEnum.ProcessadoComErro;
      lote.DescricaoDaSituacao = DescricaoDaSituacao(SituacaoNFSeEnum.ProcessadoComErro);
      lote.Mensagens = mensagens;
      var motivos = string.Join(" ", mensagens.Select(m => $"{m.Codigo} - {m.Mensagem}"));
      foreach (var nota in lote.Notas) {
        var gravada = localiza(nota.Id);
        // Um RPS já convertido em NFS-e continua com o lote e a situação em que foi convertido.
        if (convertida(gravada ?? nota)) continue;
        nota.NumeroDoLoteDeRPS = lote.NumeroDoLote;
        nota.SituacaoDoLoteDeRPS = SituacaoNFSeEnum.ProcessadoComErro;
        if (gravada == null) continue;
        gravada.NumeroDoLoteDeRPS = lote.NumeroDoLote;
        gravada.SituacaoDoLoteDeRPS = SituacaoNFSeEnum.ProcessadoComErro;
        gravada.TimeStamp = Banco.NovoTimeStamp();
        nota.TimeStamp = gravada.TimeStamp;
        Banco.RegistraTransacao(ObjetoDoLog, gravada.Id, "Transmissão",
          $"Lote {lote.NumeroDoLote} de RPS processado com erro pela prefeitura ({plataforma}), RPS {nota.NumeroDoRPS} não convertido: {motivos}");
      }
    }

    /// <summary>Converte os RPS em NFS-e: na resposta (as notas recebidas) e nas notas gravadas no servidor.</summary>
    private static void emite(string plataforma, EmpresaDTO empresa, IEnumerable<NotaFiscalDeServicosDTO> notas, int? numeroDoLote, string codigoIbgeDaUF, string origem) {
      var numero = UltimoNumeroDeNFSe(empresa.Id);
      foreach (var nota in notas) {
        numero++;
        var gravada = localiza(nota.Id);
        var codigo = codigoDeVerificacao(empresa, nota, numero);
        var chave = codigoIbgeDaUF == null ? null : chaveDeAcesso(codigoIbgeDaUF, empresa, nota, numero);
        foreach (var n in new[] { nota, gravada }.Where(n => n != null)) {
          n.NumeroDaNota = numero;
          n.CodigoDeVerificacao = codigo;
          if (chave != null) n.ChaveDeAcesso = chave;
          if (numeroDoLote.HasValue) {
            n.NumeroDoLoteDeRPS = numeroDoLote.Value;
            n.SituacaoDoLoteDeRPS = SituacaoNFSeEnum.ProcessadoComSucesso;
          }
        }
        var link = gravaPdf(plataforma, empresa, gravada ?? nota);
        nota.LinkNFSe = link;
        if (gravada == null) continue;
        gravada.LinkNFSe = link;
        gravada.TimeStamp = Banco.NovoTimeStamp();
        nota.TimeStamp = gravada.TimeStamp;
        Banco.RegistraTransacao(ObjetoDoLog, gravada.Id, "Transmissão",
          $"RPS {nota.NumeroDoRPS} convertido na NFS-e {numero}, código de verificação {gravada.CodigoDeVerificacao} ({plataforma}, {origem})");
      }
    }

    /// <summary>
    /// As NFS-e da semente nas plataformas que mostram a nota pelo seu link (IPM e Betha) recebem o link como na conversão:
    /// o PDF desenhado dos dados da nota.
    /// </summary>
    internal static void PublicaLinksDaSemente(List<NotaFiscalDeServicosDTO> notas, List<EmpresaDTO> empresas) {
      foreach (var nota in notas.Where(convertida)) {
        var empresa = empresas.FirstOrDefault(e => e.Id == nota.IdEmpresa);
        var plataforma = MunicipioNFSeVO.Municipio(empresa?.MunicipioNFSe)?.Plataforma;
        if (plataforma == PlataformaNFSeVO.Ipm) nota.LinkNFSe = gravaPdf(Ipm.NFSeIpmService.Plataforma, empresa, nota);
        if (plataforma == PlataformaNFSeVO.BethaSistemas) nota.LinkNFSe = gravaPdf(BethaSistemas.NFSeBethaSistemasService.Plataforma, empresa, nota);
      }
    }

    /// <summary>O maior número de NFS-e já dado ao prestador (0 se nenhum): a numeração é por empresa.</summary>
    internal static int UltimoNumeroDeNFSe(int idEmpresa) {
      lock (Banco.Trava) {
        return Banco.NotasFiscaisDeServicos.Where(n => n.IdEmpresa == idEmpresa).Select(n => n.NumeroDaNota).DefaultIfEmpty(0).Max();
      }
    }

    // ---------------------------------------------------------------------------------------------------------
    // Consulta do lote

    /// <summary>
    /// Consulta de novo na prefeitura um lote já enviado pela empresa (número e, quando informado, protocolo): "processado
    /// com sucesso", sem mensagens, quando todos os seus RPS estão convertidos em NFS-e nele (as notas do lote recebem o
    /// número, o código de verificação, a chave de acesso e o link), senão a situação e as mensagens de retorno do seu
    /// processamento. O registro do lote recebido é o do servidor (Banco.LotesDeRPS); recusa o lote não recebido.
    /// </summary>
    internal static void ConsultaLote(EmpresaDTO empresa, LoteDeRPSDTO lote) {
      verificaEnvio(empresa, lote);
      lock (Banco.Trava) {
        var recebido = Banco.LotesDeRPS.FirstOrDefault(l => l.IdEmpresa == empresa.Id && l.NumeroDoLote == lote.NumeroDoLote &&
          (string.IsNullOrWhiteSpace(lote.Serie) || l.Serie == lote.Serie) &&
          (string.IsNullOrWhiteSpace(lote.Protocolo) || string.IsNullOrWhiteSpace(l.Protocolo) || l.Protocolo == lote.Protocolo.Trim()));
        if (recebido == null)
          throw new Exception($"Lote {lote.NumeroDoLote} não localizado na prefeitura para o prestador {empresa.Nome}!");
        var emitidas = lote.Notas.Select(n => localiza(n.Id))
          .Where(g => g != null && g.IdEmpresa == empresa.Id && convertida(g) && g.NumeroDoLoteDeRPS == lote.NumeroDoLote).ToList();
        if (emitidas.Count == lote.Notas.Count) {
          foreach (var nota in lote.Notas) {
            var gravada = emitidas.First(g => g.Id == nota.Id);
            nota.NumeroDaNota = gravada.NumeroDaNota;
            nota.CodigoDeVerificacao = gravada.CodigoDeVerificacao;
            nota.ChaveDeAcesso = gravada.ChaveDeAcesso;
            nota.LinkNFSe = gravada.LinkNFSe;
          }
          lote.Situacao = SituacaoNFSeEnum.ProcessadoComSucesso;
          lote.Mensagens = new List<MensagemDeRetornoNfeDTO>();
        } else {
          lote.Situacao = recebido.Situacao;
          lote.Mensagens = Banco.Copia<List<MensagemDeRetornoNfeDTO>>(recebido.Mensagens ?? new List<MensagemDeRetornoNfeDTO>());
        }
        lote.DescricaoDaSituacao = DescricaoDaSituacao(lote.Situacao);
        if (string.IsNullOrWhiteSpace(lote.Protocolo)) lote.Protocolo = recebido.Protocolo;
      }
    }

    // ---------------------------------------------------------------------------------------------------------
    // Cancelamento

    /// <summary>
    /// Cancela a NFS-e na prefeitura. A resposta (a nota recebida) traz a data do cancelamento; a nota gravada fica na
    /// situação SituacaoNFSeEnum.ProcessandoCancelamento até que o servidor registre o cancelamento (a data na nota),
    /// e o link passa a dar o PDF com a marca de cancelada. Recusa um RPS não convertido, a nota de outro prestador e a
    /// nota já cancelada; a nota cancelada na prefeitura e ainda não no servidor é aceita de novo, sem outro efeito.
    /// </summary>
    internal static void CancelaNota(string plataforma, EmpresaDTO empresa, NotaFiscalDeServicosDTO nota, string justificativa = null) {
      if (empresa == null) throw new Exception("Prestador de serviços não informado!");
      if (nota == null) throw new Exception("Nota fiscal não informada!");
      lock (Banco.Trava) {
        var gravada = localiza(nota.Id);
        var registro = gravada ?? nota;
        if (!convertida(registro))
          throw new Exception($"NFS-e não localizada na prefeitura: o RPS {nota.NumeroDoRPS} ainda não foi convertido em NFS-e!");
        if (registro.IdEmpresa != empresa.Id)
          throw new Exception($"A NFS-e {registro.NumeroDaNota} não foi emitida por {empresa.Nome}!");
        if (registro.DataDoCancelamento.HasValue)
          throw new Exception($"A NFS-e {registro.NumeroDaNota} já está cancelada desde {registro.DataDoCancelamento:dd/MM/yyyy}!");

        var data = DateTime.Today;
        nota.DataDoCancelamento = data;
        nota.SituacaoDoLoteDeRPS = SituacaoNFSeEnum.ProcessandoCancelamento;
        if (gravada == null) {
          nota.LinkNFSe = gravaPdf(plataforma, empresa, nota);
          return;
        }
        if (gravada.SituacaoDoLoteDeRPS != SituacaoNFSeEnum.ProcessandoCancelamento) {
          var cancelada = Banco.Copia<NotaFiscalDeServicosDTO>(gravada);
          cancelada.DataDoCancelamento = data;
          gravada.LinkNFSe = gravaPdf(plataforma, empresa, cancelada);
          gravada.SituacaoDoLoteDeRPS = SituacaoNFSeEnum.ProcessandoCancelamento;
          gravada.TimeStamp = Banco.NovoTimeStamp();
          var motivo = string.IsNullOrWhiteSpace(justificativa) ? "" : $". Justificativa: {justificativa.Trim()}";
          Banco.RegistraTransacao(ObjetoDoLog, gravada.Id, "Cancelamento",
            $"NFS-e {gravada.NumeroDaNota} cancelada na prefeitura ({plataforma}) em {data:dd/MM/yyyy}{motivo}");
        }
        nota.LinkNFSe = gravada.LinkNFSe;
        nota.TimeStamp = gravada.TimeStamp;
      }
    }

    // ---------------------------------------------------------------------------------------------------------
    // PDF

    /// <summary>
    /// A NFS-e do prestador com esse número, em PDF codificado em base64. <paramref name="serieOuCodigo"/> é a série
    /// da nota ou o trecho da chave de acesso que a contém (Substring(18, 3)), com ou sem zeros à esquerda.
    /// </summary>
    internal static string ObtemNotaEmPdfBase64(string plataforma, EmpresaDTO empresa, int? numeroDaNota, string serieOuCodigo) {
      if (empresa == null) throw new Exception("Prestador de serviços não informado!");
      if (numeroDaNota.GetValueOrDefault() <= 0) throw new Exception("Número da NFS-e não informado!");
      NotaFiscalDeServicosDTO nota;
      lock (Banco.Trava) {
        var candidatas = Banco.NotasFiscaisDeServicos
          .Where(n => n.IdEmpresa == empresa.Id && n.NumeroDaNota == numeroDaNota && !string.IsNullOrWhiteSpace(n.CodigoDeVerificacao));
        if (!string.IsNullOrWhiteSpace(serieOuCodigo))
          candidatas = candidatas.Where(n => mesmaSerie(n, serieOuCodigo));
        nota = Banco.Copia<NotaFiscalDeServicosDTO>(candidatas.FirstOrDefault());
      }
      if (nota == null)
        throw new Exception($"NFS-e {numeroDaNota} não localizada na prefeitura para o prestador {empresa.Nome}!");
      using (var pdf = GeraPdf(plataforma, empresa, nota)) {
        return Convert.ToBase64String(pdf.ToArray());
      }
    }

    private static bool mesmaSerie(NotaFiscalDeServicosDTO nota, string serieOuCodigo) {
      var procurada = semZerosAEsquerda(serieOuCodigo);
      if (semZerosAEsquerda(nota.Serie) == procurada) return true;
      return nota.ChaveDeAcesso != null && nota.ChaveDeAcesso.Length >= 21 && semZerosAEsquerda(nota.ChaveDeAcesso.Substring(18, 3)) == procurada;
    }

    /// <summary>Grava o PDF da nota num arquivo temporário e devolve o endereço (file://) que serve de link da NFS-e.</summary>
    private static string gravaPdf(string plataforma, EmpresaDTO empresa, NotaFiscalDeServicosDTO nota) {
      using (var pdf = GeraPdf(plataforma, empresa, nota)) {
        return new Uri(FileWriter.Write(pdf, ".pdf")).AbsoluteUri;
      }
    }

    /// <summary>O DANFSE da nota, desenhado a partir dos seus dados (A4, uma ou mais páginas).</summary>
    internal static MemoryStream GeraPdf(string plataforma, EmpresaDTO empresa, NotaFiscalDeServicosDTO nota) {
      ResolvedorDeFontesDejaVu.Registra();
      var saida = new MemoryStream();
      using (var documento = new PdfDocument()) {
        documento.Info.Title = $"NFS-e {nota.NumeroDaNota}";
        documento.Info.Author = empresa?.RazaoSocial ?? nota.NomeDaEmpresa;
        documento.Info.Subject = $"Nota fiscal de serviços eletrônica - {plataforma}";
        new Desenho(documento, plataforma, empresa, nota).Desenha();
        documento.Save(saida, false);
      }
      saida.Position = 0;
      return saida;
    }

    /// <summary>Diagramação do DANFSE: blocos com título, de cima para baixo, com quebra de página.</summary>
    private class Desenho {
      private const double Margem = 36;
      private const double Espaco = 6;
      private static readonly XFont fonteTitulo = new XFont("DejaVu Sans", 12, XFontStyleEx.Bold);
      private static readonly XFont fonteSubtitulo = new XFont("DejaVu Sans", 10, XFontStyleEx.Bold);
      private static readonly XFont fonteRotulo = new XFont("DejaVu Sans", 6.5, XFontStyleEx.Regular);
      private static readonly XFont fonteTexto = new XFont("DejaVu Sans", 8.5, XFontStyleEx.Regular);
      private static readonly XFont fonteNegrito = new XFont("DejaVu Sans", 8.5, XFontStyleEx.Bold);
      private static readonly XFont fonteBloco = new XFont("DejaVu Sans", 7.5, XFontStyleEx.Bold);
      private static readonly XFont fonteRodape = new XFont("DejaVu Sans", 6.5, XFontStyleEx.Regular);
      private static readonly XFont fonteMarca = new XFont("DejaVu Sans", 72, XFontStyleEx.Bold);
      private static readonly XPen linha = new XPen(XColor.FromArgb(90, 90, 90), 0.6);
      private static readonly XBrush fundoDoBloco = new XSolidBrush(XColor.FromArgb(230, 230, 230));
      private static readonly XBrush vermelho = new XSolidBrush(XColor.FromArgb(200, 0, 0));

      private readonly PdfDocument documento;
      private readonly string plataforma;
      private readonly EmpresaDTO empresa;
      private readonly NotaFiscalDeServicosDTO nota;
      private XGraphics g;
      private double y;
      private int pagina;

      internal Desenho(PdfDocument documento, string plataforma, EmpresaDTO empresa, NotaFiscalDeServicosDTO nota) {
        this.documento = documento;
        this.plataforma = plataforma;
        this.empresa = empresa;
        this.nota = nota;
      }

      private double largura => XUnit.FromMillimeter(210).Point - 2 * Margem;
      private double fundo => XUnit.FromMillimeter(297).Point - Margem - 24;

      private bool cancelada => nota.DataDoCancelamento.HasValue || nota.SituacaoDoLoteDeRPS == SituacaoNFSeEnum.ProcessandoCancelamento;

      internal void Desenha() {
        novaPagina();
        cabecalho();
        identificacao();
        bloco("PRESTADOR DE SERVIÇOS", new[] {
          ("Razão social", empresa?.RazaoSocial ?? nota.NomeDaEmpresa, 0.65),
          ("CNPJ", formataDocumento(empresa?.CnpjCpf ?? nota.CnpjDaEmpresaApenasNumeros), 0.35),
          ("Nome", empresa?.Nome ?? nota.NomeDaEmpresa, 0.65),
          ("Município da NFS-e", empresa?.MunicipioNFSe, 0.35) });
        bloco("TOMADOR DE SERVIÇOS", new[] {
          ("Nome / razão social", nota.NomeDoCliente, 0.65),
          ("CPF / CNPJ", formataDocumento(nota.CnpjCpfDoCliente), 0.35),
          ("Endereço", nota.EnderecoCompletoDoCliente, 0.65),
          ("Inscrição municipal", nota.InscricaoMunicipalDoCliente, 0.35),
          ("E-mail", nota.EmailDoCliente, 1.0) });
        discriminacao();
        bloco("SERVIÇO", new[] {
          ("Item da lista de serviços", juntaComHifen(nota.CodigoDoServicoISS, nota.DescricaoDoServicoISS), 0.65),
          ("Município da prestação", nota.NomeDoMunicipioDePrestacao, 0.35) });
        valores();
        impostos();
        finalizaPagina();
      }

      private void novaPagina() {
        if (g != null) finalizaPagina();
        var p = documento.AddPage();
        p.Width = XUnit.FromMillimeter(210);
        p.Height = XUnit.FromMillimeter(297);
        g = XGraphics.FromPdfPage(p);
        pagina++;
        y = Margem;
      }

      private void finalizaPagina() {
        if (cancelada) {
          var estado = g.Save();
          g.TranslateTransform(Margem + largura / 2, XUnit.FromMillimeter(297).Point / 2);
          g.RotateTransform(-35);
          g.DrawString("CANCELADA", fonteMarca, new XSolidBrush(XColor.FromArgb(70, 220, 0, 0)), 0, 0, XStringFormats.Center);
          g.Restore(estado);
        }
        var texto = $"Documento gerado em {DateTime.Now.ToString("dd/MM/yyyy HH:mm", ptBR)} pela prefeitura simulada ({plataforma}), " +
          "sem valor fiscal. A autenticidade é conferida pelo código de verificação.";
        var yRodape = XUnit.FromMillimeter(297).Point - Margem - 10;
        g.DrawLine(linha, Margem, yRodape - 4, Margem + largura, yRodape - 4);
        g.DrawString(texto, fonteRodape, XBrushes.Black, new XRect(Margem, yRodape, largura - 50, 10), XStringFormats.TopLeft);
        g.DrawString($"Página {pagina}", fonteRodape, XBrushes.Black, new XRect(Margem, yRodape, largura, 10), XStringFormats.TopRight);
        g.Dispose();
        g = null;
      }

      private void garante(double altura) {
        if (y + altura > fundo) novaPagina();
      }

      private void cabecalho() {
        const double altura = 58;
        var larguraDoQuadro = 150;
        g.DrawRectangle(linha, Margem, y, largura, altura);
        var municipio = string.IsNullOrWhiteSpace(empresa?.MunicipioNFSe) ? "" : " DE " + empresa.MunicipioNFSe.ToUpper(ptBR);
        var esquerda = new XRect(Margem + 6, y + 6, largura - larguraDoQuadro - 12, 14);
        g.DrawString("PREFEITURA MUNICIPAL" + municipio, fonteTitulo, XBrushes.Black, esquerda, XStringFormats.TopLeft);
        esquerda.Offset(0, 17);
        g.DrawString("NOTA FISCAL DE SERVIÇOS ELETRÔNICA - NFS-e", fonteSubtitulo, XBrushes.Black, esquerda, XStringFormats.TopLeft);
        esquerda.Offset(0, 15);
        if (cancelada)
          g.DrawString(nota.DataDoCancelamento.HasValue ? $"NFS-e CANCELADA EM {nota.DataDoCancelamento:dd/MM/yyyy}" : "NFS-e CANCELADA",
            fonteNegrito, vermelho, esquerda, XStringFormats.TopLeft);
        else
          g.DrawString($"Plataforma {plataforma}", fonteTexto, XBrushes.Black, esquerda, XStringFormats.TopLeft);

        var x = Margem + largura - larguraDoQuadro;
        g.DrawLine(linha, x, y, x, y + altura);
        g.DrawString("Número da NFS-e", fonteRotulo, XBrushes.Black, new XRect(x, y + 5, larguraDoQuadro, 8), XStringFormats.TopCenter);
        g.DrawString(nota.NumeroDaNota > 0 ? nota.NumeroDaNota.ToString("000000") : "-", fonteTitulo, XBrushes.Black, new XRect(x, y + 14, larguraDoQuadro, 14), XStringFormats.TopCenter);
        g.DrawString("Código de verificação", fonteRotulo, XBrushes.Black, new XRect(x, y + 32, larguraDoQuadro, 8), XStringFormats.TopCenter);
        g.DrawString(ouTraco(nota.CodigoDeVerificacao), fonteNegrito, XBrushes.Black, new XRect(x, y + 41, larguraDoQuadro, 10), XStringFormats.TopCenter);
        y += altura + Espaco;
      }

      private void identificacao() {
        var campos = new List<(string, string, double)> {
          ("Data de emissão", string.Format(ptBR, "{0:dd/MM/yyyy}", nota.DataDeEmissao), 0.2),
          ("Série", nota.Serie, 0.1),
          ("Número do RPS", Convert.ToString(nota.NumeroDoRPS, ptBR), 0.2),
          ("Lote de RPS", Convert.ToString(nota.NumeroDoLoteDeRPS, ptBR), 0.2),
          ("Competência", string.Format(ptBR, "{0:MM/yyyy}", nota.DataDeReferencia ?? (DateTime?)nota.DataDeEmissao), 0.3) };
        if (!string.IsNullOrWhiteSpace(nota.ChaveDeAcesso))
          campos.Add(("Chave de acesso", nota.ChaveDeAcesso, 1.0));
        bloco("IDENTIFICAÇÃO", campos);
      }

      /// <summary>Um bloco de campos (rótulo pequeno, valor abaixo), que se distribuem em linhas pelas frações de largura.</summary>
      private void bloco(string titulo, IEnumerable<(string rotulo, string valor, double fracao)> campos) {
        var linhas = new List<List<(string rotulo, List<string> valor, double x, double largura)>>();
        var atual = new List<(string, List<string>, double, double)>();
        double ocupado = 0;
        foreach (var (rotulo, valor, fracao) in campos) {
          if (ocupado + fracao > 1.0001) {
            linhas.Add(atual);
            atual = new List<(string, List<string>, double, double)>();
            ocupado = 0;
          }
          var w = largura * fracao;
          atual.Add((rotulo, quebra(ouTraco(valor), fonteTexto, w - 6), Margem + largura * ocupado, w));
          ocupado += fracao;
        }
        if (atual.Count > 0) linhas.Add(atual);

        tituloDoBloco(titulo);
        foreach (var l in linhas) {
          var altura = 10 + l.Max(c => c.valor.Count) * fonteTexto.GetHeight() + 3;
          garante(altura);
          foreach (var c in l) {
            g.DrawRectangle(linha, c.x, y, c.largura, altura);
            g.DrawString(c.rotulo, fonteRotulo, XBrushes.Black, new XRect(c.x + 3, y + 2, c.largura - 6, 8), XStringFormats.TopLeft);
            escreve(c.valor, fonteTexto, c.x + 3, y + 10, c.largura - 6);
          }
          y += altura;
        }
        y += Espaco;
      }

      private void tituloDoBloco(string titulo) {
        garante(12 + 22);
        g.DrawRectangle(linha, fundoDoBloco, Margem, y, largura, 12);
        g.DrawString(titulo, fonteBloco, XBrushes.Black, new XRect(Margem + 3, y + 2, largura - 6, 10), XStringFormats.TopLeft);
        y += 12;
      }

      private void discriminacao() {
        var conteudo = nota.DiscriminacaoDosServicos;
        if (string.IsNullOrWhiteSpace(conteudo) && nota.Itens != null)
          conteudo = string.Join("\n", nota.Itens.Select(i => string.Format(ptBR, "{0} - {1:N2} x R$ {2:N2}", i.Descricao, i.Quantidade, i.Valor)));
        tituloDoBloco("DISCRIMINAÇÃO DOS SERVIÇOS");
        var linhas = quebra(ouTraco(conteudo), fonteTexto, largura - 8);
        var alturaDaLinha = fonteTexto.GetHeight();
        var inicio = 0;
        while (inicio < linhas.Count) {
          var cabem = Math.Max(1, (int)((fundo - y - 6) / alturaDaLinha));
          var pedaco = linhas.Skip(inicio).Take(cabem).ToList();
          var altura = pedaco.Count * alturaDaLinha + 6;
          g.DrawRectangle(linha, Margem, y, largura, altura);
          escreve(pedaco, fonteTexto, Margem + 4, y + 3, largura - 8);
          y += altura;
          inicio += pedaco.Count;
          if (inicio < linhas.Count) novaPagina();
        }
        y += Espaco;
      }

      private void valores() {
        bloco("VALORES (R$)", new[] {
          ("Valor dos serviços", moeda(nota.ValorTotalDosServicos), 0.25),
          ("Deduções", moeda(nota.ValorDeducoes), 0.25),
          ("Desconto incondicionado", moeda(nota.ValorDescontoIncondicionado), 0.25),
          ("Desconto condicionado", moeda(nota.ValorDescontoCondicionado), 0.25),
          ("Valor total da nota", moeda(nota.ValorTotalDaNota), 0.25),
          ("Impostos retidos", moeda(nota.ValorImpostosRetidos), 0.25),
          ("Valor líquido", moeda(nota.ValorTotalLiquido), 0.5) });
      }

      private void impostos() {
        var impostos = nota.Impostos?.Where(i => i != null && !i.IsTotal).ToList();
        if (impostos == null || impostos.Count == 0) return;
        var colunas = new[] { ("Imposto", 0.28), ("Alíquota (%)", 0.18), ("Base de cálculo", 0.18), ("Valor devido", 0.18), ("Valor retido", 0.18) };
        tituloDoBloco("IMPOSTOS");
        var altura = fonteTexto.GetHeight() + 4;
        linhaDaTabela(colunas.Select(c => c.Item1).ToArray(), colunas, fonteNegrito, altura);
        foreach (var i in impostos) {
          garante(altura);
          linhaDaTabela(new[] { i.NomeDoImposto, numero(i.Aliquota), moeda(i.BaseDeCalculoDoImposto), moeda(i.ValorDevido), moeda(i.ValorRetido) },
            colunas, fonteTexto, altura);
        }
        y += Espaco;
      }

      private void linhaDaTabela(string[] textos, (string, double fracao)[] colunas, XFont fonte, double altura) {
        var x = Margem;
        for (int c = 0; c < colunas.Length; c++) {
          var w = largura * colunas[c].fracao;
          g.DrawRectangle(linha, x, y, w, altura);
          g.DrawString(ouTraco(textos[c]), fonte, XBrushes.Black, new XRect(x + 3, y + 2, w - 6, altura - 2), c == 0 ? XStringFormats.TopLeft : XStringFormats.TopRight);
          x += w;
        }
        y += altura;
      }

      private void escreve(IEnumerable<string> linhas, XFont fonte, double x, double topo, double w) {
        foreach (var l in linhas) {
          g.DrawString(l, fonte, XBrushes.Black, new XRect(x, topo, w, fonte.GetHeight()), XStringFormats.TopLeft);
          topo += fonte.GetHeight();
        }
      }

      /// <summary>Quebra o texto em linhas que cabem na largura (palavras maiores que a linha são cortadas).</summary>
      private List<string> quebra(string texto, XFont fonte, double w) {
        var linhas = new List<string>();
        foreach (var paragrafo in texto.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n')) {
          var atual = "";
          foreach (var palavra in paragrafo.Split(' ')) {
            var tentativa = atual.Length == 0 ? palavra : atual + " " + palavra;
            if (g.MeasureString(tentativa, fonte).Width <= w) {
              atual = tentativa;
              continue;
            }
            if (atual.Length > 0) linhas.Add(atual);
            atual = palavra;
            while (atual.Length > 1 && g.MeasureString(atual, fonte).Width > w) {
              var n = atual.Length - 1;
              while (n > 1 && g.MeasureString(atual.Substring(0, n), fonte).Width > w) n--;
              linhas.Add(atual.Substring(0, n));
              atual = atual.Substring(n);
            }
          }
          linhas.Add(atual);
        }
        return linhas;
      }

      private static string ouTraco(string valor) => string.IsNullOrWhiteSpace(valor) ? "-" : valor.Trim();
      private static string moeda(object valor) => valor == null ? "-" : string.Format(ptBR, "{0:N2}", valor);
      private static string numero(object valor) => valor == null ? "-" : string.Format(ptBR, "{0:0.00##}", valor);
      private static string juntaComHifen(string codigo, string descricao) =>
        string.Join(" - ", new[] { codigo, descricao }.Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => s.Trim()));
    }

    // ---------------------------------------------------------------------------------------------------------
    // Apoio

    private static bool convertida(NotaFiscalDeServicosDTO nota) => nota.NumeroDaNota > 0 && !string.IsNullOrWhiteSpace(nota.CodigoDeVerificacao);

    private static NotaFiscalDeServicosDTO localiza(int id) => Banco.NotasFiscaisDeServicos.FirstOrDefault(n => n.Id == id);

    private static MensagemDeRetornoNfeDTO mensagem(string codigo, string texto, string correcao) =>
      new MensagemDeRetornoNfeDTO { Codigo = codigo, Mensagem = texto, Correcao = correcao };

    private static string novoProtocolo(EmpresaDTO empresa, LoteDeRPSDTO lote) =>
      $"{DateTime.Now:yyyyMMddHHmmss}{empresa.Id % 1000:000}{lote.NumeroDoLote % 1000000:000000}";

    /// <summary>Código de verificação de 8 caracteres, derivado do prestador, da nota e do número da NFS-e.</summary>
    private static string codigoDeVerificacao(EmpresaDTO empresa, NotaFiscalDeServicosDTO nota, int numero) {
      using (var sha = SHA1.Create()) {
        var bytes = sha.ComputeHash(Encoding.UTF8.GetBytes($"{apenasDigitos(empresa.CnpjCpf)}|{empresa.Id}|{nota.Id}|{nota.NumeroDoRPS}|{nota.Serie}|{numero}"));
        return new string(bytes.Take(8).Select(b => AlfabetoDoCodigo[b % AlfabetoDoCodigo.Length]).ToArray());
      }
    }

    /// <summary>
    /// Chave de acesso de 44 dígitos: UF (2), ano e mês (4), número da NFS-e (12), série (3, posições 18 a 20),
    /// código numérico (8), CNPJ do prestador (14) e dígito verificador (módulo 11).
    /// </summary>
    private static string chaveDeAcesso(string codigoIbgeDaUF, EmpresaDTO empresa, NotaFiscalDeServicosDTO nota, int numero) {
      var serie = (nota.Serie ?? "").Trim();
      serie = serie.Length > 3 ? serie.Substring(serie.Length - 3) : serie.PadLeft(3, '0');
      var codigo = (Math.Abs((long)nota.Id * 7919 + numero * 104729L) % 100000000).ToString("00000000");
      var cnpj = apenasDigitos(empresa.CnpjCpf).PadLeft(14, '0');
      cnpj = cnpj.Substring(cnpj.Length - 14);
      var data = nota.DataDeEmissao == DateTime.MinValue ? DateTime.Today : nota.DataDeEmissao;
      var chave = codigoIbgeDaUF.Trim() + data.ToString("yyMM") + numero.ToString("000000000000") + serie + codigo + cnpj;
      return chave + digitoModulo11(chave);
    }

    private static int digitoModulo11(string chave) {
      int soma = 0, peso = 2;
      for (int i = chave.Length - 1; i >= 0; i--) {
        soma += (char.IsDigit(chave[i]) ? chave[i] - '0' : chave[i] % 10) * peso;
        peso = peso == 9 ? 2 : peso + 1;
      }
      var resto = soma % 11;
      return resto < 2 ? 0 : 11 - resto;
    }

    private static string apenasDigitos(string texto) => new string((texto ?? "").Where(char.IsDigit).ToArray());

    private static string semZerosAEsquerda(string texto) => (texto ?? "").Trim().TrimStart('0');

    private static string formataDocumento(string documento) {
      var d = apenasDigitos(documento);
      if (d.Length == 14) return $"{d.Substring(0, 2)}.{d.Substring(2, 3)}.{d.Substring(5, 3)}/{d.Substring(8, 4)}-{d.Substring(12)}";
      if (d.Length == 11) return $"{d.Substring(0, 3)}.{d.Substring(3, 3)}.{d.Substring(6, 3)}-{d.Substring(9)}";
      return documento;
    }
  }
}
