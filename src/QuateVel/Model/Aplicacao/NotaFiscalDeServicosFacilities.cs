using System;
using Constants.VO;
using Facilities.Caches;

namespace QuateVel.Model.Aplicacao {
  /// <summary>Regras de NFS-e que dependem da plataforma da prefeitura.</summary>
  public class NotaFiscalDeServicosFacilities {
    private const string parametroDoEndereco = "ENDERECO_VISUALIZACAO_NFSE";

    /// <summary>O formato (string.Format) do endereço de validação de uma nota na plataforma, sobre o endereço do parâmetro
    /// ENDERECO_VISUALIZACAO_NFSE. Os marcadores são os mesmos da consulta de uma nota:
    /// Curitiba {0} CNPJ do prestador (só números), {1} número da nota, {2} código de verificação;
    /// Elotech os mesmos e {3} a data de emissão (yyyy-MM-dd); Sonner e Betha {0} código de verificação; Gif {0} chave de acesso.
    /// IPM publica o link de cada nota (LinkNFSe): devolve "{0}". Plataforma nula: exceção.</summary>
    public string MontaUrlDeValidacao(PlataformaNFSeVO plataforma) {
      if (plataforma == null)
        throw new Exception("Município de emissão da NFS-e não definido no cadastro da empresa!");

      // IPM returns its own link, so the address parameter is never read and may be unset.
      if (plataforma == PlataformaNFSeVO.Ipm)
        return "{0}";

      // The result is used as a string.Format format. Braces in the parameter are doubled so they
      // don't become placeholders or throw a FormatException.
      var baseDoEndereco = escapa(urlBase());

      if (plataforma == PlataformaNFSeVO.Curitiba)
        return baseDoEndereco + "?doc={0}&num={1}&cod={2}";
      if (plataforma == PlataformaNFSeVO.Elotech)
        return baseDoEndereco + "?cpfCnpjPrestador={0}&numeroNFSe={1}&codigoAutenticidade={2}&dataEmissao={3}";
      if (plataforma == PlataformaNFSeVO.Sonner)
        return baseDoEndereco + "/{0}";
      if (plataforma == PlataformaNFSeVO.Gif)
        return baseDoEndereco + "?chave={0}";
      if (plataforma == PlataformaNFSeVO.BethaSistemas)
        return baseDoEndereco + "?codigoVerificacao={0}";

      throw new Exception("Plataforma de NFS-e sem endereço de validação: " + plataforma.Nome + "!");
    }

    private static string urlBase() {
      // A missing parameter yields null, which is then rejected by the blank check below.
      var url = Cache.ParametroDeSistemaCache.ValorDeParametro(parametroDoEndereco)?.Trim();
      if (string.IsNullOrWhiteSpace(url))
        throw new Exception("Endereço de validação da nota fiscal de serviços não parametrizado!");
      // A trailing '/' or '?' is removed so the suffixes appended above don't double it. For
      // example, "base/?" becomes "base".
      return url.TrimEnd('/', '?');
    }

    private static string escapa(string texto) => texto.Replace("{", "{{").Replace("}", "}}");
  }
}
