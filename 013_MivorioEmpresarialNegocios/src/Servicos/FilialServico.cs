/*
 * Fetches a branch by code and returns either the whole record or just its description. Both paths
 * go through a shared lookup that records a not-found error. MaterialNbsEstadoServico calls both
 * public methods and reads only the Dados of each response.
 */
using AutoMapper;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Negocios.Dtos.Validators;
using Mivorio.Empresarial.Negocios.Servicos.Interfaces;
using Mivorio.Empresarial.Repositorio.Interfaces;
using BD = Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Servicos
{
    public class FilialServico : AbstractServico, IFilialServico, IAutoInjecao
    {
        private readonly INovoFilialRepositorio _filialRepositorio;

        public FilialServico(BancoContexto contexto, IMapper mapper, INovoFilialRepositorio filialRepositorio)
        : base(contexto, mapper)
        {
            _filialRepositorio = filialRepositorio;
        }

        public ServicoResposta<BD.Tabelas.Filial> Obter(int codigoFilial)
        {
            return Response(ObterValidarPorId(codigoFilial));
        }

        public ServicoResposta<string> ObterNome(int codigoFilial)
        {
            // Each call to this service builds and clears its own response, so its errors never
            // reach the error list of a calling service instance.
            return Response(ObterValidarPorId(codigoFilial)?.DescricaoFilial);
        }

        #region Métodos privados

        /// <summary>
        /// Shared by Obter and ObterNome so both apply the same positive-code check and not-found
        /// error before Response is built.
        /// </summary>
        private BD.Tabelas.Filial ObterValidarPorId(int codigoFilial)
        {
            var filial = ObterPorId(codigoFilial);

            ValidarRegistroLocalizado(filial);

            return filial;
        }

        private void ValidarRegistroLocalizado(BD.Tabelas.Filial filial)
        {
            if (filial == null)
                AdicionarErro("Não foi localizado o registro para o código informado!");
        }

        private BD.Tabelas.Filial ObterPorId(int codigoFilial)
        {
            if (codigoFilial <= 0)
                return null!;

            return _filialRepositorio.ObterPorId(codigoFilial);
        }

        #endregion
    }
}
