/*
 * Reads the links between materials and tax classifications: a single link by its own code, or all
 * links of one material.
 */
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.Repositorio.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio
{
    public class MaterialClassificacaoTributariaIbsCbsRepositorio : AbstractRepositorio<MaterialClassificacaoTributariaIbsCbs>,
        IMaterialClassificacaoTributariaIbsCbsRepositorio
    {
        public MaterialClassificacaoTributariaIbsCbsRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        public MaterialClassificacaoTributariaIbsCbs ObterPorId(long idMaterialClassificacaoTributariaIbsCbs)
        {
            // Takes a long id, while the material filter below takes an int. Returns null when no
            // link matches.
            return Tabela.FirstOrDefault(x => x.Codigo == idMaterialClassificacaoTributariaIbsCbs);
        }

        public List<MaterialClassificacaoTributariaIbsCbs> ObterPorIdMaterial(int idMaterial)
        {
            // A material with no links gives an empty list, not null.
            return
                Tabela
                    .Where(x => x.CodigoMaterial == idMaterial)
                        .ToList();
        }
    }
}
