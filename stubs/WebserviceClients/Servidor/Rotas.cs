// Stand-in for the GR application server: the table of REST routes that RestClient calls.
using System;
using System.Collections.Generic;
using System.Linq;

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
      RotasDeNotasDeDebito.Registra();
      RotasDeDespesasAReembolsar.Registra();
    }

    public static void Get(string rota, Func<object[], object> operacao) => gets[rota] = operacao;

    public static void Post<TCorpo>(string rota, Func<TCorpo, object> operacao) =>
      posts[rota] = corpo => operacao(Banco.Copia<TCorpo>(corpo));

    public static object ExecutaGet(string rota, object[] parametros) {
      if (!gets.TryGetValue(rota, out var operacao)) {
        // Um id no caminho ("ServicosAPI/NotasDeDebito/5/Texto") casa com a rota "{id}" e vai à frente dos parâmetros.
        var segmentos = rota.Split('/');
        var ids = segmentos.Where(s => s.Length > 0 && s.All(char.IsDigit)).Select(s => (object)int.Parse(s)).ToArray();
        var modelo = string.Join("/", segmentos.Select(s => s.Length > 0 && s.All(char.IsDigit) ? "{id}" : s));
        if (ids.Length == 0 || !gets.TryGetValue(modelo, out operacao)) throw new InvalidOperationException("Recurso não encontrado: GET " + rota);
        parametros = ids.Concat(parametros ?? new object[0]).ToArray();
      }
      lock (Banco.Trava) return operacao(parametros);
    }

    public static object ExecutaPost(string rota, object corpo) {
      if (!posts.TryGetValue(rota, out var operacao)) throw new InvalidOperationException("Recurso não encontrado: POST " + rota);
      lock (Banco.Trava) return operacao(corpo);
    }
  }
}
