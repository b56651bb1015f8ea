/*
 * Sends agronomic prescriptions and agrochemical stock movements of a branch to the Siga REST API,
 * and cancels them there. Each public entry point follows the same path: validate the request DTO,
 * load matching pending records from the repositories, refresh the branch's bearer token only when
 * something is pending, build the API DTOs, call the API once per item, then record or update a
 * local transmission row for each success. Every step checks `AnyErros()` and the token expiry
 * first, so an error recorded early makes later steps return without calling the API. All requests
 * share the mutable `_clienteRest`, which each configure method replaces, so a configure call has
 * to run before the requests that depend on it.
 */
using AutoMapper;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Filiais;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.ComunicaoRestSharp.Implementacoes;
using Mivorio.Empresarial.ComunicaoRestSharp.Interfaces;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Dominio.Entidades.Cidasc;
using Mivorio.Empresarial.Entities.Configuracoes.Enum;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Negocios.Dtos.Validators;
using Mivorio.Empresarial.Negocios.Servicos.Interfaces;
using Mivorio.Empresarial.Repositorio.Classes;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Servico;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Enums;
using Mivorio.Empresarial.Utilitarios.Enums.Integracoes;
using Mivorio.Empresarial.Utilitarios.Recursos;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using nMivorio.Tools;
using nMivorio.Utils;
using Newtonsoft.Json;
using ReceituarioTransmitido = Mivorio.Empresarial.BD.Tabelas.Filiais.ReceituarioTransmitido;

namespace Mivorio.Empresarial.Negocios.Servicos
{
    public partial class IntegracaoSigaServico : AbstractServico, IIntegracaoSigaServico, IAutoInjecao
    {
        /// <summary>
        /// Read once, when the type is initialised, from the application settings; the literal
        /// after `??` is used only when the key is absent. Only the homologation environment has a
        /// token base address here.
        /// </summary>
        private static readonly string _urlBaseTokenHomologacao = System.Configuration.ConfigurationManager.AppSettings["UrlApiSigaTokenHomologacao"] ?? "https://www.soe.rs.gov.br/soeauth-hml/connect";
        /// <summary>
        /// API base address for the homologation environment, resolved the same way as the token
        /// address: configured setting first, fallback literal otherwise.
        /// </summary>
        private static readonly string _urlBaseApiHomologacao = System.Configuration.ConfigurationManager.AppSettings["UrlApiSigaHomologacao"] ?? "https://sda-agrotoxicossh-api.hml.rs.gov.br";

        /// <summary>
        /// The token endpoint receives its credentials as form fields, so the token client sends
        /// this content type instead of JSON.
        /// </summary>
        private const string _contentTypeFormUrlEncoded = "application/x-www-form-urlencoded";
        /// <summary>
        /// Sent as the value of the `Accept` header on every business-API request built by
        /// `ConfigurarRestClient`.
        /// </summary>
        private const string _acceptFile = "application/json";
        private const string _headerAccept = "Accept";

        /// <summary>
        /// Shared HTTP client that is replaced, never reused, by `ConfigurarRestClientToken` and
        /// `ConfigurarRestClient`. A request goes to whichever base address and credentials the
        /// most recent configure call set.
        /// </summary>
        private IMivorioRestClientAsync _clienteRest;

        /// <summary>
        /// Loads the branch, which holds the environment, the encrypted credentials and the cached
        /// token. The branch is saved back after a token refresh, and this repository also inserts
        /// prescription transmission rows.
        /// </summary>
        private readonly INovoFilialRepositorio _filialRepositorio;
        private readonly IReceituarioGeradoRepositorio _receituarioGeradoRepositorio;
        private readonly IMaterialAgrotoxicoRepositorio _materialAgrotoxicoRepositorio;
        private readonly IMovimentacaoAgrotoxicoRepositorio _movimentacaoAgrotoxicoRepositorio;
        private readonly IReceituarioTransmitidoRepositorio _receituarioTransmitidoRepositorio;
        private readonly IMovimentacaoAgrotoxicoTransmitidoRepositorio _movimentacaoAgrotoxicoTransmitidoRepositorio;

        /// <summary>
        /// Receives its dependencies by constructor injection. The mapper goes to the base service,
        /// and the remaining repositories are kept for the prescription, material, movement and
        /// transmission lookups.
        /// </summary>
        public IntegracaoSigaServico(IMapper mapper, INovoFilialRepositorio filialRepositorio, IReceituarioGeradoRepositorio receituarioGeradoRepositorio, IMaterialAgrotoxicoRepositorio materialAgrotoxicoRepositorio, IMovimentacaoAgrotoxicoRepositorio movimentacaoAgrotoxicoRepositorio, IReceituarioTransmitidoRepositorio receituarioTransmitidoRepositorio, IMovimentacaoAgrotoxicoTransmitidoRepositorio movimentacaoAgrotoxicoTransmitidoRepositorio) : base(mapper)
        {
            _filialRepositorio = filialRepositorio;
            _receituarioGeradoRepositorio = receituarioGeradoRepositorio;
            _materialAgrotoxicoRepositorio = materialAgrotoxicoRepositorio;
            _movimentacaoAgrotoxicoRepositorio = movimentacaoAgrotoxicoRepositorio;
            _receituarioTransmitidoRepositorio = receituarioTransmitidoRepositorio;
            _movimentacaoAgrotoxicoTransmitidoRepositorio = movimentacaoAgrotoxicoTransmitidoRepositorio;
        }
        #region MÉTODOS PÚBLICOS
        /// <summary>
        /// Reports whether the branch has an environment and credentials set up. A missing or
        /// unconfigured branch also records the error message added by
        /// `IsIntegracaoFilialConfigurada`.
        /// </summary>
        public ServicoResposta<bool> IsIntegracaoConfigurada(int codigoFilial)
        {
            var filial = ObterFilialPorId(codigoFilial);

            return Response(IsIntegracaoFilialConfigurada(filial));
        }

        //Inicio Receituarios

        public async Task<ServicoResposta<List<IntegracaoSigaRetornoDto>>> CadastrarReceituariosAgronomicoApiAsync(CadastrarReceituariosAgronomicoSigaEnvioDto dto)
        {
            // Collects one result per item attempted. It is returned even when validation fails or
            // an exception is caught, so callers get an empty list rather than null.
            var listaIntegracaoRetorno = new List<IntegracaoSigaRetornoDto>();
            try
            {
                // On an invalid DTO the method returns the empty list straight away and skips
                // `AjustarResponse`; the validation errors are those recorded by `IsDtoValido`.
                if (!IsDtoValido<CadastrarReceituariosAgronomicoSigaEnvioDto, CadastrarReceituariosAgronomicoEnvioDtoValidator>(dto))
                    return Response(listaIntegracaoRetorno);

                // Pending prescriptions are narrowed to the invoices in the request and filtered
                // by the registration export type.
                var listaReceituariosPendentes = ObterListaReceituariosPendentes(dto.CodigoEmpresa, dto.CodigoFilial, dto.CodigoUsuarioLogado, dto.NotasFiscais, CidascTipoExportacao.Receituario);
                // The token is only refreshed when there is work. With nothing pending, `filial`
                // stays null, and both following calls return at their empty-list check before
                // they touch it.
                var filial = listaReceituariosPendentes.Any() ? await AtualizarToken(dto.CodigoFilial) : null;
                var listaReceituariosTransmissao = await ObterReceituariosTransmissao(filial, listaReceituariosPendentes);
                // Results are appended to `listaIntegracaoRetorno` by reference, so anything
                // already added before a later exception is still returned.
                await CadastrarReceituariosAgronomicoApi(filial, listaReceituariosTransmissao, listaIntegracaoRetorno);
            }
            catch (Exception ex)
            {
                // Any unhandled failure, including the exception thrown by `ObterUrlBaseToken` for
                // an unsupported environment, becomes a service error message instead of
                // propagating.
                AdicionarErro(ex.Message);
            }

            return AjustarResponse(listaIntegracaoRetorno);
        }

        public async Task<ServicoResposta<List<IntegracaoSigaRetornoDto>>> CancelarReceituariosAgronomicosApiAsync(CancelarReceituarioAgronomicoSigaEnvioDto dto)
        {
            var listaIntegracaoRetorno = new List<IntegracaoSigaRetornoDto>();
            try
            {
                // Same validate-then-load pattern as registration, but with the cancellation
                // validator.
                if (!IsDtoValido<CancelarReceituarioAgronomicoSigaEnvioDto, CancelarReceituarioAgronomicoSigaEnvioDtoValidator>(dto))
                    return Response(listaIntegracaoRetorno);

                // The user code is passed as 0 for cancellation, so the pending query is driven by
                // company, branch, invoices and the cancellation export type.
                var listaReceituariosPendentesCancelamento = ObterListaReceituariosPendentes(dto.CodigoEmpresa, dto.CodigoFilial, 0, dto.NotasFiscais, CidascTipoExportacao.Cancelamento);

                // Unlike registration, the token refresh happens inside `CancelarReceituariosApi`,
                // so when nothing is pending no branch lookup or token call is made at all.
                if (listaReceituariosPendentesCancelamento.Any())
                {
                    await CancelarReceituariosApi(dto, listaIntegracaoRetorno, listaReceituariosPendentesCancelamento);
                }
            }
            catch (Exception ex)
            {
                AdicionarErro(ex.Message);
            }

            // `AjustarResponse` adds a generic failure message when the list contains any
            // unsuccessful item and no error was recorded yet.
            return AjustarResponse(listaIntegracaoRetorno);
        }

        //Fim Receituarios
        
