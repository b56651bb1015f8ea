/*
 * Builds SQL text that marks ecommerce error-log rows as resolved, and supplies a table that maps
 * the ecommerce's payment-form codes to the payment classification enum. Both methods are static
 * and keep no state. The SQL is returned as a string, and the caller runs it.
 */
using System.Text;
using System.Data.Linq;
using System.Collections.Generic;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using System;

namespace Mivorio.Empresarial.IntegracaoEcommerce.Biblioteca
{
    public static class Consultas
    {
        /// <summary>
        /// Every code in codigosLogs is joined with commas into the IN list, so [5, 9] gives "WHERE
        /// CD_CODIGO in (5,9)". A null list makes String.Join throw before any text is returned.
        /// </summary>
        public static string RetornarSqlAtualizarLogResolvidos(List<long> codigosLogs, int codigoUsuario)
        {
            StringBuilder query = new StringBuilder();

            query.AppendLine("UPDATE TBL_EMPRESAS_ECOMMERCE_LOG_ERROS");
            query.AppendLine("   SET X_RESOLVIDA = 1,");
            // The "s" format writes local server time in the sortable yyyy-MM-ddTHH:mm:ss pattern,
            // with no offset.
            query.AppendLine(String.Format("       DT_ATUALIZACAO = '{0:s}',", DateTime.Now));
            query.AppendLine(String.Format("       CD_USUARIOAT = {0}",codigoUsuario));
            query.AppendLine(" WHERE CD_CODIGO in (" + String.Join(",", codigosLogs) + ")");

            return query.ToString();
        }

        /// <summary>
        /// Dicionário com as formas de pagamento do ecommerce e o código (classificação do Mivorio) correspondente no Mivorio.
        /// </summary>
        public static Dictionary<int, FormasPagamentoEcommerce> RetornarFormaPagamentoEcommerce()
        {
            // A new dictionary is built on each call, so a caller that changes its copy does not
            // affect other callers. Several ecommerce codes map to the same classification.
            // Reading a code that is not a key through the indexer throws KeyNotFoundException,
            // and a duplicated key in this initializer would throw ArgumentException at run time.
            return new Dictionary<int, FormasPagamentoEcommerce>()
            {
                { 10, FormasPagamentoEcommerce.Boleto },
                { 21, FormasPagamentoEcommerce.Boleto },
                { 13, FormasPagamentoEcommerce.CartaoDebito },
                { 1,  FormasPagamentoEcommerce.CartaoCredito },
                { 16, FormasPagamentoEcommerce.CartaoCredito },
                { 24, FormasPagamentoEcommerce.CartaoCredito },
                { 28, FormasPagamentoEcommerce.CartaoCredito },
                { 18, FormasPagamentoEcommerce.Cheque },
                { 12, FormasPagamentoEcommerce.DebitoTransferencia },
                { 26, FormasPagamentoEcommerce.DebitoTransferencia },
                { 17, FormasPagamentoEcommerce.Deposito },
                { 3,  FormasPagamentoEcommerce.Dinheiro },
                { 15, FormasPagamentoEcommerce.EmprestimoFinanceira },
                { 8,  FormasPagamentoEcommerce.EmprestimoFinanceira },
                { 30, FormasPagamentoEcommerce.EmprestimoFinanceira },
                { 25, FormasPagamentoEcommerce.EmprestimoFinanceira },
                { 27, FormasPagamentoEcommerce.EmprestimoFinanceira },
                { 23, FormasPagamentoEcommerce.EmprestimoFinanceira },
                { 20, FormasPagamentoEcommerce.Outros },
                { 7,  FormasPagamentoEcommerce.ChequePre },
                { 22, FormasPagamentoEcommerce.Efi },
                { 19, FormasPagamentoEcommerce.SemPagamento },
                { 32, FormasPagamentoEcommerce.SemPagamento },
                { 33, FormasPagamentoEcommerce.SemPagamento },
                { 34, FormasPagamentoEcommerce.SemPagamento },
                { 65, FormasPagamentoEcommerce.Voucher },
            };
        }
    }
}
