namespace Plataforma {
  /// <summary>As funções do sistema a que o usuário pode ter acesso (Login.PodeAcessar).</summary>
  public enum FuncoesDoSistema {
    ContratoInclusao = 1001,
    ContratoAlteracao = 1002,
    ContratoExclusao = 1003,
  }
}
