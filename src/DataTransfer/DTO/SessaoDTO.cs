using System.Collections.Generic;

namespace DataTransfer.DTO {
  /// <summary>A sessão aberta no servidor: o usuário, as funções que pode acessar e as suas preferências.</summary>
  public class SessaoDTO {
    public string SessionId { get; set; }
    public int IdUsuario { get; set; }
    public string NomeDoUsuario { get; set; }
    public List<int> Funcoes { get; set; } = new List<int>();
    public Dictionary<string, string> Preferencias { get; set; } = new Dictionary<string, string>();
  }
}
