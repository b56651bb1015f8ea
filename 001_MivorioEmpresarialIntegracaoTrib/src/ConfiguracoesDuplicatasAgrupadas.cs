/*
 * Holds the settings for grouped duplicates. For each grouped kind (credit card, debit card, the
 * four voucher types and entries) it keeps an optional entity code, payment-method code and wallet
 * code. Two switches turn importing grouped duplicates, and entries without a duplicate, on or
 * off. The class has no behaviour.
 */
namespace Mivorio.Empresarial.IntegracaoTributario
{
    public class ConfiguracoesDuplicatasAgrupadas
    {
        /// <summary>
        /// A null code means nothing was configured for that kind, and nothing in this class
        /// supplies a default in its place.
        /// </summary>
        public int? CodigoEntidadeCartaoCredito;
        public int? CodigoEntidadeCartaoDebito;
        public int? CodigoEntidadeValeAlimentacao;
        public int? CodigoEntidadeValeRefeicao;
        public int? CodigoEntidadeValePresente;
        public int? CodigoEntidadeValeCombustivel;
        public int? CodigoEntidadeLancamentos;
        public int? CodigoFormaPagamentoCartaoCredito;
        public int? CodigoFormaPagamentoCartaoDebito;
        public int? CodigoFormaPagamentoValeAlimentacao;
        public int? CodigoFormaPagamentoValeRefeicao;
        public int? CodigoFormaPagamentoValePresente;
        public int? CodigoFormaPagamentoValeCombustivel;
        public int? CodigoFormaPagamentoLancamentos;
        public int? CodigoCarteiraCartaoCredito;
        public int? CodigoCarteiraCartaoDebito;
        public int? CodigoCarteiraValeAlimentacao;
        public int? CodigoCarteiraValeRefeicao;
        public int? CodigoCarteiraValePresente;
        public int? CodigoCarteiraValeCombustivel;
        public int? CodigoCarteiraLancamentos;
        public bool ImportarDuplicatasAgrupadas;
        public bool ImportarLancamentosSemDuplicata;
    }
}
