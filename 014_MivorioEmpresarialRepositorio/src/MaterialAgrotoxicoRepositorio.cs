/*
 * Fetches MaterialAgrotoxico rows whose Codigo appears in a list of codes, through the base
 * repository's table.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio
{
    public class MaterialAgrotoxicoRepositorio : AbstractRepositorio<MaterialAgrotoxico>, IMaterialAgrotoxicoRepositorio
    {
        public MaterialAgrotoxicoRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        /// <summary>
        /// Distinct drops repeated codes before the membership test, so [5, 5, 8] behaves like [5,
        /// 8]; an empty list yields an empty list.
        /// </summary>
        public List<MaterialAgrotoxico> ObterPorMateriais(List<int> listaCodigosMateriais)
        {
            return Tabela
                .Where(x => listaCodigosMateriais.Distinct().Contains(x.Codigo)).ToList();
        }
    }
}
