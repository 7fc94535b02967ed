// Stand-in for the GR application server's REST client: the routes run in-process over the
// in-memory store of WebserviceClients.Servidor (loaded from stubs/dados). Arguments and results
// cross it as JSON copies, as over the wire.
using WebserviceClients.Servidor;

namespace WebserviceClients.Rest {
  public static class RestClient {
    public static T Get<T>(string recurso, params object[] parametros) =>
      Banco.Copia<T>(Rotas.ExecutaGet(recurso, parametros));

    public static T Post<T>(string recurso, object corpo) =>
      Banco.Copia<T>(Rotas.ExecutaPost(recurso, corpo));

    public static void Post(string recurso, object corpo) {
      Rotas.ExecutaPost(recurso, corpo);
    }
  }
}
