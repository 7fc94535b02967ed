// Stand-in for the GR application server: the registers that the framework's caches read.
namespace WebserviceClients.Servidor {
  public static class RotasDeCadastros {
    public static void Registra() {
      Rotas.Get("CadastrosAPI/Empresas", _ => Banco.Empresas);
      Rotas.Get("CadastrosAPI/ClientesFornecedores", _ => Banco.ClientesFornecedores);
      Rotas.Get("CadastrosAPI/UnidadesDeNegocio", _ => Banco.UnidadesDeNegocio);
      Rotas.Get("CadastrosAPI/UnidadesDeMedida", _ => Banco.UnidadesDeMedida);
      Rotas.Get("CadastrosAPI/ContasContabeis", _ => Banco.ContasContabeis);
      Rotas.Get("ServicosAPI/Servicos", _ => Banco.Servicos);
    }
  }
}
