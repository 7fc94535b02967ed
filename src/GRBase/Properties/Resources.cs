using System.Drawing;

namespace GRBase.Properties {
  /// <summary>As imagens do framework. A arte original não acompanha o código: cada imagem é um espaço vazio de 16x16.</summary>
  public static class Resources {
    public static Bitmap attach => new Bitmap(16, 16);
    public static Bitmap excel => new Bitmap(16, 16);
    public static Bitmap visualizar_impressao => new Bitmap(16, 16);
  }
}
