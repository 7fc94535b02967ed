namespace DataTransfer.DTO {
  /// <summary>O ajuste (positivo ou negativo) do valor de um faturável, com a justificativa.</summary>
  public class AjusteDeValorDeFaturavelDTO {
    public int IdFaturavel { get; set; }
    public byte[] TimeStamp { get; set; }
    public decimal ValorMateriais { get; set; }
    public decimal ValorServicos { get; set; }
    public decimal ValorAjuste { get; set; }
    public string Justificativa { get; set; }

    public decimal ValorTotal => ValorMateriais + ValorServicos;

    public decimal ValorTotalAjustado => ValorTotal + ValorAjuste;
  }
}
