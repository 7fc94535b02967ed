using GRBase.generico;

namespace QuateVel.Interfaces {
  /// <summary>
  /// Adds no members. The screen needs only what IView offers.
  /// </summary>
  public interface IServicosFaturadosView : IView { }
}
