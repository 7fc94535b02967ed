namespace DataTransfer.DTO {
  public class ContaContabilDTO {
    public int Id { get; set; }
    public string Codigo { get; set; }
    public string Nome { get; set; }
    /// <summary>"Receita", "Despesa", "Ativo", "Passivo"...</summary>
    public string Tipo { get; set; }
    public bool Ativo { get; set; }
    public int CodigoReduzido { get; set; }
    /// <summary>A classificação no plano de contas, como "3.1.01".</summary>
    public string Classificacao { get; set; }
    /// <summary>O nível da conta no plano (a analítica tem o maior).</summary>
    public int Grau { get; set; }
    /// <summary>O grupo da DRE a que a conta pertence, como "RECEITA BRUTA".</summary>
    public string GrupoDoDRE { get; set; }
  }
}
