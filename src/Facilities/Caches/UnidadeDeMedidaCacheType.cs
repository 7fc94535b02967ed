using DataTransfer.DTO;

namespace Facilities.Caches {
  public class UnidadeDeMedidaCacheType : CacheDeLista<UnidadeDeMedidaDTO> {
    public UnidadeDeMedidaCacheType() : base("CadastrosAPI/UnidadesDeMedida") { }
  }
}
