/*
 * Filter with a start date, an end date, and integer company and branch codes.
 */
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public class FiltroSIGA
    {
        public DateTime dataInicial { get; set; }
        public DateTime dataFinal { get; set; }
        public int codigoEmpresa { get; set; }
        public int codigoFilial { get; set; }
    }
}
