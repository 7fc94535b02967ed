// Stand-in for the GR application server: the service-invoice (nota fiscal de serviços, NFS-e/RPS) routes of
// ServicosAPI, the e-mail model and account routes of AdministracaoAPI (the models are saved there too, as are the
// discrimination models), and the registers that the NFS-e screens' caches
// read (municipalities, ISS services, document models, e-mail accounts, CFOPs, integration origins, agricultural years).
// The rules over the stored notes that Services.Servicos shares live here too.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Constants;
using Constants.VO;
using DataTransfer.DTO;

namespace WebserviceClients.Servidor {
  public static class RotasDeNotasFiscais {
    public const string Objeto = "NOTAS FISCAIS DE SERVIÇOS";
    /// <summary>A origem das faturas de notas fiscais de serviços (FaturaGravada.Origem).</summary>
    internal const string OrigemDaFatura = "Nota fiscal de serviços";
    private const string TipoDoModeloDeDiscriminacao = "NOTA FISCAL DE SERVIÇOS";
    private static readonly CultureInfo ptBR = CultureInfo.GetCultureInfo("pt-BR");

    public static void Registra() {
      Rotas.Get("ServicosAPI/NotasFiscaisDeServicos/ListaNotas", a => lista(Convert.ToInt32(a[0]), Convert.ToInt32(a[1]), Convert.ToInt32(a[2])));
      Rotas.Get("ServicosAPI/NotasFiscaisDeServicos/ConsultaNota", a => Busca(Convert.ToInt32(a[0])));
      Rotas.Post<ParametrosParaNotasFiscaisDeServicosDTO>("ServicosAPI/NotasFiscaisDeServicos/CriaNota", criaNota);
      Rotas.Post<ParametrosParaNotasFiscaisDeServicosDTO>("ServicosAPI/NotasFiscaisDeServicos/CriaNotas", criaNotas);
      Rotas.Post<NotaFiscalDeServicosDTO>("ServicosAPI/NotasFiscaisDeServicos/SalvaNota", salva);
      Rotas.Get("ServicosAPI/NumeroDoUltimoLote", a => numeroDoUltimoLote(Convert.ToInt32(a[0]), a[1] as string));
      Rotas.Post<int>("ServicosAPI/NotasFiscaisDeServicos/VerificaCondicoesParaCancelamento", id => {
        verificaCancelamento(Busca(id));
        return null;
      });
      Rotas.Post<int>("ServicosAPI/NotasFiscaisDeServicos/CancelaNota", cancela);
      Rotas.Post<LoteDeRPSDTO>("ServicosAPI/LotesDeRps/SalvaLoteSincrono", lote => RegistraLote(lote, true));
      Rotas.Get("ServicosAPI/LotesDeRPS", a => lotesDaEmpresa(Convert.ToInt32(a[0])));
      Rotas.Get("AdministracaoAPI/ModelosDeEmail/Modelo", a =>
        Banco.ModelosDeEmail.FirstOrDefault(m => m.Tipo == (string)a[0] && m.IdEmpresa == Convert.ToInt32(a[1])));
      Rotas.Post<ModeloDeEmailDTO>("AdministracaoAPI/ModelosDeEmail/Salva", salvaModeloDeEmail);
      Rotas.Get("AdministracaoAPI/ContaDeEmail", a => Banco.ContasDeEmail.FirstOrDefault(c => c.Id == Convert.ToInt32(a[0])));
      Rotas.Post<ModeloDeDocumentoDTO>("AdministracaoAPI/ModelosDeDocumentos/Salva", salvaModeloDeDocumento);
      Rotas.Post<int>("AdministracaoAPI/ModelosDeDocumentos/Exclui", excluiModeloDeDocumento);

      Rotas.Get("CadastrosAPI/Municipios", _ => Banco.Municipios);
      Rotas.Get("CadastrosAPI/ServicosISS", _ => Banco.ServicosISS);
      Rotas.Get("CadastrosAPI/Cfops/UtilizaveisEmNFSe", _ => Banco.Cfops.Where(c => c.Codigo != null && c.Codigo.EndsWith("933")).ToList());
      Rotas.Get("AdministracaoAPI/ModelosDeDocumentos", _ => Banco.ModelosDeDocumentos);
      Rotas.Get("AdministracaoAPI/ContasDeEmail", _ => Banco.ContasDeEmail);
      Rotas.Get("IntegracaoAPI/OrigensDeIntegracao", _ => Banco.OrigensDeIntegracao);
      Rotas.Get("CadastrosAPI/AnosAgricolas", _ => Banco.AnosAgricolas);
    }

    #region Modelos de discriminação e de e-mail

    private const string ObjetoModeloDeDocumento = "MODELOS DE DOCUMENTOS";
    private const string ObjetoModeloDeEmail = "MODELOS DE E-MAIL";

    /// <summary>Inclui (Id 0) ou altera um modelo de documento; o nome é único no tipo. Devolve o id.</summary>
    private static object salvaModeloDeDocumento(ModeloDeDocumentoDTO modelo) {
      modelo = modelo ?? throw new Exception("Informe o modelo!");
      if (string.IsNullOrWhiteSpace(modelo.TipoDeDocumento)) throw new Exception("Informe o tipo de documento do modelo!");
      if (string.IsNullOrWhiteSpace(modelo.Nome)) throw new Exception("Informe o nome do modelo!");
      if (string.IsNullOrWhiteSpace(modelo.Texto)) throw new Exception("Informe o texto do modelo!");
      modelo.TipoDeDocumento = modelo.TipoDeDocumento.Trim();
      modelo.Nome = modelo.Nome.Trim();
      if (Banco.ModelosDeDocumentos.Any(m => m.Id != modelo.Id && string.Equals(m.TipoDeDocumento, modelo.TipoDeDocumento, StringComparison.OrdinalIgnoreCase) &&
                                             string.Equals(m.Nome?.Trim(), modelo.Nome, StringComparison.CurrentCultureIgnoreCase)))
        throw new Exception("Já existe um modelo com este nome!");
      if (modelo.Id == 0) {
        modelo.Id = Banco.NovoId(Banco.ModelosDeDocumentos, m => m.Id);
        Banco.ModelosDeDocumentos.Add(modelo);
        Banco.RegistraTransacao(ObjetoModeloDeDocumento, modelo.Id, "Inclusão", $"Inclusão do modelo {modelo.Nome} ({modelo.TipoDeDocumento})");
      } else {
        var gravado = Banco.ModelosDeDocumentos.FirstOrDefault(m => m.Id == modelo.Id) ?? throw new Exception($"Modelo {modelo.Id} não encontrado!");
        Banco.ModelosDeDocumentos[Banco.ModelosDeDocumentos.IndexOf(gravado)] = modelo;
        Banco.RegistraTransacao(ObjetoModeloDeDocumento, modelo.Id, "Alteração", $"Alteração do modelo {modelo.Nome} ({modelo.TipoDeDocumento})");
      }
      return modelo.Id;
    }

    private static object excluiModeloDeDocumento(int id) {
      var modelo = Banco.ModelosDeDocumentos.FirstOrDefault(m => m.Id == id) ?? throw new Exception($"Modelo {id} não encontrado!");
      Banco.ModelosDeDocumentos.Remove(modelo);
      Banco.RegistraTransacao(ObjetoModeloDeDocumento, id, "Exclusão", $"Exclusão do modelo {modelo.Nome} ({modelo.TipoDeDocumento})");
      return null;
    }

