/*
 * Company picker on top of FSelecionaRegistro. It lists the active companies from the cache, with
 * code, name and corporate name.
 */
using System.Drawing;
using DataTransfer.DTO;
using Facilities.Caches;

namespace GRBase.selecao.Views {
  /// <summary>Busca e seleção de uma das empresas ativas.</summary>
  public class SelecaoDeEmpresaView : FSelecionaRegistro<EmpresaDTO> {
    public EmpresaDTO EmpresaSelecionada => Selecionado;

    /// <summary>
    /// The active-company list is read from the cache once, when the form is built, so later cache
    /// changes do not reach an open dialog.
    /// </summary>
    public SelecaoDeEmpresaView()
      : base("Selecionar empresa", new Size(560, 360), Cache.EmpresaCache.EmpresasAtivas,
          ("Id", "Código", 15), ("Nome", "Nome", 40), ("RazaoSocial", "Razão social", 45)) {
      mensagemSemSelecao = "Selecione uma empresa.";
    }

    /// <summary>
    /// Id, Nome and RazaoSocial fill the Código, Nome and Razão social columns, in that order.
    /// </summary>
    protected override object[] Linha(EmpresaDTO e) => new object[] { e.Id, e.Nome, e.RazaoSocial };
  }
}
