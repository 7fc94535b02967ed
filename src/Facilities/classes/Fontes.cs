using System.Drawing;

namespace Facilities.classes {
  /// <summary>As fontes das grades (a linha de totais em negrito).</summary>
  public static class Fontes {
    public static Font Bold { get; } = new Font("Tahoma", 8.25F, FontStyle.Bold);
  }
}