    /// <summary>Grava o modelo de e-mail da empresa para o tipo (um por empresa e tipo): inclui com id novo ou altera o existente.
    /// Devolve o id.</summary>
    private static object salvaModeloDeEmail(ModeloDeEmailDTO modelo) {
      modelo = modelo ?? throw new Exception("Informe o modelo de e-mail!");
      if (string.IsNullOrWhiteSpace(modelo.Tipo)) throw new Exception("Informe o tipo do modelo de e-mail!");
      var empresa = Banco.Empresas.FirstOrDefault(e => e.Id == modelo.IdEmpresa) ?? throw new Exception("Empresa do modelo de e-mail não encontrada!");
      if (Banco.ContasDeEmail.All(c => c.Id != modelo.IdConta)) throw new Exception("Informe a conta de e-mail!");
      if (string.IsNullOrWhiteSpace(modelo.Assunto)) throw new Exception("Informe o assunto do e-mail!");
      if (string.IsNullOrWhiteSpace(modelo.Texto)) throw new Exception("Informe o texto do e-mail!");
      var gravado = modelo.Id > 0
        ? Banco.ModelosDeEmail.FirstOrDefault(m => m.Id == modelo.Id) ?? throw new Exception($"Modelo de e-mail {modelo.Id} não encontrado!")
        : Banco.ModelosDeEmail.FirstOrDefault(m => m.Tipo == modelo.Tipo && m.IdEmpresa == modelo.IdEmpresa);
      if (gravado != null && (gravado.Tipo != modelo.Tipo || gravado.IdEmpresa != modelo.IdEmpresa))
        throw new Exception("A empresa e o tipo de um modelo de e-mail gravado não podem ser alterados!");
      if (gravado == null) {
        modelo.Id = Banco.NovoId(Banco.ModelosDeEmail, m => m.Id);
        Banco.ModelosDeEmail.Add(modelo);
      } else {
        modelo.Id = gravado.Id;
        Banco.ModelosDeEmail[Banco.ModelosDeEmail.IndexOf(gravado)] = modelo;
      }
      Banco.RegistraTransacao(ObjetoModeloDeEmail, modelo.Id, gravado == null ? "Inclusão" : "Alteração",
                              $"Modelo de e-mail \"{modelo.Tipo}\" de {empresa.Nome}: assunto \"{modelo.Assunto}\"");
      return modelo.Id;
    }

    #endregion

    internal static NotaFiscalDeServicosDTO Busca(int id) =>
      Banco.NotasFiscaisDeServicos.FirstOrDefault(n => n.Id == id) ?? throw new Exception($"Nota fiscal de serviços {id} não encontrada!");

    /// <summary>As notas emitidas pela empresa no mês, canceladas inclusive, na ordem de inclusão.</summary>
    internal static IEnumerable<NotaFiscalDeServicosDTO> DoMes(int idEmpresa, int ano, int mes) =>
      Banco.NotasFiscaisDeServicos.Where(n => n.IdEmpresa == idEmpresa && n.DataDeEmissao.Year == ano && n.DataDeEmissao.Month == mes)
                                  .OrderBy(n => n.Id);

    private static NotasFiscaisDeServicosDTO lista(int idEmpresa, int ano, int mes) {
      var r = new NotasFiscaisDeServicosDTO();
      foreach (var n in DoMes(idEmpresa, ano, mes)) {
        var receita = n.Receitas.FirstOrDefault();
        r.Notas.Add(new NotasFiscaisDeServicosDTO.Nota {
          Id = n.Id, IdEmpresa = n.IdEmpresa, IdCliente = n.IdCliente,
          IdContaDeReceita = receita?.IdContaContabil, IdUnidadeDeNegocio = receita?.IdUnidadeDeNegocio,
          DataDeEmissao = n.DataDeEmissao, DataDeReferencia = n.DataDeReferencia, DataDoCancelamento = n.DataDoCancelamento,
          NumeroDoRPS = n.NumeroDoRPS, NumeroDaNota = n.NumeroDaNota > 0 ? n.NumeroDaNota : (int?)null, Serie = n.Serie,
          CodigoDeVerificacao = n.CodigoDeVerificacao, NumeroDoLoteDeRPS = n.NumeroDoLoteDeRPS, SituacaoDoLoteDeRPS = n.SituacaoDoLoteDeRPS,
          FormaDeCobranca = n.FormaDeCobranca, IdFatura = n.IdFatura,
          ValorTotalBruto = n.ValorTotalDosServicos, ValorTotalLiquido = n.ValorTotalLiquido,
          Departamentos = distintos(n.Itens.Select(i => i.NomeDoDepartamento)),
          Unidades = distintos(n.Itens.Select(i => i.NomeDaUnidade)),
          CentrosDeCustos = distintos(n.Itens.Select(i => i.NomeDoCentroDeCustos))
        });
        if (r.Clientes.All(c => c.Id != n.IdCliente))
          r.Clientes.Add(new NotasFiscaisDeServicosDTO.Cliente { Id = n.IdCliente, Nome = nomeDoCliente(n.IdCliente) ?? n.NomeDoCliente });
      }
      var idsContas = r.Notas.Select(n => n.IdContaDeReceita).ToList();
      r.ContasDeCredito = Banco.ContasContabeis.Where(c => idsContas.Contains(c.Id)).ToList();
      var idsUnidades = r.Notas.Select(n => n.IdUnidadeDeNegocio).ToList();
      r.UnidadesDeNegocio = Banco.UnidadesDeNegocio.Where(u => idsUnidades.Contains(u.Id)).ToList();
      return r;
    }

    private static List<string> distintos(IEnumerable<string> nomes) =>
      nomes.Where(t => !string.IsNullOrWhiteSpace(t)).Select(t => t.Trim()).Distinct().ToList();

    private static string nomeDoCliente(int id) => Banco.ClientesFornecedores.FirstOrDefault(c => c.Id == id)?.Nome;

    /// <summary>O maior número de lote de RPS já enviado pela empresa na série (todas as séries quando não indicada), entre os
    /// lotes registrados e os citados nas notas, ou 0.</summary>
    private static int numeroDoUltimoLote(int idEmpresa, string serie) =>
      Math.Max(Banco.NotasFiscaisDeServicos.Where(n => n.IdEmpresa == idEmpresa && (serie == null || n.Serie == serie))
                                           .Select(n => n.NumeroDoLoteDeRPS ?? 0).DefaultIfEmpty(0).Max(),
               Banco.LotesDeRPS.Where(l => l.IdEmpresa == idEmpresa && (serie == null || l.Serie == serie))
                               .Select(l => l.NumeroDoLote).DefaultIfEmpty(0).Max());

    #region Criação (notas não gravadas)

    /// <summary>A nota em branco da empresa, com os parâmetros pedidos; não é gravada.</summary>
    private static NotaFiscalDeServicosDTO criaNota(ParametrosParaNotasFiscaisDeServicosDTO p) {
      p = p ?? throw new Exception("Informe os parâmetros da nota!");
      var empresa = empresaEmissora(p.IdEmpresa);
      var nota = novaNota(empresa, p, p.IdMunicipioDePrestacao ?? empresa.EnderecoDaSede?.IdMunicipio);
      nota.DataDeVencimento = p.DataDeVencimento;
      nota.Receitas.Add(receita(p.IdContaDeReceita, p.IdUnidadeDeNegocio));
      return nota;
    }

