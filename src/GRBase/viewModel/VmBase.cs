/*
 * Raises PropertyChanged for view models through the single method notify. The four protected
 * aliases and NotifyAll all call it, and the aliases with CallerMemberName default to the calling
 * property's name. The class also keeps a per-property error dictionary, and HasErrors is true
 * whenever that dictionary has any key.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GRBase.viewModel {
  /// <summary>Base dos view models: notifica as alterações de propriedades.</summary>
  public class VmBase : INotifyPropertyChanged {
    public event PropertyChangedEventHandler PropertyChanged;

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

    /// <summary>
    /// An empty property name tells bound views that every property changed.
    /// </summary>
    public void NotifyAll() => notify(string.Empty);
  }
}
