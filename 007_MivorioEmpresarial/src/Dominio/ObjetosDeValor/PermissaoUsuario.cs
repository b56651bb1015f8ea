/*
 * Per-user permission flags for include, change and delete, plus an admin flag, all of which
 * default to false.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public sealed class PermissaoUsuario
    {
        public bool xIncluir { get; set; }
        public bool xAlterar { get; set; }
        public bool xExcluir { get; set; }
        public int codigoUsuario { get; set; }
        public bool xAdmin { get; set; }
    }
}
