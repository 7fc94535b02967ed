using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace Facilities.Caches {
  public class ContaContabilCacheType : CacheDeLista<ContaContabilDTO> {
    public ContaContabilCacheType() : base("CadastrosAPI/ContasContabeis") { }

    public List<ContaContabilDTO> ContasDeReceita => Itens.Where(c => c.Ativo && c.Tipo == "Receita").ToList();

    public List<ContaContabilDTO> ContasAtivas => Itens.Where(c => c.Ativo).ToList();

    /// <summary>O grau das contas analíticas: o maior do plano.</summary>
    public int MaiorGrau => Itens.Select(c => c.Grau).DefaultIfEmpty(0).Max();

    public ContaContabilDTO ConsultaContaPorId(int? idConta) => Itens.FirstOrDefault(c => c.Id == idConta);

    /// <summary>A conta indicada no parâmetro do sistema pelo código reduzido (ou pela classificação); null sem parâmetro.</summary>
    public ContaContabilDTO ConsultaContaParametrizada(string parametro) {
      var valor = Cache.ParametroDeSistemaCache.ValorDeParametro(parametro)?.Trim();
      if (string.IsNullOrEmpty(valor)) return null;
      return Itens.FirstOrDefault(c => c.CodigoReduzido.ToString() == valor) ?? Itens.FirstOrDefault(c => c.Classificacao == valor);
    }
  }
}