        public async Task<ServicoResposta<List<IntegracaoSigaRetornoDto>>> RegistrarMovimentacoesAgrotoxicoApiAsync(RegistrarMovimentacoesAgrotoxicoSigaEnvioDto dto)
        {
            var listaIntegracaoRetorno = new List<IntegracaoSigaRetornoDto>();
            try
            {
                if (!IsDtoValido<RegistrarMovimentacoesAgrotoxicoSigaEnvioDto, RegistrarMovimentacoesAgrotoxicoSigaEnvioDtoValidator>(dto))
                    return Response(listaIntegracaoRetorno);

                // Loads movements already filtered to the requested invoices, items, operation
                // types and origins.
                var listaMovimentacoesPendentes = ObterMovimentacoesAgrotoxicoIntegracao(dto);
                // As with prescriptions, a null branch here is harmless:
                // `RegistrarMovimentacaoAgrotoxicoApi` returns on `IsTokenExpirado(null)`, and
                // `ObterMovimentacoesAgrotoxico` returns on the empty list.
                var filial = listaMovimentacoesPendentes.Any() ? await AtualizarToken(dto.CodigoFilial) : null;
                // Fetches the commercial brand catalogue and materials once, then converts every
                // pending movement into its API DTO.
                var listaMovimentacoesAgrotoxico = await ObterMovimentacoesAgrotoxico(listaMovimentacoesPendentes, filial);
                await RegistrarMovimentacaoAgrotoxicoApi(filial, listaIntegracaoRetorno, listaMovimentacoesAgrotoxico);
            }
            catch (Exception ex)
            {
                AdicionarErro(ex.Message);
            }

            return AjustarResponse(listaIntegracaoRetorno);
        }

        public async Task<ServicoResposta<List<IntegracaoSigaRetornoDto>>> CancelarMovimentacaoAgrotoxicoApiAsync(CancelarMovimentacaoAgrotoxicoSigaEnvioDto dto)
        {
            var listaIntegracaoRetorno = new List<IntegracaoSigaRetornoDto>();
            try
            {
                if (!IsDtoValido<CancelarMovimentacaoAgrotoxicoSigaEnvioDto, CancelarMovimentacaoAgrotoxicoSigaEnvioDtoValidator>(dto))
                    return Response(listaIntegracaoRetorno);

                // Cancellation loads candidates with the cancellation export type and user code 0,
                // then keeps only those matching a requested invoice entry.
                var listaMovimentacoesPendentesCancelamento = ObterMovimentacoesAgrotoxicoIntegracaoCancelamento(dto);

                if (listaMovimentacoesPendentesCancelamento.Any())
                {
                    // The token refresh, client setup and lookup of the earlier transmission ids
                    // all happen inside `CancelarMovimentacoesApi`.
                    await CancelarMovimentacoesApi(dto, listaIntegracaoRetorno, listaMovimentacoesPendentesCancelamento);
                }
            }
            catch (Exception ex)
            {
                AdicionarErro(ex.Message);
            }

            return AjustarResponse(listaIntegracaoRetorno);
        }
        #endregion

        #region MÉTODOS PRIVADOS

        #region Métodos de Autenticação Token
        /// <summary>
        /// Returns the branch with a usable token whenever possible. It returns early, unchanged,
        /// when an error was already recorded, when the branch is not configured, or when the
        /// stored token is still valid. Otherwise it requests a new token, stores it encrypted with
        /// its expiry, and saves the branch.
        /// </summary>
        private async Task<Filial> AtualizarToken(int codigoFilial)
        {
            var filial = ObterFilialPorId(codigoFilial);

            // `IsIntegracaoFilialConfigurada` records its own error when it fails. Callers detect
            // that through `AnyErros()` and the still-expired token date.
            if (AnyErros() || !IsIntegracaoFilialConfigurada(filial) || !IsTokenExpirado(filial.DataExpiracaoTokenSiga))
                return filial;

            // Points `_clienteRest` at the token server before `GerarTokenApi` uses it. Callers
            // must later call `ConfigurarRestClient` to switch back to the business API.
            ConfigurarRestClientToken(filial.TipoAmbienteSiga);

            var respostaApi = await GerarTokenApi(filial);

            // On failure `GerarTokenApi` has already recorded an error. A blank token leaves the
            // stored token and expiry untouched, so the following expiry checks stop the caller.
            if (!respostaApi.IsSucesso || string.IsNullOrWhiteSpace(respostaApi?.TokenAcesso))
                return filial;

            filial.DescricaoTokenSiga = EncryptStringSample.Encrypt(respostaApi?.TokenAcesso);
            // Expiry is now plus the seconds reported by the server. For example, `ExpiraEm` of
            // 3600 gives one hour ahead, and `IsTokenExpirado` treats it as expired from minute
            // 57. A missing value gives "now", which counts as already expired.
            filial.DataExpiracaoTokenSiga = DateTime.Now.AddSeconds(respostaApi?.ExpiraEm ?? 0);

            // The branch row is saved so the next call within the validity window reuses this
            // token without asking the server again.
            _filialRepositorio.InserirAtualizar(filial);

            return filial;
        }

        /// <summary>
        /// Builds a client for the token endpoint with a 20-second timeout and form-urlencoded
        /// content, without bearer authentication.
        /// </summary>
        private void ConfigurarRestClientToken(EAmbiente tipoAmbiente)
        {
            var configuracaoRest = MivorioRestClientAsync.CriarConfiguracao(ObterUrlBaseToken(tipoAmbiente))
                .DefinirTimeout(TimeSpan.FromSeconds(20))
                .DefinirContentType(_contentTypeFormUrlEncoded);

            _clienteRest = new MivorioRestClientAsync(configuracaoRest);
        }

        /// <summary>
        /// Only homologation has a token address. Any other environment throws, and the public
        /// method's catch turns the exception message into a service error.
        /// </summary>
        private string ObterUrlBaseToken(EAmbiente tipoAmbiente)
        {
            if (tipoAmbiente == EAmbiente.Homologacao)
                return _urlBaseTokenHomologacao;

            throw new Exception($"URL do ambiente '{tipoAmbiente.GetEnumDescription()}' não configurada!\r\nEntre em contato com o suporte.");
        }

        /// <summary>
        /// The client-credentials grant uses the branch's stored user and password, which are kept
        /// encrypted and decrypted only here.
        /// </summary>
        private async Task<GerarTokenSigaApiRetornoDto> GerarTokenApi(Filial filial)
        {
            var dto = new GerarTokenSigaEnvioDto()
            {
                GrantType = "client_credentials",
                ClientId = EncryptStringSample.Decrypt(filial.DescricaoUsuarioSiga),
                ClientSecret = EncryptStringSample.Decrypt(filial.DescricaoSenhaSiga)
            };

            // Round-trips the DTO through JSON to get a flat string dictionary whose keys are the
            // serialized property names. The client sends that dictionary as the form body.
            var corpoRequisicao = JsonConvert.DeserializeObject<Dictionary<string, string>>(JsonConvert.SerializeObject(dto));
            var respostaApi = await _clienteRest.PostAsync<GerarTokenSigaApiRetornoDto>("/token", corpoRequisicao);

            // A failed response records a readable error, but the response is still returned so
            // `AtualizarToken` can test `IsSucesso` itself.
            if (!respostaApi.IsSucesso)
                AdicionarErro(TratarMensagemErroApi(respostaApi.Erro));

            return respostaApi;
        }

        /// <summary>
        /// Turns the server's invalid-client code, compared case-insensitively, into a message
        /// asking the user to check the access data. Any other error text passes through unchanged.
        /// </summary>
        private string TratarMensagemErroApi(string erro)
        {
            if (erro.ToUpper() == "INVALID_CLIENT")
                return "Os dados de acesso a API estão incorretos. Verifique!";

            return erro;
        }
        #endregion
        #region Métodos de Cadastrar Receituários
        /// <summary>
        /// Posts each prepared prescription. It returns without requests when the list is empty, an
        /// error is already recorded, or the token is expired. Each prescription produces exactly
        /// one result entry, whether it was skipped or sent.
        /// </summary>
        private async Task CadastrarReceituariosAgronomicoApi(Filial filial, List<ReceituarioAgronomicoSigaDto> listaReceituariosTransmissaoDto, List<IntegracaoSigaRetornoDto> listaIntegracaoRetorno)
        {
            if (!listaReceituariosTransmissaoDto.Any() || AnyErros() || IsTokenExpirado(filial?.DataExpiracaoTokenSiga))
                return;

            // Must follow `AtualizarToken`, because the bearer header is taken from the token
            // stored on the branch at this moment.
            ConfigurarRestClient(filial);

            foreach (var receituarioTransmissaoDto in listaReceituariosTransmissaoDto)
            {
                // The result is keyed by invoice code and material, with the origin text converted
                // back to its enum. The integration id stays empty until a successful response
                // fills it.
                var integracaoRetornoDto = new IntegracaoSigaRetornoDto(receituarioTransmissaoDto.CodigoLancamento, null, receituarioTransmissaoDto.CodigoMaterial, null, null, ObterEnumOrigem(receituarioTransmissaoDto.OrigemLancamento));

                // Prescriptions without a usable agronomist registration are not sent. A
                // prescription number of 0 means no prescription is linked to the invoice; any
                // other number means this registration type is not supported.
                if (receituarioTransmissaoDto.TipoRegistroAgronomo == ETipoRegistroAgronomoSiga.Nenhum)
                {
                    integracaoRetornoDto.MensagemErro = receituarioTransmissaoDto.NumeroReceituario == 0 ? "Não há receituário vinculado a nota fiscal para transmissão!" : "Integração não implementada para esse tipo de receituário, contate o suporte!";
                    listaIntegracaoRetorno.Add(integracaoRetornoDto);
                    continue;
                }

                // The request hash goes in the `hashcode` query parameter, and the DTO is the JSON
                // body.
                var respostaApi = await _clienteRest.PostAsync($"/receita-agronomica/cadastrar{$"?hashcode={receituarioTransmissaoDto.HashRequisicao}"}", null, receituarioTransmissaoDto);

                // `true` selects the prescription success layout, which reads `IdIntegracao` from
                // the body.
                AjustarDadosRetornoIntegracaoApi(respostaApi?.StatusCode, respostaApi.Content, integracaoRetornoDto, true);
                // A local transmission row is written only for a successful response with a
                // positive id; failures leave nothing to cancel later.
                InserirRegistroTabelaReceituarioTransmitido(receituarioTransmissaoDto, integracaoRetornoDto);

                listaIntegracaoRetorno.Add(integracaoRetornoDto);
            }
        }

