/*
 * Maps TBL_ENTIDADES_VENDEDORES rows, linking an entity (CD_ENTIDADE) to a seller code
 * (CD_VENDEDOR). Column names are given through the positional Column constructor.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table("TBL_ENTIDADES_VENDEDORES")]
    public class EntidadeVendedor : TabelaBase
    {
        /// <summary>
        /// Declared int?, so an instance can exist with no CD_ID value.
        /// </summary>
        [Column("CD_ID")]
        public int? Codigo { get; set; }
        [Column("CD_ITEM")]
        public int CodigoItem { get; set; }
        [Column("CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }
        [Column("CD_VENDEDOR")]
        public int CodigoVendedor { get; set; }
    }
}
