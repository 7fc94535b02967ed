/*
 * Asks the user for one or more files and posts each one as a DocumentoCompartilhadoDTO. Every
 * file gets the same description, document type and document id, and its full content is read into
 * memory. Importa returns true only when every upload succeeded; it returns false on cancel or on
 * the first error.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.generico;
using WebserviceClients.Rest;

namespace GRBase.servicos {
  /// <summary>Anexa arquivos escolhidos pelo usuário a um documento (contrato, nota...).</summary>
  public class ImportadorDeDocumentosCompartilhados {
    private readonly IView view;

    public ImportadorDeDocumentosCompartilhados(IView view) {
      this.view = view;
    }

    public bool Importa(string descricao, string tipoDeDocumento, int idDocumento) {
      try {
        var arquivos = escolheArquivos(view);
        // Cancelling the dialog returns false quietly, with no message.
        if (arquivos == null || arquivos.Length == 0) return false;
        view.showWaitCursor();
        // Files are sent one by one. If one fails, the ones already posted stay attached, the
        // error is shown and false is returned.
        foreach (var f in arquivos)
          RestClient.Post<int>("AdministracaoAPI/Documentos/Inclui", new DocumentoCompartilhadoDTO {
            Descricao = descricao,
            TipoDeDocumento = tipoDeDocumento,
            IdDocumento = idDocumento,
            NomeDoArquivo = Path.GetFileName(f),
            Conteudo = File.ReadAllBytes(f)
          });
        view.showDefaultCursor();
        view.showInfo($"{arquivos.Length} arquivo(s) anexado(s).");
        return true;
      }
      catch (Exception ex) {
        view.showDefaultCursor();
        view.showMessage(ex);
        return false;
      }
    }

    /// <summary>Pergunta ao usuário quais arquivos anexar (null: desistiu).</summary>
    private static string[] escolheArquivos(IView view) {
      using (var dialogo = new OpenFileDialog { Multiselect = true, Title = "Anexar arquivos" }) {
        // When the view is a window, it becomes the dialog's owner.
        var resultado = view is IWin32Window dono ? dialogo.ShowDialog(dono) : dialogo.ShowDialog();
        return resultado == DialogResult.OK ? dialogo.FileNames : null;
      }
    }
  }
}
