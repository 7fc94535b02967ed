using System;

namespace GRBase.Interfaces {
  /// <summary>O que os view models de estilo WPF pedem às suas janelas (o par de <see cref="GRBase.generico.IView"/>).</summary>
  public interface IViewServices {
    void ShowWaitCursor();
    void ShowDefaultCursor();
    void ShowError(Exception ex);
  }
}
