namespace Constants.VO {
  /// <summary>Um registro qualquer reduzido ao id e ao nome.</summary>
  public class GenericoVO {
    public int Id { get; set; }
    public string Nome { get; set; }
  }
}
