/*
 * Turns a billing NotaFiscal, its taker and its service lines into the provider's NfseDTo, calls
 * the provider over HTTP and writes each reply back on the note. PopularNfseDTo builds the body
 * that RequisicoesNfse.Emitir posts, and TratarRetornoEmissao then keeps the provider's id and
 * sets the note to Processando. A later Consultar reply goes through TratarRetornoConsulta, which
 * moves the note to Processado, Erro or Cancelado. SolicitarCancelamentoNota pairs with
 * TratarRetornoCancelamento. The DTO classes at the end fix the JSON field names of the request
 * and of the replies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IntegradorTerceiroDocFiscal.DTos;
using IntegradorTerceiroDocFiscal.Entidades.DTos.Tomador;
using IntegradorTerceiroDocFiscal.Enums;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Enumeradores;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.TecnoSpeedIntegracao;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.IntegracaoNfse.Entidades.Emissao;
using Mivorio.Empresarial.Negocios.Cadastros;
using Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Dtos.Nfse;
using Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Nfse.Servicos;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Nfse
{
    /// <summary>
    /// Builds the service invoice the provider receives from a billing entry, and writes the
    /// provider's replies (emission, query, cancellation) back on the entry.
    /// </summary>
    public class NfseTecnoSpeedRequisicoesBase
    {
        /// <summary>
        /// Client of the provider, built once per instance with the environment given to the
        /// constructor.
        /// </summary>
        protected readonly RequisicoesNfse _requisicoesNfse;
        protected readonly int _codigoEmpresa;
        protected readonly int _codigoFilial;
        protected readonly NfseRepositorio _repositorioNfse;
        /// <summary>
        /// Read once in the constructor, so this instance does not see later changes to the
        /// branch's settings.
        /// </summary>
        protected readonly ConfiguracaoNfse _configuracaoNfse;
        protected readonly BuscaFaturamentoServico _buscaFaturamentoServico;
        protected readonly BuscaEntidadeServico _buscaEntidadeServico;
        protected readonly BuscaFilialServico _buscaFilialServico;

        public NfseTecnoSpeedRequisicoesBase(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, BancoContexto contexto, AmbienteEnum ambienteEnum)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _repositorioNfse = new NfseRepositorio(repositorioBase);
            _configuracaoNfse = _repositorioNfse.BuscarConfiguracao(_codigoEmpresa, _codigoFilial);
            _buscaFaturamentoServico = new BuscaFaturamentoServico(contexto);
            _buscaEntidadeServico = new BuscaEntidadeServico(contexto);
            _buscaFilialServico = new BuscaFilialServico(contexto);
            // The ambiente chooses which app setting holds the base URL, and the token given here
            // goes in the x-api-key header of every request.
            _requisicoesNfse = new RequisicoesNfse(ambienteEnum, "TECNOSPEED_TOKEN_PLACEHOLDER");
        }

        /// <summary>
        /// The city hall of some cities takes cancellations only on its own site; the settings
        /// say so for the branch.
        /// </summary>
        protected bool CidadePermiteCancelamento() => !_configuracaoNfse.CancelarNfseSomentePeloSite;

        /// <summary>
        /// Builds one ServicoNfseDTo per service line, in list order. IdIntegracao is the note's
        /// Codigo as text, and the prestador's CPF/CNPJ comes from the branch entity on each call.
        /// Formatting is stripped: a CEP of 12345-678 goes as 12345678 and a CNAE of 6201-5/01 as
        /// 6201501. ISS counts as withheld only when ValorIssRetido is above zero, and the
        /// unconditional discount adds the item's own and prorated discounts, e.g. 10 + 2.50 =
        /// 12.50.
        /// </summary>
        protected NfseDTo PopularNfseDTo(NotaFiscal notaFiscal, DadosTomadorTecnoSpeed dadosTomador, List<ServicoNfse> servicos)
            => new NfseDTo
            {
                IdIntegracao = notaFiscal.Codigo.ToString(),
                Prestador = new PrestadorNfseDTo { CpfCnpj = _buscaFilialServico.BuscarEntidadeFilial(_codigoFilial, _codigoEmpresa).NumeroCPFCNPJSemFormatacao },
                Tomador = new TomadorNfseDTo
                {
                    CpfCnpj = dadosTomador.Tomador.NumeroCPFCNPJSemFormatacao,
                    RazaoSocial = dadosTomador.Tomador.Nome,
                    Email = dadosTomador.Tomador.Email,
                    InscricaoMunicipal = dadosTomador.Tomador.InscricaoMunicipal,
                    Endereco = new EnderecoTomadorDTo
                    {
                        Bairro = dadosTomador.Tomador.Bairro,
                        Cep = dadosTomador.Tomador.CEP?.Replace("-", ""),
                        CodigoCidade = dadosTomador.CodigoRais.ToString(),
                        Estado = dadosTomador.Estado,
                        Logradouro = dadosTomador.Tomador.Endereco,
                        Numero = dadosTomador.Tomador.NumeroEndereco.ToString(),
                        CodigoPais = dadosTomador.CodigoPais,
                        DescricaoCidade = dadosTomador.DescricaoCidade,
                        DescricaoPais = dadosTomador.DescricaoPais
                    }
                },
                Servico = servicos.Select(s => new ServicoNfseDTo
                {
                    Codigo = s.ItemListaServico,
                    CodigoTributacao = s.CodigoTributacaoMunicipio,
                    Discriminacao = s.Discriminacao,
                    Cnae = s.CodigoCnae?.Replace("-", "").Replace("/", ""),
                    Iss = new IssNfseDTo { Aliquota = s.Aliquota, Retido = s.ValorIssRetido > 0 },
                    Valor = new ValorServicoNfseDTo { Servico = s.ValorServico, DescontoIncondicionado = s.ValorDescontoItem + s.ValorDescontoRateado }
                }).ToList()
            };

        /// <summary>
        /// An accepted emission keeps the provider's id of the note and leaves it in process; a
        /// refused one is marked as an error, and outside grouped billing the refusal is thrown.
        /// </summary>
        protected NotaFiscal TratarRetornoEmissao(NotaFiscal notaFiscal, RetornoDTo retorno, bool faturamentoAgrupado)
        {
            // The reply is appended after a " §§ " separator before success is checked, so refused
            // replies are kept too and every call adds one more segment; a null JsonEnvioNfse
            // yields just the separator and the reply.
            notaFiscal.JsonEnvioNfse = notaFiscal.JsonEnvioNfse + " §§ " + retorno.Dados;
            if (!retorno.Sucesso)
            {
                notaFiscal.StatusNfse = StatusNfse.Erro;
                // In grouped billing the refusal is not thrown, and the caller learns of it only
                // from StatusNfse.Erro.
                if (!faturamentoAgrupado)
                    throw new Exception(retorno.Dados?.ToString());
                return notaFiscal;
            }
            // Dados is read as RetornoEmissaoNfseDTo and the id of its first document is kept;
            // with no documents list, or an empty one, the id becomes null while the status still
            // moves to Processando.
            notaFiscal.IdRetornoTecnoSpeed = JsonConvert.DeserializeObject<RetornoEmissaoNfseDTo>(retorno.Dados.ToString()).Documentos?.FirstOrDefault()?.Id;
            notaFiscal.StatusNfse = StatusNfse.Processando;
            return notaFiscal;
        }

        /// <summary>
        /// Any Status other than the three handled, such as one still in process, leaves StatusNfse
        /// as it was, while the return message is overwritten on every query.
        /// </summary>
        protected NotaFiscal TratarRetornoConsulta(NotaFiscal notaFiscal, RetornoDTo retorno)
        {
            // A failed request throws with the response body as the message, and the note is left
            // unchanged.
            if (!retorno.Sucesso)
                throw new Exception(retorno.Dados?.ToString());
            // Dados here is the single note's JSON, after Consultar has unwrapped the provider's
            // list.
            var consulta = JsonConvert.DeserializeObject<RetornoConsultaNfseDTo>(retorno.Dados.ToString());
            if (consulta.Status == "CONCLUIDO")
            {
                notaFiscal.StatusNfse = StatusNfse.Processado;
                // The number is kept only when it parses as a long: "123" sets 123, and a value
                // that is not numeric leaves the previous number.
                if (long.TryParse(consulta.NumeroNfse, out var numero))
                    notaFiscal.NumeroNFSe = numero;
            }
            else if (consulta.Status == "REJEITADO")
                notaFiscal.StatusNfse = StatusNfse.Erro;
            else if (consulta.Status == "CANCELADO")
                notaFiscal.StatusNfse = StatusNfse.Cancelado;
            notaFiscal.DescricaoStatusRetornoNfe = consulta.RetornoNfse?.MensagemRetorno;
            return notaFiscal;
        }

        /// <summary>
        /// Marks the note cancelled as soon as the provider accepts the request; the date is the
        /// local clock at this moment, not a date sent by the provider.
        /// </summary>
        protected NotaFiscal TratarRetornoCancelamento(NotaFiscal notaFiscal, RetornoDTo retorno)
        {
            if (!retorno.Sucesso)
                throw new Exception(retorno.Dados?.ToString());
            notaFiscal.StatusNfse = StatusNfse.Cancelado;
            notaFiscal.DataCancelamentoNfse = DateTime.Now;
            return notaFiscal;
        }
    }
}

namespace Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Nfse.Servicos
{
    using System.Configuration;
    using System.Net.Http;
    using System.Text;

    /// <summary>
    /// The provider's service invoices (nfse): emit, query, the PDF and XML files, cancel. Same
    /// settings and header as the provider's other clients.
    /// </summary>
    public class RequisicoesNfse
    {
        private readonly string _urlBase;
        private readonly string _token;

        public RequisicoesNfse(AmbienteEnum ambiente, string token)
        {
            // The base URL comes from the app setting named UrlApiTecnoSpeed followed by the enum
            // member's name, and it is read only once, here.
            _urlBase = ConfigurationManager.AppSettings["UrlApiTecnoSpeed" + ambiente];
            _token = token;
        }

        /// <summary>
        /// The provider takes a list, so the single note goes as a one-element JSON array.
        /// </summary>
        public RetornoDTo Emitir(NfseDTo nfse) => Texto(Enviar(HttpMethod.Post, "nfse", new[] { nfse }));

        /// <summary>
        /// The provider answers a list with the one note; Dados is that note.
        /// </summary>
        public RetornoDTo Consultar(string idNfse)
        {
            // A null id becomes an empty segment, and EscapeDataString escapes characters such as
            // / so the id stays one path segment.
            var retorno = Texto(Enviar(HttpMethod.Get, "nfse/" + Uri.EscapeDataString(idNfse ?? string.Empty)));
            var texto = retorno.Dados.ToString().Trim();
            // Only a successful body that is a JSON array is unwrapped. An empty array becomes {},
            // which deserializes to a DTO with a null Status, so TratarRetornoConsulta leaves the
            // note's status as it was.
            if (retorno.Sucesso && texto.StartsWith("["))
                retorno.Dados = Newtonsoft.Json.Linq.JArray.Parse(texto).FirstOrDefault()?.ToString() ?? "{}";
            return retorno;
        }

        public RetornoArquivoNfseDTo<byte[]> BaixarPdf(string idNfse)
        {
            // The bytes are returned whatever the status; on failure Dados holds the error body,
            // and only Mensagem tells the two cases apart.
            var resposta = Enviar(HttpMethod.Get, "nfse/pdf/" + Uri.EscapeDataString(idNfse ?? string.Empty));
            return new RetornoArquivoNfseDTo<byte[]> { Mensagem = Mensagem(resposta), Dados = resposta.Item2 };
        }

        public RetornoArquivoNfseDTo<string> BaixarXml(string idNfse)
        {
            var resposta = Enviar(HttpMethod.Get, "nfse/xml/" + Uri.EscapeDataString(idNfse ?? string.Empty));
            return new RetornoArquivoNfseDTo<string> { Mensagem = Mensagem(resposta), Dados = Encoding.UTF8.GetString(resposta.Item2) };
        }

        /// <summary>
        /// A null motivo sends the POST without a body; otherwise the body is {"motivo": ...}.
        /// </summary>
        public RetornoDTo SolicitarCancelamentoNota(string idNfse, string motivo)
            => Texto(Enviar(HttpMethod.Post, "nfse/cancelar/" + Uri.EscapeDataString(idNfse ?? string.Empty), motivo == null ? null : new { motivo }));

        /// <summary>
        /// Success gives the fixed text; failure gives the response body decoded as UTF-8.
        /// </summary>
        private static string Mensagem(Tuple<HttpResponseMessage, byte[]> resposta)
            => resposta.Item1.IsSuccessStatusCode ? "Operação Realizada Com Sucesso!" : Encoding.UTF8.GetString(resposta.Item2);

        /// <summary>
        /// The HTTP status number is cast into StatusRetornoEnum, and a code with no matching
        /// member still casts because C# does not check enum casts; Dados is always the body as
        /// text.
        /// </summary>
        private static RetornoDTo Texto(Tuple<HttpResponseMessage, byte[]> resposta) => new RetornoDTo
        {
            Sucesso = resposta.Item1.IsSuccessStatusCode,
            StatusRetorno = (IntegradorTerceiroDocFiscal.Entidades.Enums.StatusRetornoEnum)(int)resposta.Item1.StatusCode,
            Dados = Encoding.UTF8.GetString(resposta.Item2)
        };

        /// <summary>
        /// Each call creates and disposes its own HttpClient and blocks on the async calls with
        /// .Result. The body is read into bytes before the client is disposed, so callers work only
        /// with those bytes and the response's status.
        /// </summary>
        private Tuple<HttpResponseMessage, byte[]> Enviar(HttpMethod metodo, string recurso, object corpo = null)
        {
            using (var cliente = new HttpClient())
            using (var requisicao = new HttpRequestMessage(metodo, _urlBase.TrimEnd('/') + "/" + recurso))
            {
                requisicao.Headers.Add("x-api-key", _token);
                // GET calls pass no body, so no content or content type is set.
                if (corpo != null)
                    requisicao.Content = new StringContent(JsonConvert.SerializeObject(corpo), Encoding.UTF8, "application/json");
                var resposta = cliente.SendAsync(requisicao).Result;
                return Tuple.Create(resposta, resposta.Content.ReadAsByteArrayAsync().Result);
            }
        }
    }
}

namespace Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Dtos.Nfse
{
    using IntegradorTerceiroDocFiscal.Entidades.DTos.Tomador;

    /// <summary>
    /// A service invoice as sent to the provider.
    /// </summary>
    public class NfseDTo
    {
        /// <summary>
        /// These JsonProperty names are the provider's field names: renaming a C# property leaves
        /// the JSON unchanged, while changing the attribute string changes what is sent or read.
        /// </summary>
        [JsonProperty("idIntegracao")]
        public string IdIntegracao { get; set; }

        [JsonProperty("prestador")]
        public PrestadorNfseDTo Prestador { get; set; }

        [JsonProperty("tomador")]
        public TomadorNfseDTo Tomador { get; set; }

        [JsonProperty("servico")]
        public List<ServicoNfseDTo> Servico { get; set; }
    }

    public class PrestadorNfseDTo
    {
        [JsonProperty("cpfCnpj")]
        public string CpfCnpj { get; set; }
    }

    public class TomadorNfseDTo
    {
        [JsonProperty("cpfCnpj")]
        public string CpfCnpj { get; set; }

        [JsonProperty("razaoSocial")]
        public string RazaoSocial { get; set; }

        [JsonProperty("inscricaoMunicipal")]
        public string InscricaoMunicipal { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("endereco")]
        public EnderecoTomadorDTo Endereco { get; set; }
    }

    public class ServicoNfseDTo
    {
        [JsonProperty("codigo")]
        public string Codigo { get; set; }

        [JsonProperty("codigoTributacao")]
        public string CodigoTributacao { get; set; }

        [JsonProperty("discriminacao")]
        public string Discriminacao { get; set; }

        [JsonProperty("cnae")]
        public string Cnae { get; set; }

        [JsonProperty("iss")]
        public IssNfseDTo Iss { get; set; }

        [JsonProperty("valor")]
        public ValorServicoNfseDTo Valor { get; set; }
    }

    public class IssNfseDTo
    {
        [JsonProperty("aliquota")]
        public decimal Aliquota { get; set; }

        [JsonProperty("retido")]
        public bool Retido { get; set; }
    }

    public class ValorServicoNfseDTo
    {
        [JsonProperty("servico")]
        public decimal Servico { get; set; }

        [JsonProperty("descontoIncondicionado")]
        public decimal DescontoIncondicionado { get; set; }
    }

    /// <summary>
    /// The provider's answer to an emission: the id it gave each note.
    /// </summary>
    public class RetornoEmissaoNfseDTo
    {
        /// <summary>
        /// The emission reply's fields are named in English, unlike those of the request.
        /// </summary>
        [JsonProperty("documents")]
        public List<DocumentoEmissaoNfseDTo> Documentos { get; set; }

        [JsonProperty("protocol")]
        public string Protocolo { get; set; }
    }

    public class DocumentoEmissaoNfseDTo
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }

    /// <summary>
    /// A note's state at the provider: Status is "CONCLUIDO", "REJEITADO", "CANCELADO" or one
    /// still in process; RetornoNfse is the city hall's answer.
    /// </summary>
    public class RetornoConsultaNfseDTo
    {
        [JsonProperty("situacao")]
        public string Status { get; set; }

        [JsonProperty("numeroNfse")]
        public string NumeroNfse { get; set; }

        [JsonProperty("retorno")]
        public RetornoNfseDTo RetornoNfse { get; set; }
    }

    public class RetornoNfseDTo
    {
        [JsonProperty("mensagemRetorno")]
        public string MensagemRetorno { get; set; }
    }

    /// <summary>
    /// A file downloaded from the provider; Mensagem tells success ("Operação Realizada Com
    /// Sucesso!") or carries the provider's error.
    /// </summary>
    public class RetornoArquivoNfseDTo<T>
    {
        /// <summary>
        /// Set by Mensagem in RequisicoesNfse; Dados holds the raw bytes for the PDF and the UTF-8
        /// text for the XML.
        /// </summary>
        public string Mensagem { get; set; }
        public T Dados { get; set; }
    }
}
