using System.Collections;
using Newtonsoft.Json;

namespace Domain.service {
  /// <summary>Cópias profundas de objetos.</summary>
  public static class CloneObject<T> {
    /// <summary>
    /// The copy goes through JSON, so only what Json.NET serializes survives. A null origem gives
    /// null back.
    /// </summary>
    public static T Clone(T origem) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(origem));

    /// <summary>Copia o conteúdo de <paramref name="origem"/> para o próprio objeto <paramref name="destino"/>.</summary>
    public static void Clone(T origem, ref T destino) {
      var copia = Clone(origem);
      if (destino == null) {
        destino = copia;
      } else if (destino is IList lista) {
        lista.Clear();
        foreach (var i in (IList)copia) lista.Add(i);
      } else {
        // With Replace, nested lists and objects are replaced rather than appended to.
        JsonConvert.PopulateObject(JsonConvert.SerializeObject(copia), destino, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
      }
    }
  }
}
