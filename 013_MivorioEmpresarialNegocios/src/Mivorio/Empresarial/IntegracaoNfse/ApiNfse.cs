using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Text;
using Mivorio.Empresarial.IntegracaoNfse.Entidades;
using Mivorio.Empresarial.IntegracaoNfse.Entidades.Cancelamento;
using Mivorio.Empresarial.IntegracaoNfse.Entidades.Emissao;
using Mivorio.Empresarial.IntegracaoNfse.Entidades.Retorno.Emissao;
using Newtonsoft.Json;

namespace Mivorio.Empresarial.IntegracaoNfse
{
    /// <summary>
    /// Cliente da API de NFS-e, que transmite os RPS à prefeitura e devolve o retorno de cada um.
    /// O endereço vem da configuração "UrlApiNfse".
    /// </summary>
    public class ApiNfse
    {
        private readonly string _urlBase = ConfigurationManager.AppSettings["UrlApiNfse"];

        public RetornoApi<Retorno> Emitir(NotasTransmissao notas) => Enviar("nfse/emitir", notas);

        public RetornoApi<Retorno> Cancelar(NotaCancelamento nota) => Enviar("nfse/cancelar", nota);

        public RetornoApi<Retorno> Consultar(ConsultarRps consulta) => Enviar("nfse/consultar", consulta);

        private RetornoApi<Retorno> Enviar(string recurso, object corpo)
        {
            using (var cliente = new HttpClient())
            using (var conteudo = new StringContent(JsonConvert.SerializeObject(corpo), Encoding.UTF8, "application/json"))
            using (var resposta = cliente.PostAsync(_urlBase.TrimEnd('/') + "/" + recurso, conteudo).Result)
            {
                var texto = resposta.Content.ReadAsStringAsync().Result;
                if (!resposta.IsSuccessStatusCode)
                    throw new HttpRequestException($"ApiNfse (HTTP {(int)resposta.StatusCode}): {texto}");
                return JsonConvert.DeserializeObject<RetornoApi<Retorno>>(texto);
            }
        }
    }

    public class RetornoApi<T>
    {
        public T Dados { get; set; }
    }
}

namespace Mivorio.Empresarial.IntegracaoNfse.Entidades.Emissao
{
    /// <summary>
    /// O lote enviado à API: prestador, certificado (PFX em base 64) e as notas.
    /// </summary>
    public class NotasTransmissao
    {
        public EntidadeNfse Prestador { get; set; }
        public string Certificado { get; set; }
        public string SenhaCertificado { get; set; }
        public string CodigoIbgeCidade { get; set; }
        public string DescricaoMunicipio { get; set; }
        public string NumeroLote { get; set; }
        public bool Homologacao { get; set; }
        public List<Nfse> Notas { get; set; }
        public bool GerarTagsReformaTributaria { get; set; }
        public string Senha { get; set; }
    }
}

namespace Mivorio.Empresarial.IntegracaoNfse.Entidades.Retorno.Emissao
{
    using Mivorio.Empresarial.IntegracaoNfse.Enums;

    public class Retorno
    {
        public List<Rps> Rps { get; set; } = new List<Rps>();
        public List<Mensagem> Mensagens { get; set; } = new List<Mensagem>();
    }

    /// <summary>
    /// O retorno de um RPS; os nomes são os da nota de faturamento, para a qual ele é copiado.
    /// </summary>
    public class Rps
    {
        public StatusNfseApi StatusNfse { get; set; }
        public bool Cancelado { get; set; }
        public string NumeroLote { get; set; }
        public string Protocolo { get; set; }
        public string CodigoVerificador { get; set; }
        public string LinkNfse { get; set; }
        public byte[] XmlRequisicao { get; set; }
        public byte[] XmlResposta { get; set; }
        public byte[] PdfNfse { get; set; }
    }

    public class Mensagem
    {
        public string Codigo { get; set; }
        public string Texto { get; set; }
        public string Correcao { get; set; }
    }
}

namespace Mivorio.Empresarial.IntegracaoNfse.Enums
{
    /// <summary>
    /// Situação do RPS na API; os nomes são os de StatusNfse da nota (4, emitida, não tem nome).
    /// </summary>
    public enum StatusNfseApi
    {
        Pendente = 1,
        Processando = 2,
        Erro = 3,
        Cancelado = 5,
        Denegado = 6
    }
}

namespace Mivorio.Empresarial.IntegracaoNfse.Excecoes
{
    /// <summary>
    /// Erro devolvido pela API, com o XML da requisição ou do retorno de erro.
    /// </summary>
    public class ApiRetornoExcecao : Exception
    {
        public ApiRetornoExcecao(string mensagem, string retornoErro) : base(mensagem)
        {
            RetornoErro = retornoErro;
        }

        public string RetornoErro { get; }
    }
}
