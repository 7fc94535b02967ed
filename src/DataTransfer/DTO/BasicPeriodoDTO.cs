using System;
using Newtonsoft.Json;

namespace DataTransfer.DTO {
  /// <summary>Um período de filtro: cada ponta só vale quando marcada para ser considerada.</summary>
  public class BasicPeriodoDTO {
    public DateTime DataInicial { get; set; }
    public DateTime DataFinal { get; set; }
    public bool ConsiderarDataInicial { get; set; }
    public bool ConsiderarDataFinal { get; set; }

    public BasicPeriodoDTO() { }

    /// <summary>As datas propostas ao editar; nenhuma ponta considerada (qualquer data).</summary>
    public BasicPeriodoDTO(DateTime inicio, DateTime fim) {
      DataInicial = inicio;
      DataFinal = fim;
    }

    [JsonIgnore]
    public string Descricao {
      get {
        if (ConsiderarDataInicial && ConsiderarDataFinal) return $"De {DataInicial:dd/MM/yyyy} a {DataFinal:dd/MM/yyyy}";
        if (ConsiderarDataInicial) return $"A partir de {DataInicial:dd/MM/yyyy}";
        if (ConsiderarDataFinal) return $"Até {DataFinal:dd/MM/yyyy}";
        return "Qualquer";
      }
    }
  }
}
