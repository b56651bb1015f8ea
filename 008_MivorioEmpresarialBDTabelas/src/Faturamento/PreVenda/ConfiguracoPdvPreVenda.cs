/*
 * Maps one row of TBL_CONFIGURACOES_PDV_PRE_VENDA for LinqToDB. The row holds the pre-sale
 * point-of-sale settings per company and branch, under an identity key the database assigns on
 * insert. They include default client, wallet, payment method and seller, which screen to open,
 * and whether stock reserved by other pre-sales is validated.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.PreVenda
{
    [Table("TBL_CONFIGURACOES_PDV_PRE_VENDA")]
    public class ConfiguracoPdvPreVenda : TabelaBase
    {
        [Column("CD_CONFIGURACAO", IsPrimaryKey = true, IsIdentity = true)]
        public int CodigoConfiguracao { get; set; }
        [Column("CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column("CD_FILIAL")]
        public int CodigoFilial { get; set; }
        /// <summary>
        /// The default client is non-nullable, so an unset instance is inserted with 0, while the
        /// wallet, payment method and seller defaults can be NULL.
        /// </summary>
        [Column("CD_CLIENTE_PADRAO")]
        public int CodigoClientePadrao { get; set; }
        [Column("CD_CARTEIRA_PADRAO")]
        public int? CodigoCarteiraPadrao { get; set; }
        [Column("CD_FORMA_PAGAMENTO_PADRAO")]
        public int? CodigoFormaPagamentoPadrao { get; set; }
        [Column("CD_VENDEDOR_PADRAO")]
        public int? CodigoVendedorPadrao { get; set; }
        [Column("NR_TELA_PREVENDA_ABRIR")]
        public int NumeroTelaPrevendaAbrir { get; set; }
        [Column("X_VALIDA_ESTOQUE_OUTRAS_PREVENDA")]
        public bool BoolValidaEstoqueOutrasPrevenda { get; set; }
    }   
}
