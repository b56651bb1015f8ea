/*
 * One reconciliation entry read from a file, holding a signed amount, document number, bank and
 * account identifiers, a found flag and the file's start and end dates.
 */
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public class DadosConciliacaoFinanceiraArquivo
    {
        public string tipo { get; set; }
        public DateTime data { get; set; }
        public decimal valor { get; set; }
        /// <summary>
        /// Starts as an empty string rather than null, unlike the other strings in this class.
        /// </summary>
        public string nrDocumento { get; set; } = "";
        public string dsReferente { get; set; }
        public string complemento { get; set; }
        public int idBanco { get; set; }
        public long idContaCorrente { get; set; }
        public int digitoContaCorrente { get; set; }
        public bool encontrado { get; set; }

        public DateTime dataInicialArquivo { get; set; }
        public DateTime dataFinalArquivo { get; set; }

        /// <summary>
        /// Absolute value of valor: -150.00 returns 150.00, while zero and positive amounts come
        /// back unchanged.
        /// </summary>
        public decimal valorPositivo()
        {
            if (valor < 0m)
                return valor * -1;
            return valor;
        }
    }
}
