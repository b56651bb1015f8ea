/*
 * Finds the FCP percentage for one material and one entity. The lookup service is built in the
 * constructor, which resolves its BancoContexto from the Ninject kernel in IoC rather than taking
 * one as a parameter.
 */
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Entities.Exportacoes.Sped.BlocoC;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Repositorio.Exportacoes.Sped;
using Mivorio.Empresarial.Repositorio.Materiais;
using Mivorio.Empresarial.Utilitarios;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Sped
{
    public class BlocoC170Servico
    {
        private readonly BuscarDifalFcpEstadoServico _difalFcpEstadoRepositorio;
        private readonly int _codigoMaterial;
        private readonly int _codigoEntidade;

        public BlocoC170Servico(int codigoMaterial, int codigoEntidade)
        {
            _difalFcpEstadoRepositorio = new BuscarDifalFcpEstadoServico(IoC.Kernel.Get<BancoContexto>());
            _codigoEntidade = codigoEntidade;
            _codigoMaterial = codigoMaterial;
        }

        public decimal BuscarPorcentagemFcpMaterial()
        {

            var transacaoFcp = _difalFcpEstadoRepositorio.BuscarFcpMaterial(_codigoMaterial, _codigoEntidade);
            // Returns zero when the lookup finds no record or the record has no percentage, so
            // callers always get a number.
            return transacaoFcp?.PorcentagemFcpMaterial ?? decimal.Zero;
        }
    }
}
