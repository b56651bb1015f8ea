using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Bibliotecas.Criptografias;

namespace Mivorio.Empresarial.Entities.Empresa
{
    /// <summary>
    /// Maps the customisation settings table; the Mivorio id, reseller code and CNPJ/CPF columns
    /// hold encrypted text and are read through the decrypt methods below.
    /// </summary>
    [Table(Name = "TBL_CONFIGURACOES_PERSONALIZACAO")]
    public class ConfiguracaoPersonalizacao
    {
        /// <summary>
        /// Obtém o código de configurçãoo da personalização.
        /// DB Type: Int PRIMARY KEY NOT NULL
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        /// <summary>
        /// Obtém o Id único Mivorio.
        /// DB Type: CHAR(20) NULL 
        /// </summary>
        [Column(Name = "CD_ID_MIVORIO")]
        public string IdMivorio { get; set; }
        /// <summary>
        /// Obtém o código da revenda Mivorio.
        /// DB Type: CHAR(20) NULL 
        /// </summary>
        [Column(Name = "CD_REVENDA_MIVORIO")]
        public string CodigoRevendaMivorio { get; set; }
        /// <summary>
        /// Obtém o token movidesk.
        /// DB Type: CHAR(100) NULL 
        /// </summary>
        [Column(Name = "DS_TOKEN_MOVIDESK")]
        public string TokenMovidesk { get; set; }
        /// <summary>
        /// Obtém o número do CNPJ/CPF.
        /// DB Type: CHAR(18) NULL
        /// </summary>
        [Column(Name = "NR_CNPJCPF")]
        public string NumeroCnpjCpf { get; set; }

        public string DesencriptarIdMivorio()
        {
            var criptografiaServico = new CriptografiaServico();
            var retorno = criptografiaServico.Decifra(IdMivorio);
            // Keeps only the last 6 characters of the decrypted text, so a 26-character result
            // yields characters 20 to 25; a result shorter than 6 characters makes Substring throw
            // ArgumentOutOfRangeException.
            return retorno.Substring(retorno.Length - 6, 6);
        }

        public string DesencriptarCodigoRevendaMivorio()
        {
            var criptografiaServico = new CriptografiaServico();
            var retorno = criptografiaServico.Decifra(CodigoRevendaMivorio);
            // Keeps only the last 3 characters of the decrypted text; a result shorter than 3
            // characters throws ArgumentOutOfRangeException.
            return retorno.Substring(retorno.Length - 3, 3);
        }

        public string DesencriptarNumeroCnpjCpf()
        {
            var criptografiaServico = new CriptografiaServico();
            var retorno = criptografiaServico.Decifra(NumeroCnpjCpf);
            // Returns the whole decrypted text, unlike the other two methods, which trim to a
            // fixed-length suffix.
            return retorno;
        }
    }
}
