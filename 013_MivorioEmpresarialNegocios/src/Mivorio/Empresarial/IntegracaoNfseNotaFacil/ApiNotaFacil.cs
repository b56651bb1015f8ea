/*
 * Wraps the NFS-e service's REST API in one blocking method per operation: cities, companies,
 * certificates, and notes (register, change, issue, fetch, cancel, delete). Every public method
 * goes through Enviar, which builds the URL, adds the consumer-id header and JSON body, and maps
 * the reply onto a result type. HTTP failures do not throw; instead a per-method callback writes
 * the 2xx outcome onto the result, so callers must check Sucesso (or Status for certificate
 * deletion). The entity types below are the JSON request and reply shapes; null properties are
 * sent as JSON null because no serializer settings are passed.
 */
using System;
using System.Net.Http;
using System.Text;
using Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades;
using Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.Certificado;
using Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.Cidade;
using Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.Empresa;
using Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.NotaFiscal;
using Newtonsoft.Json;

namespace Mivorio.Empresarial.IntegracaoNfseNotaFacil.Api
{
    /// <summary>
    /// Client of the Nota Fácil NFS-e API. The company registered at the service is named by its
    /// consumer id in the "consumer-id" header; Sucesso of every reply is whether the call answered 2xx.
    /// </summary>
    public class ApiNotaFacil
    {
        private readonly string _urlBase;
        /// <summary>
        /// Consumer id used only by CadastrarEmpresa; every other method sends the idEmpresa its
        /// caller passes.
        /// </summary>
        private readonly string _idEmpresa;

        public ApiNotaFacil(string urlBase, string idEmpresa)
        {
            _urlBase = urlBase;
            _idEmpresa = idEmpresa;
        }

        /// <summary>
        /// A null municipality code is sent as an empty "ibge=" value rather than failing; the code
        /// is URL-escaped before it is appended.
        /// </summary>
        public CidadeRetorno ObterDadosCidade(string codigoMunicipio, string idEmpresa)
            => Enviar<CidadeRetorno>(HttpMethod.Get, "cidades?ibge=" + Uri.EscapeDataString(codigoMunicipio ?? string.Empty), null, idEmpresa, (r, s) => r.Sucesso = s);

        /// <summary>
        /// The only call that uses the constructor's company id, which may be empty; in that case
        /// Enviar sends no consumer-id header.
        /// </summary>
        public EmpresaRetorno CadastrarEmpresa(EmpresaEnvio empresa)
            => Enviar<EmpresaRetorno>(HttpMethod.Post, "empresas", empresa, _idEmpresa, (r, s) => r.Sucesso = s);

        /// <summary>
        /// The code is concatenated as a nullable int, so a null codigoEmpresa yields the path
        /// "empresas/".
        /// </summary>
        public EmpresaRetorno AtualizarEmpresa(EmpresaEnvio empresa, int? codigoEmpresa, string idEmpresa)
            => Enviar<EmpresaRetorno>(HttpMethod.Put, "empresas/" + codigoEmpresa, empresa, idEmpresa, (r, s) => r.Sucesso = s);

        public CertificadoRetorno CadastrarCertificado(CertificadoEnvio certificado, string idEmpresa)
            => Enviar<CertificadoRetorno>(HttpMethod.Post, "certificados", certificado, idEmpresa, (r, s) => r.Sucesso = s);

        /// <summary>
        /// The callback keeps any Status the service returned and only fills it from the HTTP
        /// outcome when the reply had none: "true" on 2xx and "false" otherwise.
        /// </summary>
        public CertificadoDeleteRetorno DeletarCertificado(int codigoCertificado, string idEmpresa)
            => Enviar<CertificadoDeleteRetorno>(HttpMethod.Delete, "certificados/" + codigoCertificado, null, idEmpresa, (r, s) => r.Status = r.Status ?? (s ? "true" : "false"));

        public NotaFiscalRetorno CadastrarNota(NotaFiscalEnvio nota, string idEmpresa)
            => Enviar<NotaFiscalRetorno>(HttpMethod.Post, "nfse", nota, idEmpresa, (r, s) => r.Sucesso = s);

