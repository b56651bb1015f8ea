/*
 * Maps SEL_CME_MENSAGEM_PADRAO rows for LinqToDB, tying a message code and its text to a CME code.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Contabilidade
{
    [Table(Name = "SEL_CME_MENSAGEM_PADRAO")]
    public class DadosMensagemPadraoCme
    {
        [Column(Name = "CD_MENSAGEM")]
        public int CodigoMensagem { get; set; }
        /// <summary>
        /// The DS_MENSAGEM text is read and written through the property named DataLancamento.
        /// </summary>
        [Column(Name = "DS_MENSAGEM")]
        public string DataLancamento { get; set; }
        [Column(Name = "CD_CME")]
        public int CodigoCme { get; set; }
    }
}
