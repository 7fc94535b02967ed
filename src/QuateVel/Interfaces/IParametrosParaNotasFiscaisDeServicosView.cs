using GRBase.generico;

namespace QuateVel.Interfaces
{
    /// <summary>A tela dos parâmetros para gerar notas fiscais de serviços a partir da fila: o view model só lhe pede
    /// o que toda tela oferece (fechar com OK, mensagens e cursor).</summary>
    public interface IParametrosParaNotasFiscaisDeServicosView : IView
    {
    }
}
