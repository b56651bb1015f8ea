/*
 * Looks up a federal activity record by its numeric code through the injected repository, and
 * records a not-found error when no record comes back. ObterPorId runs the lookup, then the null
 * check, then builds the response, so any error is added before Response is called.
 */
using AutoMapper;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Negocios.Servicos.Interfaces;
using Mivorio.Empresarial.Negocios.Servicos.Recursos;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Servicos
{
    public class AtividadeFederalServico : AbstractServico, IAtividadeFederalServico, IAutoInjecao
    {
        private readonly IAtividadeFederalRepositorio _atividadeFederalRepositorio;

        public AtividadeFederalServico(BancoContexto contexto, IMapper mapper, IAtividadeFederalRepositorio atividadeFederalRepositorio) : base(contexto, mapper)
        {
            _atividadeFederalRepositorio = atividadeFederalRepositorio;
        }

        public ServicoResposta<AtividadeFederal> ObterPorId(int codigo)
        {
            AtividadeFederal atividadeFederal = ConsultarPorId(codigo);
            ValidaRegistroLocalizado(atividadeFederal);

            return Response(atividadeFederal);
        }

        private void ValidaRegistroLocalizado(AtividadeFederal atividadeFederal)
        {
            if (atividadeFederal is null)
            {
                AdicionarErro("Não foi localizado o registro para o código informado!");
            }
        }

        private AtividadeFederal ConsultarPorId(int codigo)
        {
            // Codes of zero or below skip the repository and return null, so they get the same
            // not-found error as a missing record; for example, codigo 0 produces the error
            // without any query.
            if (codigo <= 0)
            {
                return null;
            }

            return _atividadeFederalRepositorio.ObterPorId(codigo);
        }
    }
}
