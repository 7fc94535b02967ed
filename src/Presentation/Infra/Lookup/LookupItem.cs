namespace Presentation.Infra.Lookup {
  /// <summary>Um item de lista de escolha: o id (ValueMember), o texto (DisplayMember) e o registro que representa.</summary>
  public class LookupItem {
    public int Id { get; }
    public string Descricao { get; }
    public object Item { get; }

    public LookupItem(int id, string descricao, object item) {
      Id = id;
      Descricao = descricao;
      Item = item;
    }

    public override string ToString() => Descricao;
  }
}
