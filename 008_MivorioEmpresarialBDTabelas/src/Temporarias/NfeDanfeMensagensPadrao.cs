/*
 * Maps rows of TMP_NFE_DANFE_MENSAGENS_PADRAO to objects for linq2db, pairing a message text with
 * numeric codes and an origin text.
 */
namespace Mivorio.Empresarial.BD.Tabelas.Temporarias
{
    using System;
    using LinqToDB.Mapping;
	[Table(Name = "TMP_NFE_DANFE_MENSAGENS_PADRAO")]
    public class NfeDanfeMensagensPadrao
    {
        [Column(Name = "CD_LANCAMENTO"), PrimaryKey, NotNull]
        public int CodigoLancamento { get; set; }

        [Column(Name = "DS_MENSAGEM"), Nullable]
        public string DescricaoMensagem { get; set; }

        /// <summary>
        /// Together with CD_LANCAMENTO this forms a composite primary key; Identity has the
        /// database generate CD_ID, so linq2db omits it on insert.
        /// </summary>
        [Column(Name = "CD_ID"), PrimaryKey, Identity, NotNull]
        public long CodigoId { get; set; }

        [Column(Name = "CD_USUARIO"), Nullable]
        public int? CodigoUsuario { get; set; }

        [Column(Name = "DS_ORIGEM_NF"), Nullable]
        public string DescricaoOrigemNf { get; set; }
    }
}
