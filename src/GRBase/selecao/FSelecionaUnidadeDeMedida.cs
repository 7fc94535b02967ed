/*
 * Unit-of-measure picker on top of FSelecionaRegistro. The grid has abbreviation and name columns
 * weighted 30/70, the search matches either text, and the chosen DTO is exposed once the user
 * confirms.
 */
using System.Collections.Generic;
using System.Drawing;
using DataTransfer.DTO;

namespace GRBase.selecao {
  /// <summary>Busca e seleção de uma unidade de medida.</summary>
  public class FSelecionaUnidadeDeMedida : FSelecionaRegistro<UnidadeDeMedidaDTO> {
    public UnidadeDeMedidaDTO UnidadeSelecionada => Selecionado;

    public FSelecionaUnidadeDeMedida(List<UnidadeDeMedidaDTO> unidades)
      : base("Selecionar unidade de medida", new Size(420, 320), unidades, ("Abreviatura", "Unidade", 30), ("Nome", "Nome", 70)) {
    }

    /// <summary>
    /// Values must follow the column order given to the base: Abreviatura for "Abreviatura", then
    /// Nome for "Nome".
    /// </summary>
    protected override object[] Linha(UnidadeDeMedidaDTO u) => new object[] { u.Abreviatura, u.Nome };
  }
}
