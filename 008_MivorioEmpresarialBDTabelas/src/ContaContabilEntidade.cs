/*
 * Maps an entity's ledger accounts per company: an optional client account and an optional
 * supplier account, each with an advance flag.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_ENTIDADES_CONTA_CONTABEIS")]
    public class ContaContabilEntidade : TabelaBase
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        /// <summary>
        /// Nullable, so an entity can have a client account, a supplier account, both or neither.
        /// Null is stored as NULL, not 0.
        /// </summary>
        [Column(Name = "CD_CONTA_CTB_CLI")]
        public int? CodigoContaContabilCliente { get; set; }

        [Column(Name = "CD_CONTA_CTB_FOR")]
        public int? CodigoContaContabilFornecedor { get; set; }

        [Column(Name = "X_ADIANTAMENTO_CLIENTE")]
        public bool AdiantamentoCliente { get; set; }

        [Column(Name = "X_ADIANTAMENTO_FORNECEDOR")]
        public bool AdiantamentoFornecedor { get; set; }
    }
}
