using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace Facilities.Caches {
  public class ModeloDeDocumentoCacheType : CacheDeLista<ModeloDeDocumentoDTO> {
    public ModeloDeDocumentoCacheType() : base("AdministracaoAPI/ModelosDeDocumentos") { }

    /// <summary>Os modelos do tipo de documento ("NOTA FISCAL DE SERVIÇOS", "NOTA DE DÉBITO"...), por nome.</summary>
    public List<ModeloDeDocumentoDTO> Lista(string tipoDeDocumento) =>
      Itens.Where(m => m.TipoDeDocumento == tipoDeDocumento).OrderBy(m => m.Nome).ToList();

    public ModeloDeDocumentoDTO Consulta(int idModelo) => Itens.FirstOrDefault(m => m.Id == idModelo);
  }
}
