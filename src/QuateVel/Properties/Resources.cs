/*
 * Supplies the module's menu and toolbar images as static properties. Each property is an
 * expression body that calls imagem, so every read creates a new blank 16x16 Bitmap instead of
 * returning a shared instance. Two reads of the same name therefore give different objects, and a
 * caller that keeps or disposes its copy does not affect anyone else.
 */
using System.Drawing;

namespace QuateVel.Properties {
  /// <summary>As imagens do módulo. A arte original não acompanha o código: cada imagem é um espaço vazio de 16x16.</summary>
  internal static class Resources {
    /// <summary>
    /// A Bitmap holds a GDI+ resource, and because one is created on every read, code that reads
    /// these properties in a loop or a repeated handler allocates a new image each time.
    /// </summary>
    private static Bitmap imagem() => new Bitmap(16, 16);

    internal static Bitmap refresh => imagem();
    internal static Bitmap baseline_get_app_black_18dp => imagem();
    internal static Bitmap page_white_excel => imagem();
    internal static Bitmap page_white_acrobat => imagem();
    internal static Bitmap baseline_menu_black_18dp => imagem();
    internal static Bitmap text_columns => imagem();
    internal static Bitmap page_white_find => imagem();
    internal static Bitmap script => imagem();
    internal static Bitmap attach => imagem();
    internal static Bitmap printPreview => imagem();
    internal static Bitmap accept => imagem();
    internal static Bitmap application_add => imagem();
    internal static Bitmap application_form_magnify => imagem();
    internal static Bitmap cancel => imagem();
    internal static Bitmap date_edit16 => imagem();
    internal static Bitmap documents_stack => imagem();
    internal static Bitmap error => imagem();
    internal static Bitmap list_accept => imagem();
    internal static Bitmap page_white_edit => imagem();
    internal static Bitmap page_white_gear => imagem();
    internal static Bitmap page_white_go => imagem();
    internal static Bitmap page_white_stack => imagem();
    internal static Bitmap page_white_text => imagem();
    internal static Bitmap preferences_system => imagem();
    internal static Bitmap arrow_up_bold => imagem();
    internal static Bitmap arrow_down_bold => imagem();
    internal static Bitmap disk => imagem();
    internal static Bitmap receipt_text => imagem();
    internal static Bitmap receipts_text => imagem();
    internal static Bitmap date_delete => imagem();
    internal static Bitmap bullet_branco => imagem();
    internal static Bitmap application_go => imagem();
    internal static Bitmap excel => imagem();
  }
}
