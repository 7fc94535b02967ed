/*
 * Offers only the active services of the given list in the FSelecionaRegistro selection dialog and
 * exposes the choice as ServicoSelecionado; a null list is passed on as null.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Domain.entity;
using GRBase.selecao;

namespace GRBase.generico {
  /// <summary>Busca e seleção de um serviço ativo.</summary>
  public class FSelecionaServico : FSelecionaRegistro<Servico> {
    public Servico ServicoSelecionado => Selecionado;

    public FSelecionaServico(List<Servico> servicos)
      : base("Selecionar serviço", new Size(620, 420), servicos?.Where(s => s.Ativo),
          ("Id", "Código", 15), ("Nome", "Nome", 65), ("AbreviaturaDaUnidadeDeMedida", "Unidade", 20)) {
    }

    protected override object[] Linha(Servico s) => new object[] { s.Id, s.Nome, s.AbreviaturaDaUnidadeDeMedida };
  }
}
