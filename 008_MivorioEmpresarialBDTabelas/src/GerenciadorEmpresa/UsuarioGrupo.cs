/*
 * Maps user groups with their title-search flags and their maximum write-off and discount limits,
 * inheriting from TabelaBase.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa
{
    [Table(Name = "TBL_USUARIOS_GRUPO")]
    public class UsuarioGrupo : TabelaBase
    {
        /// <summary>
        /// SkipOnInsert leaves CD_GRUPO out of generated INSERT statements, so any value set here
        /// is not sent and the key comes from the database side.
        /// </summary>
        [Column("CD_GRUPO", IsPrimaryKey = true, SkipOnInsert = true)]
        public int CodigoGrupo { get; set; }

        [Column("DS_GRUPO")]
        public string DescricaoGrupo { get; set; }

        [Column("X_PESQUISA_TITULOS_CP")]
        public bool BoolPesquisaTitulosCp { get; set; }

        [Column("X_PESQUISA_TITULOS_CR")]
        public bool BoolPesquisaTitulosCr { get; set; }

        [Column("VL_MAXIMO_BAIXA_TITULOS_CP")]
        public decimal ValorMaximoBaixaTitulosCp { get; set; }

        [Column("VL_MAXIMO_BAIXA_TITULOS_CR")]
        public decimal ValorMaximoBaixaTitulosCr { get; set; }

        /// <summary>
        /// The percentage cap and the amount cap are stored as separate decimals, and this class
        /// enforces neither.
        /// </summary>
        [Column("PR_MAXIMO_DESCONTO_FINANCEIRO")]
        public decimal PercentualMaximoDescontoFinanceiro { get; set; }

        [Column("VL_MAXIMO_DESCONTO_FINANCEIRO")]
        public decimal ValorMaximoDescontoFinanceiro { get; set; }
    }
}
