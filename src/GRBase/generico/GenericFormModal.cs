using System.Windows.Forms;

namespace GRBase.generico {
  /// <summary>Diálogo modal de edição ou seleção.</summary>
  public class GenericFormModal : GenericForm {
    public GenericFormModal() {
      StartPosition = FormStartPosition.CenterParent;
      ShowInTaskbar = false;
    }
  }
}
