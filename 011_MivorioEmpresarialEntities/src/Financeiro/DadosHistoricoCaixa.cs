/*
 * An unmapped record of one cash-register session. It holds codes and names as text,
 * ValorDivergencia, opening, closing and check dates, a StatusHistoricoCaixa value and a Conferido
 * flag. DataFechamento and DataConferencia are nullable, while DataAbertura is not.
 */
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using System;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    public class DadosHistoricoCaixa
    {
        #region Propriedades
        public Int32 Caixa { get; set; }

        public String Operador { get; set; }

        public String ContaCorrente { get; set; }
        
        public Decimal ValorDivergencia { get; set; }

        public DateTime DataAbertura { get; set; }

        public DateTime? DataFechamento { get; set; }

        public StatusHistoricoCaixa StatusHistoricoCaixa { get; set; }

        public String Divergencias { get; set; }

        public DateTime? DataConferencia { get; set; }

        public String Conferente { get; set; }

        public Boolean Conferido { get; set; }
        #endregion
    }
}