        /// <summary>
        /// Builds one API DTO per pending prescription. Those without a registration type are kept
        /// only as placeholders so the sender can report them. The use indications are fetched once
        /// for all prescriptions before the loop.
        /// </summary>
        private async Task<List<ReceituarioAgronomicoSigaDto>> ObterReceituariosTransmissao(Filial filial, List<Receituario> listaReceituariosPendentes)
        {
            var listaReceituarioTransmissao = new List<ReceituarioAgronomicoSigaDto>();

            if (!listaReceituariosPendentes.Any() || AnyErros() || IsTokenExpirado(filial?.DataExpiracaoTokenSiga))
                return listaReceituarioTransmissao;

            // One lookup for all prescriptions lets `PreencherRecomendacoes` match each diagnosis
            // against the official culture, pest and product ids.
            var listaIndicacoesUsoApi = await ObterIndicacoesUsoApiAynsc(listaReceituariosPendentes, filial);

            foreach (var receituario in listaReceituariosPendentes)
            {
                var tipoRegistroAgronomo = ObterTipoRegistroAgronomo(receituario);
                // `NumeroReceituario.Value` requires every pending prescription to carry a number.
                var receituarioDto = new ReceituarioAgronomicoSigaDto(receituario.CodigoEmpresa, receituario.CodigoFilial, receituario.CodigoLancamento, receituario.NumeroReceituario.Value, receituario.CodigoMaterial, tipoRegistroAgronomo);

                // Placeholder DTOs skip all the filling below.
                // `CadastrarReceituariosAgronomicoApi` turns them into error results.
                if(tipoRegistroAgronomo == ETipoRegistroAgronomoSiga.Nenhum)
                {
                    listaReceituarioTransmissao.Add(receituarioDto);
                    continue;
                }

                PreencherDadosReceituario(filial, receituarioDto, receituario);
                PreencherDadosProdutorRural(receituarioDto.DadosProdutorRural, receituario);
                PreencherDadosEnderecoAplicacaoAgrotoxico(receituarioDto.DadosEnderecoAplicacao, receituario.Endereco);
                PreencherRecomendacoes(receituarioDto.Recomendacoes, receituario, filial, listaIndicacoesUsoApi);

                listaReceituarioTransmissao.Add(receituarioDto);
            }

            return listaReceituarioTransmissao;
        }

        /// <summary>
        /// Queries by company, branch, user, export type and the requested invoice codes, maps the
        /// rows to `Receituario`, then filters in memory with `IsIntegrarReceituario`. This second
        /// filter is needed because the query only knows invoice codes, not origin or prescription.
        /// </summary>
        private List<Receituario> ObterListaReceituariosPendentes(int codigoEmpresa, int codigoFilial, int codigoUsuarioLogado, List<ReceituarioAgronomicoSigaEnvioNotaFiscalDto> listaNotaFiscal, CidascTipoExportacao tipoIntegracao)
        {
            return Mapper.Map<List<Receituario>>(_receituarioGeradoRepositorio.ObterReceituariosIntegracao(new ObterReceituariosIntegracaoFiltro(codigoEmpresa, codigoFilial, codigoUsuarioLogado, tipoIntegracao, listaNotaFiscal.ConvertAll(x => x.CodigoLancamento)))).Where(receituario => IsIntegrarReceituario(listaNotaFiscal, receituario)).ToList();
        }

        /// <summary>
        /// A requested invoice matches when the code and origin description are equal. It then
        /// covers the whole invoice if it gives neither prescription number nor material. If it
        /// gives either, it covers only the prescription whose number and material both match.
        /// </summary>
        private bool IsIntegrarReceituario(List<ReceituarioAgronomicoSigaEnvioNotaFiscalDto> listaNotaFiscal, Receituario receituario)
        {
            return listaNotaFiscal.Any(x => x.CodigoLancamento == receituario.CodigoLancamento && x.Origem.GetEnumDescription() == receituario.OrigemLancamento && ((!x.NumeroReceituario.HasValue && !x.CodigoMaterial.HasValue) || (x.NumeroReceituario == receituario.NumeroReceituario && x.CodigoMaterial == receituario.CodigoMaterial)));
        }

        /// <summary>
        /// A blank `CreaSC` gives `Nenhum`, which keeps the prescription from being sent; any value
        /// gives `CREA`.
        /// </summary>
        private ETipoRegistroAgronomoSiga ObterTipoRegistroAgronomo(Receituario receituario)
        {
            return string.IsNullOrWhiteSpace(receituario?.CreaSC) ? ETipoRegistroAgronomoSiga.Nenhum : ETipoRegistroAgronomoSiga.CREA;
        }

        /// <summary>
        /// Copies header fields into the DTO. The technical-responsibility document is reduced to
        /// the result of `RemoverCaracteresEspeciais`.
        /// </summary>
        private void PreencherDadosReceituario(Filial filial, ReceituarioAgronomicoSigaDto receituarioDto, Receituario receituario)
        {
            var isResponsavelTecnicoEngenheiroAgronomo = receituarioDto.TipoRegistroAgronomo == ETipoRegistroAgronomoSiga.CREA;

            // In homologation the issue date is replaced by today's date; other environments send
            // the prescription's own date. Both are sent as `yyyy-MM-dd`.
            receituarioDto.DataEmissao = (filial.TipoAmbienteSiga == EAmbiente.Homologacao ? DateTime.Today : receituario.DataEmissao)?.ToString("yyyy-MM-dd");
            receituarioDto.CodigoUsuarioProcessamento = receituario.CodigoUsuarioProcessamento;
            receituarioDto.OrigemLancamento = receituario.OrigemLancamento;
            receituarioDto.DocumentoResponsabilidadeTecnica = receituario.DocumentoResponsabilidadeTecnica.RemoverCaracteresEspeciais();
            receituarioDto.DocumentoReceitaAgronomica = receituario.NumeroReceituario?.ToString();
            // An agronomist is identified by the number extracted from `CreaSC`, or 0 when none is
            // found. Otherwise the responsible person's CPF, stripped of formatting, is used.
            receituarioDto.RegistroResponsavelTecnico = isResponsavelTecnicoEngenheiroAgronomo ? (receituario.CreaSC?.GetNumber()?.ToLongNew() ?? 0) : receituario.CpfResponsavelTecnicoFormatado.RemoverCaracteresEspeciais().ToLongNew();
            // The first two characters of `CreaSC` are sent as the state abbreviation, and only
            // when the value has at least two characters.
            receituarioDto.SiglaUfCrea = isResponsavelTecnicoEngenheiroAgronomo && !string.IsNullOrWhiteSpace(receituario.CreaSC) && receituario.CreaSC.Length >= 2 ? receituario.CreaSC.Substring(0, 2) : null;
        }

        /// <summary>
        /// Fills the producer block. The document is cleaned once and reused both for the person
        /// type and as the CPF/CNPJ value.
        /// </summary>
        private void PreencherDadosProdutorRural(DadosProdutorRuralSigaDto dadosProdutorRuralDto, Receituario receituario)
        {
            var documento = receituario.DocumentoProdutor.RemoverCaracteresEspeciais();

            dadosProdutorRuralDto.TipoPessoa = ObterTipoPessoa(documento);
            dadosProdutorRuralDto.CpfCnpj = documento;
            dadosProdutorRuralDto.NomeRazaoSocial = receituario.NomeProdutor;
            // When several emails are stored separated by semicolons, only the first is sent.
            dadosProdutorRuralDto.Email = !string.IsNullOrWhiteSpace(receituario.EmailProdutor) ? receituario.EmailProdutor.Split(';')[0] : null;
            // Area code and number are reduced to digits and concatenated before conversion. For
            // example, "12" and "3456-7890" become 1234567890.
            dadosProdutorRuralDto.Celular = $"{receituario.DddCelularProdutor?.GetNumber()}{receituario.CelularProdutor?.GetNumber()}".ToLongNew();
            dadosProdutorRuralDto.CodigoMunicipioIbge = receituario.CodigoMunicipioIbgeProdutor.ToInt();
            dadosProdutorRuralDto.Latitude = AjustarCoordenadas(receituario.LatitudeProdutor);
            dadosProdutorRuralDto.Longitude = AjustarCoordenadas(receituario.LongitudeProdutor);
        }

        /// <summary>
        /// Classifies by length after cleaning: 11 digits is a natural person (CPF), 14 is a legal
        /// entity (CNPJ), and anything else, including an empty string, is `Nenhum`.
        /// </summary>
        private ETipoPessoaSiga ObterTipoPessoa(string documento)
        {
            switch (documento.Length)
            {
                case 11:
                    return ETipoPessoaSiga.PessoaFisica;
                case 14:
                    return ETipoPessoaSiga.PessoaJuridica;
                default:
                    return ETipoPessoaSiga.Nenhum;
            }
        }

        /// <summary>
        /// Maps the application address. The CEP and the street number keep only their digits, and
        /// coordinates go through `AjustarCoordenadas`.
        /// </summary>
        private void PreencherDadosEnderecoAplicacaoAgrotoxico(DadosEnderecoAplicacaoSigaDto dadosEnderecoAplicacaoDto, Endereco endereco)
        {
            dadosEnderecoAplicacaoDto.Cep = endereco.CepLogradouro.GetNumber();
            dadosEnderecoAplicacaoDto.CodigoMunicipioIbge = endereco.CodigoMunicipioIbge;
            dadosEnderecoAplicacaoDto.Bairro = endereco.Bairro;
            dadosEnderecoAplicacaoDto.Logradouro = endereco.Logradouro;
            dadosEnderecoAplicacaoDto.Numero = endereco.NumeroLogradouro.GetNumber().ToInt();
            dadosEnderecoAplicacaoDto.Complemento = endereco.ComplementoLogradouro;
            dadosEnderecoAplicacaoDto.Latitude = AjustarCoordenadas(endereco.Latitude);
            dadosEnderecoAplicacaoDto.Longitude = AjustarCoordenadas(endereco.Longitude);
        }

