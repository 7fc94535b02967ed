namespace Domain.entity {
  /// <summary>Uma partida de lançamento contábil; o diálogo de impostos só a nomeia como tipo de uma fonte de dados sem uso.</summary>
  public class PartidaContabil {
  }
}
