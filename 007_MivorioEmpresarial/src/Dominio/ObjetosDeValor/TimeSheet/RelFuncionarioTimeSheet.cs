/*
 * Report row per employee and date, with employee and manager codes and names, plus expected hours
 * and total hours as double.
 */
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.TimeSheet
{
    public sealed class RelFuncionarioTimeSheet
    {
        public int cdFuncionario { get; set; }
        public string dsFuncionario { get; set; }
        public int cdGerente { get; set; }
        public string dsGerente { get; set; }
        public Double hrExpediente { get; set; }
        public Double totalHoras { get; set; }
        public DateTime data { get; set; }
    }
}
