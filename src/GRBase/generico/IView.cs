using System;
using Domain.selectable;

namespace GRBase.generico {
  /// <summary>O que os view models pedem às suas telas.</summary>
  public interface IView {
    void showWaitCursor();
    void showDefaultCursor();
    void showMessage(Exception ex);
    void showMessage(string mensagem);
    void showInfo(string mensagem);
    bool Confirma(string pergunta);
    void Fecha(bool ok);
    bool SelecionaOpcoesDeAutoFiltro(SelectableList opcoes);
    void ApresentaHistoricoDeTransacoes(string objeto, int idObjeto, string titulo);
    void ConsultaDocumentosVinculados(string titulo, string tipoDeDocumento, int idDocumento);
    void AtribuiDataSources();
    void AtribuiDataBindings();
    void AplicaModoConsulta();
  }
}
