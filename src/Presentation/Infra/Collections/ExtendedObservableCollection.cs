using System.Collections.ObjectModel;

namespace Presentation.Infra.Collections {
  /// <summary>ObservableCollection das listas WPF cuja última linha é a de totais.</summary>
  public class ExtendedObservableCollection<T> : ObservableCollection<T> {
    public int LastIndex => Count - 1;

    public void AddItem(T item) => Add(item);

    public void InsertNewItem(int indice, T item) => Insert(indice, item);

    public void RemoveItem(T item) => Remove(item);

    public void ClearAll() => Clear();
  }
}
