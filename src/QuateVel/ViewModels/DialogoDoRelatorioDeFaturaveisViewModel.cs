/*
 * Builds the billable-items report as PDF files, one per group of the details passed in. The
 * dialog binds the period, the output folder and a split option. EmiteRelatorio validates the
 * period and folder, groups the details with the grouping method matching the option, then renders
 * each group with RelatorioDeFaturaveisPdfBuilder and writes it to the folder. Period and folder
 * are read from and written to the login preferences on every access, so they carry over between
 * uses of the dialog. The split option lives only in this instance.
 */
using DataTransfer.DTO;
using Facilities.classes;
using GRBase.generico;
using GRBase.viewModel;
using QuateVel.PdfBuilders;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace QuateVel.ViewModels
{
    internal class DialogoDoRelatorioDeFaturaveisViewModel : VmBase
    {
        /// <summary>
        /// These four strings serve at once as the values offered to the user, the values stored in
        /// OpcaoDeQuebraDeArquivo and the case labels in EmiteRelatorio, so changing one changes
        /// all three.
        /// </summary>
        public const string QuebraDeArquivoPorSacado = "Sacado";
        public const string QuebraDeArquivoPorDepartamento = "Departamento";
        public const string QuebraDeArquivoPorUnidade = "Unidade";
        public const string QuebraDeArquivoPorCentroDeCustos = "Centro de custos";

        private readonly IView view;
        private readonly EmpresaDTO empresa;
        private readonly IEnumerable<FaturaveisViewModel.Detalhe> detalhes;

        public List<string> OpcoesDeQuebraDeArquivo
        {
            // Builds a new list on each read, in the order the options are offered.
            get
            {
                var opcoes = new List<string>();
                opcoes.Add(QuebraDeArquivoPorSacado);
                opcoes.Add(QuebraDeArquivoPorDepartamento);
                opcoes.Add(QuebraDeArquivoPorUnidade);
                opcoes.Add(QuebraDeArquivoPorCentroDeCustos);
                return opcoes;
            }
        }

        public string Periodo
        {
            // Backed by a login preference rather than a field; the setter compares against the
            // stored value, so an unchanged value causes neither a write nor a change
            // notification.
            get => Login.GetPreferencia("FaturaveisPeriodoRelatorios");
            set
            {
                if (string.Equals(Periodo, value, StringComparison.Ordinal))
                    return;
                Login.SetPreferencia("FaturaveisPeriodoRelatorios", value);
                OnPropertyChanged();
            }
        }

        string opcaoDeQuebraDeArquivo;
        public string OpcaoDeQuebraDeArquivo
        {
            get => opcaoDeQuebraDeArquivo;
            set
            {
                if (string.Equals(opcaoDeQuebraDeArquivo, value, StringComparison.Ordinal))
                    return;
                opcaoDeQuebraDeArquivo = value;
                OnPropertyChanged();
            }
        }

        public string NomeDaPastaDeSaida
        {
            // Stored the same way as Periodo, under its own preference key.
            get => Login.GetPreferencia("FaturaveisNomeDaPastaDeRelatorios");
            set
            {
                if (string.Equals(NomeDaPastaDeSaida, value, StringComparison.Ordinal))
                    return;
                Login.SetPreferencia("FaturaveisNomeDaPastaDeRelatorios", value);
                OnPropertyChanged();
            }
        }

        public DialogoDoRelatorioDeFaturaveisViewModel(IView view, EmpresaDTO empresa, IEnumerable<FaturaveisViewModel.Detalhe> detalhes)
        {
            this.view = view;
            this.empresa = empresa;
            this.detalhes = detalhes;
            // Goes through the setter, so the dialog starts with the split by sacado selected and
            // a change notification raised.
            OpcaoDeQuebraDeArquivo = QuebraDeArquivoPorSacado;
        }

        /// <summary>
        /// Any exception from validation, grouping, PDF generation or writing stops the loop, is
        /// shown through the view and leaves the dialog open; this method does not remove files
        /// already written. Only a full run closes the dialog with true, and the finally block
        /// restores the cursor on both paths.
        /// </summary>
        public void EmiteRelatorio()
        {
            try
            {
                view.showWaitCursor();
                valida();

                // Agrupa os detalhes por sacado, departamento, unidade ou centro de custos
                var grupos = new Dictionary<string, List<FaturaveisViewModel.Detalhe>>();
                // An option matching none of the cases leaves the dictionary empty, so no file is
                // written and the success message still appears.
                switch (OpcaoDeQuebraDeArquivo)
                {
                    case QuebraDeArquivoPorSacado: grupos = agrupaDetalhesPorSacado(); break;
                    case QuebraDeArquivoPorDepartamento: grupos = agrupaDetalhesPorDepartamento(); break;
                    case QuebraDeArquivoPorUnidade: grupos = agrupaDetalhesPorUnidade(); break;
                    case QuebraDeArquivoPorCentroDeCustos: grupos = agrupaDetalhesPorCentroDeCustos(); break;
                }

                // Gera os arquivos PDF
                var reLimpaCaracteresInvalidos = new Regex("[^a-z;A-Z;0-9;\\s;áéíóúàèìòùâêîôûãõçÁÉÍÓÚÀÈÌÒÙÂÊÎÔÛÃÕÇ-]");
                foreach (var grupo in grupos)
                {
                    // Prepara o nome do arquivo
                    var nomeDoArquivo = grupo.Key;
                    // Outside the sacado split, the sacado name of the group's first detail is
                    // prefixed; every group holds at least one detail, so First cannot fail.
                    nomeDoArquivo = OpcaoDeQuebraDeArquivo == QuebraDeArquivoPorSacado
                        ? nomeDoArquivo
                        : $"{grupo.Value.First().NomeDoSacado} - {nomeDoArquivo}";
                    // Example: split by department, key "Financeiro", first sacado "Loja/Centro"
                    // gives "Loja/Centro - Financeiro"; the regex drops the slash, giving
                    // "LojaCentro - Financeiro", and the next step yields "\LojaCentro -
                    // Financeiro.pdf". Semicolons in the character class are literal, so they are
                    // kept as well.
                    nomeDoArquivo = reLimpaCaracteresInvalidos.Replace(nomeDoArquivo, "");
                    nomeDoArquivo = "\\" + nomeDoArquivo + ".pdf";

                    // Gera o arquivo PDF
                    var mem = new RelatorioDeFaturaveisPdfBuilder().GeraPdf(empresa, Periodo, grupo.Value);
                    FileWriter.Write(mem, NomeDaPastaDeSaida, nomeDoArquivo);
                }

                view.showInfo("Concluído!");
                view.Fecha(true);
            }
            catch (Exception erro)
            {
                view.showMessage(erro);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Collects every missing-field message before throwing, so the user sees all of them in
        /// one exception; both values come from the preferences.
        /// </summary>
        private void valida()
        {
            var erros = new StringBuilder();
            if (string.IsNullOrEmpty(Periodo)) erros.AppendLine("Período não informado!");
            if (string.IsNullOrEmpty(NomeDaPastaDeSaida)) erros.AppendLine("Pasta de saída não informada!");
            if (erros.Length > 0)
                throw new Exception(erros.ToString());
        }

        /// <summary>
        /// Groups appear in the order each sacado is first met; names are compared exactly and
        /// case-sensitively by the default string comparer, and a null name makes ContainsKey
        /// throw.
        /// </summary>
        private Dictionary<string, List<FaturaveisViewModel.Detalhe>> agrupaDetalhesPorSacado()
        {
            var grupos = new Dictionary<string, List<FaturaveisViewModel.Detalhe>>();
            foreach (var item in detalhes)
            {
                if (!grupos.ContainsKey(item.NomeDoSacado))
                    grupos.Add(item.NomeDoSacado, new List<FaturaveisViewModel.Detalhe>());
                var grupo = grupos[item.NomeDoSacado];
                grupo.Add(item);
            }
            return grupos;
        }

        private Dictionary<string, List<FaturaveisViewModel.Detalhe>> agrupaDetalhesPorDepartamento()
        {
            // All details are checked first, so a single one without a department aborts the whole
            // report before any grouping or file is produced.
            var itensSemDepartamento = detalhes.Where(d => string.IsNullOrEmpty(d.NomeDoDepartamento));
            if (itensSemDepartamento.Any())
                throw new Exception("A opção de quebra de arquivo por departamento só pode ser usada se todos os serviços escolhidos possuírem indicação de departamento!");

            var grupos = new Dictionary<string, List<FaturaveisViewModel.Detalhe>>();
            foreach (var item in detalhes)
            {
                if (!grupos.ContainsKey(item.NomeDoDepartamento))
                    grupos.Add(item.NomeDoDepartamento, new List<FaturaveisViewModel.Detalhe>());
                var grupo = grupos[item.NomeDoDepartamento];
                grupo.Add(item);
            }
            return grupos;
        }

        private Dictionary<string, List<FaturaveisViewModel.Detalhe>> agrupaDetalhesPorUnidade()
        {
            var itensSemUnidade = detalhes.Where(d => string.IsNullOrEmpty(d.NomeDaUnidade));
            if (itensSemUnidade.Any())
                throw new Exception("A opção de quebra de arquivo por unidade só pode ser usada se todos os serviços selecionados possuírem indicação de unidade!");

            var grupos = new Dictionary<string, List<FaturaveisViewModel.Detalhe>>();
            foreach (var item in detalhes)
            {
                // Groups are keyed by the combined NomeDoDepartamentoEUnidade value, not by
                // NomeDaUnidade alone.
                if (!grupos.ContainsKey(item.NomeDoDepartamentoEUnidade))
                    grupos.Add(item.NomeDoDepartamentoEUnidade, new List<FaturaveisViewModel.Detalhe>());
                var grupo = grupos[item.NomeDoDepartamentoEUnidade];
                grupo.Add(item);
            }
            return grupos;
        }

        private Dictionary<string, List<FaturaveisViewModel.Detalhe>> agrupaDetalhesPorCentroDeCustos()
        {
            // Same all-or-nothing check as for departments, here on the cost-centre name.
            var itensSemCentroDeCustos = detalhes.Where(d => string.IsNullOrEmpty(d.NomeDoCentroDeCustos));
            if (itensSemCentroDeCustos.Any())
                throw new Exception("A opção de quebra de arquivo por centro de custos só pode ser usada se todos os serviços selecionados possuírem indicação de centro de custo!");

            var grupos = new Dictionary<string, List<FaturaveisViewModel.Detalhe>>();
            foreach (var item in detalhes)
            {
                // Keyed by the combined department, unit and cost-centre value.
                if (!grupos.ContainsKey(item.NomeDoDepartamentoUnidadeECentroDeCustos))
                    grupos.Add(item.NomeDoDepartamentoUnidadeECentroDeCustos, new List<FaturaveisViewModel.Detalhe>());
                var grupo = grupos[item.NomeDoDepartamentoUnidadeECentroDeCustos];
                grupo.Add(item);
            }
            return grupos;
        }
    }
}
