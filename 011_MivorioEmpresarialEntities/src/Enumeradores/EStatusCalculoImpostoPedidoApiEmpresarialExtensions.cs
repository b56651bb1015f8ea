/*
 * Builds a fixed list holding the Pendente and Erro tax-calculation statuses, for callers to test
 * orders against.
 */
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Enumeradores
{
    public static class EStatusCalculoImpostoPedidoApiEmpresarialExtensions
    {
        /// <summary>
        /// Returns a new list on each call, so a caller may change it without affecting later
        /// calls.
        /// </summary>
        public static List<EStatusCalculoImpostoPedidoApiEmpresarial> ObterStatusProcessamentoIncompleto()
        {
            return new List<EStatusCalculoImpostoPedidoApiEmpresarial>()
            {
                EStatusCalculoImpostoPedidoApiEmpresarial.Pendente,
                EStatusCalculoImpostoPedidoApiEmpresarial.Erro
            };
        }
    }
}
