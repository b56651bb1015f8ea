/*
 * Carries one material group row: its code, description and active flag.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public class FiltroGrupoIntegracaoEZ
    {
        public int cdGrupo { get; set; }
        public string dsGrupo { get; set; }
        public bool xAtivo { get; set; }
    }
}
