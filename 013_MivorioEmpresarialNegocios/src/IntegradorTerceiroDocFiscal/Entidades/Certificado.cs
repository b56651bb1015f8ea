using Newtonsoft.Json;

namespace IntegradorTerceiroDocFiscal.Entidades.DTos.Certificado
{
    /// <summary>
    /// A certificate sent to the provider: the PFX file, its password and the e-mail of the
    /// branch that owns it.
    /// </summary>
    public class CadastroCertificadoDTo
    {
        public byte[] arquivo { get; set; }
        public string senha { get; set; }
        public string email { get; set; }
    }

    /// <summary>
    /// The provider's record of a stored certificate; Vencimento is its expiry date as text.
    /// </summary>
    public class RetornoConsultaCertificadoDTo
    {
        [JsonProperty("vencimento")]
        public string Vencimento { get; set; }
    }
}

namespace IntegradorTerceiroDocFiscal.Entidades.DTos
{
    /// <summary>
    /// A provider reply that carries the id of the record it created or changed in data.id.
    /// </summary>
    public class RetornoDadosDTo
    {
        [JsonProperty("message")]
        public string Mensagem { get; set; }

        [JsonProperty("data")]
        public RetornoDadosIdDTo Data { get; set; }
    }

    public class RetornoDadosIdDTo
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }
}

namespace IntegradorTerceiroDocFiscal.Entidades.Interfaces
{
    using IntegradorTerceiroDocFiscal.DTos;
    using IntegradorTerceiroDocFiscal.Entidades.DTos.Certificado;

    public interface IMetodosCertificado
    {
        RetornoDTo CadastrarCertificado(CadastroCertificadoDTo certificado);
        RetornoDTo AlterarCertificado(CadastroCertificadoDTo certificado, string idCertificado);
        RetornoDTo ConsultarCertificadoEspecifico(string idCertificado);
    }
}

namespace IntegradorTerceiroDocFiscal.TecnoSpeed
{
    using System;
    using System.Net.Http;
    using IntegradorTerceiroDocFiscal.DTos;
    using IntegradorTerceiroDocFiscal.Entidades.DTos.Certificado;
    using IntegradorTerceiroDocFiscal.Entidades.Interfaces;

    /// <summary>
    /// The provider's certificates (certificado), keyed by the id it returns on upload.
    /// </summary>
    public class RequisicoesCertificado : IMetodosCertificado
    {
        private readonly ClienteTecnoSpeed _cliente;

        public RequisicoesCertificado(ClienteTecnoSpeed cliente)
        {
            _cliente = cliente;
        }

        private static string Certificado(string id) => "certificado/" + Uri.EscapeDataString(id ?? string.Empty);

        public RetornoDTo CadastrarCertificado(CadastroCertificadoDTo certificado) => _cliente.Enviar(HttpMethod.Post, "certificado", certificado);

        public RetornoDTo AlterarCertificado(CadastroCertificadoDTo certificado, string idCertificado) => _cliente.Enviar(HttpMethod.Put, Certificado(idCertificado), certificado);

        public RetornoDTo ConsultarCertificadoEspecifico(string idCertificado) => _cliente.Enviar(HttpMethod.Get, Certificado(idCertificado));
    }
}

namespace IntegradorTerceiroDocFiscal
{
    using IntegradorTerceiroDocFiscal.Entidades.Interfaces;
    using IntegradorTerceiroDocFiscal.Enums;
    using IntegradorTerceiroDocFiscal.TecnoSpeed;

    /// <summary>
    /// The certificate client made the way IntegradorDocFiscal makes the others.
    /// </summary>
    public static class IntegradorDocFiscalCertificado
    {
        public static IMetodosCertificado CriarTecnoSpeedCertificadoRequisicao(this IntegradorDocFiscal integrador, AmbienteEnum ambiente, string token)
        {
            return new RequisicoesCertificado(new ClienteTecnoSpeed(ambiente, token));
        }
    }
}
