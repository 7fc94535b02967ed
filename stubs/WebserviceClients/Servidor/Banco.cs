// Stand-in for the GR application server's database: one in-memory store loaded from the JSON
// seed data in stubs/dados (embedded as resources "dados.<nome>.json"). Reinicia() reloads it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataTransfer.DTO;
using Domain.entity;
using Newtonsoft.Json;

namespace WebserviceClients.Servidor {
  public static class Banco {
    public static readonly object Trava = new object();
    private static long versao;

    public static SessaoDTO Usuario;
    public static List<EmpresaDTO> Empresas;
    public static List<ClienteFornecedorDTO> ClientesFornecedores;
    public static List<UnidadeDeNegocioDTO> UnidadesDeNegocio;
    public static List<UnidadeDeMedidaDTO> UnidadesDeMedida;
    public static List<ContaContabilDTO> ContasContabeis;
    public static List<Servico> Servicos;
    public static List<ContratoDeServicosDTO> Contratos;
    public static List<TransacaoDTO> Transacoes;
    public static List<DocumentoCompartilhadoDTO> Documentos;
    public static List<ParametroDeSistemaDTO> Parametros;
    public static List<FaturavelGravado> Faturaveis;
    public static List<RequisitosParaFaturamentoDTO> RequisitosParaFaturamento;
    public static List<NotaFiscalDeServicosDTO> NotasFiscaisDeServicos;
    public static List<FaturaGravada> Faturas;
    public static List<LoteDeRPSDTO> LotesDeRPS;
    public static List<MunicipioDTO> Municipios;
    public static List<ServicoISSDTO> ServicosISS;
    public static List<ImpostoDTO> Impostos;
    public static List<CfopDTO> Cfops;
    public static List<ModeloDeDocumentoDTO> ModelosDeDocumentos;
    public static List<ModeloDeEmailDTO> ModelosDeEmail;
    public static List<ContaDeEmailDTO> ContasDeEmail;
    public static List<OrigemDeIntegracaoDTO> OrigensDeIntegracao;
    public static List<AnoAgricolaDTO> AnosAgricolas;
    public static List<ContaCorrenteGravada> ContasCorrentes;
    public static List<NotaDeDebitoDTO> NotasDeDebito;
    public static List<ReciboDeServicosDTO> RecibosDeServicos;
    public static List<FolhaDeServicos> FolhasDeServicos;

    static Banco() {
      Reinicia();
      GRNFSe.Sonner.PortalSonner.Inicia();
    }

    public static void Reinicia() {
      lock (Trava) {
        Usuario = Carrega<SessaoDTO>("usuario");
        Empresas = Carrega<List<EmpresaDTO>>("empresas");
        ClientesFornecedores = Carrega<List<ClienteFornecedorDTO>>("clientes");
        UnidadesDeNegocio = Carrega<List<UnidadeDeNegocioDTO>>("unidadesDeNegocio");
        UnidadesDeMedida = Carrega<List<UnidadeDeMedidaDTO>>("unidadesDeMedida");
        ContasContabeis = Carrega<List<ContaContabilDTO>>("contasContabeis");
        Servicos = Carrega<List<Servico>>("servicos");
        Contratos = Carrega<List<ContratoDeServicosDTO>>("contratos");
        Transacoes = new List<TransacaoDTO>();
        Documentos = new List<DocumentoCompartilhadoDTO>();
        foreach (var c in Contratos) c.TimeStamp = NovoTimeStamp();
        Parametros = Carrega<List<ParametroDeSistemaDTO>>("parametros");
        Faturaveis = Carrega<List<FaturavelGravado>>("faturaveis");
        foreach (var f in Faturaveis) f.TimeStamp = NovoTimeStamp();
        RequisitosParaFaturamento = Carrega<List<RequisitosParaFaturamentoDTO>>("requisitos");
        NotasFiscaisDeServicos = Carrega<List<NotaFiscalDeServicosDTO>>("notasFiscaisDeServicos");
        foreach (var n in NotasFiscaisDeServicos) n.TimeStamp = NovoTimeStamp();
        GRNFSe.PrefeituraSimulada.PublicaLinksDaSemente(NotasFiscaisDeServicos, Empresas);
        LotesDeRPS = RotasDeNotasFiscais.LotesDasNotasCarregadas(NotasFiscaisDeServicos);
        Faturas = Carrega<List<FaturaGravada>>("faturas");
        Municipios = Carrega<List<MunicipioDTO>>("municipios");
        ServicosISS = Carrega<List<ServicoISSDTO>>("servicosISS");
        Impostos = Carrega<List<ImpostoDTO>>("impostos");
        Cfops = Carrega<List<CfopDTO>>("cfops");
        ModelosDeDocumentos = Carrega<List<ModeloDeDocumentoDTO>>("modelosDeDocumentos");
        ModelosDeEmail = Carrega<List<ModeloDeEmailDTO>>("modelosDeEmail");
        ContasDeEmail = Carrega<List<ContaDeEmailDTO>>("contasDeEmail");
        OrigensDeIntegracao = Carrega<List<OrigemDeIntegracaoDTO>>("origensDeIntegracao");
        AnosAgricolas = Carrega<List<AnoAgricolaDTO>>("anosAgricolas");
        ContasCorrentes = Carrega<List<ContaCorrenteGravada>>("contasCorrentes");
        NotasDeDebito = Carrega<List<NotaDeDebitoDTO>>("notasDeDebito");
        foreach (var n in NotasDeDebito) {
          n.TimeStamp = NovoTimeStamp();
          foreach (var i in n.Itens) i.TimeStamp = NovoTimeStamp();
        }
        RecibosDeServicos = Carrega<List<ReciboDeServicosDTO>>("recibosDeServicos");
        foreach (var r in RecibosDeServicos) r.TimeStamp = NovoTimeStamp();
        FolhasDeServicos = Carrega<List<FolhaDeServicos>>("folhasDeServicos");
      }
    }

    private static T Carrega<T>(string nome) where T : new() {
      using (var s = typeof(Banco).Assembly.GetManifestResourceStream($"dados.{nome}.json")) {
        if (s == null) return new T();
        using (var r = new StreamReader(s)) return JsonConvert.DeserializeObject<T>(r.ReadToEnd());
      }
    }

    /// <summary>Cópia profunda, por JSON, como a que atravessa a rede.</summary>
    public static T Copia<T>(object objeto) {
      if (objeto == null) return default(T);
      return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(objeto));
    }

    public static int NovoId<T>(IEnumerable<T> itens, Func<T, int> id) => itens.Select(id).DefaultIfEmpty(0).Max() + 1;

    public static byte[] NovoTimeStamp() => BitConverter.GetBytes(++versao);

    /// <summary>Recusa a gravação de um registro que outro usuário alterou depois da leitura.</summary>
    public static void VerificaTimeStamp(byte[] gravado, byte[] recebido) {
      if (gravado == null || recebido == null || !gravado.SequenceEqual(recebido))
        throw new Exception("O registro foi alterado por outro usuário. Atualize os dados e tente novamente.");
    }

    public static void RegistraTransacao(string objeto, int idObjeto, string operacao, string descricao) {
      Transacoes.Add(new TransacaoDTO {
        Id = NovoId(Transacoes, t => t.Id),
        Objeto = objeto,
        IdObjeto = idObjeto,
        DataHora = DateTime.Now,
        NomeDoUsuario = Usuario.NomeDoUsuario,
        Operacao = operacao,
        Descricao = descricao
      });
    }
  }
}
