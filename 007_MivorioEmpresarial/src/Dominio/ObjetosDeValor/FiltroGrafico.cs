/*
 * Chart filter with company and branch as strings, plus a start date and an end date.
 */
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public class FiltroGrafico
    {
        public string Empresa { get; set; }
        public string Filial { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
    }
}
