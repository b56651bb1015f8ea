/*
 * Holds one K290 register, identified by NomeRegistro, with DataEntrada, DataFinalizacao,
 * CodigoPedido and CodigoEntrada as plain settable values.
 */
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoK
{
    public class RegistroK290
    {
        public string NomeRegistro
        {
            get { return "K290"; }
        }
        public DateTime DataEntrada { get; set; }
        public DateTime DataFinalizacao { get; set; }
        public int CodigoPedido { get; set; }
        public int CodigoEntrada { get; set; }
    }
}
