/*
 * Edits one debit note item in a modal dialog. Load copies the item into the controls, and OK runs
 * Confirma, which checks the date, description and value. Only when every check passes does
 * Confirma write all fields back to the item and close the dialog. The supplier is held as a name
 * in the text box plus a separate id set by the picker. In consultation mode Cancel reads Fechar
 * and Enter no longer confirms.
 */
using System.Globalization;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.Caches;
using GRBase.components;
using GRBase.generico;
using GRBase.selecao;
using Infra.TypeExtension;
using static GRBase.selecao.ControlesDeDialogo;

namespace GRBase.servicos.Views {
  /// <summary>O diálogo de um item de nota de débito (a despesa): altera o item recebido só no OK; somente leitura em modo de consulta.</summary>
  public class ItemDeNotaDeDebitoView : GenericFormModal {
    private readonly NotaDeDebitoDTO.Item item;
    private int? idFornecedor;
    private readonly TableLayoutPanel campos = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(8) };
    internal readonly DateTextBox tbDataDoDocumento = new DateTextBox();
    internal readonly TextBox tbNumeroDoDocumento = new TextBox();
    internal readonly TextBox tbNomeDoFornecedor = new TextBox();
    internal readonly Button btSelecionarFornecedor = new Button { Text = "...", Width = 30 };
    internal readonly TextBox tbDescricao = new TextBox();
    internal readonly NumericTextBox tbValor = new NumericTextBox { AllowedDecimalPlaces = 2, AllowGroupSeparator = true };
    internal readonly Button btOk = new Button { Text = "OK", Width = 90 };
    internal readonly Button btCancelar = new Button { Text = "Cancelar", Width = 90, DialogResult = DialogResult.Cancel };

    public ItemDeNotaDeDebitoView(NotaDeDebitoDTO.Item item, bool isModoConsulta) {
      this.item = item;
      Text = "Item da nota de débito";
      ClientSize = new System.Drawing.Size(480, 210);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MinimizeBox = false;
      MaximizeBox = false;
      AcceptButton = btOk;
      CancelButton = btCancelar;

      campos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30));
      campos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70));
      AdicionaCampo(campos, "Data do documento", tbDataDoDocumento);
      AdicionaCampo(campos, "Número do documento", tbNumeroDoDocumento);
      AdicionaCampo(campos, "Fornecedor", CaixaComBotoes(tbNomeDoFornecedor, btSelecionarFornecedor));
      AdicionaCampo(campos, "Descrição", tbDescricao);
      AdicionaCampo(campos, "Valor", tbValor);
      var rodape = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
      rodape.Controls.AddRange(new Control[] { btCancelar, btOk });
      Controls.Add(rodape);
      Controls.Add(campos);

      btSelecionarFornecedor.Click += (s, e) => selecionaFornecedor();
      // Only typing clears the id. Text set while the box lacks focus, as by loading or picking,
      // keeps it, so a hand-typed name ends up with no id.
      tbNomeDoFornecedor.TextChanged += (s, e) => { if (tbNomeDoFornecedor.Focused) idFornecedor = null; };
      // btOk has no DialogResult, so the dialog stays open unless Confirma closes it;
      // ValidateChildren runs the controls' validation before their text is read.
      btOk.Click += (s, e) => { ValidateChildren(); Confirma(); };
      // Controls are filled on Load, not in the constructor, and the consultation settings are
      // applied after that fill.
      Load += (s, e) => {
        AtribuiDataBindings();
        if (isModoConsulta) {
          AplicaModoConsulta();
          btCancelar.Text = "Fechar";
          AcceptButton = null;
        }
      };
    }

    public override void AtribuiDataBindings() {
      idFornecedor = item.IdFornecedor;
      // Written as dd/MM/yyyy, one of the formats ParseNull accepts, so an unchanged date reads
      // back as the same day.
      tbDataDoDocumento.TextBox.Text = item.DataDoDocumento.HasValue ? item.DataDoDocumento.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) : string.Empty;
      tbNumeroDoDocumento.Text = item.NumeroDoDocumento;
      tbNomeDoFornecedor.Text = item.NomeDoFornecedor;
      tbDescricao.Text = item.Descricao;
      // Uses the current culture, as leValor does when parsing: under pt-BR 1234.5 shows as
      // 1.234,50 and reads back as 1234.5.
      tbValor.Text = item.Valor.ToString("#,##0.00");
    }

    /// <summary>Valida os campos e os passa ao item; fecha com OK.</summary>
    public void Confirma() {
      // Every check adds to mensagens before any is shown, so the user sees all problems at once
      // and the item stays unchanged.
      var dataDoDocumento = tbDataDoDocumento.TextBox.Text.ParseNull();
      if (dataDoDocumento == null) mensagens.Add("Informe a data do documento!");
      if (string.IsNullOrWhiteSpace(tbDescricao.Text)) mensagens.Add("Informe a descrição!");
      var valor = leValor(tbValor.Text);
      if (valor == null) mensagens.Add("Valor inválido!");
      else if (valor.Value <= 0) mensagens.Add("O valor deve ser maior que zero!");
      if (hasMessages()) { showMessages(); return; }

      item.DataDoDocumento = dataDoDocumento;
      item.NumeroDoDocumento = tbNumeroDoDocumento.Text.Trim();
      item.NomeDoFornecedor = string.IsNullOrWhiteSpace(tbNomeDoFornecedor.Text) ? null : tbNomeDoFornecedor.Text.Trim();
      // A blank supplier name clears both name and id; a name typed without the picker keeps a
      // null id.
      item.IdFornecedor = item.NomeDoFornecedor == null ? null : idFornecedor;
      item.Descricao = tbDescricao.Text.Trim();
      item.Valor = valor.Value;
      Fecha(true);
    }

    private static decimal? leValor(string texto) {
      // Blank counts as zero, so an empty field is reported as not greater than zero rather than
      // as invalid.
      if (string.IsNullOrWhiteSpace(texto)) return 0m;
      return decimal.TryParse(texto.Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out var valor) ? valor : (decimal?)null;
    }

    private void selecionaFornecedor() {
      using var f = new FSelecionaClienteFornecedor(Cache.ClienteFornecedorCache.ClientesAtivos);
      // Cancelling, or confirming with no record chosen, keeps the current supplier name and id.
      if (f.ShowDialog(this) != DialogResult.OK || f.ClienteFornecedorSelecionado == null) return;
      idFornecedor = f.ClienteFornecedorSelecionado.Id;
      tbNomeDoFornecedor.Text = f.ClienteFornecedorSelecionado.Nome;
    }
  }
}
