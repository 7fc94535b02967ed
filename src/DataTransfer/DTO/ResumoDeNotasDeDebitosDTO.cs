namespace DataTransfer.DTO {
  /// <summary>Um mês de uma empresa com notas de débito emitidas.</summary>
  public class ResumoDeNotasDeDebitosDTO {
    public int IdEmpresa { get; set; }
    public string NomeDaEmpresa { get; set; }
    public int Ano { get; set; }
    public int Mes { get; set; }
  }
}
