/*
 * Holds an int TotalItem, a Pagamentos list that is null until assigned, and
 * ConfirmacaoAlertaErrosNaoImpeditivos as a string.
 */
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Duimp
{
    public class RegistroCover
    {
        public int TotalItem { get; set; }
        public List<PagamentoRegistroCover> Pagamentos { get; set; }
        public string ConfirmacaoAlertaErrosNaoImpeditivos { get; set; }
    }
}
