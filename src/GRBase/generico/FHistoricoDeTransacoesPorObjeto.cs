using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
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

      grid = new DataGridView {
        Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
        AllowUserToResizeRows = false, RowHeadersVisible = false, MultiSelect = false,
        SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
      };
      grid.Columns.Add("DataHora", "Data/hora");
      grid.Columns.Add("NomeDoUsuario", "Usuário");
      grid.Columns.Add("Operacao", "Operação");
      grid.Columns.Add("Descricao", "Descrição");
      grid.Columns["DataHora"].FillWeight = 20;
      grid.Columns["NomeDoUsuario"].FillWeight = 20;
      grid.Columns["Operacao"].FillWeight = 15;
      grid.Columns["Descricao"].FillWeight = 45;
      btCancelar = new Button { Text = "Fechar", DialogResult = DialogResult.Cancel };
      var botoes = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
      botoes.Controls.Add(btCancelar);

      Controls.Add(grid);
      Controls.Add(botoes);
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
