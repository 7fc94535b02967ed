using System.Collections.Generic;
using DataTransfer.DTO;
using Domain.entity;
using WebserviceClients.Rest;

namespace Facilities.Caches {
  /// <summary>Listas do módulo lidas sob demanda; atribuir null força a releitura.</summary>
  public static class CacheLocal {
    private static List<Servico> servicos;

    public static List<Servico> Servicos {
      get => servicos ?? (servicos = RestClient.Get<List<Servico>>("ServicosAPI/Servicos"));
      set => servicos = value;
    }

    public static List<ContratoDeServicosDTO> ContratosDeServicosAtivos { get; set; }
  }
}
