using System.Drawing;

namespace Presentation.Infra.Images {
  public static class TransparentBitmap {
    private static Bitmap bitmap;

    /// <summary>Imagem vazia de 16x16, para células sem ícone.</summary>
    public static Bitmap Bitmap {
      get {
        if (bitmap != null) return bitmap;
        bitmap = new Bitmap(16, 16);
        bitmap.MakeTransparent();
        return bitmap;
      }
    }
  }
}
