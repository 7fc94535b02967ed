// Stand-in for the GR application server: sign-in (the session opens for the seed user),
// user preferences, the transaction log and the shared-documents store.
using System;
using System.Linq;
using DataTransfer.DTO;

namespace WebserviceClients.Servidor {
  public static class RotasDeAdministracao {
    public static void Registra() {
      Rotas.Post<object>("AdministracaoAPI/Sessao/Abre", _ => {
        var sessao = Banco.Copia<SessaoDTO>(Banco.Usuario);
        sessao.SessionId = Guid.NewGuid().ToString();
        return sessao;
      });
      Rotas.Post<PreferenciaDTO>("AdministracaoAPI/Preferencias/Salva", p => {
        Banco.Usuario.Preferencias[p.Chave] = p.Valor;
        return null;
      });
      Rotas.Get("AdministracaoAPI/Transacoes", a =>
        Banco.Transacoes.Where(t => t.Objeto == (string)a[0] && t.IdObjeto == Convert.ToInt32(a[1])).ToList());
      Rotas.Get("AdministracaoAPI/Documentos", a =>
        Banco.Documentos.Where(d => d.TipoDeDocumento == (string)a[0] && d.IdDocumento == Convert.ToInt32(a[1])).ToList());
      Rotas.Get("AdministracaoAPI/Documentos/Documento", a =>
        Banco.Documentos.FirstOrDefault(d => d.Id == Convert.ToInt32(a[0])) ?? throw new Exception("Documento não encontrado."));
      Rotas.Post<DocumentoCompartilhadoDTO>("AdministracaoAPI/Documentos/Inclui", d => {
        d.Id = Banco.NovoId(Banco.Documentos, x => x.Id);
        d.DataDeInclusao = DateTime.Now;
        Banco.Documentos.Add(d);
        return d.Id;
      });
      Rotas.Post<int>("AdministracaoAPI/Documentos/Exclui", id => {
        Banco.Documentos.RemoveAll(d => d.Id == id);
        return null;
      });
    }
  }
}
