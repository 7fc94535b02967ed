/*
 * Carries one service invoice as a single flat object: issuer, customer, service, dates, totals
 * and four nested lists for items, taxes, revenues and reimbursements. Customer data is kept field
 * by field, and computed properties combine it for display, picking the tax id by the legal-entity
 * flag and building the full address. Taxes and revenues sit in BindingLists so bound editors
 * follow changes to the list, while items and reimbursements are plain lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DataTransfer.DTO {
  /// <summary>A nota fiscal de serviços (RPS enquanto não convertido em NFS-e) completa: prestador, tomador, serviço,
  /// valores, impostos, receitas, reembolsos e a situação da transmissão.</summary>
  public class NotaFiscalDeServicosDTO {
    public int Id { get; set; }
    public byte[] TimeStamp { get; set; }
    /// <summary>
    /// Nullable, unlike NumeroDaNota, so an invoice can be held without an RPS number.
    /// </summary>
    public int? NumeroDoRPS { get; set; }
    public int NumeroDaNota { get; set; }
    public string Serie { get; set; }
    public string ChaveDeAcesso { get; set; }
    public string CodigoDeVerificacao { get; set; }
    public string LinkNFSe { get; set; }

    public int IdEmpresa { get; set; }
    public string NomeDaEmpresa { get; set; }
    public string CnpjDaEmpresaApenasNumeros { get; set; }

    public int IdCliente { get; set; }
    public string NomeDoCliente { get; set; }
    public string NomeFantasiaDoCliente { get; set; }
    public string EnderecoDoCliente { get; set; }
    public string NumeroDoEnderecoDoCliente { get; set; }
    public string ComplementoDoEnderecoDoCliente { get; set; }
    public string BairroDoCliente { get; set; }
    public string CepDoCliente { get; set; }
    public string MunicipioDoCliente { get; set; }
    public string EstadoDoCliente { get; set; }
    public string CodigoTomDoMunicipioDoCliente { get; set; }
    public string CodigoDoIbgeDoMunicipioDoCliente { get; set; }
    public string InscricaoMunicipalDoCliente { get; set; }
    public string InscricaoEstadualDoCliente { get; set; }
    public bool ClientePessoaJuridica { get; set; }
    public string CnpjDoCliente { get; set; }
    public string CpfDoCliente { get; set; }
    public string EmailDoCliente { get; set; }

    /// <summary>
    /// Joins the address parts with ", ", skipping parts that are null or blank and trimming the
    /// rest, and adds the state to the municipality part only when a municipality is present.
    /// Example: "Rua A", "10", no complement, "Centro", "Curitiba", "PR", "80000-000" gives "Rua A,
    /// 10, Centro, Curitiba - PR, CEP 80000-000". When every part is blank, the result is an empty
    /// string.
    /// </summary>
    public string EnderecoCompletoDoCliente {
      get {
        var partes = new[] {
          EnderecoDoCliente, NumeroDoEnderecoDoCliente, ComplementoDoEnderecoDoCliente, BairroDoCliente,
          string.IsNullOrWhiteSpace(MunicipioDoCliente) ? null : $"{MunicipioDoCliente}{(string.IsNullOrWhiteSpace(EstadoDoCliente) ? "" : " - " + EstadoDoCliente)}",
          string.IsNullOrWhiteSpace(CepDoCliente) ? null : "CEP " + CepDoCliente };
        return string.Join(", ", partes.Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => p.Trim()));
      }
    }

    /// <summary>
    /// Picks by ClientePessoaJuridica alone. A legal entity yields CnpjDoCliente even when it is
    /// empty or null, with no fallback to CpfDoCliente.
    /// </summary>
    public string CnpjCpfDoCliente => ClientePessoaJuridica ? CnpjDoCliente : CpfDoCliente;

    /// <summary>O endereço a que a nota é enviada: o e-mail do tomador que recebe as NFS-e automaticamente.</summary>
    public string EmailParaEnvioDaNota => EmailDoCliente;

    public int? IdServicoISS { get; set; }
    public string CodigoDoServicoISS { get; set; }
    public string DescricaoDoServicoISS { get; set; }
    public string CodigoCnae { get; set; }
    public string CodigoMunicipalDoServico { get; set; }
    public string CodigoDoIbgeDoMunicipioDePrestacao { get; set; }
    public string CodigoTomDoMunicipioDePrestacao { get; set; }
    /// <summary>"Nome - UF".</summary>
    public string NomeDoMunicipioDePrestacao { get; set; }
    public int? NaturezaTributacaoMunicipal { get; set; }
    public int? IdCfop { get; set; }
    public string ModoDeDescricaoDosServicos { get; set; }
    public string DiscriminacaoDosServicos { get; set; }
    public string DescricaoResumida { get; set; }

    public DateTime DataDeEmissao { get; set; }
    public DateTime? DataDeReferencia { get; set; }
    public DateTime? DataDeVencimento { get; set; }
    public DateTime? DataDoCancelamento { get; set; }
    public string FormaDeCobranca { get; set; }
    public int? IdFatura { get; set; }
    public int? IdLoteDeRPS { get; set; }
    public int? NumeroDoLoteDeRPS { get; set; }
    /// <summary>Constants.SituacaoNFSeEnum; 0 enquanto não foi enviada.</summary>
    public int SituacaoDoLoteDeRPS { get; set; }

    /// <summary>
    /// These amounts are stored as they are set. Nothing in this class derives them from Itens,
    /// Impostos or Reembolsos, so changing a list leaves these totals as they were until the caller
    /// updates them.
    /// </summary>
    public decimal ValorTotalDosServicos { get; set; }
    public decimal ValorDeducoes { get; set; }
    public decimal ValorDescontoIncondicionado { get; set; }
    public decimal ValorDescontoCondicionado { get; set; }
    public decimal ValorDoReembolso { get; set; }
    public decimal ValorTotalDaNota { get; set; }
    public decimal ValorImpostosRetidos { get; set; }
    public decimal ValorTotalLiquido { get; set; }
    public bool BaseDeCalculoPersonalizada { get; set; }

    public List<Item> Itens { get; set; } = new List<Item>();
    /// <summary>
    /// BindingList raises ListChanged on adds, removals and replacements, so a grid bound to
    /// Impostos or Receitas follows them. Itens and Reembolsos are plain Lists and report nothing.
    /// Changing a property of an element raises nothing either, because these element classes do
    /// not notify.
    /// </summary>
    public BindingList<Imposto> Impostos { get; set; } = new BindingList<Imposto>();
    public BindingList<Receita> Receitas { get; set; } = new BindingList<Receita>();
    public List<Reembolso> Reembolsos { get; set; } = new List<Reembolso>();

    /// <summary>Cópias dos reembolsos, para edição que pode ser abandonada.</summary>
    public List<Reembolso> ClonaReembolsos() => (Reembolsos ?? new List<Reembolso>()).Select(r => new Reembolso {
      Descricao = r.Descricao,
      ValorDoReembolso = r.ValorDoReembolso,
      ValorDoDesconto = r.ValorDoDesconto
    }).ToList();

    public class Item {
      public int Id { get; set; }
      public int? IdFaturavel { get; set; }
      public string Descricao { get; set; }
      public decimal Quantidade { get; set; }
      public string UnidadeDeMedida { get; set; }
      public decimal Valor { get; set; }
      public string NomeDoDepartamento { get; set; }
      public string NomeDaUnidade { get; set; }
      public string NomeDoCentroDeCustos { get; set; }
    }

    /// <summary>
    /// One tax line. The bases and the due, withheld and price-formation amounts are all stored as
    /// given, with no calculation here and no check against Aliquota.
    /// </summary>
    public class Imposto {
      public string TipoDeNota { get; set; }
      public int IdImposto { get; set; }
      public string NomeDoImposto { get; set; }
      public bool IsTotal { get; set; }
      public decimal Aliquota { get; set; }
      public decimal PercentagemRetencao { get; set; }
      public decimal ValorMinimoRetencao { get; set; }
      public decimal AliquotaFormacaoDePreco { get; set; }
      public decimal BaseDeCalculoDoImposto { get; set; }
      public decimal BaseDeCalculoDaRetencao { get; set; }
      public decimal ValorDevido { get; set; }
      public decimal ValorRetido { get; set; }
      public decimal ValorFormacaoDePreco { get; set; }
    }

    public class Receita {
      public int IdNota { get; set; }
      public int IdContaContabil { get; set; }
      public int CodigoReduzidoDaContaContabil { get; set; }
      /// <summary>"código reduzido - nome".</summary>
      public string NomeDaContaContabil { get; set; }
      /// <summary>
      /// Nullable: a revenue line may carry no business unit.
      /// </summary>
      public int? IdUnidadeDeNegocio { get; set; }
      /// <summary>"id - nome".</summary>
      public string NomeDaUnidadeDeNegocio { get; set; }
      public decimal Valor { get; set; }
    }

    public class Reembolso {
      public string Descricao { get; set; }
      public decimal ValorDoReembolso { get; set; }
      public decimal ValorDoDesconto { get; set; }
      /// <summary>
      /// Computed on every read, so it follows edits to either value: a reimbursement of 100.00
      /// with a 15.00 discount gives 85.00. There is no floor, so a discount larger than the
      /// reimbursement gives a negative amount.
      /// </summary>
      public decimal ValorLiquido => ValorDoReembolso - ValorDoDesconto;
    }
  }
}
