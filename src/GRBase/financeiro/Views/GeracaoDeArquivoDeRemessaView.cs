/*
 * Generates a fixed-width bank remittance file for a list of receivables after the user picks the
 * company account and the folder. On Load the account combo is filled, preselecting the last used
 * account, and the grid and total label show each title's open balance. Gerar validates the
 * choices, builds the records with MontaLinhas, writes them as ASCII with CRLF endings, and then
 * stores the folder and account as preferences. MontaLinhas is static and builds every field
 * through alfa, numero or valor, which pad or cut each value to a fixed width; linha then fixes
 * each record at 400 characters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using GRBase.generico;
using WebserviceClients.Services;

namespace GRBase.financeiro.Views {
  /// <summary>Arquivo de remessa de cobrança bancária das contas a receber: escolhidas a conta corrente e a pasta, grava um
  /// texto de linhas de 400 posições (leiaute do tipo CNAB 400): header, um detalhe por título (documento, vencimento, valor,
  /// CPF/CNPJ do sacado) e trailer com a quantidade e o total.</summary>
  public class GeracaoDeArquivoDeRemessaView : GenericFormModal {
    /// <summary>
    /// The last 6 positions of each record hold its sequence number, leaving 394 for content.
    /// </summary>
    private const int tamanhoDaLinha = 400;
    /// <summary>
    /// Both preference keys are written only after a file has been generated.
    /// </summary>
    private const string preferenciaDaPasta = "GeracaoDeArquivoDeRemessaNomeDaPasta";
    private const string preferenciaDaConta = "GeracaoDeArquivoDeRemessaIdContaCorrente";

    private readonly int idEmpresa;
    private readonly List<ContaAReceberDTO> contasAReceber;

    internal readonly TextBox tbEmpresa = new TextBox { ReadOnly = true, TabStop = false, Dock = DockStyle.Fill };
    internal readonly ComboBox cbContaCorrente = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill, DisplayMember = "Descricao", ValueMember = "Id" };
    internal readonly TextBox tbPasta = new TextBox { Dock = DockStyle.Fill };
    internal readonly Button btPasta = new Button { Text = "...", Width = 30 };
    internal readonly DataGridView grid = GRBase.selecao.ControlesDeDialogo.GradeSomenteLeitura(
      ("Documento", "Documento", 14), ("NomeDoCliente", "Sacado", 30), ("CpfCnpjDoCliente", "CNPJ/CPF", 18),
      ("DataVencimento", "Vencimento", 12), ("Valor", "Valor", 13), ("NossoNumero", "Nosso número", 13));
    internal readonly Label lbTotal = new Label { Dock = DockStyle.Bottom, Height = 22, TextAlign = ContentAlignment.MiddleRight, Padding = new Padding(0, 0, 8, 0) };
    internal readonly Button btOk = new Button { Text = "Gerar", Width = 90 };
    internal readonly Button btCancelar = new Button { Text = "Cancelar", Width = 90, DialogResult = DialogResult.Cancel };
    internal readonly FolderBrowserDialog folderDialog = new FolderBrowserDialog { Description = "Pasta do arquivo de remessa" };

    /// <summary>O caminho do arquivo gravado (null até gerar).</summary>
    public string CaminhoDoArquivo { get; private set; }

    public GeracaoDeArquivoDeRemessaView(int idEmpresa, List<ContaAReceberDTO> contasAReceber) {
      this.idEmpresa = idEmpresa;
      // A null list becomes empty and null entries are dropped, so the grid, the total label and
      // the file all cover the same titles.
      this.contasAReceber = (contasAReceber ?? new List<ContaAReceberDTO>()).Where(c => c != null).ToList();

      Text = "Geração de arquivo de remessa de cobrança bancária";
      ClientSize = new Size(760, 420);
      MinimizeBox = false;
      AcceptButton = btOk;
      CancelButton = btCancelar;

      var campos = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 3, Padding = new Padding(8, 8, 8, 4) };
      campos.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
      campos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
      campos.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
      campos.Controls.Add(rotulo("Empresa"), 0, 0);
      campos.Controls.Add(tbEmpresa, 1, 0);
      campos.SetColumnSpan(tbEmpresa, 2);
      campos.Controls.Add(rotulo("Conta corrente"), 0, 1);
      campos.Controls.Add(cbContaCorrente, 1, 1);
      campos.SetColumnSpan(cbContaCorrente, 2);
      campos.Controls.Add(rotulo("Pasta"), 0, 2);
      campos.Controls.Add(tbPasta, 1, 2);
      campos.Controls.Add(btPasta, 2, 2);

      grid.Columns["DataVencimento"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
      grid.Columns["Valor"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

      // The Fill grid is added before the docked panels and the button bar, so those take their
      // edges first and the grid fills the rest.
      Controls.Add(grid);
      Controls.Add(campos);
      Controls.Add(lbTotal);
      Controls.Add(GRBase.selecao.ControlesDeDialogo.BarraDeBotoes(btCancelar, btOk));

      btPasta.Click += btPasta_Click;
      btOk.Click += btOk_Click;
      Load += view_Load;
    }

    private void view_Load(object sender, EventArgs e) {
      try {
        showWaitCursor();
        AtribuiDataSources();
        AtribuiDataBindings();
      }
      catch (Exception ex) {
        showMessage(ex);
      }
      finally {
        showDefaultCursor();
      }
    }

    public override void AtribuiDataSources() {
      var contas = (Financeiro.ListaContasCorrentesParaDeposito(Login.SessionId, idEmpresa) ?? new List<ContaCorrenteDTO>()).ToList();
      cbContaCorrente.DataSource = contas;
      var idPreferido = Login.GetPreferenciaAsInt(preferenciaDaConta, 0);
      // A preferred id that is not found gives -1 and falls back to the first account. An empty
      // list leaves nothing selected.
      var indice = contas.FindIndex(c => c.Id == idPreferido);
      cbContaCorrente.SelectedIndex = contas.Count == 0 ? -1 : Math.Max(indice, 0);

      grid.Rows.Clear();
      foreach (var c in contasAReceber) {
        // The payer's name and CPF/CNPJ come from the client cache. A client that is not found
        // leaves those cells empty.
        var sacado = Cache.ClienteFornecedorCache.Consulta(c.IdCliente);
        // Values are added in grid column order. The Valor column shows SaldoAReceber, the same
        // amount written into the file.
        grid.Rows.Add(c.Documento, sacado?.Nome, sacado?.CpfCnpj, c.DataVencimento.ToString("dd/MM/yyyy"), c.SaldoAReceber.ToString("#,##0.00"), c.NossoNumero);
      }
    }

    public override void AtribuiDataBindings() {
      tbEmpresa.Text = Cache.EmpresaCache.Consulta(idEmpresa)?.Nome;
      tbPasta.Text = Login.GetPreferencia(preferenciaDaPasta, Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
      // The count and total use the open balance, so they match the trailer record.
      lbTotal.Text = $"{contasAReceber.Count:#,##0} título(s) - total {contasAReceber.Sum(c => c.SaldoAReceber):#,##0.00}";
    }

    private void btPasta_Click(object sender, EventArgs e) {
      // The dialog starts at the current folder. Cancelling leaves the text unchanged.
      folderDialog.SelectedPath = tbPasta.Text;
      if (folderDialog.ShowDialog(this) == DialogResult.OK) tbPasta.Text = folderDialog.SelectedPath;
    }

    private void btOk_Click(object sender, EventArgs e) {
      try {
        var conta = cbContaCorrente.SelectedItem as ContaCorrenteDTO;
        // Validation failures are thrown and shown by the catch, which leaves the form open.
        if (conta == null) throw new Exception("Selecione a conta corrente da cobrança!");
        var pasta = tbPasta.Text?.Trim();
        if (string.IsNullOrEmpty(pasta)) throw new Exception("Informe a pasta do arquivo de remessa!");
        if (!contasAReceber.Any()) throw new Exception("Nenhuma conta a receber para a remessa!");

        showWaitCursor();
        var empresa = Cache.EmpresaCache.Consulta(idEmpresa);
        if (empresa == null) throw new Exception("Cadastro da empresa não localizado!");

        // Creates the folder when missing and leaves an existing one as it is.
        Directory.CreateDirectory(pasta);
        // The bank code's digits are left-padded to at least three; for example, code "1" gives
        // "REMESSA_001_" followed by the date and the time to the second.
        var caminho = Path.Combine(pasta, $"REMESSA_{somenteDigitos(conta.CodigoDoBanco).PadLeft(3, '0')}_{DateTime.Now:yyyyMMdd_HHmmss}.rem");
        // Records are joined with CRLF and the file ends with a final CRLF. The text fields come
        // from alfa, which emits only printable ASCII.
        File.WriteAllText(caminho, string.Join("\r\n", MontaLinhas(empresa, conta, contasAReceber, DateTime.Today)) + "\r\n", Encoding.ASCII);

        // The path and the preferences are updated only after the write succeeds.
        CaminhoDoArquivo = caminho;
        Login.SetPreferencia(preferenciaDaPasta, pasta);
        Login.SetPreferencia(preferenciaDaConta, conta.Id);
        showDefaultCursor();
        showInfo($"Arquivo de remessa gerado em {caminho}");
        Fecha(true);
      }
      catch (Exception ex) {
        showMessage(ex);
      }
      finally {
        showDefaultCursor();
      }
    }

    /// <summary>As linhas do arquivo, todas com 400 posições; as seis últimas de cada linha são o número sequencial dela.</summary>
    public static List<string> MontaLinhas(EmpresaDTO empresa, ContaCorrenteDTO conta, List<ContaAReceberDTO> titulos, DateTime dataDeGeracao) {
      var linhas = new List<string>();

      // The header record (type 0) gets sequence 1. Details follow as 2 to n+1 and the trailer as
      // n+2, because each call passes the current count plus one.
      linhas.Add(linha(linhas.Count + 1,
        "0", "1", "REMESSA", "01", alfa("COBRANCA", 15),
        numero(conta.Agencia, 4), numero(conta.NumeroDaConta, 12), brancos(4),
        alfa(empresa.RazaoSocial ?? empresa.Nome, 30), numero(conta.CodigoDoBanco, 3), alfa(conta.Descricao, 15),
        dataDeGeracao.ToString("ddMMyy"), numero(empresa.CnpjCpf, 14)));

      foreach (var t in titulos) {
        var sacado = Cache.ClienteFornecedorCache.Consulta(t.IdCliente);
        var documentoDoSacado = somenteDigitos(sacado?.CpfCnpj);
        // More than 11 digits, as in a 14-digit CNPJ, selects "02". Anything else, including a
        // missing client or document, selects "01".
        linhas.Add(linha(linhas.Count + 1,
          "1", documentoDoSacado.Length > 11 ? "02" : "01", numero(documentoDoSacado, 14),
          alfa(t.Id.ToString(CultureInfo.InvariantCulture), 25), numero(t.NossoNumero, 10), alfa(t.Documento, 20),
          t.DataVencimento.ToString("ddMMyy"), valor(t.SaldoAReceber, 13), dataDeGeracao.ToString("ddMMyy"),
          alfa(sacado?.Nome, 40)));
      }

      // Trailer: the title count in 6 digits and the balance total through valor. valor takes the
      // absolute amount in cents, rounded half away from zero; for example, 1234.565 becomes
      // "0000000123457" in 13 digits.
      linhas.Add(linha(linhas.Count + 1,
        "9", numero(titulos.Count.ToString(CultureInfo.InvariantCulture), 6), valor(titulos.Sum(t => t.SaldoAReceber), 13)));

      return linhas;
    }

    private static string linha(int sequencial, params string[] campos) {
      var conteudo = string.Concat(campos);
      // Content beyond 394 characters is cut and shorter content is padded with spaces. The record
      // then ends with the sequence number; for example, sequence 3 adds "000003".
      if (conteudo.Length > tamanhoDaLinha - 6) conteudo = conteudo.Substring(0, tamanhoDaLinha - 6);
      return conteudo.PadRight(tamanhoDaLinha - 6) + sequencial.ToString("000000");
    }

    private static string brancos(int tamanho) => new string(' ', tamanho);

    /// <summary>Texto em maiúsculas, sem acentos, só ASCII, alinhado à esquerda e completado com brancos.</summary>
    private static string alfa(string texto, int tamanho) {
      var semAcentos = new StringBuilder();
      // FormD splits accented letters into a base letter plus combining marks, and the marks are
      // skipped, so "Ação" becomes "ACAO". Other characters outside printable ASCII become spaces.
      foreach (var c in (texto ?? string.Empty).Normalize(NormalizationForm.FormD)) {
        if (CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.NonSpacingMark) continue;
        semAcentos.Append(c >= 32 && c < 127 ? c : ' ');
      }
      // The text is trimmed before it is fitted, so leading spaces never shift it. Text that is
      // too long is cut on the right.
      var resultado = semAcentos.ToString().ToUpperInvariant().Trim();
      return resultado.Length > tamanho ? resultado.Substring(0, tamanho) : resultado.PadRight(tamanho);
    }

    /// <summary>Só os dígitos, alinhados à direita e completados com zeros (os da esquerda cortados quando sobram).</summary>
    private static string numero(string texto, int tamanho) {
      var digitos = somenteDigitos(texto);
      // Excess digits are dropped from the left; for example, "12345" in 3 gives "345", and "7" in
      // 4 gives "0007".
      return digitos.Length > tamanho ? digitos.Substring(digitos.Length - tamanho) : digitos.PadLeft(tamanho, '0');
    }

    /// <summary>Valor em centavos, sem separadores.</summary>
    private static string valor(decimal quantia, int tamanho) =>
      numero(Math.Round(Math.Abs(quantia) * 100m, 0, MidpointRounding.AwayFromZero).ToString("0", CultureInfo.InvariantCulture), tamanho);

    /// <summary>
    /// Null input gives an empty string, which numero then turns into all zeros.
    /// </summary>
    private static string somenteDigitos(string texto) => new string((texto ?? string.Empty).Where(char.IsDigit).ToArray());

    private static Label rotulo(string texto) => new Label { Text = texto, AutoSize = true, Anchor = AnchorStyles.Left };
  }
}
