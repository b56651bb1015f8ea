/*
 * Looks up material units in BancoContextoBase, by unit code or through the material that uses the
 * unit, and finds the highest unit code.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;

namespace Mivorio.Empresarial.Repositorio.Estoque.Cadastros
{
    public class BuscaMaterialUnidadeServico
    {
        private readonly BancoContextoBase _contexto;

        public BuscaMaterialUnidadeServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        public MaterialUnidade BuscarMaterialUnidadeMaterialId(int codigoMaterial)
        {
            // Returns null when the material is missing or its CodigoUnidade matches no unit.
            return _contexto.Materiais.Join(_contexto.MateriaisUnidades, material => material.CodigoUnidade,
                    unidade => unidade.Codigo, (material, unidade) => new { material, unidade })
                .Where(h => h.material.Codigo == codigoMaterial)
                .Select(h => h.unidade).FirstOrDefault();
        }

        public MaterialUnidade BuscarMaterialUnidadeId(int codigoUnidade)
        {
            return _contexto.MateriaisUnidades.Where(unidade => unidade.Codigo == codigoUnidade).FirstOrDefault();
        }

        public int BuscarUltimoCodigoRegistro()
        {
            // Sorts codes descending and takes the first, e.g. codes 1, 4 and 9 give 9; an empty
            // table yields 0, the int default.
            return _contexto.MateriaisUnidades.OrderByDescending(unidade => unidade.Codigo).Select(unidade => unidade.Codigo).FirstOrDefault();
        }
    }
}
