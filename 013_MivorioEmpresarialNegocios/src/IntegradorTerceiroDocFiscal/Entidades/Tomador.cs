/*
 * Holds the reply-status enum and the shape of a refused reply, and models the customer (tomador)
 * of service invoices with the address and phone types the company record also uses.
 * RequisicoesTomador turns each call into a path under nfse/tomador and passes it, with the body,
 * to ClienteTecnoSpeed.Enviar. Enviar's RetornoDTo carries the reply's status and raw text, which
 * callers deserialize into these types.
 */
using Newtonsoft.Json;

namespace IntegradorTerceiroDocFiscal.Entidades.Enums
{
    /// <summary>
    /// The HTTP status of a provider reply.
    /// </summary>
    public enum StatusRetornoEnum
    {
        /// <summary>
        /// Nenhum is the value a RetornoDTo has before any status is set. Enviar casts whatever
        /// code the reply has, so a 201 or a 500 is kept as an unnamed value such as
        /// (StatusRetornoEnum)500, which matches none of these names.
        /// </summary>
        Nenhum = 0,
        _200 = 200,
        _400 = 400,
        _401 = 401,
        _404 = 404
    }
}

namespace IntegradorTerceiroDocFiscal.Entidades.DTos.Retorno
{
    /// <summary>
    /// The provider's reply to a refused request: {"error":{"message":...,"data":{"fields":...}}}.
    /// </summary>
    public class BadRequestRetornoDTo
    {
        [JsonProperty("error")]
        public ErroDTo Erro { get; set; }
    }

    public class ErroDTo
    {
        [JsonProperty("message")]
        public string Mensagem { get; set; }

        [JsonProperty("data")]
        public ErroDadosDTo Data { get; set; }
    }

    public class ErroDadosDTo
    {
        /// <summary>
        /// Declared as object, so Json.NET fills it with a JSON token of whatever shape the
        /// provider sends, and callers must read it as such.
        /// </summary>
        [JsonProperty("fields")]
        public object Campos { get; set; }
    }
}

namespace IntegradorTerceiroDocFiscal.Entidades.DTos.Tomador
{
    public class EnderecoTomadorDTo
    {
        [JsonProperty("tipoLogradouro")]
        public string TipoLogradouro { get; set; }

        [JsonProperty("logradouro")]
        public string Logradouro { get; set; }

        [JsonProperty("numero")]
        public string Numero { get; set; }

        [JsonProperty("complemento")]
        public string Complemento { get; set; }

        [JsonProperty("tipoBairro")]
        public string TipoBairro { get; set; }

        [JsonProperty("bairro")]
        public string Bairro { get; set; }

        [JsonProperty("codigoPais")]
        public string CodigoPais { get; set; }

        [JsonProperty("descricaoPais")]
        public string DescricaoPais { get; set; }

        [JsonProperty("codigoCidade")]
        public string CodigoCidade { get; set; }

        [JsonProperty("descricaoCidade")]
        public string DescricaoCidade { get; set; }

        [JsonProperty("estado")]
        public string Estado { get; set; }

        [JsonProperty("cep")]
        public string Cep { get; set; }
    }
}

namespace IntegradorTerceiroDocFiscal.Entidades.Interfaces
{
    using IntegradorTerceiroDocFiscal.DTos;
    using IntegradorTerceiroDocFiscal.DTos.Nfse;

    public interface IMetodosTomador
    {
        RetornoDTo ConsultarTomador(string cpfCnpj);
        RetornoDTo CadastrarTomador(TomadorDTo tomador);
        RetornoDTo AlterarTomador(string cpfCnpj, TomadorDTo tomador);
    }
}

namespace IntegradorTerceiroDocFiscal.TecnoSpeed
{
    using System;
    using System.Net.Http;
    using IntegradorTerceiroDocFiscal.DTos;
    using IntegradorTerceiroDocFiscal.DTos.Nfse;
    using IntegradorTerceiroDocFiscal.Entidades.Interfaces;

    /// <summary>
    /// The provider's customers (nfse/tomador), keyed by CPF/CNPJ.
    /// </summary>
    public class RequisicoesTomador : IMetodosTomador
    {
        /// <summary>
        /// Every call goes through this one client, which holds the base address and token.
        /// </summary>
        private readonly ClienteTecnoSpeed _cliente;

        public RequisicoesTomador(ClienteTecnoSpeed cliente)
        {
            _cliente = cliente;
        }

        /// <summary>
        /// Escapes the key into one path segment; a null key becomes the empty string, which gives
        /// nfse/tomador/ with nothing after it.
        /// </summary>
        public RetornoDTo ConsultarTomador(string cpfCnpj) => _cliente.Enviar(HttpMethod.Get, "nfse/tomador/" + Uri.EscapeDataString(cpfCnpj ?? string.Empty));

        public RetornoDTo CadastrarTomador(TomadorDTo tomador) => _cliente.Enviar(HttpMethod.Post, "nfse/tomador", tomador);

        /// <summary>
        /// The record changed is the one cpfCnpj names in the path, not the one tomador.CpfCnpj
        /// names in the body; the two are not compared here.
        /// </summary>
        public RetornoDTo AlterarTomador(string cpfCnpj, TomadorDTo tomador) => _cliente.Enviar(new HttpMethod("PATCH"), "nfse/tomador/" + Uri.EscapeDataString(cpfCnpj ?? string.Empty), tomador);
    }
}

namespace IntegradorTerceiroDocFiscal.DTos.Nfse
{
    using IntegradorTerceiroDocFiscal.Entidades.DTos.Tomador;

    /// <summary>
    /// A customer (tomador) of service invoices as the provider keeps it.
    /// </summary>
    public class TomadorDTo
    {
        [JsonProperty("cpfCnpj")]
        public string CpfCnpj { get; set; }

        [JsonProperty("razaoSocial")]
        public string RazaoSocial { get; set; }

        [JsonProperty("nomeFantasia")]
        public string NomeFantasia { get; set; }

        [JsonProperty("inscricaoMunicipal")]
        public string InscricaoMunicipal { get; set; }

        [JsonProperty("inscricaoEstadual")]
        public string InscricaoEstadual { get; set; }

        [JsonProperty("inscricaoSuframa")]
        public string InscricaoSuframa { get; set; }

        /// <summary>
        /// Nullable, so under Json.NET's default settings an unset indicator is written as null
        /// rather than 0.
        /// </summary>
        [JsonProperty("indicadorInscricaoEstadual")]
        public int? IndicadorInscricaoEstadual { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("endereco")]
        public EnderecoTomadorDTo Endereco { get; set; }

        /// <summary>
        /// The same TelefoneDTo type as EmpresaDTo.Telefone, so both records send the phone in one
        /// shape.
        /// </summary>
        [JsonProperty("telefone")]
        public TelefoneDTo Telefone { get; set; }
    }

    public class TelefoneDTo
    {
        [JsonProperty("ddd")]
        public string Ddd { get; set; }

        [JsonProperty("numero")]
        public string Numero { get; set; }
    }
}
