/*
 * Maps rows of TMP_PAINEL_GERENCIAL_FATURAMENTO to a LINQ to SQL entity holding a key, several
 * codes, a total amount and an issue date. It has no base class and no behaviour.
 */
using System;
using System.Data.Linq.Mapping;
using System.Data.SqlClient;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TMP_PAINEL_GERENCIAL_FATURAMENTO")]
    public class PainelGerencialFaturamento
    {
        /// <summary>
        /// The key is not database-generated, so inserts send this value. Only cdFormaPgto is
        /// nullable, so a NULL in any other column fails the read.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int cdId { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int cdEntidade { get; set; }

        [Column(Name = "CD_CIDADE")]
        public int cdCidade { get; set; }

        [Column(Name = "CD_TIPO_PGTO")]
        public int cdTipoPgto { get; set; }

        [Column(Name = "CD_UF")]
        public int cdUf { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int cdMaterial { get; set; }

        [Column(Name = "VL_TOTAL_FATURAMENTO")]
        public decimal vlTotalFaturamento { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public DateTime dtEmissao { get; set; }

        [Column(Name = "CD_FORMA_PGTO")]
        public int? cdFormaPgto { get; set; }
    }
}
