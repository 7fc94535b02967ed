namespace DataTransfer.DTO {
  /// <summary>Um mês de uma empresa com recibos de serviços emitidos.</summary>
  public class ResumoDeRecibosDeServicosDTO {
    public int IdEmpresa { get; set; }
    public string NomeDaEmpresa { get; set; }
    public int Ano { get; set; }
    public int Mes { get; set; }
  }
}
