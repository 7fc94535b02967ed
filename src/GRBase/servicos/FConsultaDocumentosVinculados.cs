/*
 * Lists the files attached to one document, identified by type and id, fetched from the REST
 * service when the form loads and sorted by inclusion date. Each grid row keeps its DTO in Tag,
 * and documentoSelecionado reads it back for both actions. Opening fetches the full record by Id,
 * writes its bytes to a folder under the temp directory and hands the file to the shell. Deleting
 * posts the Id and then reloads the whole list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.generico;
using GRBase.selecao;
using WebserviceClients.Rest;

namespace GRBase.servicos {
  /// <summary>Arquivos anexados a um documento: abrir e excluir.</summary>
  public class FConsultaDocumentosVinculados : GenericFormModal {
    internal DataGridView grid;
    internal Button btAbrir;
    internal Button btExcluir;
    internal Button btCancelar;

    private readonly string tipoDeDocumento;
    private readonly int idDocumento;

    public FConsultaDocumentosVinculados(string titulo, string tipoDeDocumento, int idDocumento) {
      this.tipoDeDocumento = tipoDeDocumento;
      this.idDocumento = idDocumento;

      Text = "Documentos vinculados - " + titulo;
      ClientSize = new Size(640, 360);
      MinimizeBox = false;

      grid = ControlesDeDialogo.GradeSomenteLeitura(
        ("Descricao", "Descrição", 45), ("NomeDoArquivo", "Arquivo", 35), ("DataDeInclusao", "Data de inclusão", 20));
      btAbrir = new Button { Text = "Abrir" };
      btExcluir = new Button { Text = "Excluir" };
      btCancelar = new Button { Text = "Fechar", DialogResult = DialogResult.Cancel };

      Controls.Add(grid);
      Controls.Add(ControlesDeDialogo.BarraDeBotoes(btCancelar, btExcluir, btAbrir));
      AcceptButton = btAbrir;
      CancelButton = btCancelar;

      btAbrir.Click += (s, e) => abre();
      btExcluir.Click += (s, e) => exclui();
      grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) abre(); };
      // Loading waits for the Load event; exclui calls carrega again afterwards to refresh the
      // list.
      Load += (s, e) => carrega();
    }

    private void carrega() {
      try {
        grid.Rows.Clear();
        // A null response is treated as an empty list, so the grid just stays empty.
        var documentos = RestClient.Get<List<DocumentoCompartilhadoDTO>>("AdministracaoAPI/Documentos", tipoDeDocumento, idDocumento) ?? new List<DocumentoCompartilhadoDTO>();
        foreach (var d in documentos.OrderBy(d => d.DataDeInclusao)) {
          var i = grid.Rows.Add(d.Descricao, d.NomeDoArquivo, d.DataDeInclusao.ToString("dd/MM/yyyy HH:mm"));
          // The DTO in Tag is what abre and exclui use later, so no second lookup is needed.
          grid.Rows[i].Tag = d;
        }
        if (grid.Rows.Count > 0)
          grid.CurrentCell = grid.Rows[0].Cells[0];
      }
      catch (Exception ex) {
        showMessage(ex);
      }
    }

    private DocumentoCompartilhadoDTO documentoSelecionado() {
      // The current row is preferred, falling back to the first selected row. With neither, the
      // warning below is shown and null is returned.
      var linha = grid.CurrentRow ?? (grid.SelectedRows.Count > 0 ? grid.SelectedRows[0] : null);
      var documento = linha?.Tag as DocumentoCompartilhadoDTO;
      if (documento == null)
        showInfo("Selecione um registro.");
      return documento;
    }

    private void abre() {
      var documento = documentoSelecionado();
      if (documento == null) return;
      try {
        showWaitCursor();
        // The listed DTO supplies only its Id; the content to write comes from this second
        // request.
        var completo = RestClient.Get<DocumentoCompartilhadoDTO>("AdministracaoAPI/Documentos/Documento", documento.Id);
        var pasta = Path.Combine(Path.GetTempPath(), "QuateVel", "anexos");
        Directory.CreateDirectory(pasta);
        // Only the cleaned bare name is joined to the folder, so a name sent with directories
        // cannot place the file elsewhere.
        var path = Path.Combine(pasta, nomeDoArquivo(completo));
        // Null content writes an empty file, and an existing file with the same name is
        // overwritten.
        File.WriteAllBytes(path, completo.Conteudo ?? new byte[0]);
        showDefaultCursor();
        try {
          // Process.Start on a file path opens it with the associated program. When Windows raises
          // Win32Exception, for example because no program is associated, the path is shown
          // instead.
          Process.Start(path);
        }
        catch (System.ComponentModel.Win32Exception) {
          showInfo("Arquivo salvo em " + path);
        }
      }
      catch (Exception ex) {
        showMessage(ex);
      }
      finally {
        showDefaultCursor();
      }
    }

    /// <summary>Só o nome do arquivo, sem pastas nem caracteres inválidos.</summary>
    private static string nomeDoArquivo(DocumentoCompartilhadoDTO documento) {
      // Example: "C:\docs\a.pdf" becomes "C:/docs/a.pdf", and GetFileName then keeps "a.pdf".
      var nome = Path.GetFileName((documento.NomeDoArquivo ?? "").Replace('\\', '/'));
      foreach (var c in Path.GetInvalidFileNameChars())
        nome = nome.Replace(c, '_');
      // A name that ends up empty or blank, such as one from "" or "pasta/", becomes "documento_"
      // plus the Id, for example "documento_42".
      return string.IsNullOrWhiteSpace(nome) ? "documento_" + documento.Id : nome;
    }

    private void exclui() {
      var documento = documentoSelecionado();
      // Confirmation is asked only after a row has been found.
      if (documento == null || !Confirma("Confirma exclusão?")) return;
      try {
        RestClient.Post("AdministracaoAPI/Documentos/Exclui", documento.Id);
        carrega();
      }
      catch (Exception ex) {
        showMessage(ex);
      }
    }
  }
}
