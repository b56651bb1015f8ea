/*
 * Maps TBL_OPERACAO_FISCAL for LinqToDB, describing a fiscal operation by code, text, optional
 * state, adjustment code and group.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Contabilidade
{
    [Table(Name = "TBL_OPERACAO_FISCAL")]
    public class OperacaoFiscal : TabelaBase
    {
        /// <summary>
        /// This key is not an identity, so the code must be supplied before an insert.
        /// </summary>
        [Column(Name = "CD_OPERACAO_FISCAL", IsPrimaryKey = true)]
        public int CodigoOperacaoFiscal { get; set; }
        [Column(Name = "DS_OPERACAO_FISCAL")]
        public string DescricaoOperacaoFiscal { get; set; }
        [Column(Name = "CD_ESTADO")]
        public int? CodigoEstado { get; set; }
        [Column(Name = "DS_CODIGO_AJUSTE_OPERACAO")]
        public string DescricaoCodigoAjusteOperacao { get; set; }
        /// <summary>
        /// Starts as an empty string, so a new object inserted without a group writes "" rather
        /// than NULL.
        /// </summary>
        [Column(Name = "DS_GRUPO")]
        public string DescricaoGrupo { get; set; } = string.Empty;
    }
}
