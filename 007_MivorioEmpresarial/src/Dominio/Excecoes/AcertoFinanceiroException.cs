/*
 * Message-only exception; ObterAcertoFinanceiro throws it when its query fails.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Excecoes
{
    public class AcertoFinanceiroException : Exception
    {
        public AcertoFinanceiroException(string message) : base(message) { }
    }
}
