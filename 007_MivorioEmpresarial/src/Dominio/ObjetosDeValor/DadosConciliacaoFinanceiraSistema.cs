/*
 * A recorded financial entry with its origin, installment, document, date, amount and entity, plus
 * the selecionar and encontrado flags, a statement code and a reconciliation date. No property has
 * an initializer, so the strings start null and the dates start at DateTime.MinValue.
 */
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public class DadosConciliacaoFinanceiraSistema
    {
        public int cdLancamento { get; set; }
        public int cdOrigem { get; set; }
        public int nrParcela { get; set; }
        public string nrDocumento { get; set; }
        public DateTime data { get; set; }
        public decimal vlLancamento { get; set; }
        public int cdEntidade { get; set; }
        public string dsEntidade { get; set; }
        public bool selecionar { get; set; }
        public bool encontrado { get; set; }
        public int cdExtrato { get; set; }
        public string tipo { get; set; }
        public string operacao { get; set; }
        public int cdItemBaixa { get; set; }
        public string dsOrigem { get; set; }
        public DateTime dataConciliacao { get; set; }
    }
}