        /// <summary>
        /// Adds one recommendation per diagnosis. When `Diagnosticos` is null, `ConvertAll` is not
        /// called and null is passed to `AddRange`.
        /// </summary>
        private void PreencherRecomendacoes(List<RecomendacaoReceituarioAgronomicoSigaDto> listaRecomendacoesDto, Receituario receituario, Filial filial, List<ApiSigaConsultaIndicacaoUsoRetornoDto> listaIndicacoesUsoApi)
        {
            listaRecomendacoesDto.AddRange(receituario.Diagnosticos?.ConvertAll(diagnostico =>
            {
                // Matches the official use indication by culture (null counted as 0), pest and
                // registration number. When none matches, every id below falls back to the
                // diagnosis's own value.
                var indicacaoUso = listaIndicacoesUsoApi.FirstOrDefault(x => x.IdCultura == (diagnostico.CodigoCultura ?? 0) && x.IdPraga == diagnostico.Praga.ToLongNew() && x.IdRegistroMapaIbama.ToLongNew() == diagnostico.NumeroRegistroMapaIbama);

                return new RecomendacaoReceituarioAgronomicoSigaDto()
                {
                    IdCultura = indicacaoUso?.IdCultura ?? (diagnostico.CodigoCultura ?? 0),
                    IdPraga = indicacaoUso?.IdPraga ?? diagnostico.Praga.ToLongNew(),
                    IdAgrotoxico = indicacaoUso?.IdAgrotoxico ?? diagnostico.Agrotoxico,
                    IdUnidadeQuantidade = indicacaoUso?.IdUnidadeQuantidade ?? diagnostico.UnidadeMedidaDosagem,
                    IdUnidadeArea = indicacaoUso?.IdUnidadeArea ?? diagnostico.UnidadeMedidaArea.ToInt(),
                    Area = diagnostico.Area.ToDecimal(),
                    NumeroAplicacoes = (int)Math.Round(diagnostico.QuantidadeAdquirida),
                    Quantidade = diagnostico.NumeroQuantidadeConsumida,
                    ManejoIntegradoPragas = DefinirLimiteCaracteres(diagnostico.Orientacao, 850),
                    EpocaAplicacao = DefinirLimiteCaracteres(diagnostico.ModalidadeEpoca, 200), 
                    Observacao = DefinirLimiteCaracteres(diagnostico.Outros, 850),
                    AlternativaNaoQuimica = null,
                    RecomendacaoMisturaTanque = null,
                    Poligonos = ObterPoligonos(receituario, filial)
                };
            }));
        }

        /// <summary>
        /// Polygons are sent only in homologation; other environments get null.
        /// </summary>
        private List<PoligonoRecomendacaoReceituarioAgronomicoSigaDto> ObterPoligonos(Receituario receituario, Filial filial)
        {
            if (filial.TipoAmbienteSiga != EAmbiente.Homologacao)
                return null;

            var latitude = AjustarCoordenadas(receituario.LatitudeProdutor);
            var longitude = AjustarCoordenadas(receituario.LongitudeProdutor);

            // Builds a single polygon, number 1, whose three vertices all sit at the producer's
            // latitude and longitude.
            return UtilitarioObjeto.ConverterParaLista(new PoligonoRecomendacaoReceituarioAgronomicoSigaDto(1, new List<CoordenadaPoligonoRecomendacaoReceituarioAgronomicoSigaDto>() { new CoordenadaPoligonoRecomendacaoReceituarioAgronomicoSigaDto(1, latitude, longitude), new CoordenadaPoligonoRecomendacaoReceituarioAgronomicoSigaDto(2, latitude, longitude), new CoordenadaPoligonoRecomendacaoReceituarioAgronomicoSigaDto(3, latitude, longitude) }));
        }

        /// <summary>
        /// Records a sent prescription so it can be cancelled later. Nothing is written without a
        /// positive integration id and a successful result.
        /// </summary>
        private void InserirRegistroTabelaReceituarioTransmitido(ReceituarioAgronomicoSigaDto receituarioAgronomicoDto, IntegracaoSigaRetornoDto integracaoRetornoDto)
        {
            // A missing result or a missing id becomes 0, which fails the check below.
            var idIntegracao = integracaoRetornoDto?.IdIntegracao ?? 0;

            if (idIntegracao > 0 && integracaoRetornoDto.IsSucesso)
            {
                var receituarioTransmitido = new ReceituarioTransmitido()
                {
                    CodigoEmpresa = receituarioAgronomicoDto.CodigoEmpresa,
                    CodigoFilial = receituarioAgronomicoDto.CodigoFilial,
                    CodigoLancamento = receituarioAgronomicoDto.CodigoLancamento,
                    CodigoReceituario = receituarioAgronomicoDto.NumeroReceituario,
                    DataTransmissao = DateTime.Now,
                    CodigoHashRequisicao = receituarioAgronomicoDto.HashRequisicao,
                    CodigoTransmissao = idIntegracao,
                    CodigoUsuario = receituarioAgronomicoDto.CodigoUsuarioProcessamento,
                    Origem = receituarioAgronomicoDto.OrigemLancamento,
                    StatusTransmissao = EStatusReceituarioTransmissao.Integrado
                };

                _filialRepositorio.Inserir(receituarioTransmitido);
            }
        }
        #endregion

        #region Métodos de Cancelar Receituários
        /// <summary>
        /// Refreshes the token, then sends one DELETE per pending prescription that has a recorded
        /// transmission id. Prescriptions without one still get a result entry, built from a null
        /// response.
        /// </summary>
        private async Task CancelarReceituariosApi(CancelarReceituarioAgronomicoSigaEnvioDto dto, List<IntegracaoSigaRetornoDto> listaIntegracaoRetorno, List<Receituario> listaReceituariosPendentesCancelamento)
        {
            var filial = await AtualizarToken(dto.CodigoFilial);

            if (AnyErros() || IsTokenExpirado(filial?.DataExpiracaoTokenSiga))
                return;

            ConfigurarRestClient(filial);

            // Loads the transmission rows for all pending invoice codes at once; each prescription
            // then finds its own row in memory.
            var listaReceituariosIntegrados = ObterReceituariosTransmitidos(dto, listaReceituariosPendentesCancelamento);

            foreach (var receituarioDto in listaReceituariosPendentesCancelamento)
            {
                IRestResponse respostaApi = null;
                var idIntegracao = ObterIdIntegracaoReceituario(listaReceituariosIntegrados, receituarioDto);

                // Without an id no request is made. A null response is treated as a 502 in
                // `AjustarDadosRetornoIntegracaoApi`, which produces a failure message.
                if (idIntegracao > 0)
                {
                    respostaApi = await _clienteRest.DeleteAsync($"receita-agronomica/cancelar/{idIntegracao}");
                }

                var integracaoRetornoDto = new IntegracaoSigaRetornoDto(receituarioDto.CodigoLancamento, null, receituarioDto.CodigoMaterial, idIntegracao, null, ObterEnumOrigem(receituarioDto.OrigemLancamento));

                AjustarDadosRetornoIntegracaoApi(respostaApi?.StatusCode, respostaApi?.Content, integracaoRetornoDto);
                // On success the local row is kept and its status changed to cancelled. Movement
                // cancellation deletes its row instead.
                CancelarRegistroTabelaReceituarioTransmitido(integracaoRetornoDto);

                listaIntegracaoRetorno.Add(integracaoRetornoDto);
            }
        }

        /// <summary>
        /// Only acts on a successful result with a positive id. The row is found by invoice code
        /// and transmission id.
        /// </summary>
        private void CancelarRegistroTabelaReceituarioTransmitido(IntegracaoSigaRetornoDto integracaoRetornoDto)
        {
            var idIntegracao = integracaoRetornoDto?.IdIntegracao ?? 0;

            if (!integracaoRetornoDto.IsSucesso || idIntegracao <= 0)
                return;

            var receituario = _receituarioTransmitidoRepositorio.ObterReceituario(integracaoRetornoDto.CodigoLancamento, idIntegracao);
            receituario.StatusTransmissao = EStatusReceituarioTransmissao.Cancelado;
            _receituarioTransmitidoRepositorio.InserirAtualizar(receituario);
        }
        #endregion