    /// <summary>As notas dos serviços a faturar escolhidos (uma por sacado quando as preferências consolidam, senão uma por
    /// serviço), com os valores a faturar pedidos; não são gravadas.</summary>
    private static List<NotaFiscalDeServicosDTO> criaNotas(ParametrosParaNotasFiscaisDeServicosDTO p) {
      p = p ?? throw new Exception("Informe os parâmetros das notas!");
      var empresa = empresaEmissora(p.IdEmpresa);
      var pedidos = (p.Faturaveis ?? new List<ParametrosParaNotasFiscaisDeServicosDTO.Faturavel>())
        .GroupBy(f => f.Id).Select(g => g.First()).ToList();
      var modelo = p.IdModeloDeDocumento.HasValue
        ? Banco.ModelosDeDocumentos.FirstOrDefault(m => m.Id == p.IdModeloDeDocumento) ?? throw new Exception("Modelo de discriminação não encontrado!")
        : null;

      var faturaveis = new List<(FaturavelGravado gravado, ParametrosParaNotasFiscaisDeServicosDTO.Faturavel pedido)>();
      foreach (var pedido in pedidos) {
        var f = RotasDeFaturaveis.Busca(pedido.Id);
        VerificaFaturavel(f, empresa.Id);
        faturaveis.Add((f, pedido));
      }
      var consolida = p.Preferencias?.IsConsolidarNotasDoMesmoSacado ?? true;
      var grupos = consolida
        ? faturaveis.GroupBy(f => f.gravado.IdSacado).Select(g => g.ToList())
        : faturaveis.Select(f => new List<(FaturavelGravado gravado, ParametrosParaNotasFiscaisDeServicosDTO.Faturavel pedido)> { f });

      var notas = new List<NotaFiscalDeServicosDTO>();
      foreach (var grupo in grupos) {
        var primeiro = grupo[0].gravado;
        var nota = novaNota(empresa, p, p.IdMunicipioDePrestacao ?? empresa.EnderecoDaSede?.IdMunicipio);
        atribuiCliente(nota, primeiro.IdSacado);
        nota.DataDeVencimento = grupo.Min(f => f.gravado.DataDeVencimento);
        foreach (var (f, pedido) in grupo) {
          nota.Itens.Add(new NotaFiscalDeServicosDTO.Item {
            IdFaturavel = f.Id, Descricao = f.Descricao, Quantidade = f.Quantidade, UnidadeDeMedida = f.UnidadeDeMedida,
            Valor = pedido.ValorAFaturar, NomeDoDepartamento = f.NomeDoDepartamento, NomeDaUnidade = f.NomeDaUnidade,
            NomeDoCentroDeCustos = f.NomeDoCentroDeCustos
          });
        }
        nota.ValorTotalDosServicos = nota.Itens.Sum(i => i.Valor);
        nota.ValorTotalDaNota = nota.ValorTotalDosServicos;
        nota.ValorTotalLiquido = nota.ValorTotalDosServicos;
        var contrato = Banco.Contratos.FirstOrDefault(c => c.Id == primeiro.IdContrato);
        var itemDoContrato = contrato?.Itens.FirstOrDefault(i => i.Parcelas.Any(x => x.Id == primeiro.IdOrigem));
        nota.FormaDeCobranca = contrato?.FormaDeCobranca;
        var idConta = p.IdContaDeReceita > 0 ? p.IdContaDeReceita : itemDoContrato?.IdContaDeReceita ?? preferencia("ID_CONTA_DE_RECEITA") ?? 0;
        var cliente = Banco.ClientesFornecedores.FirstOrDefault(c => c.Id == nota.IdCliente);
        var idUnidade = p.IdUnidadeDeNegocio ?? contrato?.IdUnidadeDeNegocio ?? cliente?.IdUnidadeDeNegocio ?? preferencia("ID_UNIDADE_DE_NEGOCIO");
        var r = receita(idConta, idUnidade);
        r.Valor = nota.ValorTotalDosServicos;
        nota.Receitas.Add(r);
        nota.DiscriminacaoDosServicos = modelo == null ? discriminacao(nota.Itens) : discriminacao(nota, cliente, grupo.Select(f => f.gravado).ToList(), modelo);
        notas.Add(nota);
      }
      return notas;
    }

    private static EmpresaDTO empresaEmissora(int idEmpresa) {
      var empresa = Banco.Empresas.FirstOrDefault(e => e.Id == idEmpresa) ?? throw new Exception("Empresa não encontrada!");
      if (!empresa.Ativo) throw new Exception($"A empresa {empresa.Nome} está inativa!");
      return empresa;
    }

    private static int? preferencia(string chave) =>
      Banco.Usuario.Preferencias.TryGetValue(chave, out var valor) && int.TryParse(valor, out var numero) && numero > 0 ? numero : (int?)null;

    private static NotaFiscalDeServicosDTO novaNota(EmpresaDTO empresa, ParametrosParaNotasFiscaisDeServicosDTO p, int? idMunicipioDePrestacao) {
      var natureza = p.NaturezaTributacaoMunicipal > 0 ? p.NaturezaTributacaoMunicipal : empresa.NaturezaTributacaoMunicipal;
      var nota = new NotaFiscalDeServicosDTO {
        IdEmpresa = empresa.Id,
        NomeDaEmpresa = empresa.Nome,
        CnpjDaEmpresaApenasNumeros = apenasNumeros(empresa.CnpjCpf),
        DataDeEmissao = DateTime.Today,
        DataDeReferencia = DateTime.Today,
        Serie = empresa.SerieNFServicos,
        NaturezaTributacaoMunicipal = natureza,
        IdCfop = p.IdCfop > 0 ? p.IdCfop : (int?)null,
        ModoDeDescricaoDosServicos = string.IsNullOrEmpty(p.ModoDeDescricaoDosServicos) ? "Texto" : p.ModoDeDescricaoDosServicos
      };
      var servico = Banco.ServicosISS.FirstOrDefault(s => s.Id == p.IdServicoISS);
      nota.IdServicoISS = servico?.Id;
      nota.CodigoDoServicoISS = servico?.Codigo;
      nota.DescricaoDoServicoISS = servico?.Descricao;
      nota.CodigoCnae = servico?.CodigoCnae;
      nota.CodigoMunicipalDoServico = servico?.CodigoMunicipal;
      var municipio = Banco.Municipios.FirstOrDefault(m => m.Id == idMunicipioDePrestacao);
      nota.CodigoDoIbgeDoMunicipioDePrestacao = municipio?.CodigoIBGE;
      nota.CodigoTomDoMunicipioDePrestacao = municipio?.CodigoTom;
      nota.NomeDoMunicipioDePrestacao = municipio?.NomeESiglaDoEstado;
      foreach (var imposto in Banco.Impostos.Where(i => i.IdEmpresa == empresa.Id && i.Ativo && (i.Aliquota != 0 || i.Retencao != 0))
                                            .Where(i => !(i.Nome == "ISS" && natureza == 3))
                                            .OrderBy(i => i.Id)) {
        nota.Impostos.Add(new NotaFiscalDeServicosDTO.Imposto {
          TipoDeNota = "Serviços", IdImposto = imposto.Id, NomeDoImposto = imposto.Nome, Aliquota = imposto.Aliquota,
          PercentagemRetencao = imposto.Retencao, ValorMinimoRetencao = imposto.ValorMinimoRetencao,
          AliquotaFormacaoDePreco = imposto.AliquotaFormacaoDePreco
        });
      }
      return nota;
    }

    private static NotaFiscalDeServicosDTO.Receita receita(int idConta, int? idUnidade) {
      var conta = Banco.ContasContabeis.FirstOrDefault(c => c.Id == idConta);
      var unidade = Banco.UnidadesDeNegocio.FirstOrDefault(u => u.Id == idUnidade);
      return new NotaFiscalDeServicosDTO.Receita {
        IdContaContabil = conta?.Id ?? 0,
        CodigoReduzidoDaContaContabil = conta?.CodigoReduzido ?? 0,
        NomeDaContaContabil = conta == null ? null : $"{conta.CodigoReduzido} - {conta.Nome}",
        IdUnidadeDeNegocio = unidade?.Id,
        NomeDaUnidadeDeNegocio = unidade == null ? null : $"{unidade.Id} - {unidade.Nome}"
      };
    }

