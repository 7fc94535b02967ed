namespace Domain.selectable {
  /// <summary>Opção marcável que guarda o id do registro que ela representa.</summary>
  public class ExtendedSelectableItem {
    public int Id { get; set; }
    public string Caption { get; set; }
    public bool Selected { get; set; }
  }
}
