/*
 * Reads, saves, deletes and copies CIOT header records, and the copy also duplicates the
 * contractor, vehicle and payment rows. Every public method returns a ServicoResposta. Each step
 * checks AnyErros, so a not-found error recorded early stops any later mapping, writing or
 * copying. A copy runs in a fixed order: the header is mapped to a DTO, fields tied to the old
 * record are cleared, defaults are applied and the result is inserted. The id returned by that
 * insert then becomes the parent of the duplicated child rows. Mapping a header out also enriches
 * it with user names, municipality RAIS codes, CPF/CNPJ values and RNTRC numbers padded with
 * zeros.
 */
using AutoMapper;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Mivorio.Empresarial.Negocios.CIOT.Interfaces;
using Mivorio.Empresarial.Negocios.CIOT.Validators;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Repositorio.CIOT.Intarface;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.CIOT
{
    public class CiotServico : AbstractServico, ICiotServico, IAutoInjecao
    {
        /// <summary>
        /// Used for direct lookups of users, cities and entities. The repositories below handle the
        /// CIOT tables.
        /// </summary>
        private readonly BancoContexto _contexto;
        private readonly ICiotRepositorio _ciotRepositorio;
        private readonly ICiotContratantesRepositorio _ciotContratantesRepositorio;
        private readonly ICiotVeiculosRepositorio _ciotVeiculosRepositorio;
        private readonly ICiotPagamentosRepositorio _ciotPagamentosRepositorio;

        public CiotServico(BancoContexto contexto, IMapper mapper, ICiotRepositorio ciotRepositorio, ICiotContratantesRepositorio ciotContratantesRepositorio, ICiotVeiculosRepositorio ciotVeiculosRepositorio, ICiotPagamentosRepositorio ciotPagamentosRepositorio) : base(mapper)
        {
            _contexto = contexto;
            _ciotRepositorio = ciotRepositorio;
            _ciotContratantesRepositorio = ciotContratantesRepositorio;
            _ciotVeiculosRepositorio = ciotVeiculosRepositorio;
            _ciotPagamentosRepositorio = ciotPagamentosRepositorio;
        }

        #region [Metodos Publicos]

        /// <summary>
        /// A missing or non-positive id yields an error and an empty CiotDto.
        /// </summary>
        public ServicoResposta<CiotDto> ObterPorId(long ciotId)
        {
            var ciot = ObterCiotPorId(ciotId);
            ValidarRegistroLocalizado(ciot?.Codigo);
            return Response(MapearRetornos(ciot));
        }

        public ServicoResposta<long> Gravar(CiotDto dto)
        {
            if (!IsDtoValido<CiotDto, CiotValidator>(dto))
                return Response(0L);
            return Response(GravarDados(dto));
        }

        /// <summary>
        /// Children are copied only after the header insert has returned the new id. If the source
        /// is not found, CopiarDados returns 0 and CopiarDetalhamentos skips, so nothing is
        /// written.
        /// </summary>
        public ServicoResposta<long> CopiarRegistro(long ciotId)
        {
            var ciot = ObterCiotPorId(ciotId);
            ValidarRegistroLocalizado(ciot?.Codigo);
            var retorno = CopiarDados(ciot);
            CopiarDetalhamentos(ciotId, retorno);
            return Response(retorno);
        }

        /// <summary>
        /// Only the header row is passed to the repository's Deletar. Child rows are not touched
        /// here.
        /// </summary>
        public ServicoResposta Excluir(long ciotId)
        {
            var ciot = ObterCiotPorId(ciotId);
            ValidarRegistroLocalizado(ciot?.Codigo);
            ExcluirDados(ciot);
            return Response();
        }

        #endregion

        #region [Metodos Privados]

        private Mivorio.Empresarial.BD.Tabelas.CIOT.Ciot ObterCiotPorId(long ciotId)
        {
            if (ciotId <= 0)
                return null;
            return _ciotRepositorio.ObterPorId(ciotId);
        }

        private void ValidarRegistroLocalizado(long? ciotId)
        {
            if (ciotId.GetValueOrDefault() <= 0)
                AdicionarErro("Não foi localizado o registro para o código informado!");
        }

        private CiotDto MapearRetornos(Mivorio.Empresarial.BD.Tabelas.CIOT.Ciot ciot)
        {
            if (this.AnyErros())
                return new CiotDto();
            // The lookups below receive 0 for missing codes and skip the query for it.
            var retorno = this.Mapper.Map<CiotDto>(ciot);
            retorno.NomeUsuario = ObterNomeUsuario(retorno?.CodigoUsuario ?? 0);
            retorno.NomeUsuarioAtualizou = ObterNomeUsuario(retorno?.CodigoUsuarioAtualizou ?? 0);
            // CodigoRais is null when the municipality code is 0 or no city row matches.
            retorno.CodigoRaisMunicipioOrigem = ObterMunicipio(retorno?.CodigoMunicipioOrigem ?? 0)?.CodigoRais;
            retorno.CodigoRaisMunicipioDestino = ObterMunicipio(retorno?.CodigoMunicipioDestino ?? 0)?.CodigoRais;
            AplicarCpfCnpj(retorno);
            // The RNTRC values are left-padded with zeros to nine characters, so "12345" becomes
            // "000012345". Values already nine or more characters long are left unchanged.
            retorno.DescricaoRntrcContratado = retorno.DescricaoRntrcContratado.PadLeft(9, '0');
            retorno.DescricaoRntrcContratante = retorno.DescricaoRntrcContratante.PadLeft(9, '0');
            return retorno;
        }

        private long GravarDados(CiotDto dto)
        {
            if (this.AnyErros())
                return 0;
            AplicarValoresPadrao(dto);
            var model = this.Mapper.Map<Mivorio.Empresarial.BD.Tabelas.CIOT.Ciot>(dto);
            return this._ciotRepositorio.InserirAtualizar(model);
        }

        /// <summary>
        /// The saved header goes through the DTO so that LimparDadosNaoReplicaveis and
        /// AplicarValoresPadrao can work on it before it is mapped back to a new model.
        /// </summary>
        private long CopiarDados(Mivorio.Empresarial.BD.Tabelas.CIOT.Ciot ciot)
        {
            if (this.AnyErros())
                return 0;
            var dto = this.Mapper.Map<CiotDto>(ciot);
            // Clearing has to come before the defaults. DataCadastro is nulled first so that
            // AplicarValoresPadrao gives the copy the current time, and the status goes back to
            // Digitado.
            LimparDadosNaoReplicaveis(dto);
            AplicarValoresPadrao(dto);
            var novo = this.Mapper.Map<Mivorio.Empresarial.BD.Tabelas.CIOT.Ciot>(dto);
            return this._ciotRepositorio.InserirAtualizar(novo);
        }

        private void LimparDadosNaoReplicaveis(CiotDto dto)
        {
            // With Codigo set to 0, the inserted row gets its own key instead of carrying the
            // source's key.
            dto.Codigo = 0;
            dto.CodigoStatus = EStatusLancamento.Digitado;
            dto.CodigoOperacaoTransporte = null;
            dto.CodigoProtocolo = null;
            dto.ImagemXmlEnvio = null;
            dto.ImagemXmlRetorno = null;
            // Protocol, XML, trip count, cancellation and closure data belong to the original
            // transaction, so the copy starts without them.
            dto.NumeroQuantidadeViagens = null;
            dto.DataCancelamento = null;
            dto.DescricaoJustificativaCancelamento = null;
            dto.DataEncerramento = null;
            dto.DataCadastro = null;
            dto.DataAtualizacao = null;
        }

        private void CopiarDetalhamentos(long codigoOrigem, long codigoDestino)
        {
            // A header insert that returned 0 or less gives no parent for the children, so nothing
            // is copied.
            if (AnyErros() || codigoDestino <= 0)
                return;
            CopiarContratantes(codigoOrigem, codigoDestino);
            CopiarVeiculos(codigoOrigem, codigoDestino);
            CopiarPagamentos(codigoOrigem, codigoDestino);
        }

        private void CopiarContratantes(long codigoOrigem, long codigoDestino)
        {
            // ObterDetalhamentoOrigem turns an empty result into null, so one null check covers
            // both cases.
            var lista = ObterDetalhamentoOrigem(() => _ciotContratantesRepositorio.ObterPorCiot(codigoOrigem));
            if (lista == null) return;
            int ordem = 1;
            // Source items are sorted by CodigoItem and renumbered from 1. For example, items 2,
            // 5, 7 become 1, 2, 3 on the copy.
            foreach (var item in lista.OrderBy(x => x.CodigoItem))
            {
                var dto = Mapper.Map<CiotContratantesDto>(item);
                dto.Codigo = 0;
                // CodigoCiot is an int, so the new header id is narrowed with an explicit cast.
                dto.CodigoCiot = (int)codigoDestino;
                dto.CodigoItem = ordem++;
                dto.DataCadastro = DateTime.Now;
                dto.DataAtualizacao = DateTime.Now;
                _ciotContratantesRepositorio.InserirAtualizar(Mapper.Map<Mivorio.Empresarial.BD.Tabelas.CIOT.CiotContratantes>(dto));
            }
        }

        /// <summary>
        /// Uses the same copy steps as CopiarContratantes: new key 0, new parent, renumbered items
        /// and fresh dates.
        /// </summary>
        private void CopiarVeiculos(long codigoOrigem, long codigoDestino)
        {
            var lista = ObterDetalhamentoOrigem(() => _ciotVeiculosRepositorio.ObterPorCiot(codigoOrigem));
            if (lista == null) return;
            int ordem = 1;
            foreach (var item in lista.OrderBy(x => x.CodigoItem))
            {
                var dto = Mapper.Map<CiotVeiculosDto>(item);
                dto.Codigo = 0;
                dto.CodigoCiot = (int)codigoDestino;
                dto.CodigoItem = ordem++;
                dto.DataCadastro = DateTime.Now;
                dto.DataAtualizacao = DateTime.Now;
                _ciotVeiculosRepositorio.InserirAtualizar(Mapper.Map<Mivorio.Empresarial.BD.Tabelas.CIOT.CiotVeiculos>(dto));
            }
        }

        /// <summary>
        /// The copied payments get their order and dates here. They are written straight to the
        /// repository, without the defaults used by CiotPagamentosServico.
        /// </summary>
        private void CopiarPagamentos(long codigoOrigem, long codigoDestino)
        {
            var lista = ObterDetalhamentoOrigem(() => _ciotPagamentosRepositorio.ObterPorCiot(codigoOrigem));
            if (lista == null) return;
            int ordem = 1;
            foreach (var item in lista.OrderBy(x => x.CodigoItem))
            {
                var dto = Mapper.Map<CiotPagamentosDto>(item);
                dto.Codigo = 0;
                dto.CodigoCiot = (int)codigoDestino;
                dto.CodigoItem = ordem++;
                dto.DataCadastro = DateTime.Now;
                dto.DataAtualizacao = DateTime.Now;
                _ciotPagamentosRepositorio.InserirAtualizar(Mapper.Map<Mivorio.Empresarial.BD.Tabelas.CIOT.CiotPagamentos>(dto));
            }
        }

        /// <summary>
        /// Runs the query once and returns null for both a null and an empty list, so callers need
        /// only one check.
        /// </summary>
        private List<T> ObterDetalhamentoOrigem<T>(Func<List<T>> consulta)
        {
            var lista = consulta();
            return lista == null || !lista.Any() ? null : lista;
        }

        private void ExcluirDados(Mivorio.Empresarial.BD.Tabelas.CIOT.Ciot ciot)
        {
            if (!this.AnyErros())
                this._ciotRepositorio.Deletar(ciot);
        }

        private void AplicarValoresPadrao(CiotDto dto)
        {
            // A status of Nenhum is stored as Digitado. Any other status is kept as sent.
            if (dto.CodigoStatus == EStatusLancamento.Nenhum)
                dto.CodigoStatus = EStatusLancamento.Digitado;
            // When the creator is not set, the user who updated the record is also recorded as the
            // creator.
            if (dto.CodigoUsuario <= 0)
                dto.CodigoUsuario = dto.CodigoUsuarioAtualizou;
            if (!dto.DataCadastro.HasValue)
                dto.DataCadastro = DateTime.Now;
            dto.DataAtualizacao = DateTime.Now;
        }

        private string ObterNomeUsuario(int codigoUsuario)
        {
            if (codigoUsuario <= 0)
                return string.Empty;
            return _contexto.BuscarUmRegistro<Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa.Usuario>(x => x.Codigo == codigoUsuario)?.NomeUsuario ?? string.Empty;
        }

        private Mivorio.Empresarial.BD.Tabelas.Cidade ObterMunicipio(int idMunicipio)
        {
            if (idMunicipio <= 0)
                return null;
            return _contexto.BuscarUmRegistro<Mivorio.Empresarial.BD.Tabelas.Cidade>(x => x.Codigo == idMunicipio);
        }

        private Mivorio.Empresarial.BD.Tabelas.Entidade ObterEntidade(int idEntidade)
        {
            if (idEntidade <= 0)
                return null;
            return _contexto.BuscarUmRegistro<Mivorio.Empresarial.BD.Tabelas.Entidade>(x => x.Codigo == idEntidade);
        }

        /// <summary>
        /// Each CPF/CNPJ is taken from the entity row and passed through
        /// UtilitarioTexto.RemoverNaoNumericos. A code of 0 or an entity that is not found passes
        /// null to it.
        /// </summary>
        private void AplicarCpfCnpj(CiotDto dto)
        {
            dto.DescricaoCnpjCpfContratado = UtilitarioTexto.RemoverNaoNumericos(ObterEntidade(dto?.CodigoContratado ?? 0)?.NumeroCPFCNPJ);
            dto.DescricaoCnpjCpfContratante = UtilitarioTexto.RemoverNaoNumericos(ObterEntidade(dto?.CodigoContratante ?? 0)?.NumeroCPFCNPJ);
            dto.DescricaoCnpjCpfDestinatario = UtilitarioTexto.RemoverNaoNumericos(ObterEntidade(dto?.CodigoDestinatario ?? 0)?.NumeroCPFCNPJ);

        }
        #endregion
    }
}
