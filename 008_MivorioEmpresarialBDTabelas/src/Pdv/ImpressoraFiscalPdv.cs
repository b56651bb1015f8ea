/*
 * Maps one row of TBL_PDV_IMPRESSORAS, a PDV fiscal printer per company and cash register, with
 * its SAT CF-e and NFC-e flags and their nullable series codes.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Pdv
{
    [Table(Name = "TBL_PDV_IMPRESSORAS")]
    public class ImpressoraFiscalPdv
    {
        /// <summary>
        /// Primary key without SkipOnInsert or IsIdentity, so inserts write the Codigo set in code.
        /// </summary>
        [Column(Name = "CD_IMPRESSORA", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "DS_IMPRESSORA")]
        public string Descricao { get; set; }

        [Column(Name = "NR_SERIE")]
        public string NumeroSerie { get; set; }

        [Column(Name = "DS_TIPO_ECF")]
        public string Tipo { get; set; }

        /// <summary>
        /// Has no Column attribute, so under linq2db's default for a Table-marked class it is
        /// neither read nor written; it exists only in memory.
        /// </summary>
        public int IncrementoReducaoZ { get; set; }

        [Column(Name = "NR_CAIXA")]
        public int NumeroCaixa { get; set; }

        [Column(Name = "CD_MODELO")]
        public int CodigoModelo { get; set; }

        [Column(Name = "X_SAT_CFE")]
        public bool SatCfe { get; set; }

        [Column(Name = "X_NFCE")]
        public bool Nfce { get; set; }

        [Column(Name = "CD_SERIE_SAT_CFE")]
        public int? CodigoSerieSatCfe { get; set; }

        [Column(Name = "CD_SERIE_NFCE")]
        public int? CodigoSerieNfce { get; set; }
    }
}
