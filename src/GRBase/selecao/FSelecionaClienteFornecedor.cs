/*
 * Shows the given clients or suppliers in the FSelecionaRegistro selection dialog and exposes the
 * choice as ClienteFornecedorSelecionado. Rows show the CPF/CNPJ after FormatadorDeCnpjCpf formats
 * it, while TextoOculto gives the base class the stored value as it is, as extra text for
 * searching.
 */
using System.Collections.Generic;
using System.Drawing;
using DataTransfer.DTO;
using Infra.Service;

namespace GRBase.selecao {
  /// <summary>Busca e seleção de um cliente ou fornecedor; a busca acha o CPF/CNPJ também sem formatação.</summary>
  public class FSelecionaClienteFornecedor : FSelecionaRegistro<ClienteFornecedorDTO> {
    private readonly FormatadorDeCnpjCpf formatador = new FormatadorDeCnpjCpf();

    public ClienteFornecedorDTO ClienteFornecedorSelecionado => Selecionado;

    public FSelecionaClienteFornecedor(List<ClienteFornecedorDTO> clientes)
      : base("Selecionar cliente/fornecedor", new Size(620, 420), clientes,
          ("Id", "Código", 15), ("Nome", "Nome", 60), ("CpfCnpj", "CPF/CNPJ", 25)) {
    }

    protected override object[] Linha(ClienteFornecedorDTO c) => new object[] { c.Id, c.Nome, formatador.Formata(c.CpfCnpj) };

    protected override string TextoOculto(ClienteFornecedorDTO c) => c.CpfCnpj;
  }
}
