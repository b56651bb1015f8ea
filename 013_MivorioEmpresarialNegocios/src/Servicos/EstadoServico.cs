/*
 * Looks up a state by code and returns its description through a ServicoResposta, recording a
 * not-found error when the lookup yields nothing.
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
    public class EstadoServico : AbstractServico, IEstadoServico, IAutoInjecao
    {
        private readonly IEstadoRepositorio _estadoRepositorio;

        public EstadoServico(BancoContexto contexto, IMapper mapper, IEstadoRepositorio estadoRepositorio)
        : base(contexto, mapper)
        {
            _estadoRepositorio = estadoRepositorio;
        }

        public ServicoResposta<string> ObterNome(int codigoEstado)
        {
            var dados = ObterPorId(codigoEstado);

            ValidarRegistroLocalizado(dados);

            // dados?.DescricaoEstado keeps the missing-record case from throwing; the response
            // then carries null data and the error added just above.
            return Response(dados?.DescricaoEstado);
        }

        #region Métodos privados

        private void ValidarRegistroLocalizado(BD.Tabelas.Estado estado)
        {
            if (estado == null)
                AdicionarErro("Não foi localizado o registro para o código informado!");
        }

        private BD.Tabelas.Estado ObterPorId(int codigoEstado)
        {
            // A non-positive code short-circuits to null, which ValidarRegistroLocalizado turns
            // into the not-found error, so such codes never reach the repository.
            if (codigoEstado <= 0)
                return null!;

            return _estadoRepositorio.ObterPorId(codigoEstado);
        }

        #endregion
    }
}
