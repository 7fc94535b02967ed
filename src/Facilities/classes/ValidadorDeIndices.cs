/*
 * Extension that checks selected indices against the range 0..ultimoIndiceValido and, optionally,
 * that only one is selected; on failure it shows a message box and then throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Facilities.classes {
  public static class ValidadorDeIndices {
    /// <summary>Avisa o usuário e lança ArgumentOutOfRangeException quando a seleção não serve.</summary>
    public static void Valida(this IEnumerable<int> indices, int ultimoIndiceValido, bool isSelecaoUnica = false) {
      var lista = indices?.ToList() ?? new List<int>();
      string mensagem = null;
      // A null or empty selection and an out-of-range index share one message. With
      // ultimoIndiceValido 4, {2, 5} fails on 5.
      if (lista.Count == 0 || lista.Any(i => i < 0 || i > ultimoIndiceValido))
        mensagem = "Selecione um registro.";
      else if (isSelecaoUnica && lista.Count > 1)
        mensagem = "Selecione apenas um registro.";
      if (mensagem == null) return;
      MessageBox.Show(mensagem, Presentation.Infra.Context.Context.NomeDoAplicativo, MessageBoxButtons.OK, MessageBoxIcon.Information);
      // Throwing after the message lets the caller abort without checking a return value.
      throw new ArgumentOutOfRangeException(nameof(indices), mensagem);
    }
  }
}
