/*
 * The calls a view model makes on its screen: cursor switching, messages and a yes/no question,
 * closing with an ok flag, the picker and editor dialogs, and the AtribuiDataSources,
 * AtribuiDataBindings and AplicaModoConsulta steps. Several signatures mirror dialog constructors:
 * EditaData matches FEditaData, EditaPeriodo FEditaPeriodo, SelecionaEmpresas FSelecionaEmpresas
 * and ApresentaHistoricoDeTransacoes FHistoricoDeTransacoesPorObjeto.
 */
using System;
using System.Collections.Generic;
using DataTransfer.DTO;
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
    List<EmpresaDTO> SelecionaEmpresas(List<EmpresaDTO> empresas, List<int> idsSelecionados);
    List<int> SelecionaMultiplosItens(string titulo, ExtendedSelectableList itens, List<int> idsSelecionados);
    bool EditaPeriodo(BasicPeriodoDTO periodo);
    ExtendedSelectableItem SelecionaItem(string titulo, ExtendedSelectableList itens);
    EmpresaDTO SelecionaEmpresa();
    void ApresentaLancamentoContabil(LancamentoContabilDTO lancamento);
    DateTime? EditaData(DateTime data, DateTime? dataMinima, DateTime? dataMaxima);
    void ApresentaHistoricoDeTransacoes(string objeto, int idObjeto, string titulo);
    void ConsultaDocumentosVinculados(string titulo, string tipoDeDocumento, int idDocumento);
    void AtribuiDataSources();
    void AtribuiDataBindings();
    void AplicaModoConsulta();
  }
}
