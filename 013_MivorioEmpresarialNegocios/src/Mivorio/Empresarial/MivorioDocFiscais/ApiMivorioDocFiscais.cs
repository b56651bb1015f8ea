/*
 * Posts clients and service invoices to the document API asynchronously and returns the
 * deserialized reply. Both operations go through one private Enviar, which builds the URL from the
 * configured base address and, when the instance was built with a provider, adds that provider's
 * CPF/CNPJ as a header. Unlike a status flag on the result, any non-2xx reply is thrown as an
 * HttpRequestException carrying the status code and body. The interface exposes the same two
 * operations, so callers can hold either constructor's instance through it.
 */
using System.Configuration;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Mivorio.Empresarial.MivorioDocFiscais.Entidades.Autenticacao;
using Mivorio.Empresarial.MivorioDocFiscais.Entidades.Cliente;
using Mivorio.Empresarial.MivorioDocFiscais.Entidades.NotaFiscalServico;
using Mivorio.Empresarial.MivorioDocFiscais.Interfaces;
using Newtonsoft.Json;

namespace Mivorio.Empresarial.MivorioDocFiscais.Api
{
    /// <summary>
    /// Cliente da API de documentos fiscais da Mivorio (clientes e NFS-e). O endereço vem da
    /// configuração "UrlApiMivorioDocFiscais"; o prestador, quando dado, vai no cabeçalho
    /// "X-Prestador".
    /// </summary>
    public class ApiMivorioDocFiscais : IApiMivorioDocFiscais
    {
        /// <summary>
        /// Read once per instance at construction; if the setting is missing, the TrimEnd call in
        /// Enviar fails on the first request.
        /// </summary>
        private readonly string _urlBase = ConfigurationManager.AppSettings["UrlApiMivorioDocFiscais"];
        private readonly DadosAutenticacaoPrestador _prestador;

        /// <summary>
        /// Without a provider, requests go out with no X-Prestador header.
        /// </summary>
        public ApiMivorioDocFiscais()
        {
        }

        public ApiMivorioDocFiscais(DadosAutenticacaoPrestador prestador)
        {
            _prestador = prestador;
        }

        /// <summary>
        /// The Id is left unset on the outgoing client and is read from the API's reply.
        /// </summary>
        public Task<Cliente> InserirCliente(string nomeCliente, string inscricaoFederal)
            => Enviar<Cliente>("clientes", new Cliente { Nome = nomeCliente, InscricaoFederal = inscricaoFederal });

        public Task<NotaFiscalServico> EmitirNotaFiscal(NotaFiscalServico notaFiscalServico)
            => Enviar<NotaFiscalServico>("nfse", notaFiscalServico);

        private async Task<T> Enviar<T>(string recurso, object corpo)
        {
            using (var cliente = new HttpClient())
            using (var requisicao = new HttpRequestMessage(HttpMethod.Post, _urlBase.TrimEnd('/') + "/" + recurso))
            {
                // Added without header validation, so the CpfCnpj text is sent as given.
                if (_prestador != null)
                    requisicao.Headers.TryAddWithoutValidation("X-Prestador", _prestador.CpfCnpj);
                requisicao.Content = new StringContent(JsonConvert.SerializeObject(corpo), Encoding.UTF8, "application/json");
                using (var resposta = await cliente.SendAsync(requisicao))
                {
                    var conteudo = await resposta.Content.ReadAsStringAsync();
                    // Error replies are thrown with the status number and raw body, for example
                    // "MivorioDocFiscais (HTTP 400): ...".
                    if (!resposta.IsSuccessStatusCode)
                        throw new HttpRequestException($"MivorioDocFiscais (HTTP {(int)resposta.StatusCode}): {conteudo}");
                    // A 2xx reply whose body deserializes to nothing, such as the literal "null",
                    // returns null instead of throwing.
                    return JsonConvert.DeserializeObject<T>(conteudo);
                }
            }
        }
    }
}

namespace Mivorio.Empresarial.MivorioDocFiscais.Interfaces
{
    using Mivorio.Empresarial.MivorioDocFiscais.Entidades.Cliente;
    using Mivorio.Empresarial.MivorioDocFiscais.Entidades.NotaFiscalServico;

    public interface IApiMivorioDocFiscais
    {
        Task<Cliente> InserirCliente(string nomeCliente, string inscricaoFederal);

        Task<NotaFiscalServico> EmitirNotaFiscal(NotaFiscalServico notaFiscalServico);
    }
}

namespace Mivorio.Empresarial.MivorioDocFiscais.Entidades.Autenticacao
{
    /// <summary>
    /// O prestador (a empresa que emite) em nome de quem as chamadas são feitas.
    /// </summary>
    public class DadosAutenticacaoPrestador
    {
        public string CpfCnpj { get; set; }
    }
}

namespace Mivorio.Empresarial.MivorioDocFiscais.Entidades.Cliente
{
    public class Cliente
    {
        public string Id { get; set; }

        public string Nome { get; set; }

        public string InscricaoFederal { get; set; }
    }
}

namespace Mivorio.Empresarial.MivorioDocFiscais.Entidades.NotaFiscalServico
{
    /// <summary>
    /// Uma NFS-e; a API devolve o identificador que deu a ela.
    /// </summary>
    public class NotaFiscalServico
    {
        public string Id { get; set; }
    }
}
