/*
 * A service contract as edited on the client: the header, its items and each item's installments,
 * held in BindingLists so grids see additions and removals, with installments raising
 * PropertyChanged for due date, value and status. Items point back to their contract through a
 * JsonIgnore'd property, so after JSON deserialization that link is null until VinculaItens runs;
 * AdicionaItem sets it for new items. Totals are derived on each read from the installments. An
 * installment counts as billed when its status is Faturado or Compensado, and ExcluiItem refuses
 * items holding any billed installment.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;

namespace DataTransfer.DTO {
  public class ContratoDeServicosDTO {
    public int Id { get; set; }
    public bool Ativo { get; set; }
    public DateTime DataContratacao { get; set; }
    public int IdEmpresa { get; set; }
    public string NomeDaEmpresa { get; set; }
    public int IdUnidadeDeNegocio { get; set; }
    public string NomeDaUnidadeDeNegocio { get; set; }
    public string NumeroContrato { get; set; }
    public DateTime DataInicio { get; set; }
    public DateTime DataTermino { get; set; }
    public int IdCliente { get; set; }
    public string NomeDoCliente { get; set; }
    public int? IdRepresentante { get; set; }
    public string NomeDoRepresentante { get; set; }
    public string Observacao { get; set; }
    public string FormaDeCobranca { get; set; }
    public string NomeDoIndiceDeReajuste { get; set; }
    public string NomeDoProjeto { get; set; }
    public string SituacaoDoProjeto { get; set; }
    public DateTime? DataDoUltimoReajuste { get; set; }
    public decimal ValorRecebido { get; set; }
    public byte[] TimeStamp { get; set; }
    public BindingList<ItemDTO> Itens { get; set; } = new BindingList<ItemDTO>();

    /// <summary>As formas de remuneração dos itens.</summary>
    public string FormaDeRemuneracao => Itens.Count == 0 ? null : string.Join(", ", Itens.Select(i => i.FormaDeRemuneracao).Distinct());

    /// <summary>A soma das parcelas não canceladas; nulo quando nenhum item tem parcelas.</summary>
    public decimal? Valor {
      get {
        // Installments with status "Cancelado" are left out: 100, 50 (Cancelado) and 30 give 130.
        // With no installments, or only canceled ones, the result is null rather than 0.
        var parcelas = Itens.SelectMany(i => i.Parcelas).Where(p => p.Situacao != "Cancelado").ToList();
        return parcelas.Count == 0 ? (decimal?)null : parcelas.Sum(p => p.Valor);
      }
    }

    /// <summary>
    /// Sums only Faturado or Compensado installments; unlike Valor it gives 0, not null, when none
    /// qualify.
    /// </summary>
    public decimal ValorFaturado => Itens.SelectMany(i => i.Parcelas).Where(p => p.IsFaturada).Sum(p => p.Valor);

    /// <summary>
    /// Restores each item's Contrato, which JSON does not carry because it is JsonIgnore'd.
    /// </summary>
    public void VinculaItens() {
      foreach (var item in Itens) item.Contrato = this;
    }

    /// <summary>
    /// The back-reference is set before Add, so ListChanged handlers already see the item linked to
    /// this contract.
    /// </summary>
    public void AdicionaItem(ItemDTO item) {
      item.Contrato = this;
      Itens.Add(item);
    }

    public void ExcluiItem(ItemDTO item) {
      // Any billed installment blocks removal; an item not in the list is ignored, since
      // BindingList.Remove just returns false.
      if (item.Parcelas.Any(p => p.IsFaturada))
        throw new Exception("O item possui parcelas faturadas e não pode ser excluído!");
      Itens.Remove(item);
    }

    public class ItemDTO {
      /// <summary>
      /// Excluded from JSON so serializing the contract does not recurse through item and contract.
      /// </summary>
      [JsonIgnore]
      public ContratoDeServicosDTO Contrato { get; set; }
      public int Id { get; set; }
      public int IdServico { get; set; }
      public string NomeDoServico { get; set; }
      public string DescricaoParaNF { get; set; }
      public string AbreviaturaDaUnidadeDeMedida { get; set; }
      /// <summary>Do contrato e do serviço, preenchidos pelo servidor na lista de itens de remuneração variável.</summary>
      public string NumeroContrato { get; set; }
      public int? IdUnidadeDeMedida { get; set; }
      public string FormaDeRemuneracao { get; set; }
      public decimal ValorTotal { get; set; }
      public decimal Comissao { get; set; }
      public int DiaDeVencimento { get; set; }
      public DateTime? VencimentoPrimeiraFatura { get; set; }
      public int IdSacado { get; set; }
      public string NomeDoSacado { get; set; }
      public int IdContaDeReceita { get; set; }
      public BindingList<ParcelaDTO> Parcelas { get; set; } = new BindingList<ParcelaDTO>();

      /// <summary>
      /// Includes canceled installments, unlike the contract's Valor.
      /// </summary>
      public decimal ValorTotalDasParcelas => Parcelas.Sum(p => p.Valor);

      public ItemDTO Clona() {
        // The clone shares the same Contrato object; Copia then fills the rest.
        var clone = new ItemDTO { Contrato = Contrato };
        Copia(this, clone);
        return clone;
      }

      /// <summary>
      /// Copies only the properties listed; NumeroContrato, IdUnidadeDeMedida and Contrato are not
      /// among them, so destino keeps its own.
      /// </summary>
      public static void Copia(ItemDTO origem, ItemDTO destino) {
        destino.Id = origem.Id;
        destino.IdServico = origem.IdServico;
        destino.NomeDoServico = origem.NomeDoServico;
        destino.DescricaoParaNF = origem.DescricaoParaNF;
        destino.AbreviaturaDaUnidadeDeMedida = origem.AbreviaturaDaUnidadeDeMedida;
        destino.FormaDeRemuneracao = origem.FormaDeRemuneracao;
        destino.ValorTotal = origem.ValorTotal;
        destino.Comissao = origem.Comissao;
        destino.DiaDeVencimento = origem.DiaDeVencimento;
        destino.VencimentoPrimeiraFatura = origem.VencimentoPrimeiraFatura;
        destino.IdSacado = origem.IdSacado;
        destino.NomeDoSacado = origem.NomeDoSacado;
        destino.IdContaDeReceita = origem.IdContaDeReceita;
        // Clearing first makes the result a replacement, not an append; each installment is cloned
        // so edits to the copy leave the origin's values unchanged.
        destino.Parcelas.Clear();
        foreach (var p in origem.Parcelas) destino.Parcelas.Add(p.Clona());
      }

      public void AdicionaParcela(ParcelaDTO parcela) => Parcelas.Add(parcela);

      public void ExcluiParcela(ParcelaDTO parcela) => Parcelas.Remove(parcela);

      public void ExcluiParcelasNaoFaturadas() {
        // ToList takes a snapshot first, because removing from Parcelas while enumerating it
        // directly would throw.
        foreach (var p in Parcelas.Where(p => !p.IsFaturada).ToList()) Parcelas.Remove(p);
      }
    }

    /// <summary>
    /// Only due date, value and status raise PropertyChanged; the other properties change silently.
    /// </summary>
    public class ParcelaDTO : INotifyPropertyChanged {
      public event PropertyChangedEventHandler PropertyChanged;
      private DateTime dataDeVencimento;
      private decimal valor;
      private string situacao;

      public int Id { get; set; }
      public int IdSacado { get; set; }
      public string NomeDoSacado { get; set; }
      public int? NumeroDaNotaFiscal { get; set; }

      public DateTime DataDeVencimento {
        get => dataDeVencimento;
        // Also notifies VencimentoFormatado, since that text derives from the date.
        set { dataDeVencimento = value; notifica(nameof(DataDeVencimento)); notifica(nameof(VencimentoFormatado)); }
      }

      public decimal Valor {
        get => valor;
        set { valor = value; notifica(nameof(Valor)); }
      }

      public string Situacao {
        get => situacao;
        set { situacao = value; notifica(nameof(Situacao)); }
      }

      [JsonIgnore]
      public string VencimentoFormatado {
        // DateTime.MinValue, an unset date, shows as empty text rather than 01/01/0001.
        get => DataDeVencimento == DateTime.MinValue ? string.Empty : DataDeVencimento.ToString("dd/MM/yyyy");
        // Parsed text goes through the DataDeVencimento setter, so both notifications fire.
        set => DataDeVencimento = Infra.TypeExtension.StringExtensions.FormatAndParse(value);
      }

      [JsonIgnore]
      public bool IsFaturada => Situacao == "Faturado" || Situacao == "Compensado";

      /// <summary>
      /// A shallow copy; the copied date, value and status are values or strings, so they change
      /// apart from the origin's.
      /// </summary>
      public ParcelaDTO Clona() => (ParcelaDTO)MemberwiseClone();

      private void notifica(string propriedade) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propriedade));
    }
  }
}
