namespace GRBase.generico {
  /// <summary>Tela de lista, aberta como filha MDI da janela principal.</summary>
  public class GenericFormChild : GenericForm {
  }
}