        public NotaFiscalRetorno AtualizarNotaFiscal(NotaFiscalEnvio nota, int codigoLancamentoNotaFacil, string idEmpresa)
            => Enviar<NotaFiscalRetorno>(HttpMethod.Put, "nfse/" + codigoLancamentoNotaFacil, nota, idEmpresa, (r, s) => r.Sucesso = s);

        /// <summary>
        /// Issue, cancel and delete take the notes by the service's ids; issue and cancel send them
        /// as strings in the request body, while fetch and delete put a single int in the path.
        /// </summary>
        public NotaFiscalRetorno EmitirNota(NotaFiscalEmissao emissao, string idEmpresa)
            => Enviar<NotaFiscalRetorno>(HttpMethod.Post, "nfse/emitir", emissao, idEmpresa, (r, s) => r.Sucesso = s);

        /// <summary>
        /// GET, so no body is sent; the reply type differs from the one register and change return.
        /// </summary>
        public NotaFiscalEmissaoRetorno BuscarNotaPorId(int codigoLancamentoNotaFacil, string idEmpresa)
            => Enviar<NotaFiscalEmissaoRetorno>(HttpMethod.Get, "nfse/" + codigoLancamentoNotaFacil, null, idEmpresa, (r, s) => r.Sucesso = s);

        public NotaFiscalCancelamentoRetorno CancelarNota(NotaFiscalCancelamento cancelamento, string idEmpresa)
            => Enviar<NotaFiscalCancelamentoRetorno>(HttpMethod.Post, "nfse/cancelar", cancelamento, idEmpresa, (r, s) => r.Sucesso = s);

        /// <summary>
        /// DELETE with no body; the outcome is in Sucesso, and any text the service sends back is
        /// in DeleteRetorno.
        /// </summary>
        public NotaFiscalDeleteRetorno DeletarNotaFiscal(int codigoLancamentoNotaFacil, string idEmpresa)
            => Enviar<NotaFiscalDeleteRetorno>(HttpMethod.Delete, "nfse/" + codigoLancamentoNotaFacil, null, idEmpresa, (r, s) => r.Sucesso = s);

        /// <summary>
        /// T must be a class with a parameterless constructor so a blank result can stand in when
        /// the body is missing or unreadable. marcarSucesso runs last, after deserialization, so it
        /// overrides whatever the JSON held for the success field.
        /// </summary>
        private T Enviar<T>(HttpMethod metodo, string recurso, object corpo, string idEmpresa, Action<T, bool> marcarSucesso) where T : class, new()
        {
            // A new client and request are built and disposed per call; nothing is shared between
            // calls, so calls need no particular order.
            using (var cliente = new HttpClient())
            using (var requisicao = new HttpRequestMessage(metodo, _urlBase.TrimEnd('/') + "/" + recurso))
            {
                // A null or empty id omits the header entirely instead of sending it with an empty
                // value.
                if (!string.IsNullOrEmpty(idEmpresa))
                    requisicao.Headers.Add("consumer-id", idEmpresa);
                // GET and DELETE callers pass null here, so those requests carry no content or
                // content type.
                if (corpo != null)
                    requisicao.Content = new StringContent(JsonConvert.SerializeObject(corpo), Encoding.UTF8, "application/json");
                // Blocks on the send; connection errors and timeouts surface as exceptions thrown
                // from .Result, not as Sucesso false.
                using (var resposta = cliente.SendAsync(requisicao).Result)
                {
                    var conteudo = resposta.Content.ReadAsStringAsync().Result;
                    T retorno;
                    try
                    {
                        // A body that deserializes to null, such as the literal "null", is
                        // replaced by a blank T, so callers never get a null result.
                        retorno = JsonConvert.DeserializeObject<T>(conteudo) ?? new T();
                    }
                    catch (JsonException)
                    {
                        // An unparsable body on a 2xx reply is treated as an error and thrown with
                        // the raw text; on an error reply it is tolerated.
                        if (resposta.IsSuccessStatusCode)
                            throw new ApiNotaFacilExcecao(conteudo);
                        // Example: a 500 with an HTML page gives a blank T whose success flag is
                        // then set to false, with Mensagem and the data left null.
                        retorno = new T();
                    }
                    // The second argument is purely the 2xx check; for example, a 404 with JSON
                    // {"sucesso": true} still ends with Sucesso false.
                    marcarSucesso(retorno, resposta.IsSuccessStatusCode);
                    return retorno;
                }
            }
        }
    }
}

