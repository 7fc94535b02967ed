using DataTransfer.DTO;

namespace Facilities.Caches {
  /// <summary>Os últimos documentos gravados nesta sessão, que sugerem valores para os próximos.</summary>
  public static class RecentData {
    public static NotaFiscalDeServicosDTO NotaFiscalDeServicos { get; set; }
  }
}