    /// <summary>Os dados do tomador, como o editor de notas os copia do cadastro.</summary>
    private static void atribuiCliente(NotaFiscalDeServicosDTO nota, int idCliente) {
      var c = Banco.ClientesFornecedores.FirstOrDefault(x => x.Id == idCliente) ?? throw new Exception($"Cliente {idCliente} não encontrado!");
      nota.IdCliente = c.Id;
      nota.NomeDoCliente = c.Nome;
      nota.NomeFantasiaDoCliente = c.NomeFantasia;
      nota.EnderecoDoCliente = c.Logradouro;
      nota.NumeroDoEnderecoDoCliente = c.Numero;
      nota.ComplementoDoEnderecoDoCliente = c.Complemento;
      nota.BairroDoCliente = c.Bairro;
      nota.CepDoCliente = c.Cep;
      nota.MunicipioDoCliente = c.Municipio?.Nome;
      nota.EstadoDoCliente = c.Municipio?.SiglaDoEstado;
      nota.CodigoTomDoMunicipioDoCliente = c.Municipio?.CodigoTom;
      nota.CodigoDoIbgeDoMunicipioDoCliente = c.Municipio?.CodigoIBGE;
      nota.InscricaoMunicipalDoCliente = c.InscricaoMunicipal;
      nota.InscricaoEstadualDoCliente = c.InscricaoEstadual;
      nota.ClientePessoaJuridica = c.Juridica;
      nota.CnpjDoCliente = c.Juridica ? mascara(c.Cnpj, "##.###.###/####-##") : string.Empty;
      nota.CpfDoCliente = c.Juridica ? string.Empty : mascara(c.Cpf, "###.###.###-##");
      nota.EmailDoCliente = c.IsEnvioAutomaticoNFSe ? c.Email : null;
    }

    private static string apenasNumeros(string texto) => texto == null ? null : new string(texto.Where(char.IsDigit).ToArray());

    private static string mascara(string texto, string mascara) {
      var digitos = apenasNumeros(texto) ?? "";
      if (digitos.Length != mascara.Count(c => c == '#')) return texto;
      var i = 0;
      return new string(mascara.Select(c => c == '#' ? digitos[i++] : c).ToArray());
    }

