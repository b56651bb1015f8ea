/*
 * Maps rows of TBL_CME_CONTABILIZACAO to objects for LinqToDB, one property per column, with no
 * behaviour of its own.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Contabilidade
{
    [Table(Name = "TBL_CME_CONTABILIZACAO")]
    public class CmeContabilizacao
    {
        /// <summary>
        /// IsIdentity means the database generates this key, so LinqToDB leaves it out of inserts
        /// and any value set on the object beforehand is not sent.
        /// </summary>
        [Column(Name = "CD_CONTABILIZACAO", IsPrimaryKey = true, IsIdentity = true)]
        public int CodigoContabilizacao { get; set; }
        [Column(Name = "CD_CME")]
        public int CodigoCme { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }
        /// <summary>
        /// Nullable, so a NULL in CD_TABELA_CONTABIL_MULTIPLA reads as null rather than zero.
        /// </summary>
        [Column(Name = "CD_TABELA_CONTABIL_MULTIPLA")]
        public int? CodigoTabelaContabilMultipla { get; set; }
    }
}
