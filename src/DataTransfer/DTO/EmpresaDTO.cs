namespace DataTransfer.DTO {
  public class EmpresaDTO {
    public int Id { get; set; }
    public string Nome { get; set; }
    public string RazaoSocial { get; set; }
    public string CnpjCpf { get; set; }
    public bool Ativo { get; set; }
    /// <summary>O nome do município de emissão de NFS-e (Constants.VO.MunicipioNFSeVO); "Não se aplica" é emissão manual.</summary>
    public string MunicipioNFSe { get; set; }
    public EnderecoDTO EnderecoDaSede { get; set; }
    public string SerieNFServicos { get; set; }
    public int? NaturezaTributacaoMunicipal { get; set; }
    public bool? OptanteSimplesNacional { get; set; }
    public bool? IncentivadorCultural { get; set; }
  }
}
