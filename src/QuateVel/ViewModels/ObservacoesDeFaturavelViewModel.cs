/*
 * Exposes the text of an ObservacoesDeFaturavelDTO for editing and lets the view close with a
 * positive result. The setter writes straight into the DTO held from the constructor, and Salva
 * only closes the view.
 */
using DataTransfer.DTO;
using Facilities.classes;
using GRBase.generico;
using GRBase.viewModel;
using System;

namespace QuateVel.ViewModels
{
    internal class ObservacoesDeFaturavelViewModel : VmBase
    {
        private readonly IView view;
        private readonly ObservacoesDeFaturavelDTO observacoes;

        public bool EdicaoHabilitada
        {
            get
            {
                // Read again on every access rather than cached.
                return Login.PodeAcessar(700);
            }
        }

        
        public string Observacoes
        {
            get
            {
                return observacoes.Texto;
            }

            set
            {
                // Ordinal comparison skips redundant writes and change notifications.
                if (String.Equals(this.Observacoes, value, StringComparison.Ordinal)) return;
                // Blank input is stored as null, so "  " becomes null, while non-blank text is
                // kept untrimmed.
                this.observacoes.Texto = (value == null || value.Trim().Length == 0 ? null : value);
                OnPropertyChanged(nameof(Observacoes));
            }
        }


        public ObservacoesDeFaturavelViewModel(IView view, ObservacoesDeFaturavelDTO observacoes)
        {
            this.view = view;
            this.observacoes = observacoes;
        }

        public void Salva()
        {
            try
            {
                view.showWaitCursor();
                // The DTO already holds the edits, so nothing else is saved before closing.
                view.Fecha(true);
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
            finally
            {
                // Runs even when closing throws, so the wait cursor never sticks.
                view.showDefaultCursor();
            }
        }
        

    }
}
