/*
 * Shows, read-only, the transaction history of one object identified by a type string and an id.
 * Loading waits for the form's Load event, then fetches the list from the server, sorts it newest
 * first and fills a four-column grid. Errors go to showMessage, and the cursor is restored either
 * way. The single Fechar button serves as both the Enter and the Esc button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.selecao;
using WebserviceClients.Rest;

namespace GRBase.generico {
  /// <summary>Histórico de transações (inclusões, alterações...) de um objeto, da mais recente para a mais antiga.</summary>
  public class FHistoricoDeTransacoesPorObjeto : GenericFormModal {
    internal DataGridView grid;
    internal Button btCancelar;

    private readonly string objeto;
    private readonly int idObjeto;

    public FHistoricoDeTransacoesPorObjeto(string objeto, int idObjeto, string titulo) {
      this.objeto = objeto;
      this.idObjeto = idObjeto;

      Text = "Histórico de transações - " + titulo;
      ClientSize = new Size(760, 420);
      MinimizeBox = false;

      grid = ControlesDeDialogo.GradeSomenteLeitura(
        ("DataHora", "Data/hora", 20), ("NomeDoUsuario", "Usuário", 20), ("Operacao", "Operação", 15), ("Descricao", "Descrição", 45));
      btCancelar = new Button { Text = "Fechar", DialogResult = DialogResult.Cancel };

      // The Fill grid is added before the Bottom bar, so the bar is docked first and the grid
      // takes the space above it.
      Controls.Add(grid);
      Controls.Add(ControlesDeDialogo.BarraDeBotoes(btCancelar));
      AcceptButton = btCancelar;
      CancelButton = btCancelar;

      Load += (s, e) => carrega();
    }

    private void carrega() {
      try {
        showWaitCursor();
        grid.Rows.Clear();
        var transacoes = RestClient.Get<List<TransacaoDTO>>("AdministracaoAPI/Transacoes", objeto, idObjeto) ?? new List<TransacaoDTO>();
        foreach (var t in transacoes.OrderByDescending(t => t.DataHora))
          grid.Rows.Add(t.DataHora.ToString("dd/MM/yyyy HH:mm:ss"), t.NomeDoUsuario, t.Operacao, t.Descricao);
      }
      catch (Exception ex) {
        showMessage(ex);
      }
      finally {
        showDefaultCursor();
      }
    }
  }
}
