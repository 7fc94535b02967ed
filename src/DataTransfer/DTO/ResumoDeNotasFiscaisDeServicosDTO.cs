namespace DataTransfer.DTO {
  /// <summary>Um mês de uma empresa com notas fiscais de serviços emitidas.</summary>
  public class ResumoDeNotasFiscaisDeServicosDTO {
    public int IdEmpresa { get; set; }
    public string NomeDaEmpresa { get; set; }
    public int Ano { get; set; }
    public int Mes { get; set; }
  }
}
