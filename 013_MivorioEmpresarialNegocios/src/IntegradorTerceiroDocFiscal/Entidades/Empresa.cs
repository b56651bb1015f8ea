/*
 * Models the provider's company record with its invoice settings, logo and webhook, and sends
 * these through RequisicoesEmpresa. RequisicoesEmpresa turns each call into a resource path under
 * empresa/{CPF or CNPJ} and hands it, with the body, to ClienteTecnoSpeed.Enviar. Json.NET
 * serializes the DTOs under the names in their JsonProperty attributes. The address and phone
 * types are the ones the customer (tomador) record uses, so a change to them changes both
 * payloads. Every call returns the reply as a RetornoDTo, and a non-2xx status comes back with
 * Sucesso false rather than as an exception.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IntegradorTerceiroDocFiscal.Entidades.DTos.Empresa
{
    using IntegradorTerceiroDocFiscal.DTos.Nfse;
    using IntegradorTerceiroDocFiscal.Entidades.DTos.Nfse;
    using IntegradorTerceiroDocFiscal.Entidades.DTos.Tomador;

    /// <summary>
    /// A company (the service provider that issues the invoices) as the provider keeps it.
    /// </summary>
    public class EmpresaDTo
    {
        [JsonProperty("cpfCnpj")]
        public string CpfCnpj { get; set; }

        [JsonProperty("inscricaoMunicipal")]
        public string InscricaoMunicipal { get; set; }

        [JsonProperty("inscricaoEstadual")]
        public string InscricaoEstadual { get; set; }

        [JsonProperty("razaoSocial")]
        public string RazaoSocial { get; set; }

        [JsonProperty("nomeFantasia")]
        public string NomeFantasia { get; set; }

        [JsonProperty("certificado")]
        public string Certificado { get; set; }

        /// <summary>
        /// Under Json.NET's default settings an unset bool or long still goes out as false or 0, so
        /// a PATCH through AlterarEmpresa carries these values too.
        /// </summary>
        [JsonProperty("simplesNacional")]
        public bool SimplesNacional { get; set; }

        [JsonProperty("regimeTributario")]
        public long RegimeTributario { get; set; }

        [JsonProperty("incentivoFiscal")]
        public bool IncentivoFiscal { get; set; }

        [JsonProperty("incentivadorCultural")]
        public bool IncentivadorCultural { get; set; }

        [JsonProperty("regimeTributarioEspecial")]
        public long RegimeTributarioEspecial { get; set; }

        /// <summary>
        /// Uses the same EnderecoTomadorDTo as TomadorDTo, so the company and customer addresses
        /// share one JSON shape.
        /// </summary>
        [JsonProperty("endereco")]
        public EnderecoTomadorDTo Endereco { get; set; }

        [JsonProperty("telefone")]
        public TelefoneDTo Telefone { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        /// <summary>
        /// Holds the service-invoice part: whether it is active, the contract type, and the
        /// NfseConfigDTo with the RPS numbering, city-hall login, e-mail and IBPT options.
        /// </summary>
        [JsonProperty("nfse")]
        public NfseEmpresaDTo Nfse { get; set; }
    }

    public class NfseEmpresaDTo
    {
        [JsonProperty("ativo")]
        public bool Ativo { get; set; }

        [JsonProperty("tipoContrato")]
        public int TipoContrato { get; set; }

        [JsonProperty("config")]
        public NfseConfigDTo Config { get; set; }
    }

    public class RpsDTo
    {
        [JsonProperty("lote")]
        public int Lote { get; set; }

        [JsonProperty("numeracaoAutomatica")]
        public bool NumeracaoAutomatica { get; set; }

        /// <summary>
        /// Each entry pairs a number with a series; an empty array or null is sent as it stands.
        /// </summary>
        [JsonProperty("numeracao")]
        public RpsNumeracaoDTo[] Numeracao { get; set; }
    }

    public class RpsNumeracaoDTo
    {
        [JsonProperty("numero")]
        public int Numero { get; set; }

        [JsonProperty("serie")]
        public string Serie { get; set; }
    }

    /// <summary>
    /// The company's logo (a picture file) for the invoice print.
    /// </summary>
    public class LogotipoDadosDTo
    {
        [JsonProperty("cpfCnpj")]
        public string CpfCnpj { get; set; }

        /// <summary>
        /// Json.NET writes a byte array as a base 64 string, so the picture travels inside the JSON
        /// body rather than as a file upload.
        /// </summary>
        [JsonProperty("arquivo")]
        public byte[] Arquivo { get; set; }
    }

    /// <summary>
    /// Where the provider posts the company's invoice events.
    /// </summary>
    public class WebhookEmpresa
    {
        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("method")]
        public string Metodo { get; set; }

        /// <summary>
        /// Serialized as a JSON object whose keys are the header names and whose values are the
        /// header values.
        /// </summary>
        [JsonProperty("headers")]
        public Dictionary<string, string> Cabecalhos { get; set; }
    }
}

namespace IntegradorTerceiroDocFiscal.Entidades.DTos.Nfse
{
    using IntegradorTerceiroDocFiscal.Entidades.DTos.Empresa;

    public class NfseConfigDTo
    {
        [JsonProperty("producao")]
        public bool Producao { get; set; }

        /// <summary>
        /// RpsDTo is declared in the Empresa namespace, which is why this namespace imports it.
        /// </summary>
        [JsonProperty("rps")]
        public RpsDTo Rps { get; set; }

        [JsonProperty("prefeitura")]
        public PrefeituraDTo Prefeitura { get; set; }

        [JsonProperty("email")]
        public EmailConfigDTo Email { get; set; }

        [JsonProperty("calculoAutomaticoIbpt")]
        public CalculoAutomaticoIbptDTo CalculoAutomaticoIbpt { get; set; }
    }

    /// <summary>
    /// The city hall's login of the company.
    /// </summary>
    public class PrefeituraDTo
    {
        [JsonProperty("login")]
        public string Login { get; set; }

        [JsonProperty("senha")]
        public string Senha { get; set; }

        /// <summary>
        /// Kept as text, so its format is whatever the caller writes; nothing here checks it.
        /// </summary>
        [JsonProperty("dataInicio")]
        public string DataInicio { get; set; }
    }

    public class EmailConfigDTo
    {
        [JsonProperty("envio")]
        public bool Envio { get; set; }
    }

    public class CalculoAutomaticoIbptDTo
    {
        [JsonProperty("ativo")]
        public bool Ativo { get; set; }
    }
}

namespace IntegradorTerceiroDocFiscal.Entidades.Interfaces
{
    using IntegradorTerceiroDocFiscal.DTos;
    using IntegradorTerceiroDocFiscal.Entidades.DTos.Empresa;

    public interface IMetodosEmpresa
    {
        RetornoDTo ConsultarEmpresa(string cnpj);
        RetornoDTo CadastrarEmpresa(EmpresaDTo empresa);
        RetornoDTo AlterarEmpresa(EmpresaDTo empresa);
        RetornoDTo CadastrarLogotipo(LogotipoDadosDTo logotipo);
        RetornoDTo DeletarLogotipo(string cnpj);
        RetornoDTo CadastrarWebHook(WebhookEmpresa webhook, string cnpj);
        RetornoDTo ConsultarWebHook(string cnpj);
        RetornoDTo AlterarWebHook(WebhookEmpresa webhook, string cnpj);
        RetornoDTo RemoverWebHook(string cnpj);
        RetornoDTo TestarWebHook(string cnpj);
    }
}

namespace IntegradorTerceiroDocFiscal.TecnoSpeed
{
    using System;
    using System.Net.Http;
    using IntegradorTerceiroDocFiscal.DTos;
    using IntegradorTerceiroDocFiscal.Entidades.DTos.Empresa;
    using IntegradorTerceiroDocFiscal.Entidades.Interfaces;

    /// <summary>
    /// The provider's companies (empresa), keyed by CNPJ, with their logo and webhook.
    /// </summary>
    public class RequisicoesEmpresa : IMetodosEmpresa
    {
        /// <summary>
        /// Every call goes through this one client, which holds the base address and token, so an
        /// instance serves a single environment and token.
        /// </summary>
        private readonly ClienteTecnoSpeed _cliente;

        public RequisicoesEmpresa(ClienteTecnoSpeed cliente)
        {
            _cliente = cliente;
        }

        /// <summary>
        /// Escapes the key into one path segment, so 12.345/0001 becomes empresa/12.345%2F0001; a
        /// null key gives empresa/ with nothing after it.
        /// </summary>
        private static string Empresa(string cnpj) => "empresa/" + Uri.EscapeDataString(cnpj ?? string.Empty);

        public RetornoDTo ConsultarEmpresa(string cnpj) => _cliente.Enviar(HttpMethod.Get, Empresa(cnpj));

        public RetornoDTo CadastrarEmpresa(EmpresaDTo empresa) => _cliente.Enviar(HttpMethod.Post, "empresa", empresa);

        /// <summary>
        /// Takes the key from empresa.CpfCnpj, so the record changed is the one the body names; a
        /// null empresa throws NullReferenceException before any request is made.
        /// </summary>
        public RetornoDTo AlterarEmpresa(EmpresaDTo empresa) => _cliente.Enviar(new HttpMethod("PATCH"), Empresa(empresa.CpfCnpj), empresa);

        /// <summary>
        /// The path key comes from logotipo.CpfCnpj, so the CNPJ is sent both in the path and in
        /// the body.
        /// </summary>
        public RetornoDTo CadastrarLogotipo(LogotipoDadosDTo logotipo) => _cliente.Enviar(HttpMethod.Post, Empresa(logotipo.CpfCnpj) + "/logotipo", logotipo);

        public RetornoDTo DeletarLogotipo(string cnpj) => _cliente.Enviar(HttpMethod.Delete, Empresa(cnpj) + "/logotipo");

        public RetornoDTo CadastrarWebHook(WebhookEmpresa webhook, string cnpj) => _cliente.Enviar(HttpMethod.Post, Empresa(cnpj) + "/webhook", webhook);

        public RetornoDTo ConsultarWebHook(string cnpj) => _cliente.Enviar(HttpMethod.Get, Empresa(cnpj) + "/webhook");

        public RetornoDTo AlterarWebHook(WebhookEmpresa webhook, string cnpj) => _cliente.Enviar(new HttpMethod("PATCH"), Empresa(cnpj) + "/webhook", webhook);

        public RetornoDTo RemoverWebHook(string cnpj) => _cliente.Enviar(HttpMethod.Delete, Empresa(cnpj) + "/webhook");

        /// <summary>
        /// Posts with no body, because Enviar leaves the content empty when corpo is null.
        /// </summary>
        public RetornoDTo TestarWebHook(string cnpj) => _cliente.Enviar(HttpMethod.Post, Empresa(cnpj) + "/webhook/teste");
    }
}
