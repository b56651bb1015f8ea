/*
 * Holds the settings for one database connection plus point-of-sale details, and builds an
 * ADO.NET-style connection string from the server, database, user and password fields.
 */
namespace Mivorio.Empresarial.Entities.Configuracoes
{
    public class ConexaoConfiguracao
    {
        public string Nome { get; set; }

        public string Servidor { get; set; }

        public string NomeBanco { get; set; }

        public string NomeUsuario { get; set; }

        public string SenhaBanco { get; set; }

        public string NomeImpressoraNaoFiscal { get; set; }

        public Enum.AmbientePAF AmbientePAF { get; set; }

        public int? CodigoCaixa { get; set; }

        /// <summary>
        /// Rebuilt on every read from the current field values, so later changes show up at once;
        /// with Servidor "srv" and NomeBanco "erp" the string ends with "Initial Catalog =erp; Data
        /// Source =srv; timeout = 10; ".
        /// </summary>
        public string RetornarStringConexaoBancoDados => $"Password = {this.SenhaBanco}; Persist Security Info = True; User ID ={this.NomeUsuario}; Initial Catalog ={this.NomeBanco}; Data Source ={this.Servidor}; timeout = 10; ";

        public int CodigoLocalBancoDadosPafNfce { get; set; }
        public int CodigoExecucaoBancoDadosPafNfce { get; set; }

        public string DadosEmpresaContratadaPafNfce { get; set; }
    }
}
