/*
 * Carries header data for one invoiced note and renders its emission date and time as fixed-width
 * digit strings.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    public class AcodeNotaFaturada
    {
        public string CNPJCliente { get; set; }
        public int CodigoCliente { get; set; }
        public int NumeroPedido { get; set; }
        public int CodigoNota { get; set; }
        public int NumeroNota { get; set; }
        public DateTime DataEmissao { get; set; }
        public DateTime HoraEmissao { get; set; }
        public string DataEmissaoFormatada { get { return DataEmissao.ToString("yyyyMMdd"); } }
        /// <summary>
        /// Hours use the 24-hour HH pattern, so 14:05:09 gives "140509"; the date part of
        /// HoraEmissao is ignored here, as the time part of DataEmissao is ignored above.
        /// </summary>
        public string HoraEmissaoFormatada { get { return HoraEmissao.ToString("HHmmss"); } }
        public string TipoNota { get; set; }
        public int NumeroItensNota { get; set; }
        public int NumeroItensPedido { get; set; }
    }
}
