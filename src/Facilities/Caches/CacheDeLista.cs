using System.Collections.Generic;
using WebserviceClients.Rest;

namespace Facilities.Caches {
  /// <summary>Cache de uma lista lida de uma rota do servidor na primeira consulta.</summary>
  public abstract class CacheDeLista<T> : CacheBase {
    private readonly string rota;
    private List<T> itens;

    protected CacheDeLista(string rota) {
      this.rota = rota;
    }

    protected List<T> Itens => itens ?? (itens = RestClient.Get<List<T>>(rota));

    public override void Atualiza() {
      itens = RestClient.Get<List<T>>(rota);
    }
  }
}
