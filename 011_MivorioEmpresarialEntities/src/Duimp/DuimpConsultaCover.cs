/*
 * Groups an Identificacao and a Situacao with an EquipesTrabalho list; the list is null until
 * assigned, so check it before iterating.
 */
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Duimp
{
    public class DuimpConsultaCover
    {
        public IdentificacaoDuimpConsultaCover Identificacao { get; set; }
        public SituacaoDuimpConsultaCover Situacao { get; set; }
        public List<EquipeTrabalhoDuimpConsultaCover> EquipesTrabalho { get; set; }
    }
}
