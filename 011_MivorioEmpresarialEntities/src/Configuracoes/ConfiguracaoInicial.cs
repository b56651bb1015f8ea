/*
 * Startup settings: company and branch codes, a start and end date, and the user, connection name
 * and password used to log in.
 */
namespace Mivorio.Empresarial.Entities.Configuracoes
{
    public class ConfiguracaoInicial
    {
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public System.DateTime DataInicial { get; set; }
        public System.DateTime DataFinal { get; set; }
        public string Usuario { get; set; }
        public string NomeConexao { get; set; }
        public string Senha { get; set; }
    }
}