        #region Métodos de Registrar Movimentações Agrotóxico
        /// <summary>
        /// Turns pending movements into API DTOs. It returns an empty list when there is nothing to
        /// do, an error exists, or the token is expired. Brands and materials are loaded once and
        /// shared by every conversion.
        /// </summary>
        private async Task<List<MovimentacaoAgrotoxicoSigaDto>> ObterMovimentacoesAgrotoxico(List<ObterMovimentacaoAgrotoxicoIntegracao> listaMovimentacoesPendentes, Filial filial)
        {
            if (!listaMovimentacoesPendentes.Any() || AnyErros() || IsTokenExpirado(filial?.DataExpiracaoTokenSiga))
                return new List<MovimentacaoAgrotoxicoSigaDto>();

            var listaMarcasComerciaisApi = await ObterMarcasComerciaisApi(filial);
            // Distinct material codes keep the material query to one entry per product, even when
            // several movements use it.
            var listaMateriaisAgrotoxico = ObterMateriaisAgrotoxico(listaMovimentacoesPendentes.ConvertAll(x => x.CodigoMaterial).Distinct().ToList());

            return listaMovimentacoesPendentes.ConvertAll(movimentacaoAgrotoxico =>
            {
                var tipoMovimentacao = ObterTipoMovimentacaoAgrotoxico(movimentacaoAgrotoxico);
                
                var movimentacaoAgrotoxicoDto = new MovimentacaoAgrotoxicoSigaDto(tipoMovimentacao, movimentacaoAgrotoxico.CodigoEmpresa, movimentacaoAgrotoxico.CodigoFilial, movimentacaoAgrotoxico.CodigoLancamento, movimentacaoAgrotoxico.CodigoItem);

                // An unrecognised flow and operation pair leaves only the identifying fields. The
                // sender reports it as not implemented.
                if (tipoMovimentacao == ETipoMovimentacaoAgrotoxicoSiga.Nenhum)
                    return movimentacaoAgrotoxicoDto;

                // Emitter and recipient documents may be stored encrypted.
                // `DescriptografarDocumento` decrypts values of 20 or more characters and then
                // strips formatting.
                var cnpjTitularMovimentacao = DescriptografarDocumento(movimentacaoAgrotoxico.DocumentoEmitente);
                var cpfCnpjComprador = DescriptografarDocumento(movimentacaoAgrotoxico.DocumentoDestinatario);
                var codigoMarcaComercial = ObterCodigoMarcaComercial(movimentacaoAgrotoxico.CodigoMaterial, listaMarcasComerciaisApi, listaMateriaisAgrotoxico);

                movimentacaoAgrotoxicoDto.CodigoEmpresa = movimentacaoAgrotoxico.CodigoEmpresa;
                movimentacaoAgrotoxicoDto.CodigoFilial = movimentacaoAgrotoxico.CodigoFilial;
                movimentacaoAgrotoxicoDto.CodigoLancamento = movimentacaoAgrotoxico.CodigoLancamento;
                movimentacaoAgrotoxicoDto.CodigoItem = movimentacaoAgrotoxico.CodigoItem;
                movimentacaoAgrotoxicoDto.CodigoUsuarioProcessamento = movimentacaoAgrotoxico.CodigoUsuarioProcessamento;
                movimentacaoAgrotoxicoDto.CnpjTitularMovimentacao = cnpjTitularMovimentacao;
                movimentacaoAgrotoxicoDto.CodigoMarcaComercial = codigoMarcaComercial;
                // The explicit cast to `long` drops any fractional part of the moved quantity.
                movimentacaoAgrotoxicoDto.Quantidade = (long)movimentacaoAgrotoxico.QuantidadeMovimentada;
                // `.Value` requires every pending movement to have an operation date.
                movimentacaoAgrotoxicoDto.DataMovimentacao = movimentacaoAgrotoxico.DataOperacao.Value;
                // Each party and document field is set only for the movement types that use it.
                // The helpers below return null for the rest.
                movimentacaoAgrotoxicoDto.CnpjVendedor = ObterCnpjVendedor(tipoMovimentacao, cnpjTitularMovimentacao);
                movimentacaoAgrotoxicoDto.CpfCnpjComprador = ObterCpfCnpjComprador(tipoMovimentacao, cpfCnpjComprador);
                movimentacaoAgrotoxicoDto.CnpjComprador = ObterCnpjComprador(tipoMovimentacao, cpfCnpjComprador);
                movimentacaoAgrotoxicoDto.ChaveAcessoNotaFiscalSaida = ObterChaveAcessoNotaFiscal(tipoMovimentacao, movimentacaoAgrotoxico.ChaveAcessoNotaFiscal);
                movimentacaoAgrotoxicoDto.Lote = movimentacaoAgrotoxico.Lote?.ToString();
                movimentacaoAgrotoxicoDto.RegistroBoletimOcorrencia = null;
                movimentacaoAgrotoxicoDto.CodigoReceita = ObterCodigoReceita(tipoMovimentacao, movimentacaoAgrotoxico.NumeroReceituario);
                // Flow and operation type are stored trimmed and upper-cased. These are the values
                // later saved in the transmission row.
                movimentacaoAgrotoxicoDto.FluxoOperacao = movimentacaoAgrotoxico.FluxoOperacao?.Trim().ToUpper();
                movimentacaoAgrotoxicoDto.TipoOperacao = movimentacaoAgrotoxico.TipoOperacao?.Trim().ToUpper();

                return movimentacaoAgrotoxicoDto;
            });
        }

        /// <summary>
        /// Builds the repository filter from the requested invoices, the two-letter operation codes
        /// and the defined origins. It then narrows the rows in memory with
        /// `IsIntegrarMovimentacao`.
        /// </summary>
        private List<ObterMovimentacaoAgrotoxicoIntegracao> ObterMovimentacoesAgrotoxicoIntegracao(RegistrarMovimentacoesAgrotoxicoSigaEnvioDto dto)
        {
            // Entries with null `OrigensIntegracao` are skipped before flattening, so `SelectMany`
            // does not see a null collection.
            var filtro = new ObterMovimentacoesAgrotoxicoIntegracaoFiltro(dto.CodigoEmpresa, dto.CodigoFilial, dto.CodigoUsuarioLogado, CidascTipoExportacao.Receituario, dto.NotasFiscais.ConvertAll(x => x.CodigoLancamento), ObterTiposOperacoesMovimentacoesValidos(dto.NotasFiscais.ConvertAll(x => x.TipoOperacaoDescricao)), ObterOrigensMovimentacoesValidas(dto.NotasFiscais.Where(x => x.OrigensIntegracao != null).SelectMany(x => x.OrigensIntegracao).ToList()));

            return _movimentacaoAgrotoxicoRepositorio.ObterMovimentacoesIntegracao(filtro).Where(movimentacao => IsIntegrarMovimentacao(dto, movimentacao)).ToList();
        }

        /// <summary>
        /// Reduces descriptions to distinct upper-case two-letter prefixes, for example "venda" and
        /// "VENDA USO" both give "VE". Blank or one-character entries are dropped.
        /// </summary>
        private List<string> ObterTiposOperacoesMovimentacoesValidos(List<string> listaTipoOperacaoDescricao)
        {
            return listaTipoOperacaoDescricao.Where(y => !string.IsNullOrWhiteSpace(y) && y.Length >= 2).Select(z => z.ToUpper().Substring(0,2)).Distinct().ToList();
        }

        /// <summary>
        /// `NaoDefinida` is removed, so an empty result means no origin restriction.
        /// </summary>
        private List<EOrigemMovimentacaoAgrotoxicoIntegracao> ObterOrigensMovimentacoesValidas(List<EOrigemMovimentacaoAgrotoxicoIntegracao> listaOrigemIntegracao)
        {
            return listaOrigemIntegracao.Where(y => y != EOrigemMovimentacaoAgrotoxicoIntegracao.NaoDefinida).Distinct().ToList();
        }

        /// <summary>
        /// A movement matches a requested invoice when the invoice code is equal, and the origins
        /// allow it. Origins allow everything when none is defined; otherwise they must contain the
        /// movement's origin. Finally, either the entry names no item and no operation (whole
        /// invoice), or the item matches and the first two letters of the description equal the
        /// movement's operation type.
        /// </summary>
        private bool IsIntegrarMovimentacao(RegistrarMovimentacoesAgrotoxicoSigaEnvioDto dto, ObterMovimentacaoAgrotoxicoIntegracao movimentacao)
        {
            return dto.NotasFiscais.Any(nota => nota.CodigoLancamento == movimentacao.CodigoLancamento && (!nota.OrigensIntegracao.Any(origem => origem != EOrigemMovimentacaoAgrotoxicoIntegracao.NaoDefinida) || nota.OrigensIntegracao.Contains(movimentacao.Origem)) && ((!nota.CodigoItem.HasValue && string.IsNullOrWhiteSpace(nota.TipoOperacaoDescricao)) || (nota.CodigoItem == movimentacao.CodigoItem && nota.TipoOperacaoDescricao.Substring(0, 2).ToUpper() == movimentacao.TipoOperacao)));
        }

        /// <summary>
        /// Maps the trimmed, upper-cased flow and operation pair with tuple patterns. For example,
        /// ("S", "VE") and ("S", "US") both give `VendaUso`, and ("E", "CO") gives `Compra`.
        /// </summary>
        private ETipoMovimentacaoAgrotoxicoSiga ObterTipoMovimentacaoAgrotoxico(ObterMovimentacaoAgrotoxicoIntegracao movimentacaoAgrotoxico)
        {
            var tipoTransao = (FluxoOperacao: movimentacaoAgrotoxico.FluxoOperacao?.Trim().ToUpper(), TipoOperacao: movimentacaoAgrotoxico.TipoOperacao?.Trim().ToUpper());

            switch(tipoTransao)
            {
                case ("E", "CO"):
                    return ETipoMovimentacaoAgrotoxicoSiga.Compra;
                case ("E", "DE"):
                    return ETipoMovimentacaoAgrotoxicoSiga.RecebimentoDevolucao;
                case ("S", "DE"):
                    return ETipoMovimentacaoAgrotoxicoSiga.Devolucao;
                case ("S", "VE"):
                    return ETipoMovimentacaoAgrotoxicoSiga.VendaUso;
                case ("S", "US"):
                    return ETipoMovimentacaoAgrotoxicoSiga.VendaUso;
                default:
                    return ETipoMovimentacaoAgrotoxicoSiga.Nenhum;
            }
        }

        /// <summary>
        /// Looks up the material's agriculture ministry registration as a number and returns the
        /// brand code whose product carries the same registration. It returns 0 when the material,
        /// the registration or the brand is missing.
        /// </summary>
        private long ObterCodigoMarcaComercial(int codigoMaterial, List<ApiSigaConsultaMarcaComercialRetornoDto> listaMarcasComerciaisApi, List<MaterialAgrotoxico> listaMateriaisAgrotoxico)
        {
            var material = listaMateriaisAgrotoxico.FirstOrDefault(x => x.Codigo == codigoMaterial);
            var codigoMapaIbama = material?.RegistroMinisterioAgricultura?.ToLongNew() ?? 0;

            if (codigoMapaIbama > 0)
            {
                return listaMarcasComerciaisApi.FirstOrDefault(x => x.ProdutoAgrotoxico?.RegistroMapaIbama?.ToLongNew() == codigoMapaIbama)?.CodigoMarcaComercial ?? 0;
            }
            
            return 0;
        }

