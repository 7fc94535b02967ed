namespace DataTransfer.DTO {
  /// <summary>Um imposto sobre serviços da empresa: alíquota devida, percentagem retida pelo tomador e o valor mínimo de retenção.</summary>
  public class ImpostoDTO {
    public int Id { get; set; }
    public int IdEmpresa { get; set; }
    public string Nome { get; set; }
    public bool Ativo { get; set; }
    public decimal Aliquota { get; set; }
    public decimal Retencao { get; set; }
    public decimal ValorMinimoRetencao { get; set; }
    public decimal AliquotaFormacaoDePreco { get; set; }
  }
}
