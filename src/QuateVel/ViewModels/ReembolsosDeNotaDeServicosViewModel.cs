/*
 * Lists a service invoice's reimbursements as one ReembolsoVM row per Reembolso, followed by a
 * single SumarioVM row that holds the totals. The Reembolso list passed in is kept by reference,
 * so adding or removing rows also changes the caller's list, and the observable collection is kept
 * in step with it. SumarioVM recomputes its sums from the other rows on every read, so
 * ExcluiReembolso calls NotifyAll on it to refresh the totals.
 */
using DataTransfer.DTO;
using static DataTransfer.DTO.NotaFiscalDeServicosDTO;
using GRBase.Interfaces;
using GRBase.viewModel;
using Presentation.Infra.Collections;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace QuateVel.ViewModels
{
    public class ReembolsosDeNotaDeServicosViewModel : VmBase
    {
        private readonly IViewServices viewServices;
        public ExtendedObservableCollection<ReembolsoVM> Reembolsos { get; } = new ExtendedObservableCollection<ReembolsoVM>();
        private readonly List<Reembolso> reembolsos;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool isModoConsulta;

        public bool IsModoConsulta
        {
            get
            {
                return isModoConsulta;
            }

            set
            {
                if (isModoConsulta == value)
                    return;

                isModoConsulta = value;

                OnPropertyChanged(nameof(IsModoConsulta));
            }
        }

        /// <summary>
        /// Relies on carregaReembolsos having appended the SumarioVM as the last item; the as-cast
        /// yields null if any other row ends the collection.
        /// </summary>
        public SumarioVM Sumario => Reembolsos.Last() as SumarioVM;

        public ReembolsosDeNotaDeServicosViewModel(IViewServices viewServices, List<Reembolso> reembolsos, bool isModoConsulta)
        {
            this.viewServices = viewServices;
            this.reembolsos = reembolsos;
            IsModoConsulta = isModoConsulta;
            carregaReembolsos();
        }

        public void AdicionaReembolso()
        {
            try
            {
                var reembolso = new Reembolso();
                reembolsos.Add(reembolso);
                // Inserting at LastIndex, the same bound SumarioVM passes to Take, places the new
                // row just before the summary, so the summary stays last.
                Reembolsos.InsertNewItem(Reembolsos.LastIndex, new ReembolsoVM(reembolso, this));
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
        }

        public void ExcluiReembolso(ReembolsoVM reembolsoVM)
        {
            reembolsos.Remove(reembolsoVM.Reembolso);
            Reembolsos.RemoveItem(reembolsoVM);
            // The summary's sums are computed on read, so its bindings are told to re-read them
            // after a row leaves.
            Sumario.NotifyAll();
        }

        /// <summary>
        /// Returns false when validation leaves entries in HasErrors or when an exception is shown,
        /// and true otherwise.
        /// </summary>
        public bool Finaliza()
        {
            try
            {
                validaFormulario();

                if (HasErrors)
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
                return false;
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        private void carregaReembolsos()
        {
            // Clearing first rebuilds the rows from the list in its order, with the SumarioVM
            // added after all of them.
            Reembolsos.ClearAll();

            foreach (var reembolso in reembolsos)
            {
                Reembolsos.AddItem(new ReembolsoVM(reembolso, this));
            }

            Reembolsos.AddItem(new SumarioVM(this));
        }

        private void validaFormulario()
        {
            errors.Clear();
            validaDescricao();
        }

        private void validaDescricao() { }

        /// <summary>
        /// A read-only row projecting one Reembolso; its members are virtual so that SumarioVM can
        /// replace them with totals and hide the delete button.
        /// </summary>
        public class ReembolsoVM : VmBase
        {
            private readonly ReembolsosDeNotaDeServicosViewModel viewModel;
            public Reembolso Reembolso { get; }
            public virtual string Descricao => Reembolso.Descricao;
            public virtual decimal ValorDoReembolso => Reembolso.ValorDoReembolso;
            public virtual decimal ValorDoDesconto => Reembolso.ValorDoDesconto;
            public virtual decimal ValorLiquido => Reembolso.ValorLiquido;
            public virtual string VisibilidadeDoBotaoExcluirReembolso => "Visible";

            public ReembolsoVM() { }

            public ReembolsoVM(Reembolso reembolso, ReembolsosDeNotaDeServicosViewModel viewModel)
            {
                Reembolso = reembolso;
                this.viewModel = viewModel;
            }
        }

        public class SumarioVM : ReembolsoVM
        {
            private readonly ReembolsosDeNotaDeServicosViewModel viewModel;
            /// <summary>
            /// Takes every row before the summary itself, rebuilt on each read. For example, rows
            /// (100, 10, 90) and (50, 0, 50) give totals of 150, 10 and 140; ValorLiquido sums each
            /// row's net value rather than subtracting the total discount from the total
            /// reimbursement.
            /// </summary>
            List<ReembolsoVM> reembolsos => viewModel.Reembolsos.Take(viewModel.Reembolsos.LastIndex).ToList();
            public override string Descricao => "TOTAL";
            public override decimal ValorDoReembolso => reembolsos.Sum(o => o.ValorDoReembolso);
            public override decimal ValorDoDesconto => reembolsos.Sum(o => o.ValorDoDesconto);
            public override decimal ValorLiquido => reembolsos.Sum(o => o.ValorLiquido);
            public override string VisibilidadeDoBotaoExcluirReembolso => "Hidden";

            public SumarioVM(ReembolsosDeNotaDeServicosViewModel viewModel)
            {
                this.viewModel = viewModel;
            }
        }
    }
}
