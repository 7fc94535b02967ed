using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using Domain.selectable;

namespace GRBase.generico {
  /// <summary>Base das telas: mensagens, cursor, ciclo AtribuiDataSources / AtribuiDataBindings / AtribuiPermissoes / AplicaModoConsulta.</summary>
  public class GenericForm : Form, IView, System.ComponentModel.INotifyPropertyChanged {
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    protected void NotifyPropertyChanged(string propertyName) =>
      PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

    /// <summary>As mensagens de validação acumuladas pela tela.</summary>
    protected readonly List<string> mensagens = new List<string>();

    /// <summary>
    /// showMessages joins all messages with line breaks and clears the list, so the next validation
    /// starts empty.
    /// </summary>
    protected bool hasMessages() => mensagens.Count > 0;

    protected void showMessages() {
      showMessage(string.Join(Environment.NewLine, mensagens));
      mensagens.Clear();
    }

    /// <summary>
    /// Checked once per process: only the Mono runtime defines the type Mono.Runtime.
    /// </summary>
    private static readonly bool emMono = Type.GetType("Mono.Runtime") != null;

    /// <summary>Sob o Mono, um formulário AutoSize cujos painéis são ancorados no topo encolhe para a largura zero;
    /// lá o formulário fica com o tamanho do designer.</summary>
    public override bool AutoSize {
      get => base.AutoSize;
      // Under Mono a true request is dropped, so AutoSize reads false there.
      set => base.AutoSize = value && !emMono;
    }

    /// <summary>Sob o Mono, um painel AutoSize que só tem controles ancorados à direita fica com altura zero;
    /// lá ele toma a altura dos seus controles.</summary>
    protected override void OnLoad(EventArgs e) {
      // Panels are fixed before base.OnLoad raises Load. Notifications are hooked after it, so
      // bindings made in Load handlers are covered too.
      if (emMono) ajustaPaineis(this);
      base.OnLoad(e);
      if (emMono) ligaNotificacoes(this);
    }

    /// <summary>O Mono não atualiza um controle ligado a um objeto quando este avisa PropertyChanged;
    /// lá cada ligação feita na carga da tela relê o valor quando a sua propriedade muda (o campo em que se digita, ao sair dele).
    /// Lá também um valor decimal digitado com separador de milhar ("1.000,00") é lido como no .NET, também na célula de uma grade
    /// (lá o CommitEdit não chama CellParsing: a recusa vem em DataError, e o texto está na caixa de edição da grade).</summary>
    private static void ligaNotificacoes(Control container) {
      foreach (Control c in container.Controls) {
        // Only Commit errors on a data row whose property is decimal are handled. The text is
        // rewritten in the current culture without grouping, so "1.000,00" becomes "1000,00", and
        // the edit is ended again. Other errors are left as raised.
        if (c is DataGridView grade) grade.DataError += (s, e) => {
          var item = e.Context == DataGridViewDataErrorContexts.Commit && e.RowIndex >= 0 ? grade.Rows[e.RowIndex].DataBoundItem : null;
          var tipo = item == null ? null : System.ComponentModel.TypeDescriptor.GetProperties(item)[grade.Columns[e.ColumnIndex].DataPropertyName]?.PropertyType;
          if (tipo != null && (Nullable.GetUnderlyingType(tipo) ?? tipo) == typeof(decimal) && grade.EditingControl is TextBox texto &&
              decimal.TryParse(texto.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out var valor)) {
            texto.Text = valor.ToString(System.Globalization.CultureInfo.CurrentCulture);
            grade.EndEdit();
          }
        };
        foreach (Binding b in c.DataBindings) {
          b.Parse += (s, e) => {
            // NumberStyles.Any accepts group separators, sign and currency. Text that fails to
            // parse is left for the binding's own parsing.
            if ((Nullable.GetUnderlyingType(e.DesiredType) ?? e.DesiredType) == typeof(decimal) && e.Value is string texto &&
                decimal.TryParse(texto, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out var valor)) e.Value = valor;
          };
          // Only sources that raise PropertyChanged and are not binding lists get a re-read hook.
          if (!(b.DataSource is System.ComponentModel.INotifyPropertyChanged fonte) || b.DataSource is System.ComponentModel.IBindingList) continue;
          var ligacao = b;
          var enquantoDigita = b.DataSourceUpdateMode == DataSourceUpdateMode.OnPropertyChanged;
          fonte.PropertyChanged += (s, e) => {
            // A control that writes while typing is not re-read while it has focus, so the text
            // being typed is not overwritten. Validated re-reads it on leaving.
            if (enquantoDigita && ligacao.Control.Focused) return;
            // A null or empty property name means every property changed, as sent by NotifyAll.
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == ligacao.BindingMemberInfo.BindingField) ligacao.ReadValue();
          };
          if (enquantoDigita) c.Validated += (s, e) => ligacao.ReadValue();
        }
        // Recursion reaches every nested control, grids and bound controls included.
        ligaNotificacoes(c);
      }
    }

