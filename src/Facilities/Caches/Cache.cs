/*
 * Holds one process-wide instance of each registry cache as a read-only static property. All are
 * created when the class is first used. Atualiza refreshes only the caches it is given, one after
 * another, so a caller can reread just the registries it changed.
 */
using System.Collections.Generic;

namespace Facilities.Caches {
  /// <summary>Os caches dos cadastros compartilhados.</summary>
  public static class Cache {
    public static EmpresaCacheType EmpresaCache { get; } = new EmpresaCacheType();
    public static ClienteFornecedorCacheType ClienteFornecedorCache { get; } = new ClienteFornecedorCacheType();
    public static UnidadeDeNegocioCacheType UnidadeDeNegocioCache { get; } = new UnidadeDeNegocioCacheType();
    public static UnidadeDeMedidaCacheType UnidadeDeMedidaCache { get; } = new UnidadeDeMedidaCacheType();
    public static ContaContabilCacheType ContaContabilCache { get; } = new ContaContabilCacheType();
    public static ParametroDeSistemaCacheType ParametroDeSistemaCache { get; } = new ParametroDeSistemaCacheType();
    public static MunicipioCacheType MunicipioCache { get; } = new MunicipioCacheType();
    public static ModeloDeDocumentoCacheType ModeloDeDocumentoCache { get; } = new ModeloDeDocumentoCacheType();
    public static AnoAgricolaCacheType AnoAgricolaCache { get; } = new AnoAgricolaCacheType();

    public static void Atualiza(List<CacheBase> caches) {
      // An exception from one cache stops the loop, and the caches after it keep their old data. A
      // null list throws.
      foreach (var c in caches) c.Atualiza();
    }
  }
}
