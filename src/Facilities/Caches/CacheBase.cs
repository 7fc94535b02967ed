namespace Facilities.Caches {
  /// <summary>Um cache de cadastro lido do servidor; Atualiza o relê.</summary>
  public abstract class CacheBase {
    public abstract void Atualiza();
  }
}
