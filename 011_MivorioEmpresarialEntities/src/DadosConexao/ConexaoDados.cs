/*
 * Holds the report server, database, login credentials and a session id as public string fields.
 */
namespace Mivorio.Empresarial.Entities.DadosConexao
{
    public class ConexaoDados
    {
        public string ServerNameRelatorio;
        public string DataBaseRealatorio;
        public string UsuarioBanco;
        public string SenhaBanco;
        public string sessaoId;
    }
}
