/*
 * Detail row for a contract's hours: contract and entity codes with names, hour type, hourly
 * value, adjusted value and adjustment date, plus an xAtualizar flag. If dtReajuste is never set,
 * it stays DateTime.MinValue.
 */
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public sealed class ContratoHorasDetalhamento
    {
        public bool xAtualizar { get; set; }
        public int idDetalhamento { get; set; }
        public int cdContrato { get; set; }
        public int nrContrato { get; set; }
        public int cdEntidade { get; set; }
        public string dsEntidade { get; set; }
        public int idHorasContrato { get; set; }
        public string dsHorasContrato { get; set; }
        public decimal vlHora { get; set; }
        public decimal vlReajustado { get; set; }
        public DateTime dtReajuste { get; set; }
    }
}
