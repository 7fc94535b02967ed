namespace Infra.Type {
  /// <summary>O estado de um item editado na tela: os removidos seguem na lista até a gravação.</summary>
  public enum State { Unchanged, Removed }
}
