/*
 * Carries one overdue installment for an automatic collection email: document and installment
 * number, due date, outstanding balance, days late and recipient address.
 */
using System;


namespace Mivorio.Empresarial.Entities.Administracao.Email
{
    public class CartaCobrancaAutomatica
    {
        public string NumeroDocumento { get; set; }
        public int NumeroParcela { get; set; }
        public DateTime DataVencimento { get; set; }
        public decimal ValorSaldo { get; set; }
        public int DiasAtraso { get; set; }
        public string EmailCliente { get; set; }
    }
}
