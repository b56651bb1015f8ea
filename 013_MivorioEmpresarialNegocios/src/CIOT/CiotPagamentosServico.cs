/*
 * Runs read, save and delete operations for the payment rows of a CIOT record, returning each
 * result in a ServicoResposta. Lookups go through the repository, and ValidarRegistroLocalizado
 * records an error when nothing is found. Mapping, saving and deleting each check AnyErros first,
 * so once that error is recorded every later step becomes a no-op or returns an empty value. After
 * a delete, the payments left on the same CIOT are renumbered so that CodigoItem stays a run of
 * consecutive numbers.
 */
using AutoMapper;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Mivorio.Empresarial.Negocios.CIOT.Interfaces;
using Mivorio.Empresarial.Negocios.CIOT.Validators;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Repositorio.CIOT.Intarface;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Enums.CIOT;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Mivorio.Empresarial.Negocios.CIOT
{
    public class CiotPagamentosServico : AbstractServico, ICiotPagamentosServico, IAutoInjecao
    {
        private readonly BancoContexto _contexto;
        private readonly ICiotPagamentosRepositorio _ciotPagamentosRepositorio;

        public CiotPagamentosServico(BancoContexto contexto, IMapper mapper, ICiotPagamentosRepositorio ciotPagamentosRepositorio) : base(mapper)
        {
            _contexto = contexto;
            _ciotPagamentosRepositorio = ciotPagamentosRepositorio;
        }

        #region [Metodos Publicos]

        /// <summary>
        /// When the id is 0 or negative, or no row is found, the error is recorded and
        /// MapearRetornos returns an empty DTO instead of mapping null.
        /// </summary>
        public ServicoResposta<CiotPagamentosDto> ObterPorId(long id)
        {
            var pagto = ObterPagamentoPorId(id);
            ValidarRegistroLocalizado(pagto?.Codigo);
            return Response(MapearRetornos(pagto));
        }

        /// <summary>
        /// Never records a not-found error, so an empty list is still a normal response.
        /// </summary>
        public ServicoResposta<List<CiotPagamentosDto>> ObterPagamentos(long ciotId)
        {
            var pagamentos = ObterTodosPagamentos(ciotId);
            return Response(MapearRetornos(pagamentos));
        }

        public ServicoResposta<long> Gravar(CiotPagamentosDto dto)
        {
            // On a validation failure, 0 is returned in place of a saved id.
            if (!IsDtoValido<CiotPagamentosDto, CiotPagamentosValidator>(dto))
                return Response(0L);
            return Response(GravarDados(dto));
        }

        /// <summary>
        /// The id is looked up as a payment id. CodigoCiot is read from the row before it is
        /// deleted, because the renumbering needs to know which CIOT the payment belonged to.
        /// </summary>
        public ServicoResposta Excluir(long ciotId)
        {
            var pagto = ObterPagamentoPorId(ciotId);
            ValidarRegistroLocalizado(pagto?.Codigo);
            ExcluirDados(pagto);
            if (pagto != null)
                ReorganizarCodigoOrdemItem(pagto.CodigoCiot);
            return Response();
        }

        #endregion

        #region [Metodos Privados]

        private Mivorio.Empresarial.BD.Tabelas.CIOT.CiotPagamentos ObterPagamentoPorId(long id)
        {
            // Ids of 0 or less skip the repository, and the null result then leads to the
            // not-found error.
            if (id <= 0)
                return null;
            return _ciotPagamentosRepositorio.ObterPorId(id);
        }

        private List<Mivorio.Empresarial.BD.Tabelas.CIOT.CiotPagamentos> ObterTodosPagamentos(long ciotId)
        {
            return _ciotPagamentosRepositorio.ObterPorCiot(ciotId);
        }

        private void ValidarRegistroLocalizado(long? id)
        {
            // A null id becomes 0 through GetValueOrDefault, so a missing row and a non-positive
            // key are treated the same way.
            if (id.GetValueOrDefault() <= 0)
                AdicionarErro("Não foi localizado o registro para o código informado!");
        }

        private CiotPagamentosDto MapearRetornos(Mivorio.Empresarial.BD.Tabelas.CIOT.CiotPagamentos ciot)
        {
            if (this.AnyErros())
                return new CiotPagamentosDto();
            var retorno = this.Mapper.Map<CiotPagamentosDto>(ciot);
            // Missing user codes become 0, and ObterNomeUsuario returns an empty string for them
            // without querying.
            retorno.NomeUsuario = ObterNomeUsuario(retorno?.CodigoUsuario ?? 0);
            retorno.NomeUsuarioAtualizou = ObterNomeUsuario(retorno?.CodigoUsuarioAtualizou ?? 0);
            return retorno;
        }

        private List<CiotPagamentosDto> MapearRetornos(List<Mivorio.Empresarial.BD.Tabelas.CIOT.CiotPagamentos> listaCiots)
        {
            if (this.AnyErros())
                return new List<CiotPagamentosDto>();
            var retorno = Mapper.Map<List<CiotPagamentosDto>>(listaCiots);
            // The list mapping fills only the creditor's CPF/CNPJ and the payment type text. User
            // names are not resolved here, unlike the single-item mapping.
            retorno.ForEach(x => x.CnpjCpfCreditado = ObterCpfCnpjEntidade(x?.CodigoCreditado ?? 0));
            retorno.ForEach(x => x.DescricaoTipoPagamento = ObterDescricao(x.NumeroTipoPagamento));
            return retorno;
        }

        private long GravarDados(CiotPagamentosDto dto)
        {
            if (this.AnyErros())
                return 0;
            // Defaults go on the DTO before it is mapped, so the model that is saved already
            // carries them.
            AplicarValoresPadrao(dto);
            var model = this.Mapper.Map<Mivorio.Empresarial.BD.Tabelas.CIOT.CiotPagamentos>(dto);
            return this._ciotPagamentosRepositorio.InserirAtualizar(model);
        }

        private void AplicarValoresPadrao(CiotPagamentosDto dto)
        {
            // When the creator is not set, the user who updated the row is also recorded as the
            // creator.
            if (dto.CodigoUsuario <= 0)
                dto.CodigoUsuario = dto.CodigoUsuarioAtualizou;
            // An existing creation date is kept and only the update time is refreshed.
            if (!dto.DataCadastro.HasValue)
                dto.DataCadastro = DateTime.Now;
            dto.DataAtualizacao = DateTime.Now;
            // A payment with no order number gets item 1.
            if (dto.CodigoItem <= 0)
                dto.CodigoItem = 1;
        }

        private void ExcluirDados(Mivorio.Empresarial.BD.Tabelas.CIOT.CiotPagamentos ciot)
        {
            if (!this.AnyErros())
                this._ciotPagamentosRepositorio.Deletar(ciot);
        }

        /// <summary>
        /// Remaining payments are numbered 1..n in the order ObterPorCiot returns them, and each
        /// one is saved again. For example, items 1, 2, 3 with item 2 deleted become 1, 2.
        /// </summary>
        private void ReorganizarCodigoOrdemItem(long id)
        {
            var lista = ObterTodosPagamentos(id);
            if (lista == null || lista.Count == 0)
                return;
            int ordem = 1;
            foreach (var item in lista)
            {
                item.CodigoItem = ordem++;
                _ciotPagamentosRepositorio.InserirAtualizar(item);
            }
        }

        private string ObterNomeUsuario(int codigoUsuario)
        {
            if (codigoUsuario <= 0)
                return string.Empty;
            // Returns an empty string, not null, when the user row does not exist.
            return _contexto.BuscarUmRegistro<Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa.Usuario>(x => x.Codigo == codigoUsuario)?.NomeUsuario ?? string.Empty;
        }

        private string ObterCpfCnpjEntidade(int codigoEntidade)
        {
            if (codigoEntidade <= 0)
                return string.Empty;
            return _contexto.BuscarUmRegistro<Mivorio.Empresarial.BD.Tabelas.Entidade>(x => x.Codigo == codigoEntidade)?.NumeroCPFCNPJSemFormatacao ?? string.Empty;
        }

        /// <summary>
        /// Returns the Name of the enum member's DisplayAttribute when it has one, and the member
        /// name otherwise. An undefined numeric value finds no field and falls back to its number
        /// as text.
        /// </summary>
        public static string ObterDescricao(ETipoPagamento tipo)
        {
            var campo = tipo.GetType().GetField(tipo.ToString());
            var atributo = campo?.GetCustomAttribute<DisplayAttribute>();
            return atributo?.Name ?? tipo.ToString();
        }

        #endregion
    }
}
