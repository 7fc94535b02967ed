/*
 * Shows the given contract items in the FSelecionaRegistro selection dialog and exposes the chosen
 * one as ItemSelecionado.
 */
using System.Collections.Generic;
using System.Drawing;
using DataTransfer.DTO;
using GRBase.selecao;

namespace GRBase.generico {
  /// <summary>Busca e seleção de um item de contrato de serviços (os de remuneração variável do cliente).</summary>
  public class FSelecionaItemDeContratoDeServico : FSelecionaRegistro<ContratoDeServicosDTO.ItemDTO> {
    public ContratoDeServicosDTO.ItemDTO ItemSelecionado => Selecionado;

    public FSelecionaItemDeContratoDeServico(List<ContratoDeServicosDTO.ItemDTO> itens)
      : base("Selecionar contrato", new Size(680, 360), itens,
          ("NumeroContrato", "Contrato", 20), ("Nome", "Serviço", 45), ("Unidade", "Unidade", 12), ("ValorTotal", "Valor unitário", 23)) {
    }

    /// <summary>
    /// The service column uses the note description, falling back to the service name when that is
    /// null; the value gets thousand separators and two decimals in the current culture, so 1234.5
    /// shows as 1,234.50 under en-US.
    /// </summary>
    protected override object[] Linha(ContratoDeServicosDTO.ItemDTO i) =>
      new object[] { i.NumeroContrato, i.DescricaoParaNF ?? i.NomeDoServico, i.AbreviaturaDaUnidadeDeMedida, i.ValorTotal.ToString("#,##0.00") };
  }
}
