/*
 * Holds a cancellation justification text, shows its trimmed length for display, and on Finaliza
 * checks that the trimmed text has 15 to 100 characters before closing the view with true. If the
 * check fails, the view shows the error message and stays open. Setting Justificativa raises
 * change notifications for both the text and the count, so bound fields update together.
 */
using System;
using System.Text;
using GRBase.generico;
using GRBase.viewModel;

namespace QuateVel.ViewModels
{
    public class JustificativaDeCancelamentoDeNFSeViewModel : VmBase
    {
        private readonly IView view;
        private string justificativa;
        public string Justificativa
        {
            get => justificativa;
            set
            {
                // The ordinal comparison skips notifications when the text has not changed.
                if (string.Equals(justificativa, value, StringComparison.Ordinal)) return;
                justificativa = value;
                notify(nameof(Justificativa));
                notify(nameof(NumeroDeCaracteres));
            }
        }
        /// <summary>
        /// Counts the trimmed length, as validation does, so "  abc  " shows "3".
        /// </summary>
        public string NumeroDeCaracteres => Justificativa == null ? "0" : Justificativa.Trim().Length.ToString("#,##0");
        public JustificativaDeCancelamentoDeNFSeViewModel(IView view) => this.view = view;
        public void Finaliza()
        {
            try
            {
                Valida();
                // This is reached only when Valida throws nothing.
                view.Fecha(true);
            }
            catch (Exception erro)
            {
                view.showMessage(erro);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }
        private void Valida()
        {
            var msg = new StringBuilder();
            // Whitespace-only text passes this check but trims to length 0, so it fails the
            // minimum-length rule.
            var isJustificativaInformada = !string.IsNullOrEmpty(Justificativa);
            if (!isJustificativaInformada) msg.AppendLine("Justificativa não informada!");
            if (isJustificativaInformada)
            {
                var justificativa = Justificativa.Trim();
                if (justificativa.Length < 15) msg.AppendLine("A justificativa deve conter pelo menos 15 caracteres!");
            }
            if (isJustificativaInformada)
            {
                var justificativa = Justificativa.Trim();
                if (justificativa.Length > 100) msg.AppendLine("A justificativa deve conter no máximo 100 caracteres!");
            }
            // Collected messages are thrown together as one exception, which Finaliza passes to
            // the view to display.
            if (msg.Length > 0) throw new Exception(msg.ToString());
        }
    }
}
