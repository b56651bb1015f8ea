using nMivorio.Tools;
using Newtonsoft.Json;
using Mivorio.Empresarial.Utilitarios.Enums.Integracoes;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    /// <summary>
    /// Dto responsável por representar o objeto de comunicação que será passado para a API SIGA.
    /// </summary>
    public class ReceituarioAgronomicoSigaDto
    {
        /// <summary>
        /// Obtém ou define o código Hash para Realizar a pesquisa do receituário em caso de erro.
        /// </summary>
        [JsonIgnore]
        public string HashRequisicao { get; private set; }

        /// <summary>
        /// Obtém ou define o código da empresa.
        /// </summary>
        [JsonIgnore]
        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// Obtém ou define o código da filial.
        /// </summary>
        [JsonIgnore]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// Obtém ou define o código do lancamento.
        /// </summary>
        [JsonIgnore]
        public int CodigoLancamento { get; set; }

        /// <summary>
        /// Obtém ou define o número do receituário agrônomico.
        /// </summary>
        [JsonIgnore]
        public long NumeroReceituario { get; set; }

        /// <summary>
        /// Obtém ou define o codigo do material.
        /// </summary>
        [JsonIgnore]
        public int CodigoMaterial { get; set; }

        /// <summary>
        /// Obtém ou define o código do usuário que efetuou o processamento.
        /// </summary>
        [JsonIgnore]
        public int CodigoUsuarioProcessamento { get; set; }

        /// <summary>
        /// Obtém ou define o código da origem do receituário agrônomico.
        /// </summary>
        [JsonIgnore]
        public string OrigemLancamento { get; set; }

        /// <summary>
        /// Obtém ou define o tipo de registro do CPF/CNPJ informado no receituário, ETipoRegistroAgronomoSiga, onde 1 = CPF e 2 = CNPJ.
        /// </summary>
        [JsonIgnore]
        public ETipoRegistroAgronomoSiga TipoRegistroAgronomo { get; set; }

        /// <summary>
        /// Obtém ou define a data de emissão do receituário agronômico.
        /// </summary>
        [JsonProperty("dataEmissao")]
        public string DataEmissao { get; set; }

        /// <summary>
        /// Obtém a descrição do tipo de registro de agronomo.
        /// </summary>
        [JsonProperty("indTipoCreaCfta")]
        public string DescricaoTipoRegistroAgronomo => TipoRegistroAgronomo.GetEnumDescription();

        /// <summary>
        /// Obtém ou define o número do documento de resposabilidade técnica.
        /// </summary>
        [JsonProperty("nroTrtArt")]
        public string DocumentoResponsabilidadeTecnica { get; set; }

        /// <summary>
        /// Obtém ou define o número do documento da receita agrônomica.
        /// </summary>
        [JsonProperty("nroRa")]
        public string DocumentoReceitaAgronomica { get; set; }

        /// <summary>
        /// Obtém ou define o registro no conselho Agrônomico.
        /// </summary>
        [JsonProperty("nroRegistroRT")]
        public long RegistroResponsavelTecnico { get; set; }

        /// <summary>
        /// Obtém ou define a UF referente ao registo no Conselho de Engenharia afirmado no receituário.
        /// </summary>
        [JsonProperty("siglaUFCrea")]
        public string SiglaUfCrea { get; set; }

        /// <summary>
        /// Obtém ou define o id da propriedade rural.
        /// </summary>
        [JsonProperty("idPropriedadeRural")]
        public long? IdPropriedadeRural { get; private set; }

        /// <summary>
        /// Obtém ou define o objeto contendo os dados do produtor rural.
        /// </summary>
        [JsonProperty("produtor")]
        public DadosProdutorRuralSigaDto DadosProdutorRural { get; set; }

        /// <summary>
        /// Obtém ou define o objeto contendo os dados do endereco da aplicação do receituário.
        /// </summary>
        [JsonProperty("localizacaoAplicacao")]
        public DadosEnderecoAplicacaoSigaDto DadosEnderecoAplicacao { get; set; }

        /// <summary>
        /// Obtém ou define a lista de recomendações presente no receituário.
        /// </summary>
        [JsonProperty("recomendacoes")]
        public List<RecomendacaoReceituarioAgronomicoSigaDto> Recomendacoes { get; set; }

        /// <summary>
        /// Construtor do objeto.
        /// </summary>
        public ReceituarioAgronomicoSigaDto(int codigoEmpresa, int codigoFilial, int codigoLancamento, long numeroReceituario, int codigoMaterial, ETipoRegistroAgronomoSiga tipoRegistroAgronomo)
        {
            // Takes the first 8 of the GUID's 16 bytes and joins their hex pairs without dashes,
            // giving a 16-character upper-case code such as "3F2A9C01B47E5D60". It is regenerated
            // for every instance and has a private setter, so the value fixed at construction is
            // the one available for looking up the request after an error.
            HashRequisicao = BitConverter.ToString(Guid.NewGuid().ToByteArray(), 0, 8).Replace("-", "");

            // The JSON payload never includes these keys. They tie the prescription back to the
            // company, branch, entry and material it came from.
            CodigoEmpresa = codigoEmpresa;
            CodigoFilial = codigoFilial;
            CodigoLancamento = codigoLancamento;
            NumeroReceituario = numeroReceituario;
            CodigoMaterial = codigoMaterial;
            TipoRegistroAgronomo = tipoRegistroAgronomo;
            // The producer, the application address and the recommendations are created empty so
            // that callers can fill them without checking for null first. Left unfilled, the
            // producer and address are still serialized, with their numeric fields at 0 and their
            // strings at null. IdPropriedadeRural has a private setter and is never assigned here,
            // so it always serializes as null.
            DadosProdutorRural = new DadosProdutorRuralSigaDto();
            DadosEnderecoAplicacao = new DadosEnderecoAplicacaoSigaDto();
            Recomendacoes = new List<RecomendacaoReceituarioAgronomicoSigaDto>();
        }
    }

    /// <summary>
    /// Dto responsável por representar o objeto de comunicação que será passado para a API SIGA.
    /// </summary>
    public class CoordenadaPoligonoRecomendacaoReceituarioAgronomicoSigaDto
    {
        /// <summary>
        /// Obtém ou define o número sequencial da coordenada
        /// </summary>
        [JsonProperty("coordSeq")]
        public int NumeroSequencial { get; set; }

        /// <summary>
        /// Obtém ou define o a latitude da coordenada polígono.
        /// </summary>
        [JsonProperty("latitude")]
        public string Latitude { get; set; }

        /// <summary>
        /// Obtém ou define a longitude da coordenada polígono.
        /// </summary>
        [JsonProperty("longitude")]
        public string Longitude { get; set; }

        /// <summary>
        /// Construtor do objeto.
        /// </summary>
        public CoordenadaPoligonoRecomendacaoReceituarioAgronomicoSigaDto()
        {
        }

        /// <summary>
        /// Construtor do objeto.
        /// </summary>
        public CoordenadaPoligonoRecomendacaoReceituarioAgronomicoSigaDto(int numeroSequencial, string latitude, string longitude)
        {
            // Latitude and longitude are kept as strings and sent unchanged, so any formatting or
            // decimal separator must be applied before they are passed in. NumeroSequencial is
            // written out as "coordSeq", and the order of the points within the polygon depends on
            // it.
            NumeroSequencial = numeroSequencial;
            Latitude = latitude;
            Longitude = longitude;
        }
    }
    /// <summary>
    /// Dto responsável por representar o objeto de comunicação que será passado para a API SIGA.
    /// </summary>
    public class DadosEnderecoAplicacaoSigaDto
    {
        /// <summary>
        /// Obtém ou define o cep de endereço.
        /// </summary>
        [JsonProperty("cep")]
        public string Cep { get; set; }

        /// <summary>
        /// Obtém ou define o código do município de acordo com o IBGE.
        /// </summary>
        [JsonProperty("codMunicipioIbge")]
        public int CodigoMunicipioIbge { get; set; }

        /// <summary>
        /// Obtém ou define o bairro de endereço.
        /// </summary>
        [JsonProperty("bairro")]
        public string Bairro { get; set; }

        /// <summary>
        /// Obtém ou define o logradouro de endereço.
        /// </summary>
        [JsonProperty("logradouro")]
        public string Logradouro { get; set; }

        /// <summary>
        /// Obtém ou define o número de endereço.
        /// </summary>
        [JsonProperty("numero")]
        public int Numero { get; set; }

        /// <summary>
        /// Obtém ou define o complemento de endereço.
        /// </summary>
        [JsonProperty("complemento")]
        public string Complemento { get; set; }

        /// <summary>
        /// Obtém ou define o a latitude da aplicação do receituário.
        /// </summary>
        [JsonProperty("latitude")]
        public string Latitude { get; set; }

        /// <summary>
        /// Obtém ou define o a longitude da aplicação do receituário.
        /// </summary>
        [JsonProperty("longitude")]
        public string Longitude { get; set; }

        /// <summary>
        /// Construtor do objeto.
        /// </summary>
        public DadosEnderecoAplicacaoSigaDto()
        {
        }
    }

    /// <summary>
    /// Dto responsável por representar o objeto de comunicação que será passado para a API SIGA.
    /// </summary>
    public class DadosProdutorRuralSigaDto
    {
        /// <summary>
        /// Obtém ou define o tipo da pessoa ETipoPessoa, onde 1 = PF e 2 = PJ.
        /// </summary>
        [JsonIgnore]
        public ETipoPessoaSiga TipoPessoa { get; set; }

        /// <summary>
        /// Obtém a descrição do tipo de pessoa em string.
        /// </summary>
        [JsonProperty("indPfPj")]
        public string DescricaoTipoPessoa => TipoPessoa.GetEnumDescription();

        /// <summary>
        /// Obtém ou define o nome/razão social do produtor rural.
        /// </summary>
        [JsonProperty("nomeRazaoSocial")]
        public string NomeRazaoSocial { get; set; }

        /// <summary>
        /// Obtém ou define o cpf/cnpj do produtor rural.
        /// </summary>
        [JsonProperty("cpfCnpj")]
        public string CpfCnpj { get; set; }

        /// <summary>
        /// Obtém ou define o email do produtor rural.
        /// </summary>
        [JsonProperty("email")]
        public string Email { get; set; }

        /// <summary>
        /// Obtém ou define o celular do produtor rural.
        /// </summary>
        [JsonProperty("celular")]
        public long Celular { get; set; }

        /// <summary>
        /// Obtém ou define o código do municipio de acordo com o IBGE do produtor rural.
        /// </summary>
        [JsonProperty("codMunicipioIbge")]
        public int CodigoMunicipioIbge { get; set; }

        /// <summary>
        /// Obtém ou define o a latitude do endereço do produtor rural.
        /// </summary>
        [JsonProperty("latitude")]
        public string Latitude { get; set; }

        /// <summary>
        /// Obtém ou define o a longitude do endereço do produtor rural.
        /// </summary>
        [JsonProperty("longitude")]
        public string Longitude { get; set; }

        /// <summary>
        /// Construtor do objeto.
        /// </summary>
        public DadosProdutorRuralSigaDto()
        {
        }
    }

    /// <summary>
    /// This is the request body for obtaining an access token. GrantType is never given a default
    /// here, so the caller has to set it explicitly. The response is read into subclasses of
    /// AbstractTokenApiDto, and its ExpiraEm value comes from "expires_in".
    /// </summary>
    public class GerarTokenSigaEnvioDto
    {
        /// <summary>
        /// Obtém ou define o tipo de credencial a ser utilizado para geração do token de acesso (sempre 'client_credentials')
        /// </summary>
        [JsonProperty("grant_type")]
        public string GrantType { get; set; }

        /// <summary>
        /// Obtém ou define a chave de identificação do cliente
        /// </summary>
        [JsonProperty("client_id")]
        public string ClientId { get; set; }

        /// <summary>
        /// Obtém ou define a chave secreta de identificação
        /// </summary>
        [JsonProperty("client_secret")]
        public string ClientSecret { get; set; }
    }

    /// <summary>
    /// Dto responsável por representar o objeto de comunicação que será passado para a API SIGA.
    /// </summary>
    public class PoligonoRecomendacaoReceituarioAgronomicoSigaDto
    {
        /// <summary>
        /// Obtém ou define o número sequencial do poligono
        /// </summary>
        [JsonProperty("poligonoSeq")]
        public int NumeroSequencial { get; set; }

        /// <summary>
        /// Obtém ou define a lista de coordenadas do polígono.
        /// </summary>
        [JsonProperty("coordenadas")]
        public List<CoordenadaPoligonoRecomendacaoReceituarioAgronomicoSigaDto> Coordenadas { get; set; }

        /// <summary>
        /// Construtor do objeto.
        /// </summary>
        public PoligonoRecomendacaoReceituarioAgronomicoSigaDto()
        {
        }

        /// <summary>
        /// Construtor do objeto.
        /// </summary>
        public PoligonoRecomendacaoReceituarioAgronomicoSigaDto(int numeroSequencial, List<CoordenadaPoligonoRecomendacaoReceituarioAgronomicoSigaDto> coordenadas)
        {
            // If null is passed, an empty coordinate list takes its place, so the payload sends
            // "coordenadas": [] rather than null. The parameterless constructor leaves Coordenadas
            // null, which matters when the object is built that way.
            NumeroSequencial = numeroSequencial;
            Coordenadas = coordenadas ?? new List<CoordenadaPoligonoRecomendacaoReceituarioAgronomicoSigaDto>();
        }
    }

    /// <summary>
    /// Dto responsável por representar o objeto de comunicação que será passado para a API SIGA.
    /// </summary>
    public class RecomendacaoReceituarioAgronomicoSigaDto
    {
        /// <summary>
        /// Obtém ou define o indentificador da cultura.
        /// </summary>
        [JsonProperty("idCultura")]
        public long IdCultura { get; set; }

        /// <summary>
        /// Obtém ou define o identificador da praga.
        /// </summary>
        [JsonProperty("idPraga")]
        public long IdPraga { get; set; }

        /// <summary>
        /// Obtém ou define o identificador do agrotóxico na recomendação
        /// </summary>
        [JsonProperty("idAgrotoxico")]
        public long IdAgrotoxico { get; set; }

        /// <summary>
        /// Obtém ou define o identificador da unidade de quantidade.
        /// </summary>
        [JsonProperty("idUnidadeQuantidade")]
        public long IdUnidadeQuantidade { get; set; }

        /// <summary>
        /// Obtém ou define o identificador da unidade de área.
        /// </summary>
        [JsonProperty("idUnidadeArea")]
        public long IdUnidadeArea { get; set; }

        /// <summary>
        /// Obtém ou define a área da recomendação.
        /// </summary>
        [JsonProperty("area")]
        public decimal Area { get; set; }

        /// <summary>
        /// Obtém ou define a quantidade.
        /// </summary>
        [JsonProperty("quantidade")]
        public decimal Quantidade { get; set; }

        /// <summary>
        /// Obtém ou define o número de aplicações.
        /// </summary>
        [JsonProperty("nroAplicacoes")]
        public int NumeroAplicacoes { get; set; }

        /// <summary>
        /// Obtém ou define o manejo integrado de pragas.
        /// </summary>
        [JsonProperty("mipMep")]
        public string ManejoIntegradoPragas { get; set; }

        /// <summary>
        /// Obtém ou define a época de aplicação.
        /// </summary>
        [JsonProperty("epocaAplicacao")]
        public string EpocaAplicacao { get; set; }

        /// <summary>
        /// Obtém ou define o descritivo de observação.
        /// </summary>
        [JsonProperty("observacao")]
        public string Observacao { get; set; }

        /// <summary>
        /// Obtém ou define o descritivo de alternativa nao quimica.
        /// </summary>
        [JsonProperty("alternativaNaoQuimica")]
        public string AlternativaNaoQuimica { get; set; }

        /// <summary>
        /// Obtém ou define o descritivo de recomendação da mistura no tenque.
        /// </summary>
        [JsonProperty("recomendacaoMisturaTanque")]
        public string RecomendacaoMisturaTanque { get; set; }

        /// <summary>
        /// Obtém ou define o lista de poligonos da recomendação receituário agronomico.
        /// </summary>
        [JsonProperty("poligonos")]
        public List<PoligonoRecomendacaoReceituarioAgronomicoSigaDto> Poligonos { get; set; }

        /// <summary>
        /// Construtor do objeto.
        /// </summary>
        public RecomendacaoReceituarioAgronomicoSigaDto()
        {
        }
    }
}
