/*
 * Maps each row of TBL_FORMA_PAGAMENTO_FILIAIS to a pairing of a payment-form code with a branch
 * code, keyed by CD_ID, through LinqToDB attributes.
 */
namespace Mivorio.Empresarial.BD.Tabelas.Finaceiro.Cadastros
{
    [LinqToDB.Mapping.Table(Name = "TBL_FORMA_PAGAMENTO_FILIAIS")]
    public class FormaPagamentoFilial
    {
        [LinqToDB.Mapping.Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int CodigoId { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
    }
}
