/*
 * Pairs a form name with a yes-or-no access flag; it has no mapping attributes, so it is only
 * built in memory.
 */
namespace Mivorio.Empresarial.Entities.Usuarios
{
    public class DadosPermissaoFormularioUsuario
    {
        public string NomeFormulario { get; set; }
        public bool PermissaoAcesso { get; set; }
    }
}