    private static void ajustaPaineis(Control container) {
      foreach (Control c in container.Controls) {
        ajustaPaineis(c);
        // Only auto-sized panels that collapsed to zero height and have children are touched.
        // Nested panels are fixed first, so each child's Bottom is already right.
        if (!(c is Panel) || !c.AutoSize || c.Height > 0 || c.Controls.Count == 0) continue;
        var altura = 0;
        foreach (Control filho in c.Controls) altura = Math.Max(altura, filho.Bottom);
        // AutoSize is turned off so the height set next holds.
        c.AutoSize = false;
        // Children ending at 40 and 72 with a bottom padding of 8 give a height of 80.
        c.Height = altura + c.Padding.Bottom;
      }
    }

    public virtual void AtribuiDataSources() { }

    public virtual void AtribuiDataBindings() { }

    public virtual void AtribuiPermissoes() { }

    public virtual void AplicaModoConsulta() {
      AplicaModoConsulta(this);
    }

    /// <summary>Deixa somente para leitura os campos do contêiner; só os botões de fechar/cancelar continuam ativos.</summary>
    public void AplicaModoConsulta(Control container) {
      foreach (Control c in container.Controls) {
        switch (c) {
          case TextBoxBase t:
            // Text boxes are made read-only rather than disabled.
            t.ReadOnly = true;
            break;
          case DataGridView g:
            g.ReadOnly = true;
            g.AllowUserToAddRows = false;
            g.AllowUserToDeleteRows = false;
            break;
          case Button b:
            // Only cancel buttons stay enabled: those with DialogResult.Cancel, or the form's
            // CancelButton.
            b.Enabled = b.DialogResult == DialogResult.Cancel || b == CancelButton;
            break;
          case ComboBox _:
          case CheckBox _:
          case RadioButton _:
          case DateTimePicker _:
          case NumericUpDown _:
          case LinkLabel _:
            c.Enabled = false;
            break;
          default:
            // Panels, group boxes and other containers are walked for their children.
            AplicaModoConsulta(c);
            break;
        }
      }
    }

    public void showWaitCursor() {
      Cursor.Current = Cursors.WaitCursor;
    }

    public void showDefaultCursor() {
      Cursor.Current = Cursors.Default;
    }