        /// <summary>
        /// The emitter's CNPJ is sent as the seller only for purchases and returns.
        /// </summary>
        private string ObterCnpjVendedor(ETipoMovimentacaoAgrotoxicoSiga tipoMovimentacao, string documentoEmitente)
        {
            return !new[] { ETipoMovimentacaoAgrotoxicoSiga.Compra, ETipoMovimentacaoAgrotoxicoSiga.Devolucao }.Contains(tipoMovimentacao)? null : documentoEmitente;
        }

        /// <summary>
        /// The recipient's document is sent as the buyer only for returns received and sales for
        /// use.
        /// </summary>
        private string ObterCpfCnpjComprador(ETipoMovimentacaoAgrotoxicoSiga tipoMovimentacao, string documentoDestinatario)
        {
            return !new[] { ETipoMovimentacaoAgrotoxicoSiga.RecebimentoDevolucao, ETipoMovimentacaoAgrotoxicoSiga.VendaUso }.Contains(tipoMovimentacao) ? null : documentoDestinatario;
        }

        private string ObterCnpjComprador(ETipoMovimentacaoAgrotoxicoSiga tipoMovimentacao, string documentoDestinatario)
        {
            return tipoMovimentacao != ETipoMovimentacaoAgrotoxicoSiga.VendaRevenda ? null : documentoDestinatario;
        }

        /// <summary>
        /// The prescription number is sent only for sales for use.
        /// </summary>
        private long? ObterCodigoReceita(ETipoMovimentacaoAgrotoxicoSiga tipoMovimentacao, long? numeroReceituario)
        {
            return tipoMovimentacao != ETipoMovimentacaoAgrotoxicoSiga.VendaUso ? null : numeroReceituario;
        }

        /// <summary>
        /// The invoice access key is sent only for returns, resale sales and sales for use.
        /// </summary>
        private string ObterChaveAcessoNotaFiscal(ETipoMovimentacaoAgrotoxicoSiga tipoMovimentacao, string chaveAcessoNotaFiscal)
        {
            return !new[] { ETipoMovimentacaoAgrotoxicoSiga.Devolucao, ETipoMovimentacaoAgrotoxicoSiga.VendaRevenda, ETipoMovimentacaoAgrotoxicoSiga.VendaUso }.Contains(tipoMovimentacao) ? null : chaveAcessoNotaFiscal;
        }

        /// <summary>
        /// Posts each movement DTO. It returns without requests when an error exists or the token
        /// is expired, which also covers a null branch. Each movement gives one result entry.
        /// </summary>
        private async Task RegistrarMovimentacaoAgrotoxicoApi(Filial filial, List<IntegracaoSigaRetornoDto> listaIntegracaoRetorno, List<MovimentacaoAgrotoxicoSigaDto> listaMovimentacoesAgrotoxicoDto)
        {
            if (AnyErros() || IsTokenExpirado(filial?.DataExpiracaoTokenSiga))
                return;

            foreach (var movimentacaoAgrotoxicoDto in listaMovimentacoesAgrotoxicoDto)
            {
                // The result is keyed by invoice and item. The integration id is filled from the
                // success response.
                var integracaoRetornoDto = new IntegracaoSigaRetornoDto(movimentacaoAgrotoxicoDto.CodigoLancamento, movimentacaoAgrotoxicoDto.CodigoItem, null, null, null, null);

                if (movimentacaoAgrotoxicoDto.TipoMovimentacao == ETipoMovimentacaoAgrotoxicoSiga.Nenhum)
                {
                    integracaoRetornoDto.MensagemErro = "Integração não implementada para esse tipo de movimentação, contate o suporte!";
                    listaIntegracaoRetorno.Add(integracaoRetornoDto);
                    continue;
                }

                // Rebuilt on every iteration with the same branch. This gives the same settings
                // each time, and runs only for movements that are actually sent.
                ConfigurarRestClient(filial);

                // The movement type picks the URL suffix, so a purchase posts to
                // `/movimentacao/compra`.
                var respostaApi = await _clienteRest.PostAsync($"/movimentacao{ObterUrlMovimentacaoAgrotoxico(movimentacaoAgrotoxicoDto.TipoMovimentacao)}", null, movimentacaoAgrotoxicoDto);

                // The default layout reads the movement success body, which carries `IdLancamento`
                // and a list of messages.
                AjustarDadosRetornoIntegracaoApi(respostaApi?.StatusCode, respostaApi.Content, integracaoRetornoDto);
                InserirRegistroTabelaMovimentacaoTransmitida(movimentacaoAgrotoxicoDto, integracaoRetornoDto);

                listaIntegracaoRetorno.Add(integracaoRetornoDto);
            }
        }

