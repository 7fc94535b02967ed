/*
 * A checkable option holding only its caption and selected flag.
 */
namespace Domain.selectable {
  public class SelectableItem {
    public string Caption { get; set; }
    public bool Selected { get; set; }
  }
}
