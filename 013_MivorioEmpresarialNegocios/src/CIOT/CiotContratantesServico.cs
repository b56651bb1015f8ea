/*
 * Reads, lists, saves and deletes the contracting parties linked to a CIOT, using the repository
 * for the records and BancoContexto for party and user details. A single record read is checked by
 * ValidarRegistroLocalizado, which records an error for a missing record. The mapping, save and
 * delete steps each return early once AnyErros is set. After a delete, the remaining parties of
 * the same CIOT are renumbered from 1 so their item numbers stay consecutive. A single mapped
 * record gets the party's name and unformatted CPF/CNPJ plus creator and updater names, while list
 * items get only the party fields.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.CIOT;
using Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa;
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Mivorio.Empresarial.Negocios.CIOT.Interfaces;
using Mivorio.Empresarial.Negocios.CIOT.Validators;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Repositorio.CIOT.Intarface;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.CIOT
{
    public class CiotContratantesServico : AbstractServico, ICiotContratantesServico, IAutoInjecao
    {
        #region Atributos

        private readonly BancoContexto _contexto;
        private readonly ICiotContratantesRepositorio _ciotContratantesRepositorio;

        #endregion Atributos

        #region Construtores

        public CiotContratantesServico(
            BancoContexto contexto,
            AutoMapper.IMapper mapper, 
            ICiotContratantesRepositorio ciotContratantesRepositorio) : base(mapper)
        {
            _contexto = contexto;
            _ciotContratantesRepositorio = ciotContratantesRepositorio;
        }

        #endregion Construtores

        #region Métodos Públicos

        public ServicoResposta<CiotContratantesDto> ObterPorId(long id)
        {
            var ciot = ObterContratantePorId(id);

            ValidarRegistroLocalizado(ciot?.Codigo);

            return Response(MapearRetornos(ciot));
        }

        /// <summary>
        /// A list read has no not-found check, and an empty or missing list goes straight to
        /// mapping.
        /// </summary>
        public ServicoResposta<List<CiotContratantesDto>> ObterContratantes(long ciotId)
        {
            var listaCiots = ObterTodosContratantes(ciotId);

            return Response(MapearRetornos(listaCiots));
        }

        public ServicoResposta<long> Gravar(CiotContratantesDto dto)
        {
            if (!IsDtoValido<CiotContratantesDto, CiotContratantesValidator>(dto))
                return Response<long>(0);

            long codigoRetorno = GravarDados(dto);

            return Response(codigoRetorno);
        }

        public ServicoResposta Excluir(long ciotId)
        {
            var ciot = ObterContratantePorId(ciotId);

            ValidarRegistroLocalizado(ciot?.Codigo);

            ExcluirDados(ciot);

            // The renumbering uses the deleted record's CodigoCiot and runs only when a record was
            // loaded, so a non-positive id never triggers it.
            if (ciot != null)
                ReorganizarCodigoOrdemItem(ciot.CodigoCiot);

            return Response();
        }

        #endregion Métodos Públicos

        #region Métodos Privados

        private CiotContratantes ObterContratantePorId(long id)
        {
            if (id <= 0) return null;

            return _ciotContratantesRepositorio.ObterPorId(id);
        }

        private List<CiotContratantes> ObterTodosContratantes(long ciotId)
        {
            // Unlike the single-record lookup, the CIOT id is passed to the repository without a
            // positivity check.
            return _ciotContratantesRepositorio.ObterPorCiot(ciotId);
        }

        private void ValidarRegistroLocalizado(long? id)
        {
            if ((id ?? 0) <= 0)
                AdicionarErro($"Não foi localizado o registro para o código informado!");
        }

        private CiotContratantesDto MapearRetornos(CiotContratantes ciot)
        {
            if (AnyErros()) return new CiotContratantesDto();

            var ciotDto = Mapper.Map<CiotContratantesDto>(ciot);

            // A null CodigoContratante becomes 0, so no lookup is made and the description and
            // CPF/CNPJ are left empty.
            var entidade = ObterEntidade(ciotDto.CodigoContratante ?? 0);

            ciotDto.DescricaoContratante = entidade?.Nome ?? string.Empty;
            ciotDto.CpfCnpjContratante = entidade?.NumeroCPFCNPJSemFormatacao ?? string.Empty;

            ciotDto.NomeUsuario = ObterNomeUsuario(ciotDto?.CodigoUsuario ?? 0);
            ciotDto.NomeUsuarioAtualizou = ObterNomeUsuario(ciotDto?.CodigoUsuarioAtualizou ?? 0);

            return ciotDto;
        }

        private List<CiotContratantesDto> MapearRetornos(List<CiotContratantes> listaCiots)
        {
            if (AnyErros()) return new List<CiotContratantesDto>();

            var listaCiotsDto = Mapper.Map<List<CiotContratantesDto>>(listaCiots);

            // Each item makes its own database lookup for its party, so a list of n items costs n
            // queries. User names are not filled in here.
            listaCiotsDto.ForEach(x => 
            {
                var entidade = ObterEntidade(x.CodigoContratante ?? 0);

                x.DescricaoContratante = entidade?.Nome ?? string.Empty;
                x.CpfCnpjContratante = entidade?.NumeroCPFCNPJSemFormatacao ?? string.Empty;
            });

            return listaCiotsDto;
        }

        private long GravarDados(CiotContratantesDto dto)
        {
            if (AnyErros()) return 0;

            AplicarValoresPadrao(dto);

            var distribuir = Mapper.Map<CiotContratantes>(dto);

            return _ciotContratantesRepositorio.InserirAtualizar(distribuir);
        }

        private void ExcluirDados(CiotContratantes ciot)
        {
            if (AnyErros()) return;

            _ciotContratantesRepositorio.Deletar(ciot);
        }

        private void AplicarValoresPadrao(CiotContratantesDto dto)
        {
            if (dto.CodigoUsuario <= 0)
                dto.CodigoUsuario = dto.CodigoUsuarioAtualizou;
            
            if (!dto.DataCadastro.HasValue)
                dto.DataCadastro = System.DateTime.Now;

            dto.DataAtualizacao = System.DateTime.Now;

            // A new item with no number starts at 1, and any gaps are closed later when a delete
            // renumbers the list.
            if (dto.CodigoItem <= 0)
                dto.CodigoItem = 1;
        }

        private Entidade ObterEntidade(int codigoEntidade)
        {
            if (codigoEntidade <= 0) return null;

            // Codes of 0 or less skip the query. A party that is not found gives null, which
            // callers map to empty strings.
            return _contexto.BuscarUmRegistro<Entidade>(x => x.Codigo == codigoEntidade) ?? null;
        }

        /// <summary>
        /// Items get 1, 2, 3 and so on in the order ObterPorCiot returns them, and each one is
        /// saved again. For example, if items 1, 2 and 3 exist and 2 is deleted, the remaining 1
        /// and 3 become 1 and 2.
        /// </summary>
        private void ReorganizarCodigoOrdemItem(long id)
        {
            var ciots = ObterTodosContratantes(id);

            // When no parties are left after the delete, nothing is renumbered.
            if (ciots == null || ciots.Count == 0) return;

            int codigoOrdem = 1;

            foreach (var ciot in ciots)
            {
                ciot.CodigoItem = codigoOrdem++;
                
                _ciotContratantesRepositorio.InserirAtualizar(ciot);
            }
        }

        private string ObterNomeUsuario(int codigoUsuario)
        {
            if (codigoUsuario <= 0) return string.Empty;
            // A user that is not found gives an empty name instead of null.
            return _contexto.BuscarUmRegistro<Usuario>(x => x.Codigo == codigoUsuario)?.NomeUsuario ?? string.Empty;
        }
        #endregion Métodos Privados
    }
}
