/*
 * Holds a CFOP by id, with its code and description text.
 */
namespace DataTransfer.DTO {
  public class CfopDTO {
    public int Id { get; set; }
    public string Codigo { get; set; }
    public string Descricao { get; set; }
  }
}