namespace Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades
{
    /// <summary>
    /// An error the NFS-e service reported, with its message.
    /// </summary>
    public class ApiNotaFacilExcecao : Exception
    {
        public ApiNotaFacilExcecao(string mensagem) : base(mensagem)
        {
        }
    }

    /// <summary>
    /// The service taker (customer) of a note. TipoCliente is "PF" or "PJ".
    /// </summary>
    public class Cliente
    {
        public string TipoCliente { get; set; }
        public string NomeRazaoSocial { get; set; }
        public string NomeFantasia { get; set; }
        public string CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
        public string Email { get; set; }
        public Endereco Endereco { get; set; }
        public Telefone Telefone { get; set; }
    }
}

namespace Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.Cidade
{
    using System.Collections.Generic;

    public class CidadeRetorno
    {
        /// <summary>
        /// Always overwritten from the HTTP status by ApiNotaFacil after deserialization.
        /// </summary>
        public bool Sucesso { get; set; }
        public string Mensagem { get; set; }
        /// <summary>
        /// Null when the reply omits it or could not be parsed.
        /// </summary>
        public List<DadosCidade> DadosCidade { get; set; }
    }

    /// <summary>
    /// A city as the service knows it: its own id and the phone area code.
    /// </summary>
    public class DadosCidade
    {
        /// <summary>
        /// A long, the same type as NotaFiscalEnvio.CodigoCidade.
        /// </summary>
        public long Id { get; set; }
        public string Ddd { get; set; }
    }
}

namespace Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.Empresa
{
    public class EmpresaRetorno
    {
        public bool Sucesso { get; set; }
        public string Mensagem { get; set; }
        public EmpresaDadosRetorno DadosRetorno { get; set; }
    }

    /// <summary>
    /// CodigoEmpresa is the consumer id the service gives the company; Id its number.
    /// </summary>
    public class EmpresaDadosRetorno
    {
        /// <summary>
        /// EmpresaDadosRetorno.Id is an int, while AtualizarEmpresa takes an int? code in the path.
        /// </summary>
        public int Id { get; set; }
        public string CodigoEmpresa { get; set; }
        public string Mensagem { get; set; }
    }
}

namespace Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.Certificado
{
    /// <summary>
    /// The PFX in base 64 and its password.
    /// </summary>
    public class CertificadoEnvio
    {
        public string Certificado { get; set; }
        public string Senha { get; set; }
    }

    public class CertificadoRetorno
    {
        public bool Sucesso { get; set; }
        public string Mensagem { get; set; }
        public CertificadoDadosRetorno DadosRetorno { get; set; }
    }

    public class CertificadoDadosRetorno
    {
        public int Id { get; set; }
        public string Mensagem { get; set; }
    }

    /// <summary>
    /// Status is the text "true" when the certificate was removed.
    /// </summary>
    public class CertificadoDeleteRetorno
    {
        /// <summary>
        /// Filled by the service or, when it is absent, set to "true" or "false" from the HTTP
        /// status.
        /// </summary>
        public string Status { get; set; }
        public string Mensagem { get; set; }
        public CertificadoDadosRetorno DadosRetornoDeletar { get; set; }
    }
}

namespace Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.NotaFiscal
{
    using System.Collections.Generic;

