using System.Linq;

namespace DataTransfer.DTO {
  /// <summary>Um item da lista de serviços do ISS (LC 116), com o CNAE e o código municipal da atividade.</summary>
  public class ServicoISSDTO {
    public int Id { get; set; }
    /// <summary>O item da lista de serviços, como "1.07" ou "17.01".</summary>
    public string Codigo { get; set; }
    public string CodigoCnae { get; set; }
    public string CodigoMunicipal { get; set; }
    public string Descricao { get; set; }

    /// <summary>O código com cada parte em dois dígitos ("01.07"), que ordena a lista.</summary>
    public string CodigoFormatado =>
      Codigo == null ? null : string.Join(".", Codigo.Split('.').Select(p => p.Trim().PadLeft(2, '0')));

    public string Caption => $"{Codigo} - {Descricao}";
  }
}
