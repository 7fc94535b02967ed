/*
 * Declares the view contract for emailing service invoices, adding a file selection that returns
 * strings.
 */
using System;
using GRBase.generico;

namespace QuateVel.Interfaces
{
    public interface IEnvioDeNotasFiscaisDeServicosPorEmailView : IView
    {
        String[] SelecionaArquivos();
    }
}