    /// <summary>
    /// A note as sent to the service to be registered or changed.
    /// </summary>
    public class NotaFiscalEnvio
    {
        /// <summary>
        /// Nested objects left null are serialized as JSON null, not omitted.
        /// </summary>
        public Cliente Cliente { get; set; }
        public NotaFiscalTotal NotaFiscalTotal { get; set; }
        public ConstrucaoCivil ConstrucaoCivil { get; set; }
        public IEnumerable<NotaFiscalImposto> NotaFiscalImpostos { get; set; }
        public int NumeracaoRps { get; set; }
        public int RegimeTributacao { get; set; }
        public int RegimeEspecialTributacao { get; set; }
        public int NaturezaOperacao { get; set; }
        public List<NfseItens> NfsItens { get; set; }
        public string DescricaoServico { get; set; }
        public string CodigoAtividade { get; set; }
        public string CodigoCnae { get; set; }
        public string CodigoTributacaoMunicipal { get; set; }
        public decimal ValorTotalBruto { get; set; }
        public decimal ValorTotalLiquido { get; set; }
        public bool Ambiente { get; set; }
        public string Serie { get; set; }
        public string DataRetroativa { get; set; }
        public string ObservacaoServico { get; set; }
        public string TipoLocalPrestacaoServico { get; set; }
        /// <summary>
        /// Nullable, so when unset it is sent as null rather than 0.
        /// </summary>
        public long? CodigoCidade { get; set; }
    }

    public class NotaFiscalTotal
    {
        public decimal ValorServico { get; set; }
        public decimal BaseCalculo { get; set; }
        public decimal ValorDeducoes { get; set; }
        public decimal ValorIncondicional { get; set; }
    }

    /// <summary>
    /// One tax of the note (COFINS, PIS, CSLL, INSS, IR, ISS); Reter when it is withheld.
    /// </summary>
    public class NotaFiscalImposto
    {
        public string Tipo { get; set; }
        public decimal Valor { get; set; }
        public decimal Aliquota { get; set; }
        public bool Reter { get; set; }
    }

    public class NfseItens
    {
        public string CodigoAtividade { get; set; }
        public string DescricaoAtividade { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorUnitario { get; set; }
        public decimal ValorIss { get; set; }
        public decimal ValorTotal { get; set; }
    }

    /// <summary>
    /// Shared by register, change and issue; Sucesso is always set from the HTTP status.
    /// </summary>
    public class NotaFiscalRetorno
    {
        public bool Sucesso { get; set; }
        public string Mensagem { get; set; }
        public NotaFiscalRetornoDados DadosRetorno { get; set; }
    }

    /// <summary>
    /// Id is the note's number at the service, kept on the billing entry.
    /// </summary>
    public class NotaFiscalRetornoDados
    {
        /// <summary>
        /// Nullable because an error reply or a blank result carries no id; the methods that take
        /// the id back expect a plain int.
        /// </summary>
        public int? Id { get; set; }
        public string Mensagem { get; set; }
    }

    /// <summary>
    /// The notes (by the service's ids) to send to the city hall.
    /// </summary>
    public class NotaFiscalEmissao
    {
        /// <summary>
        /// Strings, whereas fetch and delete take an int, so a note with Id 42 is listed here as
        /// "42".
        /// </summary>
        public string[] Ids { get; set; }
    }

    public class NotaFiscalCancelamento
    {
        /// <summary>
        /// Same id format as NotaFiscalEmissao.Ids.
        /// </summary>
        public string[] Ids { get; set; }
        public string MotivoCancelamento { get; set; }
    }

    public class NotaFiscalCancelamentoRetorno
    {
        public bool Sucesso { get; set; }
        public string Mensagem { get; set; }
        public NotaFiscalRetornoDados DadosCancelamentoRetorno { get; set; }
    }

    public class NotaFiscalDeleteRetorno
    {
        /// <summary>
        /// The only field set on this type when the body could not be parsed.
        /// </summary>
        public bool Sucesso { get; set; }
        public NotaFiscalDeleteDados DeleteRetorno { get; set; }
    }

    public class NotaFiscalDeleteDados
    {
        /// <summary>
        /// Null when the service sends no message or the body was unparsable.
        /// </summary>
        public string MensagemRetorno { get; set; }
    }
}
