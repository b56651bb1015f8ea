/*
 * Holds two user name strings, one for registration and one for update.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public class DescricoesCodigoUsuario
    {
        public string UsuarioRegistro { get; set; }
        public string UsuarioAtualizacao { get; set; }
    }
}
