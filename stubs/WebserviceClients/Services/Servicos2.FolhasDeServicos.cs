// Stand-in for the GR application server's Servicos2 service: the service sheets ("folhas de serviços") kept in
// the store (Banco.FolhasDeServicos), the professionals named on them and the save of a sheet with its items.
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.entity;
using Infra.Type;
using WebserviceClients.Servidor;

namespace WebserviceClients.Services {
  public static partial class Servicos2 {
    private const string ObjetoFolha = "FOLHAS DE SERVIÇOS";

    /// <summary>Os profissionais já lançados nas folhas, sem repetição, por nome.</summary>
    public static List<string> ListaProfissionais(string sessionId) => executa(() =>
      Banco.FolhasDeServicos.Select(f => f.Profissional).Where(p => !string.IsNullOrWhiteSpace(p))
        .Distinct(StringComparer.CurrentCultureIgnoreCase).OrderBy(p => p).ToList());

    /// <summary>Inclui ou altera a folha: os itens marcados como removidos saem, os novos ganham id, o valor de cada item
    /// é a quantidade pelo valor unitário; devolve a folha gravada.</summary>
    public static FolhaDeServicos SalvaFolhaDeServicos(string sessionId, FolhaDeServicos folha) {
      folha = Banco.Copia<FolhaDeServicos>(folha);
      return executa(() => {
        if (folha.IdEmpresa == 0) throw new Exception("Empresa não informada!");
        var inclusao = folha.Id == 0;
        if (!inclusao) {
          var gravada = Banco.FolhasDeServicos.FirstOrDefault(f => f.Id == folha.Id) ?? throw new Exception($"Folha de serviços {folha.Id} não encontrada!");
          if (gravada.Itens.Any(i => i.NumeroDaNotaOuRPS != null)) throw new Exception("Folha com serviços já faturados. Alteração não permitida!");
          Banco.FolhasDeServicos.Remove(gravada);
        } else folha.Id = Banco.NovoId(Banco.FolhasDeServicos, f => f.Id);

        folha.Itens = folha.Itens.Where(i => !i.IsTotal && i.State != State.Removed).ToList();
        var proximo = Banco.NovoId(Banco.FolhasDeServicos.SelectMany(f => f.Itens), i => i.Id);
        foreach (var i in folha.Itens) {
          if (i.Id == 0) i.Id = proximo++;
          i.IdSacado = i.IdSacado ?? i.IdCliente;
          i.Valor = i.ValorUnitario * i.Quantidade;
        }
        folha.IdSacado = folha.IdSacado ?? folha.IdCliente;
        folha.ValorTotal = folha.Itens.Sum(i => i.Valor);
        Banco.FolhasDeServicos.Add(folha);
        Banco.RegistraTransacao(ObjetoFolha, folha.Id, inclusao ? "Inclusão" : "Alteração",
                                $"{(inclusao ? "Inclusão" : "Alteração")} da folha de serviços {folha.Id} ({folha.Itens.Count} serviços, {folha.ValorTotal:#,##0.00})");
        return folha;
      });
    }
  }
}
