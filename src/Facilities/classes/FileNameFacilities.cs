using System;
using System.Threading;

namespace Facilities.classes {
  /// <summary>Nomes de arquivos gerados pelo programa.</summary>
  public static class FileNameFacilities {
    private static int sequencia;

    /// <summary>Nome (sem extensão) tirado da data e hora atuais, com milissegundos e um contador para que duas chamadas
    /// no mesmo instante não deem o mesmo nome: "20250214-153012-123-1".</summary>
    public static string FileNameFromCurrentDateTime() =>
      DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + Interlocked.Increment(ref sequencia);
  }
}
