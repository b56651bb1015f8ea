/*
 * Plain holder pairing a date with a total span of hours, with no mapping attributes.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.TimeSheet
{
    public sealed class TimeSheetExpediente
    {
        public DateTime Data { get; set; }

        public TimeSpan TotalHoras { get; set; }
    }
}
