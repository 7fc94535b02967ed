namespace DataTransfer.DTO {
  public class ClienteFornecedorDTO {
    public int Id { get; set; }
    public string Nome { get; set; }
    public string CpfCnpj { get; set; }
    public bool Ativo { get; set; }
    public string NomeFantasia { get; set; }
    public bool Juridica { get; set; }
    public string Cnpj => Juridica ? CpfCnpj : null;
    public string Cpf => Juridica ? null : CpfCnpj;
    public string InscricaoEstadual { get; set; }
    public string InscricaoMunicipal { get; set; }
    /// <summary>A conta contábil de receita do cliente (a conta de crédito das suas notas de débito).</summary>
    public int? IdContaDeReceita { get; set; }
    public string Logradouro { get; set; }
    public string Numero { get; set; }
    public string Complemento { get; set; }
    public string Bairro { get; set; }
    public string Cep { get; set; }
    public MunicipioDTO Municipio { get; set; }
    /// <summary>Os endereços de e-mail, separados por ";".</summary>
    public string Email { get; set; }
    /// <summary>Recebe por e-mail as NFS-e emitidas para ele.</summary>
    public bool IsEnvioAutomaticoNFSe { get; set; }
    public int? IdUnidadeDeNegocio { get; set; }
    /// <summary>Percentagem da taxa de administração (gestão de frotas).</summary>
    public decimal TaxaDeAdministracao { get; set; }
  }
}
