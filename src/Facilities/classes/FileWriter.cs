using System;
using System.IO;

namespace Facilities.classes {
  /// <summary>Grava documentos gerados em arquivos temporários do aplicativo.</summary>
  public static class FileWriter {
    /// <summary>A pasta dos arquivos temporários do aplicativo: %TEMP%/QuateVel.</summary>
    public static string PastaTemporaria => Path.Combine(Path.GetTempPath(), "QuateVel");

    /// <summary>Grava todo o conteúdo de <paramref name="stream"/> num arquivo novo em %TEMP%/QuateVel e devolve o caminho.
    /// <paramref name="extensao"/> é a extensão (".pdf", "xlsx") ou, quando traz um nome antes dela ("arquivo.rtf",
    /// como o dado por <see cref="TempFileFacilities.GenerateFileName"/>), o nome do arquivo nessa pasta.</summary>
    public static string Write(MemoryStream stream, string extensao = ".pdf") {
      var pasta = PastaTemporaria;
      Directory.CreateDirectory(pasta);
      if (!string.IsNullOrEmpty(extensao) && extensao.IndexOf('.', 1) > 0)
        return Write(stream, pasta, Path.GetFileName(extensao));
      if (!string.IsNullOrEmpty(extensao) && !extensao.StartsWith("."))
        extensao = "." + extensao;
      var caminho = Path.Combine(pasta, DateTime.Now.ToString("yyyyMMdd-HHmmss-") + Guid.NewGuid().ToString("N").Substring(0, 8) + extensao);
      using (var arquivo = new FileStream(caminho, FileMode.CreateNew)) {
        stream.WriteTo(arquivo);
      }
      return caminho;
    }

    /// <summary>Grava o conteúdo na pasta escolhida pelo usuário, com o nome dado (a barra inicial do nome é ignorada).</summary>
    public static string Write(MemoryStream stream, string pasta, string nomeDoArquivo) {
      Directory.CreateDirectory(pasta);
      var caminho = Path.Combine(pasta, nomeDoArquivo.TrimStart('\\', '/'));
      using (var arquivo = new FileStream(caminho, FileMode.Create)) {
        stream.WriteTo(arquivo);
      }
      return caminho;
    }
  }
}
