/*
 * Holds one recipient's Email and Nome; DadosDocumentoEdoc.UsuarioDestino is a list of these.
 */
namespace Mivorio.Empresarial.Servico.DocumentosEdoc
{
    public class UsuarioEdoc
    {
        #region Propriedades

        public string Email { get; set; }
        public string Nome { get; set; }

        #endregion Propriedades
    }
}
