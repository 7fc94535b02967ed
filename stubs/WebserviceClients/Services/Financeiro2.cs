// Stand-in for the GR application server's Financeiro2 service: it runs in-process over the store of
// WebserviceClients.Servidor (the invoices, Banco.Faturas, with their receivables); arguments and results cross it as JSON
// copies (Banco.Copia), as over the wire, and each operation runs under lock (Banco.Trava). The session id is accepted as is.
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using WebserviceClients.Servidor;

namespace WebserviceClients.Services {
  public static partial class Financeiro2 {
    /// <summary>As contas a receber das faturas, por fatura e vencimento; recusa a fatura que não existe.</summary>
    public static List<ContaAReceberDTO> ListaContasAReceberDeFaturas(string sessionId, int[] idsFaturas) {
      idsFaturas = Banco.Copia<int[]>(idsFaturas) ?? new int[0];
      return executa(() => idsFaturas.Distinct()
        .Select(id => Banco.Faturas.FirstOrDefault(f => f.Id == id) ?? throw new Exception($"Fatura {id} não encontrada!"))
        .ToList()
        .SelectMany(f => f.ContasAReceber ?? new List<ContaAReceberDTO>())
        .OrderBy(c => c.IdFatura).ThenBy(c => c.DataVencimento).ThenBy(c => c.Id)
        .ToList());
    }

    private static T executa<T>(Func<T> operacao) {
      lock (Banco.Trava) return Banco.Copia<T>(operacao());
    }
  }
}
