/*
 * Groups four user registration values; usedefaultdepartament is a bool and stays false unless
 * set.
 */
namespace Mivorio.Empresarial.Servico.DocumentosEdoc
{
    public class CadastroUsuarioEdoc
    {
        #region Propriedades

        public string inscricaofederal { get; set; }
        public string email { get; set; }
        public string name { get; set; }
        public bool usedefaultdepartament { get; set; }

        #endregion Propriedades
    }
}
