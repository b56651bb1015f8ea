/*
 * One daily entry for an entity and branch, with separate entry and accounting dates, a value,
 * document number and Referente text; AcertoFinanceiroBaixa keeps a list of them.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.AcertoFinanceiro
{
	public class LancamentoDiario
	{
        #region Propriedades
        /// <summary>
        /// These four codes are nullable, so null means not set and stays distinct from a code of
        /// zero.
        /// </summary>
        public int? CodigoContaCorrente { get; set; } 
        public int? CodigoContaContabil { get; set; } 
        public int CodigoEntidade { get; set; }
        public int CodigoFilial{ get; set; } 
        public int? CodigoHistoricoContabil { get; set; } 
        public int? CodigoOperacao { get; set; } 
        public DateTime DataLancamento { get; set; } 
        public DateTime DataContabil { get; set; } 
        public Decimal Valor { get; set; }
        public int NumeroDocumento { get; set; }
        public string Referente { get; set; }
        #endregion
    }
}
