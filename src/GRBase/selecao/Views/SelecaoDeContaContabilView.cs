/*
 * Chart-of-accounts picker on top of FSelecionaRegistro. Each account appears with its
 * classification, reduced code and name, any of which the search can match.
 */
using System.Collections.Generic;
using System.Drawing;
using DataTransfer.DTO;

namespace GRBase.selecao.Views {
  /// <summary>Busca e seleção de uma conta contábil da lista recebida.</summary>
  public class SelecaoDeContaContabilView : FSelecionaRegistro<ContaContabilDTO> {
    public ContaContabilDTO ContaSelecionada => Selecionado;

    public SelecaoDeContaContabilView(List<ContaContabilDTO> contas)
      : base("Selecionar conta contábil", new Size(560, 380), contas,
          ("Classificacao", "Classificação", 20), ("CodigoReduzido", "Reduzido", 15), ("Nome", "Nome", 65)) {
      mensagemSemSelecao = "Selecione uma conta.";
    }

    /// <summary>
    /// The order must match the three columns declared in the constructor: Classificacao,
    /// CodigoReduzido, Nome.
    /// </summary>
    protected override object[] Linha(ContaContabilDTO c) => new object[] { c.Classificacao, c.CodigoReduzido, c.Nome };
  }
}
