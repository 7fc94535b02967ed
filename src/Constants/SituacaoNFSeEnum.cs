namespace Constants {
  /// <summary>A situação do lote de RPS em que a nota foi enviada (NotaFiscalDeServicosDTO.SituacaoDoLoteDeRPS):
  /// os códigos do padrão ABRASF e o cancelamento pedido à prefeitura e ainda não concluído.</summary>
  public static class SituacaoNFSeEnum {
    public const int NaoRecebido = 1;
    public const int NaoProcessado = 2;
    public const int ProcessadoComErro = 3;
    public const int ProcessadoComSucesso = 4;
    public const int ProcessandoCancelamento = 5;
  }
}
