/*
 * Carries one material subgroup row: its code, description and active flag.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public class FiltroSubGrupoIntegracaoEZ
    {
        public int cdSubGrupo { get; set; }
        public string dsSubGrupo { get; set; }
        public bool xAtivo { get; set; }
    }
}
