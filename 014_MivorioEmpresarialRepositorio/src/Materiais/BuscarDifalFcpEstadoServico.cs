/*
 * Finds the AliquotaUfDifalFcp row for a material and a state code, where the state is either
 * passed in or resolved from an entity through its city; every query runs on the injected context
 * and returns its first match or the default.
 */
using System.Linq;
using System.Linq.Expressions;
using Linq2db = LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Materiais;

namespace Mivorio.Empresarial.Repositorio.Materiais
{
    public class BuscarDifalFcpEstadoServico
    {
        private readonly BancoContextoBase _contexto;

        public BuscarDifalFcpEstadoServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }


        public AliquotaUfDifalFcp BuscarFcpMaterial(int codigoMaterial, int codigoEntidade)
        {
            // The state comes from BuscarEstadoEntidade, which returns 0 when the entity or its
            // city is not found, so that 0 is then compared with CodigoUf.
            return _contexto.AliquotaUfDifalFcp.Where(
                    aliquota => aliquota.CodigoMaterial == codigoMaterial
                                && aliquota.CodigoUf == BuscarEstadoEntidade(codigoEntidade)
                ).FirstOrDefault();
        }

        public AliquotaUfDifalFcp BuscarFcpMaterialPorEstado(int codigoMaterial, int codigoEstado)
        {
            return _contexto.AliquotaUfDifalFcp.Where(
                aliquota => aliquota.CodigoMaterial == codigoMaterial
                            && aliquota.CodigoUf == codigoEstado
            ).FirstOrDefault();
        }

        /// <summary>
        /// Joins the entity to its city by CodigoCidade, e.g. entity 10 with city 5, whose
        /// CodigoEstado is 35, returns 35.
        /// </summary>
        public int BuscarEstadoEntidade(int codigoEntidade)
        {
            return (from entidade in _contexto.Entidades
                    from cidade in _contexto.Cidades.Where(
                        x => x.Codigo ==
                             entidade.CodigoCidade)
                    where entidade.Codigo == codigoEntidade
                    select
                        cidade.CodigoEstado).FirstOrDefault();
        }
    }
}
