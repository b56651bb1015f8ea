using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Cadastro
{
    /// <summary>
    /// EntidadeGrupo marks CD_GRUPO as primary key, so linq2db update and delete by entity match
    /// on that column.
    /// </summary>
    [Table("TBL_ENTIDADES_GRUPO")]
    public class EntidadeGrupo : TabelaBase
    {
        [PrimaryKey]
        [Column("CD_GRUPO")]
        public int Codigo { get; set; }

        [Column("DS_GRUPO")]
        public string Descricao { get; set; }

        [Column("X_ACODE")]
        public bool Acode { get; set; }

        /// <summary>
        /// Nullable, so a group that was never synced to mobile stores NULL rather than zero.
        /// </summary>
        [Column("CD_MOBILE")]
        public int? CodigoMobile { get; set; }

        [Column("X_INTEGRACAO_PEDIDO_WEB")]
        public bool IntegracaoPedidoWeb { get; set; }
    }
}
