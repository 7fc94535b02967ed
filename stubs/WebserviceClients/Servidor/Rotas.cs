// Stand-in for the GR application server: the table of REST routes that RestClient calls.
using System;
using System.Collections.Generic;

namespace WebserviceClients.Servidor {
  public static class Rotas {
    private static readonly Dictionary<string, Func<object[], object>> gets = new Dictionary<string, Func<object[], object>>();
    private static readonly Dictionary<string, Func<object, object>> posts = new Dictionary<string, Func<object, object>>();

    static Rotas() {
      RotasDeAdministracao.Registra();
      RotasDeCadastros.Registra();
      RotasDeContratos.Registra();
      RotasDeFaturaveis.Registra();
      RotasDeNotasFiscais.Registra();
    }

    public static void Get(string rota, Func<object[], object> operacao) => gets[rota] = operacao;

    public static void Post<TCorpo>(string rota, Func<TCorpo, object> operacao) =>
      posts[rota] = corpo => operacao(Banco.Copia<TCorpo>(corpo));

    public static object ExecutaGet(string rota, object[] parametros) {
      if (!gets.TryGetValue(rota, out var operacao)) throw new InvalidOperationException("Recurso não encontrado: GET " + rota);
      lock (Banco.Trava) return operacao(parametros);
    }

    public static object ExecutaPost(string rota, object corpo) {
      if (!posts.TryGetValue(rota, out var operacao)) throw new InvalidOperationException("Recurso não encontrado: POST " + rota);
      lock (Banco.Trava) return operacao(corpo);
    }
  }
}