        /// <summary>
        /// Returns the path segment for each movement type, or an empty string for types not
        /// listed, such as `Nenhum`.
        /// </summary>
        private string ObterUrlMovimentacaoAgrotoxico(ETipoMovimentacaoAgrotoxicoSiga tipoMovimentacao)
        {
            switch (tipoMovimentacao)
            {
                case ETipoMovimentacaoAgrotoxicoSiga.AjusteSaldo:
                    return "/ajuste-saldo";
                case ETipoMovimentacaoAgrotoxicoSiga.Compra:
                    return "/compra";
                case ETipoMovimentacaoAgrotoxicoSiga.Devolucao:
                    return "/devolucao";
                case ETipoMovimentacaoAgrotoxicoSiga.Fabricacao:
                    return "/fabricacao";
                case ETipoMovimentacaoAgrotoxicoSiga.FurtoRoubo:
                    return "/furto-roubo";
                case ETipoMovimentacaoAgrotoxicoSiga.RecebimentoDevolucao:
                    return "/recebimento-devolucao";
                case ETipoMovimentacaoAgrotoxicoSiga.VendaRevenda:
                    return "/venda-revenda";
                case ETipoMovimentacaoAgrotoxicoSiga.VendaUso:
                    return "/venda-uso";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Stores a successful movement with its flow and operation type.
        /// `ObterIdIntegracaoMovimentacao` later matches on these values, together with invoice and
        /// item, to find the id to cancel.
        /// </summary>
        private void InserirRegistroTabelaMovimentacaoTransmitida(MovimentacaoAgrotoxicoSigaDto movimentacaoAgrotoxicoDto, IntegracaoSigaRetornoDto integracaoRetornoDto)
        {
            var idIntegracao = integracaoRetornoDto.IdIntegracao ?? 0;

            if (idIntegracao > 0 && integracaoRetornoDto.IsSucesso)
            {
                var movimentacaoAgrotoxicoTransmitido = new MovimentacaoAgrotoxicoTransmitido()
                {
                    CodigoEmpresa = movimentacaoAgrotoxicoDto.CodigoEmpresa,
                    CodigoFilial = movimentacaoAgrotoxicoDto.CodigoFilial,
                    CodigoLancamento = movimentacaoAgrotoxicoDto.CodigoLancamento,
                    CodigoItem = movimentacaoAgrotoxicoDto.CodigoItem,
                    Fluxo = movimentacaoAgrotoxicoDto.FluxoOperacao,
                    TipoOperacao = movimentacaoAgrotoxicoDto.TipoOperacao,
                    DataTransmissao = DateTime.Now,
                    CodigoTransmissao = idIntegracao,
                    CodigoUsuario = movimentacaoAgrotoxicoDto.CodigoUsuarioProcessamento
                };

                _movimentacaoAgrotoxicoTransmitidoRepositorio.Inserir(movimentacaoAgrotoxicoTransmitido);
            }
        }
        #endregion

        #region Métodos de Cancelar Movimentações Agrotóxico
        /// <summary>
        /// Refreshes the token, loads earlier transmissions for the pending invoices, then sends
        /// one DELETE per movement that has a recorded id. Movements without one get a failure
        /// result from a null response.
        /// </summary>
        private async Task CancelarMovimentacoesApi(CancelarMovimentacaoAgrotoxicoSigaEnvioDto dto, List<IntegracaoSigaRetornoDto> listaIntegracaoRetorno, List<ObterMovimentacaoAgrotoxicoIntegracao> listaMovimentacoesPendentesCancelamento)
        {
            var filial = await AtualizarToken(dto.CodigoFilial);

            if (AnyErros() || IsTokenExpirado(filial?.DataExpiracaoTokenSiga))
                return;

            ConfigurarRestClient(filial);

            var listaMovimentacoesTransmitidas = ObterMovimentacoesAgrotoxicoTransmitidas(dto, listaMovimentacoesPendentesCancelamento);

            foreach (var movimentacaoDto in listaMovimentacoesPendentesCancelamento)
            {
                IRestResponse respostaApi = null;
                var idIntegracao = ObterIdIntegracaoMovimentacao(movimentacaoDto, listaMovimentacoesTransmitidas);

                if (idIntegracao > 0)
                {
                    respostaApi = await _clienteRest.DeleteAsync($"/movimentacao/cancelar/{idIntegracao}");
                }

                // The id is passed into the result up front. This lets
                // `AjustarDadosRetornoIntegracaoApiMovimentacaoSucesso` keep it, since it only
                // falls back to `IdLancamento` when the id is null.
                var integracaoRetornoDto = new IntegracaoSigaRetornoDto(movimentacaoDto.CodigoLancamento, movimentacaoDto.CodigoItem, null, idIntegracao, null, null);

                AjustarDadosRetornoIntegracaoApi(respostaApi?.StatusCode, respostaApi?.Content, integracaoRetornoDto);
                // A successful cancellation deletes the local row, so the movement can later be
                // registered again.
                ExcluirRegistroTabelaMovimentacaoTransmitida(integracaoRetornoDto);

                listaIntegracaoRetorno.Add(integracaoRetornoDto);
            }
        }

        /// <summary>
        /// Same filter construction as registration, but with the cancellation export type and user
        /// code 0.
        /// </summary>
        private List<ObterMovimentacaoAgrotoxicoIntegracao> ObterMovimentacoesAgrotoxicoIntegracaoCancelamento(CancelarMovimentacaoAgrotoxicoSigaEnvioDto dto)
        {
            var filtro = new ObterMovimentacoesAgrotoxicoIntegracaoFiltro(dto.CodigoEmpresa, dto.CodigoFilial, 0, CidascTipoExportacao.Cancelamento, dto.NotasFiscais.ConvertAll(x => x.CodigoLancamento), ObterTiposOperacoesMovimentacoesValidos(dto.NotasFiscais.ConvertAll(x => x.TipoOperacaoDescricao)), ObterOrigensMovimentacoesValidas(dto.NotasFiscais.SelectMany(x => x.OrigensIntegracao).ToList()));

            return _movimentacaoAgrotoxicoRepositorio.ObterMovimentacoesIntegracao(filtro).Where(movimentacao => IsIntegrarMovimentacaoCancelamento(dto, movimentacao)).ToList();
        }

        private bool IsIntegrarMovimentacaoCancelamento(CancelarMovimentacaoAgrotoxicoSigaEnvioDto dto, ObterMovimentacaoAgrotoxicoIntegracao movimentacao)
        {
            return dto.NotasFiscais.Any(nota => nota.CodigoLancamento == movimentacao.CodigoLancamento && (!nota.OrigensIntegracao.Any(origem => origem != EOrigemMovimentacaoAgrotoxicoIntegracao.NaoDefinida) || nota.OrigensIntegracao.Contains(movimentacao.Origem)) && ((!nota.CodigoItem.HasValue && string.IsNullOrWhiteSpace(nota.TipoOperacaoDescricao)) || (nota.CodigoItem == movimentacao.CodigoItem && nota.TipoOperacaoDescricao.Substring(0, 2).ToUpper() == movimentacao.TipoOperacao)));
        }

        /// <summary>
        /// Removes the row found by invoice code and transmission id, only for a successful result
        /// with a positive id.
        /// </summary>
        private void ExcluirRegistroTabelaMovimentacaoTransmitida(IntegracaoSigaRetornoDto integracaoRetornoDto)
        {
            var idIntegracao = integracaoRetornoDto?.IdIntegracao ?? 0;

            if (idIntegracao > 0 && integracaoRetornoDto.IsSucesso)
            {
                var movimentacaoTransmitida = _movimentacaoAgrotoxicoTransmitidoRepositorio.ObterMovimentacao(integracaoRetornoDto.CodigoLancamento, idIntegracao);
                _movimentacaoAgrotoxicoTransmitidoRepositorio.Deletar(movimentacaoTransmitida);
            }
        }        
        #endregion

        #region Métodos API - Marcas Comerciais
        /// <summary>
        /// Pages through the brand catalogue, 500 records per page starting at page 1, until a page
        /// returns fewer than 500. For example, 500 then 120 records gives two requests and 620
        /// brands. Any exception is recorded as an error, and the brands gathered so far are
        /// returned.
        /// </summary>
        private async Task<List<ApiSigaConsultaMarcaComercialRetornoDto>> ObterMarcasComerciaisApi(Filial filial)
        {
            var listaMarcasComerciais = new List<ApiSigaConsultaMarcaComercialRetornoDto>();

            try
            {
                ConfigurarRestClient(filial);
                var numeroPagina = 0;
                var registrosPorPagina = 500;
                int qtdeRegistrosRetornados;

                do
                {
                    numeroPagina++;

                    var parms = SerializarParametrosJson(new ApiSigaConsultaMarcaComercialEnvioDto(numeroPagina, registrosPorPagina));
                    
                    var respostaApi = await _clienteRest.GetAsync("/marca-comercial", parms);
                    
                    // Empty or missing content deserialises to null, which counts as 0 records and
                    // ends the loop.
                    var respostaDto = JsonConvert.DeserializeObject<List<ApiSigaConsultaMarcaComercialRetornoDto>>(respostaApi?.Content ?? ""); 
                    
                    if ((respostaDto?.Count ?? 0) > 0)
                    {
                        listaMarcasComerciais.AddRange(respostaDto);
                    }
                    qtdeRegistrosRetornados = (respostaDto?.Count ?? 0);
                    
                } while (qtdeRegistrosRetornados >= registrosPorPagina);
            }
            catch (Exception ex)
            {
                AdicionarErro($"Ocorreu uma falha ao obter os dados da API de Marca Comercial!\r\n{ex.Message}");
            }

            return listaMarcasComerciais;
        }

        /// <summary>
        /// Makes one GET per distinct registration number across all diagnoses of all pending
        /// prescriptions, and concatenates the returned indications. A failure records an error and
        /// returns what was collected so far.
        /// </summary>
        private async Task<List<ApiSigaConsultaIndicacaoUsoRetornoDto>> ObterIndicacoesUsoApiAynsc(List<Receituario> listaReceituariosPendentes, Filial filial)
        {
            var listaIndicacoesUso = new List<ApiSigaConsultaIndicacaoUsoRetornoDto>();

            try
            {
                ConfigurarRestClient(filial);

                var diagnosticosAgrotoxicosIntegracao = listaReceituariosPendentes.SelectMany(x => x.Diagnosticos).Select(y => y.NumeroRegistroMapaIbama).Distinct().ToList();

                foreach (var diagnosticoAgrotoxico in diagnosticosAgrotoxicosIntegracao)
                {
                    var parms = SerializarParametrosJson(new ApiSigaConsultaIndicacaoUsoEnvioDto(diagnosticoAgrotoxico.ToString()));
                    var respostaApi = await _clienteRest.GetAsync("/agrotox-indicacao-uso", parms);
                    var respostaDto = JsonConvert.DeserializeObject<List<ApiSigaConsultaIndicacaoUsoRetornoDto>>(respostaApi?.Content ?? "");

                    if ((respostaDto?.Count ?? 0) > 0)
                    {
                        listaIndicacoesUso.AddRange(respostaDto);
                    }
                }

            }
            catch (Exception ex)
            {
                AdicionarErro($"Ocorreu uma falha ao obter os dados da API de Indicações de Uso!\r\n{ex.Message}");
            }

            return listaIndicacoesUso;
        }
        #endregion

        #region Métodos de Uso Geral
        /// <summary>
        /// Unlike `ObterUrlBaseToken`, an unsupported environment records an error and returns an
        /// empty base address instead of throwing.
        /// </summary>
        private string ObterUrlBase(EAmbiente tipoAmbiente)
        {
            if (tipoAmbiente == EAmbiente.Homologacao)
                return _urlBaseApiHomologacao;

            AdicionarErro($"URL do ambiente '{tipoAmbiente.GetEnumDescription()}' não implementada!\r\nEntre em contato com o suporte.");

            return "";
        }

        /// <summary>
        /// Serialises the object with null properties omitted and reads it back as a dictionary.
        /// Unset filters are therefore not sent as query parameters.
        /// </summary>
        private Dictionary<string, object> SerializarParametrosJson<T>(T classe)
        {
            return JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.SerializeObject(classe, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore }));
        }

        /// <summary>
        /// Builds the business-API client: base address by environment, 20-second timeout, the
        /// decrypted stored token as bearer, and JSON accepted.
        /// </summary>
        private void ConfigurarRestClient(Filial filial)
        {
            var configuracaoRest = MivorioRestClientAsync.CriarConfiguracao(ObterUrlBase(filial.TipoAmbienteSiga))
                .DefinirTimeout(TimeSpan.FromSeconds(20))
                .DefinirAutenticacaoBearer(EncryptStringSample.Decrypt(filial.DescricaoTokenSiga))
                .AdicionarHeader(_headerAccept, _acceptFile);

            _clienteRest = new MivorioRestClientAsync(configuracaoRest);
        }

        /// <summary>
        /// Interprets a response into the result DTO. A null status, meaning no request was made,
        /// is treated as 502 Bad Gateway. 200, 201 and 204 are success, and 503 and 504 are
        /// unavailability; everything else is a failure. Parsing problems are caught and become the
        /// result's error message.
        /// </summary>
        private void AjustarDadosRetornoIntegracaoApi(HttpStatusCode? tipoStatusHttp, string conteudo, IntegracaoSigaRetornoDto integracaoRetornoDto, bool isLayoutCadastroReceituario = false)
        {
            try
            {
                tipoStatusHttp = tipoStatusHttp ?? HttpStatusCode.BadGateway;

                if (new[] { HttpStatusCode.OK, HttpStatusCode.Created, HttpStatusCode.NoContent }.Contains(tipoStatusHttp.Value))
                {
                    if (isLayoutCadastroReceituario)
                    {
                        AjustarDadosRetornoIntegracaoApiReceituarioSucesso(conteudo ?? "", integracaoRetornoDto);
                    }
                    else
                    {
                        AjustarDadosRetornoIntegracaoApiMovimentacaoSucesso(conteudo ?? "", integracaoRetornoDto);
                    }
                }
                else if (new[] { HttpStatusCode.ServiceUnavailable, HttpStatusCode.GatewayTimeout }.Contains(tipoStatusHttp.Value))
                {
                    // This exception is caught a few lines below, so the unavailability text
                    // reaches the result message after the conversion-failure prefix.
                    throw new Exception("A API Siga encontra-se temporariamente indisponível!");
                }
                else
                {
                    AjustarDadosRetornoIntegracaoApiFalha(conteudo ?? "", tipoStatusHttp.ToString(), integracaoRetornoDto);
                }
            }
            catch (Exception ex)
            {
                integracaoRetornoDto.MensagemErro = $"Falha ao converter os dados retornados da API:\r\n{ex.Message}";
            }
        }

