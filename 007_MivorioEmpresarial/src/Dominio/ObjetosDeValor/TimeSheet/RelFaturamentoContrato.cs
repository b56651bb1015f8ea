/*
 * Report parameters for contract billing: an optional date range, an int modelo, empresa and
 * filial, and the contract, entity, service, employee, department and responsible codes held as
 * strings, plus the int faturado and horaIncompleta.
 */
using nMivorio.Utils;
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.TimeSheet
{
    public sealed class RelFaturamentoContrato
    {
        public DateTime? dtInicial { get; set; }
        public DateTime? dtFinal { get; set; }
        public int modelo { get; set; }
        public int cdEmpresa { get; set; }
        public int cdFilial { get; set; }
        public string cdContrato { get; set; }
        public string cdEntidade { get; set; }
        public string cdServico { get; set; }
        public string cdFuncionario { get; set; }
        public string cdDepartamento { get; set; }
        public string cdResponsavel { get; set; }
        public int faturado { get; set; }
        public int horaIncompleta { get; set; }
    }
}
