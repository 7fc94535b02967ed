/*
 * Holds the session returned by the server's open call in a static field. Until AbreSessao has
 * run, the id and user name are null, every permission check fails and every preference read
 * yields its default. Preferences are strings by key, and the typed getters parse them.
 * SetPreferencia posts to the server first, so a post that throws leaves the local copy unchanged.
 */
using System;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace Facilities.classes {
  /// <summary>A sessão do usuário: permissões e preferências.</summary>
  public static class Login {
    private static SessaoDTO sessao;

    public static string SessionId => sessao?.SessionId;

    public static string NomeDoUsuario => sessao?.NomeDoUsuario;

    public static void AbreSessao() {
      sessao = RestClient.Post<SessaoDTO>("AdministracaoAPI/Sessao/Abre", null);
    }

    public static bool PodeAcessar(int idFuncao) => sessao != null && sessao.Funcoes.Contains(idFuncao);

    public static string GetPreferencia(string chave, string valorPadrao = null) =>
      sessao != null && sessao.Preferencias.TryGetValue(chave, out var valor) ? valor : valorPadrao;

    /// <summary>
    /// A missing or unparsable value falls back to valorPadrao.
    /// </summary>
    public static int GetPreferenciaAsInt(string chave, int valorPadrao) =>
      int.TryParse(GetPreferencia(chave), out var valor) ? valor : valorPadrao;

    public static int? GetPreferenciaAsInt(string chave) =>
      int.TryParse(GetPreferencia(chave), out var valor) ? valor : (int?)null;

    /// <summary>
    /// Only text that bool.TryParse reads as true gives true. Missing or other text gives false.
    /// </summary>
    public static bool GetPreferenciaAsBool(string chave) =>
      bool.TryParse(GetPreferencia(chave), out var valor) && valor;

    public static DateTime? GetPreferenciaAsNullableDateTime(string chave) =>
      DateTime.TryParse(GetPreferencia(chave), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var valor)
        ? valor : (DateTime?)null;

    public static DateTime GetPreferenciaAsDateTime(string chave, DateTime valorPadrao) =>
      GetPreferenciaAsNullableDateTime(chave) ?? valorPadrao;

    public static void SetPreferencia(string chave, object valor) {
      // Dates are stored as yyyy-MM-ddTHH:mm:ss and other values with the invariant culture, so
      // 1.5 is saved as "1.5" under any UI culture.
      var texto = valor is DateTime data ? data.ToString("s") : Convert.ToString(valor, System.Globalization.CultureInfo.InvariantCulture);
      RestClient.Post("AdministracaoAPI/Preferencias/Salva", new PreferenciaDTO { Chave = chave, Valor = texto });
      // Without a session, the value is still posted but only cached locally once a session
      // exists.
      if (sessao != null) sessao.Preferencias[chave] = texto;
    }
  }
}
