/*
 * Builds a WPF window entirely in code for editing the reimbursements of a services invoice. Its
 * DataContext is ReembolsosDeNotaDeServicosViewModel, and the grid lists the view model's
 * Reembolsos, whose last item is the TOTAL row. Cells show the row view model's read-only values,
 * and their edit boxes write into the underlying Reembolso. After each cell or row edit, the row
 * and the summary are re-notified on the dispatcher. Adding, deleting and OK first commit or
 * cancel the pending grid edit and then call the view model. The window also implements
 * IViewServices, giving the view model a wait cursor and an error message box.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using DataTransfer.DTO;
using GRBase.Interfaces;
using QuateVel.ViewModels;

namespace QuateVel.Views {
  /// <summary>"Reembolsos da nota fiscal de serviços" (janela WPF montada em código): a lista dos reembolsos com a linha
  /// de TOTAL; incluir, excluir (botão da linha) e editar descrição, valor e desconto. Os campos editáveis ligam-se a
  /// <c>Reembolso.*</c> (as propriedades do view model de cada linha só leem). OK fecha com DialogResult = true quando
  /// o view model aceita; em consulta, só Fechar.</summary>
  public class ReembolsosDeNotaDeServicosView : Window, IViewServices {
    /// <summary>
    /// Created in the constructor with this window as its IViewServices; every grid binding
    /// resolves against it through DataContext.
    /// </summary>
    private readonly ReembolsosDeNotaDeServicosViewModel viewModel;
    /// <summary>
    /// Users cannot add or delete rows in the grid itself: rows are added only through btAdicionar
    /// and removed only through the Excluir column.
    /// </summary>
    internal readonly DataGrid gridReembolsos = new DataGrid {
      AutoGenerateColumns = false, CanUserAddRows = false, CanUserDeleteRows = false, CanUserReorderColumns = false,
      CanUserSortColumns = false, SelectionMode = DataGridSelectionMode.Single, SelectionUnit = DataGridSelectionUnit.CellOrRowHeader,
      HeadersVisibility = DataGridHeadersVisibility.Column, Margin = new Thickness(0, 0, 0, 8), MinHeight = 180
    };
    internal readonly Button btAdicionar = new Button { Content = "Incluir reembolso", Padding = new Thickness(8, 2, 8, 2), HorizontalAlignment = HorizontalAlignment.Left, Margin = new Thickness(0, 0, 0, 8) };
    internal readonly Button btOk = new Button { Content = "OK", Width = 90, IsDefault = true, Margin = new Thickness(0, 0, 8, 0) };
    internal readonly Button btCancelar = new Button { Content = "Cancelar", Width = 90, IsCancel = true };
    /// <summary>
    /// Kept in a field so AplicaModoConsulta can hide the column; it stays null until criaColunas
    /// runs.
    /// </summary>
    private DataGridTemplateColumn colunaExcluir;

    public ReembolsosDeNotaDeServicosView(List<NotaFiscalDeServicosDTO.Reembolso> reembolsos, bool isModoConsulta) {
      viewModel = new ReembolsosDeNotaDeServicosViewModel(this, reembolsos, isModoConsulta);
      DataContext = viewModel;
      Title = "092 - Reembolsos da nota fiscal de serviços";
      Width = 720;
      Height = 400;
      // The pt-BR language also sets the culture that the bindings use to format and parse, so
      // 1234.5 shows as "1.234,50" and a typed comma is the decimal separator.
      Language = XmlLanguage.GetLanguage("pt-BR");
      WindowStartupLocation = WindowStartupLocation.CenterOwner;
      ShowInTaskbar = false;

      // Must run before AplicaModoConsulta, which reads colunaExcluir.
      criaColunas();

      var botoes = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
      botoes.Children.Add(btOk);
      botoes.Children.Add(btCancelar);

      var conteudo = new DockPanel { Margin = new Thickness(12) };
      DockPanel.SetDock(btAdicionar, Dock.Top);
      DockPanel.SetDock(botoes, Dock.Bottom);
      conteudo.Children.Add(btAdicionar);
      conteudo.Children.Add(botoes);
      // Added last so that, as the DockPanel's last child, the grid fills the space left between
      // the top button and the bottom buttons.
      conteudo.Children.Add(gridReembolsos);
      Content = conteudo;

      AtribuiDataBindings();
      if (viewModel.IsModoConsulta) AplicaModoConsulta();

      btAdicionar.Click += (s, e) => adicionaReembolso();
      btOk.Click += (s, e) => {
        // Commits the row first, so a value still being typed is written before Finaliza
        // validates. The edit box only updates on LostFocus, and pressing Enter on the default
        // button does not move focus.
        gridReembolsos.CommitEdit(DataGridEditingUnit.Row, true);
        // When Finaliza returns false the window stays open. Setting DialogResult only closes a
        // window shown with ShowDialog.
        if (viewModel.Finaliza()) DialogResult = true;
      };
      gridReembolsos.BeginningEdit += (s, e) => {
        // Blocks editing in query mode and on the TOTAL row, whose cells show sums that cannot be
        // edited.
        if (viewModel.IsModoConsulta || e.Row.Item is ReembolsosDeNotaDeServicosViewModel.SumarioVM) e.Cancel = true;
      };
      // CellEditEnding and RowEditEnding fire before the edited value is committed, which is why
      // atualizaLinha defers its work.
      gridReembolsos.CellEditEnding += (s, e) => atualizaLinha(e.Row.Item);
      gridReembolsos.RowEditEnding += (s, e) => atualizaLinha(e.Row.Item);
    }

    private void AtribuiDataBindings() {
      // One-way: the collection instance comes from the view model, and additions and removals
      // reach the grid through the collection itself.
      gridReembolsos.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(viewModel.Reembolsos)) { Mode = BindingMode.OneWay });
    }

    private void AplicaModoConsulta() {
      gridReembolsos.IsReadOnly = true;
      btAdicionar.Visibility = Visibility.Collapsed;
      btOk.Visibility = Visibility.Collapsed;
      colunaExcluir.Visibility = Visibility.Collapsed;
      btCancelar.Content = "Fechar";
    }

    private void criaColunas() {
      gridReembolsos.Columns.Add(colunaEditavel("Descrição", "Descricao", "Reembolso.Descricao", null, 3, false));
      // Star widths split the free space 3 : 1.2 : 1.2 : 1.2 between description, value, discount
      // and net value; the Excluir column takes a fixed 80.
      gridReembolsos.Columns.Add(colunaEditavel("Valor do reembolso", "ValorDoReembolso", "Reembolso.ValorDoReembolso", "#,##0.00", 1.2, true));
      gridReembolsos.Columns.Add(colunaEditavel("Desconto", "ValorDoDesconto", "Reembolso.ValorDoDesconto", "#,##0.00", 1.2, true));

      var liquido = new FrameworkElementFactory(typeof(TextBlock));
      liquido.SetBinding(TextBlock.TextProperty, new Binding("ValorLiquido") { Mode = BindingMode.OneWay, StringFormat = "#,##0.00" });
      liquido.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);
      gridReembolsos.Columns.Add(new DataGridTemplateColumn {
        Header = "Valor líquido", IsReadOnly = true, Width = new DataGridLength(1.2, DataGridLengthUnitType.Star),
        CellTemplate = new DataTemplate { VisualTree = liquido }
      });

      var excluir = new FrameworkElementFactory(typeof(Button));
      excluir.SetValue(ContentControl.ContentProperty, "Excluir");
      excluir.SetValue(Control.PaddingProperty, new Thickness(6, 0, 6, 0));
      // Each row decides whether its own delete button is visible through its
      // VisibilidadeDoBotaoExcluirReembolso.
      excluir.SetBinding(VisibilityProperty, new Binding("VisibilidadeDoBotaoExcluirReembolso") { Mode = BindingMode.OneWay });
      // The handler is attached through the factory, so every generated button calls
      // btExcluir_Click with the button as sender, and the button's DataContext is that row's
      // item.
      excluir.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(btExcluir_Click));
      colunaExcluir = new DataGridTemplateColumn {
        Header = "", IsReadOnly = true, Width = new DataGridLength(80), CellTemplate = new DataTemplate { VisualTree = excluir }
      };
      gridReembolsos.Columns.Add(colunaExcluir);
    }

    /// <summary>Coluna que mostra a propriedade da linha (na de TOTAL, a soma) e edita a do reembolso.</summary>
    private static DataGridTemplateColumn colunaEditavel(string titulo, string exibicao, string edicao, string formato, double largura, bool aDireita) {
      var texto = new FrameworkElementFactory(typeof(TextBlock));
      // Display is one-way from the row view model's property (exibicao); on the TOTAL row that
      // property holds the sum.
      texto.SetBinding(TextBlock.TextProperty, new Binding(exibicao) { Mode = BindingMode.OneWay, StringFormat = formato });
      if (aDireita) texto.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);

      var caixa = new FrameworkElementFactory(typeof(TextBox));
      // The edit box binds two-way to the Reembolso path and writes when it loses focus or when
      // the grid commits. The same StringFormat shows the value formatted, for example "1.234,50",
      // and the text is parsed back on write. ValidatesOnExceptions turns conversion or setter
      // exceptions into a validation error instead of letting them propagate.
      caixa.SetBinding(TextBox.TextProperty, new Binding(edicao) {
        Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus, StringFormat = formato, ValidatesOnExceptions = true
      });
      if (aDireita) caixa.SetValue(TextBox.TextAlignmentProperty, TextAlignment.Right);
      // When the editor appears, it takes focus and selects its text, so typing replaces the old
      // value.
      caixa.AddHandler(LoadedEvent, new RoutedEventHandler((s, e) => {
        var t = (TextBox)s;
        t.Focus();
        t.SelectAll();
      }));

      return new DataGridTemplateColumn {
        Header = titulo, Width = new DataGridLength(largura, DataGridLengthUnitType.Star),
        CellTemplate = new DataTemplate { VisualTree = texto }, CellEditingTemplate = new DataTemplate { VisualTree = caixa }
      };
    }

    private void adicionaReembolso() {
      // Commits any open edit before the collection changes.
      gridReembolsos.CommitEdit(DataGridEditingUnit.Row, true);
      viewModel.AdicionaReembolso();
      // The new item sits just before the TOTAL row. For example, after adding the first
      // reimbursement Count is 2, so index 0 is the new row; with fewer than two items there is
      // nothing to edit.
      var indice = viewModel.Reembolsos.Count - 2;
      if (indice < 0) return;
      var novo = viewModel.Reembolsos[indice];
      gridReembolsos.ScrollIntoView(novo);
      // Puts the cursor on the description column and opens its editor, which the Loaded handler
      // then focuses.
      gridReembolsos.CurrentCell = new DataGridCellInfo(novo, gridReembolsos.Columns[0]);
      gridReembolsos.BeginEdit();
    }

    private void btExcluir_Click(object sender, RoutedEventArgs e) {
      try {
        if (viewModel.IsModoConsulta) return;
        // Only row items of type ReembolsoVM are deleted; a click whose DataContext is anything
        // else is ignored.
        if (!((sender as FrameworkElement)?.DataContext is ReembolsosDeNotaDeServicosViewModel.ReembolsoVM reembolso)) return;
        if (reembolso is ReembolsosDeNotaDeServicosViewModel.SumarioVM) return;
        // Cancels the row edit before removing the item, because WPF's collection view throws if
        // an item is removed from the source while a row is being edited.
        gridReembolsos.CancelEdit(DataGridEditingUnit.Row);
        viewModel.ExcluiReembolso(reembolso);
      } catch (Exception ex) {
        // Any failure in ExcluiReembolso is shown in a message box instead of escaping the click
        // handler.
        ShowError(ex);
      }
    }

    /// <summary>Depois que a edição grava no reembolso, a linha (valor líquido) e o TOTAL voltam a ler os valores.</summary>
    private void atualizaLinha(object item) {
      // Background priority runs the refresh after the pending edit has been committed into
      // Reembolso. The row then re-reads its net value and the summary re-reads its totals.
      Dispatcher.BeginInvoke(new Action(() => {
        (item as ReembolsosDeNotaDeServicosViewModel.ReembolsoVM)?.NotifyAll();
        viewModel.Sumario?.NotifyAll();
      }), DispatcherPriority.Background);
    }

    public void ShowWaitCursor() {
      // OverrideCursor applies to the whole application until ShowDefaultCursor sets it back to
      // null.
      Mouse.OverrideCursor = Cursors.Wait;
    }

    public void ShowDefaultCursor() {
      Mouse.OverrideCursor = null;
    }

    public void ShowError(Exception ex) {
      // Modal to this window, using the window title as the caption and only the exception message
      // as the text.
      MessageBox.Show(this, ex.Message, Title, MessageBoxButton.OK, MessageBoxImage.Error);
    }
  }
}
