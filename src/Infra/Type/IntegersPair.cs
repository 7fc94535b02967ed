namespace Infra.Type {
  /// <summary>Um par de inteiros (por exemplo a nota e o item).</summary>
  public class IntegersPair {
    public int First { get; set; }
    public int Second { get; set; }

    public IntegersPair() { }

    public IntegersPair(int first, int second) {
      First = first;
      Second = second;
    }
  }
}
