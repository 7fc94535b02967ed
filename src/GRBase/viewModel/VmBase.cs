using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Runtime.CompilerServices;

namespace GRBase.viewModel {
  /// <summary>Base dos view models: notifica as alterações de propriedades.</summary>
  public class VmBase : INotifyPropertyChanged {
    public event PropertyChangedEventHandler PropertyChanged;

    private Notificador notificador;

    /// <summary>br.Propriedade() notifica "Propriedade"; br.Propriedade devolve o nome.</summary>
    protected dynamic br => notificador ?? (notificador = new Notificador(this));

    protected void notify([CallerMemberName] string propertyName = null) {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    protected void NotifyPropertyChanged(string propertyName) => notify(propertyName);

    protected void OnPropertyChanged([CallerMemberName] string propertyName = null) => notify(propertyName);

    protected void Changed([CallerMemberName] string propertyName = null) => notify(propertyName);

    protected void RaisePropertyChanged(string propertyName) => notify(propertyName);

    /// <summary>Os erros de validação por propriedade.</summary>
    protected readonly Dictionary<string, List<string>> errors = new Dictionary<string, List<string>>();

    public bool HasErrors => errors.Count > 0;

    public void NotifyAll() => notify(string.Empty);

    private class Notificador : DynamicObject {
      private readonly VmBase vm;

      public Notificador(VmBase vm) {
        this.vm = vm;
      }

      public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result) {
        vm.notify(binder.Name);
        result = null;
        return true;
      }

      public override bool TryGetMember(GetMemberBinder binder, out object result) {
        result = binder.Name;
        return true;
      }
    }
  }
}
