/*
 * Declares a mapper for NotasEmitidasView that adds nothing to its EntidadeBaseMapper base.
 */
using Mivorio.Empresarial.Dominio.Entidades.Mapper;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class NotasEmitidasViewMapper : EntidadeBaseMapper<NotasEmitidasView>
    {
        /// <summary>
        /// Only the base class's parameterless constructor runs when this is constructed.
        /// </summary>
        public NotasEmitidasViewMapper()
        {

        }
    }
}