    /// <summary>Uma linha por item: a quantidade com a unidade, quando há, e a descrição.</summary>
    private static string discriminacao(IEnumerable<NotaFiscalDeServicosDTO.Item> itens) =>
      string.Concat(itens.Select(i => (i.Quantidade > 0 ? $"{i.Quantidade.ToString("0.##", ptBR)} {i.UnidadeDeMedida ?? string.Empty} " : "") +
                                      i.Descricao + Environment.NewLine));

    /// <summary>O texto do modelo com as variáveis dos serviços a faturar e do tomador.</summary>
    private static string discriminacao(NotaFiscalDeServicosDTO nota, ClienteFornecedorDTO cliente, List<FaturavelGravado> faturaveis,
                                        ModeloDeDocumentoDTO modelo) {
      var texto = modelo.Texto ?? string.Empty;
      void exigeUm(string variavel, Func<FaturavelGravado, string> valor, string descricao) {
        if (!texto.Contains(variavel)) return;
        if (faturaveis.Any(f => string.IsNullOrEmpty(valor(f))))
          throw new Exception($"Para utilização do modelo {modelo.Nome} selecione apenas serviços a faturar relacionados a {descricao}!");
        if (faturaveis.Select(valor).Distinct().Count() > 1)
          throw new Exception($"Para utilização do modelo {modelo.Nome} os serviços a faturar de cada sacado devem ser de um só item ({descricao})!");
      }
      void exigeTodos(string variavel, Func<FaturavelGravado, string> valor, string descricao) {
        if (texto.Contains(variavel) && faturaveis.Any(f => string.IsNullOrEmpty(valor(f))))
          throw new Exception($"Para utilização do modelo {modelo.Nome} selecione apenas serviços a faturar que possuam o número da respectiva {descricao}!");
      }
      var taxa = cliente?.TaxaDeAdministracao ?? 0m;
      if (texto.Contains("[Percentagem Taxa De Administracao]") && taxa == 0)
        throw new Exception($"O modelo {modelo.Nome} requer que a taxa de administração seja previamente informada no cadastro do cliente!");
      exigeUm("[Nome do Departamento]", f => f.NomeDoDepartamento, "departamentos");
      exigeUm("[Nome da Unidade]", f => f.NomeDaUnidade, "unidades");
      exigeUm("[Nome do Centro de Custos]", f => f.NomeDoCentroDeCustos, "centros de custos");
      exigeTodos("[Números das Dotações Orçamentárias]", f => f.NumeroDaDotacao, "dotação orçamentária");
      exigeTodos("[Números das Notas de Empenho]", f => f.NumeroDaNotaDeEmpenho, "nota de empenho");

      var valorPecas = faturaveis.Sum(f => f.ValorMateriais ?? 0m);
      var valorServicos = faturaveis.Sum(f => f.ValorServicos ?? 0m);
      var primeiro = faturaveis.First();
      var valores = new Dictionary<string, string> {
        ["[Nome do Sacado]"] = nota.NomeDoCliente,
        ["[Valor Total]"] = faturaveis.Sum(f => f.ValorTotal).ToString("#,##0.00", ptBR),
        ["[Valor Total das Peças]"] = valorPecas.ToString("#,##0.00", ptBR),
        ["[Valor Total dos Servicos]"] = valorServicos.ToString("#,##0.00", ptBR),
        ["[Percentagem Taxa De Administracao]"] = taxa.ToString("##0.00", ptBR),
        ["[Valor Taxa De Administracao]"] = decimal.Round((valorPecas + valorServicos) * taxa / 100, 2).ToString("#,##0.00", ptBR),
        ["[Nome do Departamento]"] = primeiro.NomeDoDepartamento,
        ["[Nome da Unidade]"] = primeiro.NomeDaUnidade,
        ["[Nome do Centro de Custos]"] = primeiro.NomeDoCentroDeCustos,
        ["[Números das Ordens de Serviços]"] = string.Join(" / ", faturaveis.Select(f => f.NumeroDaOS?.ToString()).Distinct()),
        ["[Números das Dotações Orçamentárias]"] = string.Join(" / ", faturaveis.Select(f => f.NumeroDaDotacao).Where(t => !string.IsNullOrEmpty(t)).Distinct()),
        ["[Números das Notas de Empenho]"] = string.Join(" / ", faturaveis.Select(f => f.NumeroDaNotaDeEmpenho).Where(t => !string.IsNullOrEmpty(t)).Distinct()),
        ["[Número de Veículos]"] = faturaveis.Where(f => f.Origem == "Taxa de administração").Sum(f => f.Quantidade).ToString("#,##0", ptBR),
        ["[Placas dos Veículos]"] = string.Join(", ", faturaveis.Select(f => f.PlacaOuIdentificacao).Where(t => !string.IsNullOrEmpty(t)).Distinct()),
        ["[Descrição]"] = primeiro.Descricao
      };
      texto = texto.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
      foreach (var v in valores) texto = texto.Replace(v.Key, v.Value ?? string.Empty);
      return texto;
    }

    #endregion

    #region Gravação

    /// <summary>Inclui (Id 0) ou altera a nota; devolve a nota gravada.</summary>
    private static NotaFiscalDeServicosDTO salva(NotaFiscalDeServicosDTO nota) {
      nota = nota ?? throw new Exception("Informe a nota!");
      if (nota.Id == 0) {
        VerificaInclusao(nota);
        return Inclui(nota);
      }
      return altera(nota);
    }

    /// <summary>Confere, sem alterar nada, se a nota pode ser incluída: empresa, tomador, número (na emissão manual) e os
    /// serviços a faturar, que devem estar na fila e ser da empresa.</summary>
    internal static void VerificaInclusao(NotaFiscalDeServicosDTO nota) {
      var empresa = empresaEmissora(nota.IdEmpresa);
      if (Banco.ClientesFornecedores.All(c => c.Id != nota.IdCliente)) throw new Exception("Cliente da nota não encontrado!");
      if (nota.DataDeEmissao == DateTime.MinValue) throw new Exception("Informe a data de emissão da nota!");
      if (isEmissaoManual(empresa) && nota.NumeroDaNota > 0) verificaNumeroLivre(nota, null);
      var ids = nota.Itens.Where(i => i.IdFaturavel.HasValue).Select(i => i.IdFaturavel.Value).ToList();
      if (ids.Count != ids.Distinct().Count()) throw new Exception("A nota tem serviços a faturar repetidos!");
      var faturaveis = ids.Select(RotasDeFaturaveis.Busca).ToList();
      foreach (var f in faturaveis) VerificaFaturavel(f, empresa.Id);
      RotasDeFaturaveis.VerificaRetiradaDeAdiantamentos(faturaveis.Select(f => (f, f.ValorTotalAjustado)));
    }

    /// <summary>Grava a nota nova: id, número do RPS na sequência da empresa e da série, ids dos itens; os seus serviços a
    /// faturar deixam a fila (faturados com o número do RPS).</summary>
    internal static NotaFiscalDeServicosDTO Inclui(NotaFiscalDeServicosDTO nota) {
      var empresa = Banco.Empresas.First(e => e.Id == nota.IdEmpresa);
      removeTotal(nota);
      nota.Id = Banco.NovoId(Banco.NotasFiscaisDeServicos, n => n.Id);
      nota.NomeDaEmpresa = empresa.Nome;
      nota.CnpjDaEmpresaApenasNumeros = apenasNumeros(empresa.CnpjCpf);
      if (!isEmissaoManual(empresa)) {
        nota.Serie = string.IsNullOrWhiteSpace(nota.Serie) ? empresa.SerieNFServicos : nota.Serie;
        nota.NumeroDaNota = 0;
        nota.CodigoDeVerificacao = null;
      }
      nota.NumeroDoRPS = proximoRps(nota.IdEmpresa, nota.Serie);
      nota.IdFatura = null;
      nota.IdLoteDeRPS = null;
      nota.NumeroDoLoteDeRPS = null;
      nota.SituacaoDoLoteDeRPS = 0;
      nota.DataDoCancelamento = null;
      nota.ChaveDeAcesso = null;
      nota.LinkNFSe = null;
      var proximoItem = Banco.NovoId(Banco.NotasFiscaisDeServicos.SelectMany(n => n.Itens), i => i.Id);
      foreach (var i in nota.Itens) i.Id = proximoItem++;
      foreach (var r in nota.Receitas) r.IdNota = nota.Id;
      nota.Reembolsos = nota.Reembolsos ?? new List<NotaFiscalDeServicosDTO.Reembolso>();
      nota.TimeStamp = Banco.NovoTimeStamp();
      Banco.NotasFiscaisDeServicos.Add(nota);
      foreach (var item in nota.Itens.Where(i => i.IdFaturavel.HasValue)) fatura(RotasDeFaturaveis.Busca(item.IdFaturavel.Value), nota, item);
      Banco.RegistraTransacao(Objeto, nota.Id, "Inclusão",
                              $"Inclusão do RPS {nota.NumeroDoRPS} série {nota.Serie} para {nota.NomeDoCliente}: {valor(nota.ValorTotalDosServicos)}" +
                              (nota.NumeroDaNota > 0 ? $" (nota {nota.NumeroDaNota})" : ""));
      return nota;
    }

    /// <summary>Altera a nota ainda não convertida em NFS-e, não cancelada e não faturada, na versão lida; o número do RPS,
    /// a transmissão e os serviços a faturar ficam como estão.</summary>
    private static NotaFiscalDeServicosDTO altera(NotaFiscalDeServicosDTO nota) {
      var gravada = Busca(nota.Id);
      Banco.VerificaTimeStamp(gravada.TimeStamp, nota.TimeStamp);
      if (gravada.DataDoCancelamento.HasValue) throw new Exception("Operação não permitida para notas canceladas!");
      if (!string.IsNullOrWhiteSpace(gravada.CodigoDeVerificacao)) throw new Exception("A nota já foi convertida em NFS-e e não pode ser alterada!");
      if (gravada.IdFatura.HasValue) throw new Exception("A nota já foi faturada e não pode ser alterada!");
      if (nota.IdEmpresa != gravada.IdEmpresa) throw new Exception("A empresa de uma nota gravada não pode ser alterada!");
      var antes = new HashSet<int>(gravada.Itens.Where(i => i.IdFaturavel.HasValue).Select(i => i.IdFaturavel.Value));
      var depois = new HashSet<int>(nota.Itens.Where(i => i.IdFaturavel.HasValue).Select(i => i.IdFaturavel.Value));
      if (!antes.SetEquals(depois)) throw new Exception("Os serviços a faturar de uma nota gravada não podem ser alterados!");
      if (Banco.ClientesFornecedores.All(c => c.Id != nota.IdCliente)) throw new Exception("Cliente da nota não encontrado!");
      if (nota.DataDeEmissao == DateTime.MinValue) throw new Exception("Informe a data de emissão da nota!");
      var empresa = Banco.Empresas.First(e => e.Id == nota.IdEmpresa);
      var manual = isEmissaoManual(empresa);
      if (manual && nota.NumeroDaNota > 0) verificaNumeroLivre(nota, gravada.Id);

      removeTotal(nota);
      nota.NomeDaEmpresa = gravada.NomeDaEmpresa;
      nota.CnpjDaEmpresaApenasNumeros = gravada.CnpjDaEmpresaApenasNumeros;
      nota.NumeroDoRPS = nota.Serie == gravada.Serie ? gravada.NumeroDoRPS : proximoRps(nota.IdEmpresa, nota.Serie);
      if (!manual) {
        nota.NumeroDaNota = gravada.NumeroDaNota;
        nota.CodigoDeVerificacao = gravada.CodigoDeVerificacao;
      }
      nota.IdFatura = gravada.IdFatura;
      nota.IdLoteDeRPS = gravada.IdLoteDeRPS;
      nota.NumeroDoLoteDeRPS = gravada.NumeroDoLoteDeRPS;
      nota.SituacaoDoLoteDeRPS = gravada.SituacaoDoLoteDeRPS;
      nota.DataDoCancelamento = gravada.DataDoCancelamento;
      nota.ChaveDeAcesso = gravada.ChaveDeAcesso;
      nota.LinkNFSe = gravada.LinkNFSe;
      var proximoItem = Banco.NovoId(Banco.NotasFiscaisDeServicos.SelectMany(n => n.Itens), i => i.Id);
      foreach (var i in nota.Itens) {
        var anterior = gravada.Itens.FirstOrDefault(x => x.IdFaturavel.HasValue && x.IdFaturavel == i.IdFaturavel) ??
                       gravada.Itens.FirstOrDefault(x => x.Id == i.Id && i.Id > 0);
        i.Id = anterior?.Id ?? proximoItem++;
      }
      foreach (var r in nota.Receitas) r.IdNota = nota.Id;
      nota.Reembolsos = nota.Reembolsos ?? new List<NotaFiscalDeServicosDTO.Reembolso>();
      nota.TimeStamp = Banco.NovoTimeStamp();
      Banco.NotasFiscaisDeServicos[Banco.NotasFiscaisDeServicos.IndexOf(gravada)] = nota;
      if (nota.NumeroDoRPS != gravada.NumeroDoRPS || nota.Serie != gravada.Serie)
        foreach (var item in nota.Itens.Where(i => i.IdFaturavel.HasValue)) fatura(RotasDeFaturaveis.Busca(item.IdFaturavel.Value), nota, item);
      Banco.RegistraTransacao(Objeto, nota.Id, "Alteração",
                              $"Alteração do RPS {nota.NumeroDoRPS} série {nota.Serie} para {nota.NomeDoCliente}: " +
                              $"{valor(gravada.ValorTotalDosServicos)} para {valor(nota.ValorTotalDosServicos)}");
      return nota;
    }

    /// <summary>O serviço a faturar só entra numa nota da sua empresa, se ainda está na fila e não foi cancelado nem compensado.</summary>
    internal static void VerificaFaturavel(FaturavelGravado f, int idEmpresa) {
      if (f.IdEmpresa != idEmpresa) throw new Exception($"O serviço a faturar {f.Id} é de outra empresa!");
      if (f.IsFaturado) throw new Exception($"O serviço a faturar {f.Id} já foi faturado!");
      if (f.Situacao == "Cancelado") throw new Exception($"O serviço a faturar {f.Id} está cancelado!");
      if (f.Situacao == "Compensado") throw new Exception($"O serviço a faturar {f.Id} foi compensado com faturamento antecipado!");
    }

    /// <summary>O serviço a faturar deixa a fila: faturado com o número do RPS, ligado ao item da nota.</summary>
    private static void fatura(FaturavelGravado f, NotaFiscalDeServicosDTO nota, NotaFiscalDeServicosDTO.Item item) {
      var situacao = f.Situacao;
      f.Situacao = "Faturado";
      f.NumeroDaNotaFiscal = nota.NumeroDoRPS?.ToString();
      f.DataDeEmissaoNFSe = nota.DataDeEmissao;
      f.IdItemDeNotaFiscal = item.Id;
      f.TimeStamp = Banco.NovoTimeStamp();
      RotasDeFaturaveis.AtualizaParcelaDoContrato(f);
      var parcela = f.Origem == "Contrato de serviços"
        ? Banco.Contratos.FirstOrDefault(c => c.Id == f.IdContrato)?.Itens.SelectMany(i => i.Parcelas).FirstOrDefault(x => x.Id == f.IdOrigem)
        : null;
      if (parcela != null) parcela.NumeroDaNotaFiscal = nota.NumeroDoRPS;
      Banco.RegistraTransacao(RotasDeFaturaveis.Objeto, f.Id, "Faturamento",
                              (situacao == "Faturado" ? "Faturado" : $"Situação alterada de {situacao} para Faturado") +
                              $": RPS {nota.NumeroDoRPS} série {nota.Serie} (nota {nota.Id})");
    }

    private static bool isEmissaoManual(EmpresaDTO empresa) => MunicipioNFSeVO.Municipio(empresa.MunicipioNFSe)?.Plataforma == null;

    private static void verificaNumeroLivre(NotaFiscalDeServicosDTO nota, int? idDaPropria) {
      if (Banco.NotasFiscaisDeServicos.Any(n => n.Id != idDaPropria && n.IdEmpresa == nota.IdEmpresa && n.Serie == nota.Serie &&
                                                n.NumeroDaNota == nota.NumeroDaNota))
        throw new Exception($"Já existe a nota {nota.NumeroDaNota} na série {nota.Serie}!");
    }

    private static int proximoRps(int idEmpresa, string serie) =>
      Banco.NotasFiscaisDeServicos.Where(n => n.IdEmpresa == idEmpresa && n.Serie == serie).Select(n => n.NumeroDoRPS ?? 0).DefaultIfEmpty(0).Max() + 1;

    private static void removeTotal(NotaFiscalDeServicosDTO nota) {
      nota.Impostos = new BindingList<NotaFiscalDeServicosDTO.Imposto>((nota.Impostos ?? new BindingList<NotaFiscalDeServicosDTO.Imposto>())
                                                                         .Where(i => !i.IsTotal).ToList());
      nota.Itens = nota.Itens ?? new List<NotaFiscalDeServicosDTO.Item>();
      nota.Receitas = nota.Receitas ?? new BindingList<NotaFiscalDeServicosDTO.Receita>();
    }

    internal static string valor(decimal v) => v.ToString("C2", ptBR);

    #endregion

    #region Lotes de RPS

    /// <summary>Os lotes de RPS da carga inicial, refeitos a partir das notas que os citam (um por empresa, série e número de
    /// lote, na ordem do envio), com ids do servidor que passam às notas.</summary>
    internal static List<LoteDeRPSDTO> LotesDasNotasCarregadas(List<NotaFiscalDeServicosDTO> notas) {
      var lotes = new List<LoteDeRPSDTO>();
      var grupos = (notas ?? new List<NotaFiscalDeServicosDTO>())
        .Where(n => n.IdLoteDeRPS > 0 || n.NumeroDoLoteDeRPS > 0)
        .GroupBy(n => (n.IdEmpresa, n.Serie, Numero: n.NumeroDoLoteDeRPS > 0 ? n.NumeroDoLoteDeRPS.Value : n.IdLoteDeRPS.Value))
        .OrderBy(g => g.Min(n => n.DataDeEmissao)).ThenBy(g => g.Key.IdEmpresa).ThenBy(g => g.Key.Numero);
      foreach (var g in grupos) {
        var situacoes = g.Select(n => n.SituacaoDoLoteDeRPS).Where(s => s > 0).ToList();
        var situacao = situacoes.Contains(SituacaoNFSeEnum.ProcessadoComErro) ? SituacaoNFSeEnum.ProcessadoComErro
                     : situacoes.Any(s => s >= SituacaoNFSeEnum.ProcessadoComSucesso) ? SituacaoNFSeEnum.ProcessadoComSucesso
                     : situacoes.DefaultIfEmpty(SituacaoNFSeEnum.NaoRecebido).Max();
        var lote = new LoteDeRPSDTO {
          Id = lotes.Count + 1,
          NumeroDoLote = g.Key.Numero,
          IdEmpresa = g.Key.IdEmpresa,
          NomeDaEmpresa = Banco.Empresas?.FirstOrDefault(e => e.Id == g.Key.IdEmpresa)?.Nome ?? g.First().NomeDaEmpresa,
          Serie = g.Key.Serie,
          Situacao = situacao,
          DescricaoDaSituacao = DescricaoDaSituacao(situacao),
          DataDeEnvio = g.Min(n => n.DataDeEmissao).Date
        };
        foreach (var n in g.OrderBy(n => n.NumeroDoRPS)) {
          n.IdLoteDeRPS = lote.Id;
          n.NumeroDoLoteDeRPS = lote.NumeroDoLote;
          lote.Notas.Add(resumoParaLote(n));
        }
        lotes.Add(lote);
      }
      return lotes;
    }

    /// <summary>A descrição de uma situação de lote de RPS (Constants.SituacaoNFSeEnum).</summary>
    internal static string DescricaoDaSituacao(int situacao) {
      switch (situacao) {
        case SituacaoNFSeEnum.NaoRecebido: return "Não recebido";
        case SituacaoNFSeEnum.NaoProcessado: return "Não processado";
        case SituacaoNFSeEnum.ProcessadoComErro: return "Processado com erro";
        case SituacaoNFSeEnum.ProcessadoComSucesso: return "Processado com sucesso";
        case SituacaoNFSeEnum.ProcessandoCancelamento: return "Processando cancelamento";
        default: return "Situação desconhecida";
      }
    }

    /// <summary>Os lotes da empresa, do mais recente ao mais antigo; cada nota que ainda pertence ao lote vem como está agora,
    /// as que foram reenviadas em outro lote, como estavam neste.</summary>
    private static List<LoteDeRPSDTO> lotesDaEmpresa(int idEmpresa) {
      if (Banco.Empresas.All(e => e.Id != idEmpresa)) throw new Exception("Empresa não encontrada!");
      return Banco.LotesDeRPS.Where(l => l.IdEmpresa == idEmpresa)
                             .OrderByDescending(l => l.DataDeEnvio).ThenByDescending(l => l.Id)
                             .Select(l => {
                               var lote = Banco.Copia<LoteDeRPSDTO>(l);
                               lote.Notas = l.Notas.Select(n => {
                                 var gravada = Banco.NotasFiscaisDeServicos.FirstOrDefault(x => x.Id == n.Id);
                                 return gravada != null && gravada.IdLoteDeRPS == l.Id ? resumoParaLote(gravada) : Banco.Copia<NotaFiscalDeServicosDTO>(n);
                               }).ToList();
                               return lote;
                             }).ToList();
    }

    /// <summary>
    /// Registra o lote enviado à prefeitura e o resultado que ela deu: protocolo, situação, mensagens de retorno e, por nota,
    /// o lote (id, número e situação) e, na nota convertida em NFS-e, o número, o código de verificação, o link e a chave de
    /// acesso. Um lote novo recebe id e data de envio; <paramref name="atualiza"/> aceita também o lote já registrado (o mesmo
    /// id, ou a mesma empresa, série e número, com as mesmas notas), cujo resultado é substituído. As notas devem ser da empresa
    /// do lote, não canceladas (no lote já registrado, a nota cancelada depois fica como está) e estar na versão lida; a nota que
    /// já foi convertida em NFS-e em outro lote fica com aquele, e o lote registrado guarda dela o que tinha.
    /// </summary>
    internal static LoteDeRPSDTO RegistraLote(LoteDeRPSDTO lote, bool atualiza) {
      lote = lote ?? throw new Exception("Informe o lote de RPS!");
      if (lote.NumeroDoLote <= 0) throw new Exception("Número do lote de RPS inválido!");
      var empresa = Banco.Empresas.FirstOrDefault(e => e.Id == lote.IdEmpresa) ?? throw new Exception("Empresa do lote de RPS não encontrada!");
      if (lote.Situacao < SituacaoNFSeEnum.NaoRecebido || lote.Situacao > SituacaoNFSeEnum.ProcessadoComSucesso)
        throw new Exception($"Situação do lote de RPS {lote.NumeroDoLote} inválida: {lote.Situacao}!");
      var recebidas = lote.Notas ?? new List<NotaFiscalDeServicosDTO>();
      if (recebidas.Count == 0 || recebidas.Any(n => n == null)) throw new Exception($"O lote de RPS {lote.NumeroDoLote} não contém notas!");
      if (recebidas.Select(n => n.Id).Distinct().Count() != recebidas.Count) throw new Exception($"O lote de RPS {lote.NumeroDoLote} contém notas repetidas!");
      var notas = recebidas.Select(n => (recebida: n, gravada: Busca(n.Id))).ToList();
      foreach (var (_, gravada) in notas)
        if (gravada.IdEmpresa != empresa.Id) throw new Exception($"O RPS {gravada.NumeroDoRPS} série {gravada.Serie} não é da empresa do lote!");

      var serie = string.IsNullOrWhiteSpace(lote.Serie) ? serieDoLote(empresa, notas.Select(n => n.gravada)) : lote.Serie.Trim();
      LoteDeRPSDTO existente;
      if (lote.Id > 0) {
        existente = Banco.LotesDeRPS.FirstOrDefault(l => l.Id == lote.Id) ?? throw new Exception($"Lote de RPS {lote.Id} não encontrado!");
        if (existente.IdEmpresa != empresa.Id || existente.NumeroDoLote != lote.NumeroDoLote)
          throw new Exception("A empresa e o número de um lote de RPS registrado não podem ser alterados!");
        serie = existente.Serie;
      } else {
        existente = Banco.LotesDeRPS.FirstOrDefault(l => l.IdEmpresa == empresa.Id && l.Serie == serie && l.NumeroDoLote == lote.NumeroDoLote);
      }
      if (existente != null) {
        if (!atualiza) throw new Exception($"O lote de RPS {lote.NumeroDoLote} da série {serie} já foi registrado!");
        if (!new HashSet<int>(existente.Notas.Select(n => n.Id)).SetEquals(notas.Select(n => n.gravada.Id)))
          throw new Exception($"As notas do lote de RPS {lote.NumeroDoLote} já registrado não podem ser alteradas!");
      }
      foreach (var (recebida, gravada) in notas) {
        Banco.VerificaTimeStamp(gravada.TimeStamp, recebida.TimeStamp);
        if (gravada.DataDoCancelamento.HasValue && existente == null) throw new Exception("Operação não permitida para notas canceladas!");
      }

      var gravado = existente ?? new LoteDeRPSDTO {
        Id = Banco.NovoId(Banco.LotesDeRPS, l => l.Id),
        IdEmpresa = empresa.Id,
        NumeroDoLote = lote.NumeroDoLote,
        Serie = serie,
        DataDeEnvio = lote.DataDeEnvio ?? DateTime.Now
      };
      gravado.NomeDaEmpresa = empresa.Nome;
      gravado.Situacao = lote.Situacao;
      gravado.DescricaoDaSituacao = string.IsNullOrWhiteSpace(lote.DescricaoDaSituacao) ? DescricaoDaSituacao(lote.Situacao) : lote.DescricaoDaSituacao.Trim();
      if (!string.IsNullOrWhiteSpace(lote.Protocolo)) gravado.Protocolo = lote.Protocolo.Trim();
      gravado.Mensagens = (lote.Mensagens ?? new List<MensagemDeRetornoNfeDTO>()).Where(m => m != null).ToList();

      var protocolo = string.IsNullOrWhiteSpace(gravado.Protocolo) ? "" : $", protocolo {gravado.Protocolo}";
      foreach (var (recebida, gravada) in notas) {
        if (convertida(gravada) && gravada.NumeroDoLoteDeRPS != gravado.NumeroDoLote) continue;
        if (gravada.DataDoCancelamento.HasValue || gravada.SituacaoDoLoteDeRPS == SituacaoNFSeEnum.ProcessandoCancelamento) continue;
        var emitida = convertida(recebida);
        gravada.IdLoteDeRPS = gravado.Id;
        gravada.NumeroDoLoteDeRPS = gravado.NumeroDoLote;
        gravada.SituacaoDoLoteDeRPS = emitida ? SituacaoNFSeEnum.ProcessadoComSucesso : gravado.Situacao;
        if (emitida) {
          gravada.NumeroDaNota = recebida.NumeroDaNota;
          gravada.CodigoDeVerificacao = recebida.CodigoDeVerificacao.Trim();
          if (!string.IsNullOrWhiteSpace(recebida.LinkNFSe)) gravada.LinkNFSe = recebida.LinkNFSe;
          if (!string.IsNullOrWhiteSpace(recebida.ChaveDeAcesso)) gravada.ChaveDeAcesso = recebida.ChaveDeAcesso;
        }
        gravada.TimeStamp = Banco.NovoTimeStamp();
        Banco.RegistraTransacao(Objeto, gravada.Id, "Transmissão",
                                $"RPS {gravada.NumeroDoRPS} série {gravada.Serie} registrado no lote {gravado.NumeroDoLote}{protocolo}: " +
                                gravado.DescricaoDaSituacao.ToLower() +
                                (emitida ? $", NFS-e {gravada.NumeroDaNota}" : "") +
                                (gravado.Mensagens.Count > 0 ? $" ({gravado.Mensagens.Count} mensagem(ns) de retorno)" : ""));
      }
      gravado.Notas = notas.Select(n => (n.gravada.IdLoteDeRPS != gravado.Id ? existente?.Notas.FirstOrDefault(x => x.Id == n.gravada.Id) : null) ??
                                        resumoParaLote(n.gravada)).ToList();
      if (existente == null) Banco.LotesDeRPS.Add(gravado);
      return gravado;
    }

    /// <summary>A série do lote: a das notas no GIF, que numera os lotes por série, senão a série de NFS-e da empresa.</summary>
    private static string serieDoLote(EmpresaDTO empresa, IEnumerable<NotaFiscalDeServicosDTO> notas) {
      var series = notas.Select(n => n.Serie).Distinct().ToList();
      var plataforma = MunicipioNFSeVO.Municipio(empresa.MunicipioNFSe)?.Plataforma;
      return plataforma == PlataformaNFSeVO.Gif && series.Count == 1 ? series[0] : empresa.SerieNFServicos;
    }

    /// <summary>O que o lote guarda de cada nota: identificação, tomador, valores e o resultado da transmissão.</summary>
    private static NotaFiscalDeServicosDTO resumoParaLote(NotaFiscalDeServicosDTO n) => new NotaFiscalDeServicosDTO {
      Id = n.Id, IdEmpresa = n.IdEmpresa, NomeDaEmpresa = n.NomeDaEmpresa, NumeroDoRPS = n.NumeroDoRPS, Serie = n.Serie,
      NumeroDaNota = n.NumeroDaNota, CodigoDeVerificacao = n.CodigoDeVerificacao, ChaveDeAcesso = n.ChaveDeAcesso, LinkNFSe = n.LinkNFSe,
      IdCliente = n.IdCliente, NomeDoCliente = n.NomeDoCliente, DataDeEmissao = n.DataDeEmissao, DataDoCancelamento = n.DataDoCancelamento,
      IdLoteDeRPS = n.IdLoteDeRPS, NumeroDoLoteDeRPS = n.NumeroDoLoteDeRPS, SituacaoDoLoteDeRPS = n.SituacaoDoLoteDeRPS,
      ValorTotalDosServicos = n.ValorTotalDosServicos, ValorTotalLiquido = n.ValorTotalLiquido
    };

    /// <summary>Convertida em NFS-e: tem número e código de verificação.</summary>
    private static bool convertida(NotaFiscalDeServicosDTO n) => n.NumeroDaNota > 0 && !string.IsNullOrWhiteSpace(n.CodigoDeVerificacao);

    #endregion

    #region Cancelamento

    /// <summary>
    /// Confere, sem alterar nada, se a nota pode ser cancelada: não cancelada, convertida em NFS-e quando a empresa emite por
    /// uma plataforma (o cancelamento passa pela prefeitura) e sem recebimentos na sua fatura (que o cancelamento exclui).
    /// </summary>
    private static void verificaCancelamento(NotaFiscalDeServicosDTO nota) {
      if (nota.DataDoCancelamento.HasValue) throw new Exception($"A nota {numero(nota)} já está cancelada desde {nota.DataDoCancelamento:dd/MM/yyyy}!");
      var empresa = Banco.Empresas.FirstOrDefault(e => e.Id == nota.IdEmpresa) ?? throw new Exception("Empresa da nota não encontrada!");
      if (!isEmissaoManual(empresa) && !convertida(nota))
        throw new Exception($"O RPS {nota.NumeroDoRPS} ainda não foi convertido em NFS-e e não pode ser cancelado na prefeitura!");
      foreach (var fatura in faturasDa(nota)) {
        var recebido = fatura.ContasAReceber.Where(c => c.SaldoAReceber < c.Valor).Sum(c => c.Valor - c.SaldoAReceber);
        if (recebido > 0)
          throw new Exception($"A fatura {fatura.Id} da nota {numero(nota)} possui recebimentos ({valor(recebido)})! Estorne-os antes de cancelar a nota.");
      }
    }

    /// <summary>
    /// O cancelamento no sistema, depois do cancelamento na prefeitura (que a nota de plataforma deve ter: situação
    /// "processando cancelamento"): a data do cancelamento, a exclusão da fatura da nota e das suas contas a receber e a volta
    /// dos seus serviços a faturar à fila, com faturamento autorizado.
    /// </summary>
    private static object cancela(int id) {
      var nota = Busca(id);
      verificaCancelamento(nota);
      var empresa = Banco.Empresas.First(e => e.Id == nota.IdEmpresa);
      if (!isEmissaoManual(empresa) && nota.SituacaoDoLoteDeRPS != SituacaoNFSeEnum.ProcessandoCancelamento)
        throw new Exception($"A NFS-e {nota.NumeroDaNota} ainda não foi cancelada na prefeitura!");

      foreach (var fatura in faturasDa(nota)) {
        Banco.Faturas.Remove(fatura);
        var contas = fatura.ContasAReceber.Select(c => string.IsNullOrEmpty(c.Documento) ? c.Id.ToString() : c.Documento).ToList();
        Banco.RegistraTransacao(Objeto, nota.Id, "Cancelamento",
                                $"Fatura {fatura.Id} ({valor(fatura.Valor)}) excluída com {contas.Count} conta(s) a receber" +
                                (contas.Count > 0 ? $": {string.Join(", ", contas)}" : ""));
      }
      var devolvidos = new List<int>();
      foreach (var item in nota.Itens.Where(i => i.IdFaturavel.HasValue)) {
        var f = Banco.Faturaveis.FirstOrDefault(x => x.Id == item.IdFaturavel.Value);
        if (f == null || f.IdItemDeNotaFiscal != item.Id) continue;
        devolveAFila(f, nota);
        devolvidos.Add(f.Id);
      }
      nota.DataDoCancelamento = DateTime.Today;
      nota.IdFatura = null;
      nota.TimeStamp = Banco.NovoTimeStamp();
      Banco.RegistraTransacao(Objeto, nota.Id, "Cancelamento",
                              $"Nota {numero(nota)} cancelada em {nota.DataDoCancelamento:dd/MM/yyyy}" +
                              (devolvidos.Count > 0 ? $"; serviço(s) a faturar {string.Join(", ", devolvidos)} de volta à fila com faturamento autorizado" : ""));
      return null;
    }

    /// <summary>As faturas da nota: a que ela cita e as que têm a nota por origem.</summary>
    private static List<FaturaGravada> faturasDa(NotaFiscalDeServicosDTO nota) =>
      Banco.Faturas.Where(f => f.Id == nota.IdFatura || (f.Origem == OrigemDaFatura && f.IdOrigem == nota.Id)).ToList();

    /// <summary>O serviço a faturar volta à fila, com faturamento autorizado, sem o número da nota; a parcela do contrato também.</summary>
    private static void devolveAFila(FaturavelGravado f, NotaFiscalDeServicosDTO nota) {
      var situacao = f.Situacao;
      f.Situacao = "Faturamento autorizado";
      f.NumeroDaNotaFiscal = null;
      f.DataDeEmissaoNFSe = null;
      f.IdItemDeNotaFiscal = null;
      f.TimeStamp = Banco.NovoTimeStamp();
      RotasDeFaturaveis.AtualizaParcelaDoContrato(f);
      var parcela = f.Origem == "Contrato de serviços"
        ? Banco.Contratos.FirstOrDefault(c => c.Id == f.IdContrato)?.Itens.SelectMany(i => i.Parcelas).FirstOrDefault(x => x.Id == f.IdOrigem)
        : null;
      if (parcela != null) parcela.NumeroDaNotaFiscal = null;
      Banco.RegistraTransacao(RotasDeFaturaveis.Objeto, f.Id, "Cancelamento",
                              $"Situação alterada de {situacao} para Faturamento autorizado: cancelamento da nota {numero(nota)} (nota {nota.Id})");
    }

    /// <summary>"123" para a NFS-e, "RPS 45" enquanto não convertido.</summary>
    internal static string numero(NotaFiscalDeServicosDTO n) => n.NumeroDaNota > 0 ? n.NumeroDaNota.ToString() : $"RPS {n.NumeroDoRPS}";

    #endregion
  }
}
