/*
 * Maps TBL_CFOP rows for LinqToDB, with separate in-state and out-of-state descriptions and an
 * integration flag.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Contabilidade
{
    [Table(Name = "TBL_CFOP")]
    public class Cfop : TabelaBase
    {
        /// <summary>
        /// Marked as identity, so LinqToDB treats the value as generated by the database on insert.
        /// </summary>
        [Column(Name = "CD_CFOP", IsPrimaryKey = true, IsIdentity = true)]
        public int CodigoCfop { get; set; }

        [Column(Name = "DS_CFOP_DENTRO")]
        public string DescricaoCfopDentro { get; set; }

        [Column(Name = "DS_CFOP_FORA")]
        public string DescricaoCfopFora { get; set; }

        /// <summary>
        /// The two nature descriptions default to empty strings on new objects, while the other
        /// description columns default to null.
        /// </summary>
        [Column(Name = "DS_NATUREZA_OPERACAO")]
        public string DescricaoNaturezaOperacao { get; set; } = string.Empty;

        [Column(Name = "DS_NATUREZA_RESUMIDA")]
        public string DescricaoNaturezaResumida { get; set; } = string.Empty;

        [Column(Name = "DS_OBS")]
        public string DescricaoObs { get; set; }

        [Column(Name = "X_INTEGRA_QION")]
        public bool BoolIntegraQion { get; set; }
    }
}
