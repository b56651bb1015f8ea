/*
 * Reads Material rows by their Codigo, one at a time or for a list of codes, through the base
 * repository's table.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio
{
    public class NovoMaterialRepositorio : AbstractRepositorio<Material>, INovoMaterialRepositorio
    {
        public NovoMaterialRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        /// <summary>
        /// Returns the first row with that code, or the default value when none exists.
        /// </summary>
        public Material ObterPorId(int idMaterial)
        {
            return Tabela.FirstOrDefault(x => x.Codigo == idMaterial);
        }

        /// <summary>
        /// Codes with no matching row are simply absent from the result.
        /// </summary>
        public List<Material> ObterRegistrosPorIds(List<int> listaIdMaterial)
        {
            return Tabela.Where(x => listaIdMaterial.Contains(x.Codigo)).ToList();
        }
    }
}
