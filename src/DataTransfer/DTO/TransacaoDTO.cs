using System;

namespace DataTransfer.DTO {
  /// <summary>Uma linha do histórico de transações de um objeto.</summary>
  public class TransacaoDTO {
    public int Id { get; set; }
    public string Objeto { get; set; }
    public int IdObjeto { get; set; }
    public DateTime DataHora { get; set; }
    public string NomeDoUsuario { get; set; }
    public string Operacao { get; set; }
    public string Descricao { get; set; }
  }
}
