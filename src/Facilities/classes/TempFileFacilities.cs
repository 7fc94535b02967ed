using System;
using System.IO;

namespace Facilities.classes {
  /// <summary>Nomes de arquivos temporários do aplicativo, na mesma pasta em que <see cref="FileWriter"/> grava.</summary>
  public class TempFileFacilities {
    /// <summary>Um caminho novo (o arquivo ainda não existe) em %TEMP%/QuateVel com a extensão dada ("rtf" ou ".rtf").</summary>
    public string GenerateFileName(string extensao) {
      var pasta = FileWriter.PastaTemporaria;
      Directory.CreateDirectory(pasta);
      extensao = string.IsNullOrEmpty(extensao) ? string.Empty : "." + extensao.TrimStart('.');
      return Path.Combine(pasta, DateTime.Now.ToString("yyyyMMdd-HHmmss-") + Guid.NewGuid().ToString("N").Substring(0, 8) + extensao);
    }
  }
}
