/*
 * Holds one billing document's header data: number, issue date, total, customer name and tax ID,
 * note, branch name, tax ID and phone, and DANFE series number.
 */
using System;

namespace Mivorio.Empresarial.Entities.Faturamento
{
    public class DadosNotasFaturamento
    {
        public int NumeroDocumento { get; set; }
        /// <summary>
        /// Not nullable, so an unset date reads as DateTime.MinValue.
        /// </summary>
        public DateTime Emissao { get; set; }
        public decimal Total { get; set; }
        public string Cliente { get; set; }
        public string CPFCNPJCliente { get; set; }
        public string Observacao { get; set; }
        public string CPFCNPJFilial { get; set; }
        public string Filial { get; set; }
        public string TelefoneFilial { get; set; }
        public string NumeroSerieDanfe { get; set; }
    }
}
