/*
 * One advance entry for a branch and date, holding an outgoing value with its incoming and
 * outgoing current accounts and a free-text Referente; AcertoFinanceiroBaixa keeps a list of them.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.AcertoFinanceiro
{
	public class LancamentoAdiantamento
	{
        #region Propriedades
        public int CodigoFilial { get; set; } 
        public int CodigoLancamento { get; set; }
        public DateTime DataLancamento { get; set; } 
        public int ContaCorrenteEntrada { get; set; }
        public int ContaCorrenteSaida { get; set; }
        public decimal ValorSaida { get; set; }
        public string Referente { get; set; }
        #endregion
    }
}
