namespace GRBase.generico {
  /// <summary>Mensagens padronizadas das telas; importada com <c>using static</c> pelas telas de lista (nenhum membro é usado ainda).</summary>
  public static class Mensagem { }
}