    public void showMessage(Exception ex) {
      MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    public void showMessage(string mensagem) {
      MessageBox.Show(this, mensagem, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    public void showMessage(string mensagem, MessageBoxIcon icone) {
      MessageBox.Show(this, mensagem, Text, MessageBoxButtons.OK, icone);
    }

    public void showInfo(string mensagem) {
      MessageBox.Show(this, mensagem, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    public bool Confirma(string pergunta) =>
      MessageBox.Show(this, pergunta, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

    public void Fecha(bool ok) {
      DialogResult = ok ? DialogResult.OK : DialogResult.Cancel;
      Close();
    }

    public bool SelecionaOpcoesDeAutoFiltro(SelectableList opcoes) =>
      new selecao.FSelecionaOpcoes(opcoes, false).ShowDialog(this) == DialogResult.OK;

    public List<EmpresaDTO> SelecionaEmpresas(List<EmpresaDTO> empresas, List<int> idsSelecionados) {
      using (var form = new selecao.FSelecionaEmpresas(empresas, idsSelecionados))
        return form.ShowDialog(this) == DialogResult.OK ? form.EmpresasSelecionadas : null;
    }

    public List<int> SelecionaMultiplosItens(string titulo, ExtendedSelectableList itens, List<int> idsSelecionados) {
      using (var form = new selecao.FSelecionaMultiplosItens(titulo, itens, idsSelecionados))
        return form.ShowDialog(this) == DialogResult.OK ? form.IdsSelecionados : null;
    }

    public ExtendedSelectableItem SelecionaItem(string titulo, ExtendedSelectableList itens) {
      using (var form = new selecao.FSelecionaMultiplosItens(titulo, itens, new List<int>()))
        return form.ShowDialog(this) == DialogResult.OK && form.IdsSelecionados.Count == 1
                 ? itens.First(i => i.Id == form.IdsSelecionados[0]) : null;
    }

    public EmpresaDTO SelecionaEmpresa() {
      using (var form = new selecao.Views.SelecaoDeEmpresaView())
        return form.ShowDialog(this) == DialogResult.OK ? form.EmpresaSelecionada : null;
    }

    /// <summary>Ordena as linhas de uma grade ligada a uma lista de <typeparamref name="T"/> pela propriedade; uma BindingList é
    /// ordenada no lugar. A linha de total (Id 0, nas listas com total) fica no fim.</summary>
    protected void SortGrid<T>(DataGridView grid, string nomeDaPropriedade) {
      if (!(grid.DataSource is IEnumerable<T> fonte)) return;
      // An unknown property name leaves the grid untouched, as does a source that is not
      // IEnumerable<T>.
      var propriedade = typeof(T).GetProperty(nomeDaPropriedade);
      if (propriedade == null) return;
      var id = typeof(T).GetProperty("Id");
      // false sorts before true, so Id 0 rows go last and the rest are ordered by the property. A
      // T without an Id property is sorted by the property only.
      var ordenados = fonte.OrderBy(i => id != null && Equals(id.GetValue(i), 0)).ThenBy(i => propriedade.GetValue(i)).ToList();
      if (!(grid.DataSource is System.ComponentModel.BindingList<T> lista)) {
        // Any other source is replaced by a BindingList, so later sorts happen in place.
        grid.DataSource = new System.ComponentModel.BindingList<T>(ordenados);
        return;
      }
      // Events are off during the refill, so the grid updates once, on ResetBindings.
      lista.RaiseListChangedEvents = false;
      lista.Clear();
      foreach (var i in ordenados) lista.Add(i);
      lista.RaiseListChangedEvents = true;
      lista.ResetBindings();
    }

    public bool EditaPeriodo(BasicPeriodoDTO periodo) {
      using (var form = new FEditaPeriodo(periodo))
        return form.ShowDialog(this) == DialogResult.OK;
    }

    public DateTime? EditaData(DateTime data, DateTime? dataMinima, DateTime? dataMaxima) {
      using (var form = new FEditaData(data, dataMinima, dataMaxima))
        return form.ShowDialog(this) == DialogResult.OK ? form.Data : (DateTime?)null;
    }

    /// <summary>Mostra um lançamento contábil; só quem tem a permissão 252 o altera.</summary>
    public void ApresentaLancamentoContabil(LancamentoContabilDTO lancamento) {
      using (var form = new contabil.Views.LancamentoContabilView(lancamento, !Facilities.classes.Login.PodeAcessar(252)))
        form.ShowDialog(this);
    }

    public void ApresentaHistoricoDeTransacoes(string objeto, int idObjeto, string titulo) {
      using (var form = new FHistoricoDeTransacoesPorObjeto(objeto, idObjeto, titulo))
        form.ShowDialog(this);
    }

    public void ConsultaDocumentosVinculados(string titulo, string tipoDeDocumento, int idDocumento) {
      new servicos.FConsultaDocumentosVinculados(titulo, tipoDeDocumento, idDocumento).ShowDialog(this);
    }

    /// <summary>Grava as linhas visíveis da grade num PDF e o abre.</summary>
    public void exportToPdf(DataGridView grid, string titulo, Dictionary<string, string> filtros, string nomeDoAplicativo, bool paisagem = false) {
      var stream = PdfUtility.PdfBuilder.GeraPdfDaGrade(grid, titulo, filtros, nomeDoAplicativo, paisagem);
      PdfUtility.PdfViewer.View(stream);
    }
  }
}
