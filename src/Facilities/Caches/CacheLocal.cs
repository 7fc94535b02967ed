/*
 * Keeps the module's lists in static fields. Each list is fetched from its REST route the first
 * time its property is read, then reused. Servicos and ContasDeEmail have setters, so callers can
 * also install an edited list. ServicosISS, the NFSe CFOPs and the integration origins are fetched
 * once per process. Nothing guards against two threads both fetching on a first read.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using Domain.entity;
using WebserviceClients.Rest;

namespace Facilities.Caches {
  /// <summary>Listas do módulo lidas sob demanda; atribuir null força a releitura.</summary>
  public static class CacheLocal {
    private static List<Servico> servicos;
    private static List<ServicoISSDTO> servicosISS;
    private static List<CfopDTO> cfopsUtilizaveisEmNFSe;
    private static List<ContaDeEmailDTO> contasDeEmail;
    private static List<OrigemDeIntegracaoDTO> origensDeIntegracao;

    public static List<Servico> Servicos {
      get => servicos ?? (servicos = RestClient.Get<List<Servico>>("ServicosAPI/Servicos"));
      set => servicos = value;
    }

    /// <summary>
    /// This list is never fetched here. It stays null until some caller assigns it.
    /// </summary>
    public static List<ContratoDeServicosDTO> ContratosDeServicosAtivos { get; set; }

    public static List<ServicoISSDTO> ServicosISS => servicosISS ?? (servicosISS = RestClient.Get<List<ServicoISSDTO>>("CadastrosAPI/ServicosISS"));

    public static List<CfopDTO> CfopsUtilizaveisEmNFSe => cfopsUtilizaveisEmNFSe ?? (cfopsUtilizaveisEmNFSe = RestClient.Get<List<CfopDTO>>("CadastrosAPI/Cfops/UtilizaveisEmNFSe"));

    public static List<ContaDeEmailDTO> ContasDeEmail {
      get => contasDeEmail ?? (contasDeEmail = RestClient.Get<List<ContaDeEmailDTO>>("AdministracaoAPI/ContasDeEmail"));
      set => contasDeEmail = value;
    }

    public static List<OrigemDeIntegracaoDTO> OrigensDeIntegracao => origensDeIntegracao ?? (origensDeIntegracao = RestClient.Get<List<OrigemDeIntegracaoDTO>>("IntegracaoAPI/OrigensDeIntegracao"));
  }
}
