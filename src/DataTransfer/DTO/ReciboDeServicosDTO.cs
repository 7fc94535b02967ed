using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Newtonsoft.Json;

namespace DataTransfer.DTO {
  /// <summary>Um recibo de serviços: a empresa, o cliente (com o endereço copiado do cadastro), as datas, os itens e os totais.</summary>
  public class ReciboDeServicosDTO {
    public int Id { get; set; }
    public int IdEmpresa { get; set; }
    public string NomeDaEmpresa { get; set; }
    public int IdCliente { get; set; }
    public string NomeDoCliente { get; set; }
    public string CnpjDoCliente { get; set; }
    public string CpfDoCliente { get; set; }
    public string EnderecoDoClienteLogradouro { get; set; }
    public string EnderecoDoClienteNumero { get; set; }
    public string EnderecoDoClienteComplemento { get; set; }
    public string EnderecoDoClienteBairro { get; set; }
    public string EnderecoDoClienteCep { get; set; }
    public string EnderecoDoClienteNomeDoMunicipio { get; set; }
    public string EnderecoDoClienteSiglaDoEstado { get; set; }
    public DateTime DataDeEmissao { get; set; }
    public DateTime DataDeVencimento { get; set; }
    /// <summary>A fatura do recibo; null enquanto o recibo não foi faturado.</summary>
    public int? IdFatura { get; set; }
    public DateTime? DataDaFatura { get; set; }
    public BindingList<Item> Itens { get; set; } = new BindingList<Item>();
    public decimal ValorDoDesconto { get; set; }
    /// <summary>A soma dos itens.</summary>
    [JsonIgnore] public decimal ValorTotal => Itens?.Sum(i => i.Valor) ?? 0m;
    [JsonIgnore] public decimal ValorTotalLiquido => ValorTotal - ValorDoDesconto;
    public byte[] TimeStamp { get; set; }

    /// <summary>Um serviço do recibo: a conta a creditar, a unidade de negócio, a descrição e o valor. Avisa as alterações,
    /// pois o seu editor mostra o que o view model escolhe.</summary>
    public class Item : INotifyPropertyChanged {
      private int idContaCredito, idUnidadeDeNegocio;
      private string nomeDaContaDeCredito, nomeDaUnidadeDeNegocio, descricao;
      private decimal valor;

      public event PropertyChangedEventHandler PropertyChanged;

      public int Id { get; set; }
      public int IdContaCredito { get => idContaCredito; set => muda(ref idContaCredito, value); }
      public string NomeDaContaDeCredito { get => nomeDaContaDeCredito; set => muda(ref nomeDaContaDeCredito, value); }
      public int IdUnidadeDeNegocio { get => idUnidadeDeNegocio; set => muda(ref idUnidadeDeNegocio, value); }
      public string NomeDaUnidadeDeNegocio { get => nomeDaUnidadeDeNegocio; set => muda(ref nomeDaUnidadeDeNegocio, value); }
      public string Descricao { get => descricao; set => muda(ref descricao, value); }
      public decimal Valor { get => valor; set => muda(ref valor, value); }

      /// <summary>Recusa o item sem conta, unidade de negócio, descrição ou valor positivo.</summary>
      public void Valida() {
        var erros = new StringBuilder();
        if (IdContaCredito == 0) erros.AppendLine("Conta a creditar não informada!");
        if (IdUnidadeDeNegocio == 0) erros.AppendLine("Unidade de negócio não informada!");
        if (string.IsNullOrWhiteSpace(Descricao)) erros.AppendLine("Descrição não informada!");
        if (Valor <= 0) erros.AppendLine("O valor deve ser maior que zero!");
        if (erros.Length > 0) throw new Exception(erros.ToString());
      }

      private void muda<T>(ref T campo, T valor, [CallerMemberName] string propriedade = null) {
        if (Equals(campo, valor)) return;
        campo = valor;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propriedade));
      }
    }
  }
}