        /// <summary>
        /// The prescription success body supplies the integration id that
        /// `InserirRegistroTabelaReceituarioTransmitido` needs.
        /// </summary>
        private void AjustarDadosRetornoIntegracaoApiReceituarioSucesso(string conteudo, IntegracaoSigaRetornoDto integracaoRetornoDto)
        {
            var respostaApiRetorno = JsonConvert.DeserializeObject<ApiSigaReceituarioAgronomicoSucessoDto>(conteudo);
            integracaoRetornoDto.IdIntegracao = respostaApiRetorno.IdIntegracao;
        }

        private void AjustarDadosRetornoIntegracaoApiMovimentacaoSucesso(string conteudo, IntegracaoSigaRetornoDto integracaoRetornoDto)
        {
            var respostaApiRetorno = JsonConvert.DeserializeObject<ApiSigaMovimentacaoAgrotoxicoSucessoDto>(conteudo);
            var listaMensagemErro = respostaApiRetorno?.ListaMensagemErro?.Where(x => !string.IsNullOrWhiteSpace(x)).ToList();

            // Keeps an id already set, as on cancellation. Otherwise it uses `IdLancamento` from
            // the body.
            integracaoRetornoDto.IdIntegracao = integracaoRetornoDto.IdIntegracao ?? respostaApiRetorno.IdLancamento;
            // Non-blank messages returned with a success are joined with "; ". When there are
            // none, an empty string is stored.
            integracaoRetornoDto.MensagemErro = string.Join("; ", listaMensagemErro ?? new List<string>());
        }

        private void AjustarDadosRetornoIntegracaoApiFalha(string conteudo, string descricaoStatus, IntegracaoSigaRetornoDto integracaoRetornoDto)
        {
            // Failure bodies are read as a list of error objects. Empty content gives null and
            // therefore no messages.
            var respostaApiRetorno = JsonConvert.DeserializeObject<List<ApiSigaFalhaRetornoDto>>(conteudo);
            var listaMensagemErro = respostaApiRetorno?.Where(x => !string.IsNullOrWhiteSpace(x.MensagemErro)).Select(x => TratarMensagemErroRetornoApi(x.MensagemErro)).ToList() ?? new List<string>();

            // For example, a 400 with two messages gives "'BadRequest' - first; second".
            integracaoRetornoDto.MensagemErro = $"'{descricaoStatus}' - {string.Join("; ", listaMensagemErro)}";
        }

        private string TratarMensagemErroRetornoApi(string mensagemErro)
        {
            // A case-insensitive match on one known server message replaces it with guidance about
            // the RA and TRT/ART numbers. Other messages pass unchanged.
            if (mensagemErro.ToUpper().Contains("Software House não encontrada".ToUpper()))
                return $"O número de RA ou TRT/ART é inválido, ou não está(ão) cadastrado(s) na API Siga!{"\r\n"}Verifique os dados no cadastro do Fornecedor, ou a integração com a API (Suporte)!";
             
            return mensagemErro;
        }

        /// <summary>
        /// Turns per-item failures into one service-level error, but only when no other error was
        /// recorded, so the more specific message is kept.
        /// </summary>
        private ServicoResposta<List<IntegracaoSigaRetornoDto>> AjustarResponse(List<IntegracaoSigaRetornoDto> listaIntegracaoRetorno)
        {
            if (!AnyErros() && listaIntegracaoRetorno.Any(x => !x.IsSucesso))
            {
                AdicionarErro("A integração falhou, verifique!");
            }

            return Response(listaIntegracaoRetorno);
        }

        /// <summary>
        /// Returns the input unchanged when shorter than the limit, including null, and otherwise
        /// its first `limiteCaracteres` characters.
        /// </summary>
        private string DefinirLimiteCaracteres(string valorEntrada, int limiteCaracteres)
        {
            return (valorEntrada ?? "").Length < limiteCaracteres ? valorEntrada : valorEntrada.Substring(0, limiteCaracteres);
        }

        /// <summary>
        /// Null or zero coordinates become null. Values with four or more decimal places, read from
        /// the scale byte of `decimal.GetBits`, are printed as stored. Others are padded to four
        /// places: -27.5 gives "-27.5000", while -27.123456 stays "-27.123456". The invariant
        /// culture is used, so the decimal separator is a dot.
        /// </summary>
        private string AjustarCoordenadas(decimal? coordenada)
        {
            if (coordenada.GetValueOrDefault() == 0)
                return null;

            return ((decimal.GetBits(coordenada.Value)[3] >> 16) & 0x000000FF) >= 4 ? coordenada.Value.ToString(CultureInfo.InvariantCulture) : Math.Round(coordenada.Value, 4).ToString("0.0000", CultureInfo.InvariantCulture);
        }

        private string DescriptografarDocumento(string cpfCnpj)
        {
            // Values of 20 or more characters are treated as encrypted and deciphered; shorter
            // ones are used as they are. Null stays null.
            var documentoDescriptografado = (cpfCnpj ?? "").Length >= 20 ? new CriptografiaServico().Decifra(cpfCnpj) : cpfCnpj;

            return documentoDescriptografado?.RemoverCaracteresEspeciais();
        }

        /// <summary>
        /// A branch counts as configured when it exists, has an environment other than
        /// `NaoConfigurado`, and has both a user and a password. Otherwise the error is recorded
        /// here.
        /// </summary>
        private bool IsIntegracaoFilialConfigurada(Filial filial)
        {
            var isFilialConfigurada = filial != null && filial.TipoAmbienteSiga != EAmbiente.NaoConfigurado && !string.IsNullOrWhiteSpace(filial.DescricaoUsuarioSiga) && !string.IsNullOrWhiteSpace(filial.DescricaoSenhaSiga);

            if (!isFilialConfigurada)
                AdicionarErro("A integração com a API Siga v2.0, não está configurada!");

            return isFilialConfigurada;
        }

        /// <summary>
        /// A token counts as expired from 3 minutes before its expiry. For example, expiry at 10:00
        /// is expired from 09:57. A null date falls back to five days ago, so it is always expired.
        /// </summary>
        private bool IsTokenExpirado(DateTime? dataExpiracaoTokenSiga)
        {
            return (dataExpiracaoTokenSiga ?? DateTime.Today.AddDays(-5)).AddMinutes(-3) <= DateTime.Now;
        }

        /// <summary>
        /// Non-positive codes return null without querying. `IsIntegracaoFilialConfigurada` then
        /// reports the missing branch.
        /// </summary>
        private Filial ObterFilialPorId(int codigoFilial)
        {
            return codigoFilial <= 0 ? null : _filialRepositorio.ObterPorId(codigoFilial);
        }

        /// <summary>
        /// Fetches the transmission rows for all pending invoice codes of the company and branch in
        /// one query.
        /// </summary>
        private List<ReceituarioTransmitido> ObterReceituariosTransmitidos(CancelarReceituarioAgronomicoSigaEnvioDto dto, List<Receituario> listaReceituarios)
        {
            return _receituarioTransmitidoRepositorio.ObterReceituariosTransmitidos(dto.CodigoEmpresa, dto.CodigoFilial, listaReceituarios.ConvertAll(x => x.CodigoLancamento));
        }

        private long? ObterIdIntegracaoReceituario(List<ReceituarioTransmitido> listaReceituariosIntegrados, Receituario receituarioDto)
        {
            // The transmission is matched by invoice code, origin and prescription number, the
            // same fields saved when it was recorded.
            return listaReceituariosIntegrados?.FirstOrDefault(x => x.CodigoLancamento == receituarioDto.CodigoLancamento && x.Origem == receituarioDto.OrigemLancamento && x.CodigoReceituario == receituarioDto.NumeroReceituario)?.CodigoTransmissao;
        }

        private List<MovimentacaoAgrotoxicoTransmitido> ObterMovimentacoesAgrotoxicoTransmitidas(CancelarMovimentacaoAgrotoxicoSigaEnvioDto dto, List<ObterMovimentacaoAgrotoxicoIntegracao> listaMovimentacoesPendentesCancelamento)
        {
            return _movimentacaoAgrotoxicoTransmitidoRepositorio.ObterMovimentacoes(dto.CodigoEmpresa, dto.CodigoFilial, listaMovimentacoesPendentesCancelamento.ConvertAll(x => x.CodigoLancamento));
        }

        /// <summary>
        /// Matches the earlier transmission by invoice, item, operation type and flow, and returns
        /// its id, or null when none matches.
        /// </summary>
        private long? ObterIdIntegracaoMovimentacao(ObterMovimentacaoAgrotoxicoIntegracao movimentacaoDto, List<MovimentacaoAgrotoxicoTransmitido> listaMovimentacoesTransmitidas)
        {
            return listaMovimentacoesTransmitidas?.FirstOrDefault(x => x.CodigoLancamento == movimentacaoDto.CodigoLancamento && x.CodigoItem == movimentacaoDto.CodigoItem && x.TipoOperacao == movimentacaoDto.TipoOperacao && x.Fluxo == movimentacaoDto.FluxoOperacao)?.CodigoTransmissao;
        }

        /// <summary>
        /// An empty code list returns an empty list without querying the repository.
        /// </summary>
        private List<MaterialAgrotoxico> ObterMateriaisAgrotoxico(List<int> listaCodigosMateriais)
        {
            return !listaCodigosMateriais.Any() ? new List<MaterialAgrotoxico>() : _materialAgrotoxicoRepositorio.ObterPorMateriais(listaCodigosMateriais);
        }

        /// <summary>
        /// Converts the stored origin description back to its enum value, the reverse of the
        /// `GetEnumDescription` comparison in `IsIntegrarReceituario`.
        /// </summary>
        private EOrigemNotaFiscalIntegracaoReceituario ObterEnumOrigem(string origem)
        {
            return UtilitarioEnumerador.BuscarValorEnumDescricao<EOrigemNotaFiscalIntegracaoReceituario>(origem);
        }

        #endregion
        #endregion
    }
}
