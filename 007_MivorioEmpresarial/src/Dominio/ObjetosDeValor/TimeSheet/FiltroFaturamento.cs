/*
 * Billing filter criteria in which every member is nullable and starts as null, so an unset
 * criterion differs from zero.
 */
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.TimeSheet
{
    public sealed class FiltroFaturamento
    {
        public int? cdEmpresa { get; set; }
        public int? cdFilial { get; set; }
        public int? cdEntidade { get; set; }
        public int? cdContrato { get; set; }
        public string nrContrato { get; set; }
        public DateTime? dtInicial { get; set; }
        public DateTime? dtFinal { get; set; }
    }
}
