namespace DataTransfer.DTO {
  public class MunicipioDTO {
    public int Id { get; set; }
    public string Nome { get; set; }
    public string SiglaDoEstado { get; set; }
    /// <summary>O código IBGE da UF (41 = PR, 42 = SC...).</summary>
    public int IdEstado { get; set; }
    public string CodigoIBGE { get; set; }
    /// <summary>O código TOM (Receita Federal) do município.</summary>
    public string CodigoTom { get; set; }

    public string NomeESiglaDoEstado => $"{Nome} - {SiglaDoEstado}";
  }
}
