/*
 * One timesheet line prepared for billing, holding timesheet, contract, entity, contract service
 * and employee codes, names, the launch date, total hours as a TimeSpan, a decimal total and a
 * faturar flag.
 */
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.TimeSheet
{
    public sealed class Faturamento
    {
        public int idTimeSheet { get; set; }
        public int cdContrato { get; set; }
        public int cdEntidade { get; set; }
        public int cdServicoContrato { get; set; }
        public int cdFuncionario { get; set; }
        public string dsEntidade { get; set; }
        public string dsFuncionario { get; set; }
        public DateTime dtLancamento { get; set; }
        public TimeSpan vlTotalHoras { get; set; }
        public decimal vlTotal { get; set; }
        public bool faturar { get; set; }
    }
}
