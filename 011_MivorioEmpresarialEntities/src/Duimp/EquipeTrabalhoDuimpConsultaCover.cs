/*
 * Holds SiglaOrgao, Codigo and Descricao strings for one entry of
 * DuimpConsultaCover.EquipesTrabalho.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class EquipeTrabalhoDuimpConsultaCover
    {
        public string SiglaOrgao { get; set; }
        public string Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
