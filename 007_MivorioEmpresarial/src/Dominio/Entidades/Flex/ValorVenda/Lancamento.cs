/*
 * Carries the header of a sales launch: wallet, entity, branch and launch codes, optional payment
 * form, currency and price table, an optional index calculation method and an index percent.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.Flex.ValorVenda
{
    public sealed class Lancamento
    {
        #region Propriedades

        public int CodigoCarteira { get; set; }

        public int CodigoEntidade { get; set; }

        public int CodigoFilial { get; set; }

        public int? CodigoFormaPagamento { get; set; }

        public int CodigoLancamento { get; set; }

        public int? CodigoMoeda { get; set; }

        public int? CodigoTabelaPreco { get; set; }

        public Enumerador.MetodoCalculoIndiceVenda? MetodoCalculoIndiceVenda { get; set; }

        public decimal PercentualIndiceVenda { get; set; }

        #endregion Propriedades
    }
}
