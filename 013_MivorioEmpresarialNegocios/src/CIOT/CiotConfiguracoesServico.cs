/*
 * Reads, saves and deletes CIOT configuration records through the repository, looking a record up
 * either by its own code or by branch code. A lookup with a non-positive key returns null without
 * reaching the repository, and ValidarRegistroLocalizado turns a null or non-positive code into an
 * error. MapearRetornos, GravarDados and ExcluirDados each check AnyErros first, so validation
 * must run before mapping or deleting. When it is set, reads return an empty DTO and deletes do
 * nothing. User names for the creator and last updater are read from BancoContexto when a record
 * is mapped for output.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.CIOT;
using Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa;
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Mivorio.Empresarial.Negocios.CIOT.Interfaces;
using Mivorio.Empresarial.Negocios.CIOT.Validators;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Repositorio.CIOT.Intarface;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.CIOT
{
    public class CiotConfiguracoesServico : AbstractServico, ICiotConfiguracoesServico, IAutoInjecao
    {
        #region Atributos

        private readonly BancoContexto _contexto;
        private readonly ICiotConfiguracoesRepositorio _ciotConfiguracoesRepositorio;

        #endregion Atributos

        #region Construtores

        public CiotConfiguracoesServico(
            BancoContexto contexto,
            AutoMapper.IMapper mapper, 
            ICiotConfiguracoesRepositorio ciotConfiguracoesRepositorio) : base(mapper)
        {
            _contexto = contexto;
            _ciotConfiguracoesRepositorio = ciotConfiguracoesRepositorio;
        }

        #endregion Construtores

        #region Métodos Públicos

        public ServicoResposta<CiotConfiguracoesDto> ObterPorId(long id)
        {
            var ciot = ObterConfiguracaoPorId(id);

            // A null record and a record whose Codigo is 0 or less are both reported as not found,
            // and the mapping step then returns an empty DTO.
            ValidarRegistroLocalizado(ciot?.Codigo);

            return Response(MapearRetornos(ciot));
        }

        public ServicoResposta<CiotConfiguracoesDto> ObterPorFilial(long codigoFilial)
        {
            var ciot = ObterConfiguracaoPorFilial(codigoFilial);

            ValidarRegistroLocalizado(ciot?.Codigo);

            return Response(MapearRetornos(ciot));
        }

        public ServicoResposta<long> Gravar(CiotConfiguracoesDto dto)
        {
            // When the validator rejects the DTO, the response carries 0 and the repository is
            // never called.
            if (!IsDtoValido<CiotConfiguracoesDto, CiotConfiguracoesValidator>(dto))
                return Response<long>(0);

            long codigoRetorno = GravarDados(dto);

            return Response(codigoRetorno);
        }

        public ServicoResposta Excluir(long ciotId)
        {
            var ciot = ObterConfiguracaoPorId(ciotId);

            ValidarRegistroLocalizado(ciot?.Codigo);

            // This delete relies on the check just above, because ExcluirDados skips Deletar once
            // an error has been recorded, so a missing record is never passed on.
            ExcluirDados(ciot);

            return Response();
        }

        #endregion Métodos Públicos

        #region Métodos Privados

        private CiotConfiguracoes ObterConfiguracaoPorId(long id)
        {
            // Ids of 0 or less never reach the repository and are treated like a record that was
            // not found.
            if (id <= 0) return null;

            return _ciotConfiguracoesRepositorio.ObterPorId(id);
        }

        private CiotConfiguracoes ObterConfiguracaoPorFilial(long codigoFilial)
        {
            if (codigoFilial <= 0) return null;

            return _ciotConfiguracoesRepositorio.ObterPorFilial(codigoFilial);
        }

        private void ValidarRegistroLocalizado(long? id)
        {
            // A null code counts as 0, so a missing record and a record with code 0 both add the
            // same error.
            if ((id ?? 0) <= 0)
                AdicionarErro($"Não foi localizado o registro para o código informado!");
        }

        private CiotConfiguracoesDto MapearRetornos(CiotConfiguracoes configuracao)
        {
            // An empty DTO is returned instead of null whenever errors exist.
            if (AnyErros()) return new CiotConfiguracoesDto();

            var configuracaoDto= Mapper.Map<CiotConfiguracoesDto>(configuracao);

            // A user code of 0 or less gives an empty name without querying the database, the same
            // as a code that matches no user.
            configuracaoDto.NomeUsuario = ObterNomeUsuario(configuracaoDto?.CodigoUsuario ?? 0);
            configuracaoDto.NomeUsuarioAtualizou = ObterNomeUsuario(configuracaoDto?.CodigoUsuarioAtualizou ?? 0);

            return configuracaoDto;
        }

        private long GravarDados(CiotConfiguracoesDto dto)
        {
            // This repeats the error check in case errors were recorded after the validator ran.
            if (AnyErros()) return 0;

            AplicarValoresPadrao(dto);

            var distribuir = Mapper.Map<CiotConfiguracoes>(dto);

            // The DTO is changed in place by AplicarValoresPadrao before mapping, so the caller's
            // object also carries the defaults. The code that InserirAtualizar returns becomes the
            // response value.
            return _ciotConfiguracoesRepositorio.InserirAtualizar(distribuir);
        }

        private void ExcluirDados(CiotConfiguracoes ciot)
        {
            if (AnyErros()) return;

            _ciotConfiguracoesRepositorio.Deletar(ciot);
        }

        private void AplicarValoresPadrao(CiotConfiguracoesDto dto)
        {
            // The creator falls back to the updater. For example, CodigoUsuario 0 with
            // CodigoUsuarioAtualizou 7 is saved with creator 7.
            if (dto.CodigoUsuario <= 0)
                dto.CodigoUsuario = dto.CodigoUsuarioAtualizou;
            
            // An existing creation date is kept, so saving an existing record keeps its first
            // date, while DataAtualizacao is set to now on every save.
            if (!dto.DataCadastro.HasValue)
                dto.DataCadastro = System.DateTime.Now;

            dto.DataAtualizacao = System.DateTime.Now;
        }

        private string ObterNomeUsuario(int codigoUsuario)
        {
            if (codigoUsuario <= 0) return string.Empty;
            // If no user matches, the name is an empty string.
            return _contexto.BuscarUmRegistro<Usuario>(x => x.Codigo == codigoUsuario)?.NomeUsuario ?? string.Empty;
        }

        #endregion Métodos Privados
    }
}
