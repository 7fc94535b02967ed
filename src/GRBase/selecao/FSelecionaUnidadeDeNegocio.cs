/*
 * Business-unit picker on top of FSelecionaRegistro. It lists the received units by code and name,
 * and gives its own warning when the user confirms with no row selected.
 */
using System.Collections.Generic;
using System.Drawing;
using DataTransfer.DTO;

namespace GRBase.selecao {
  /// <summary>Busca e seleção de uma unidade de negócio da lista recebida.</summary>
  public class FSelecionaUnidadeDeNegocio : FSelecionaRegistro<UnidadeDeNegocioDTO> {
    public UnidadeDeNegocioDTO UnidadeSelecionada => Selecionado;

    public FSelecionaUnidadeDeNegocio(List<UnidadeDeNegocioDTO> unidades)
      : base("Selecionar unidade de negócio", new Size(460, 340), unidades, ("Id", "Código", 20), ("Nome", "Nome", 80)) {
      // Replaces the base's generic warning shown when confirming without a row.
      mensagemSemSelecao = "Selecione uma unidade de negócio.";
    }

    /// <summary>
    /// The numeric Id fills the "Código" column, so typing a code in the search also finds the
    /// unit.
    /// </summary>
    protected override object[] Linha(UnidadeDeNegocioDTO u) => new object[] { u.Id, u.Nome };
  }
}
