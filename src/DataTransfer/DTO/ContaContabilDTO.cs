namespace DataTransfer.DTO {
  public class ContaContabilDTO {
    public int Id { get; set; }
    public string Codigo { get; set; }
    public string Nome { get; set; }
    /// <summary>"Receita", "Despesa", "Ativo", "Passivo"...</summary>
    public string Tipo { get; set; }
    public bool Ativo { get; set; }
  }
}
