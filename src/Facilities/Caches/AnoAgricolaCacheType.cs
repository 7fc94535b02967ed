using DataTransfer.DTO;

namespace Facilities.Caches {
  public class AnoAgricolaCacheType : CacheDeLista<AnoAgricolaDTO> {
    public AnoAgricolaCacheType() : base("CadastrosAPI/AnosAgricolas") { }
  }
}
