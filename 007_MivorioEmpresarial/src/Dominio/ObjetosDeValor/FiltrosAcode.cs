/*
 * The same four filter fields as FiltroSIGA, with PascalCase names.
 */
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public class FiltrosAcode
    {
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
    }
}
