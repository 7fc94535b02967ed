/*
 * An address reduced to the id of its municipality.
 */
namespace DataTransfer.DTO {
  public class EnderecoDTO {
    public int IdMunicipio { get; set; }
  }
}
