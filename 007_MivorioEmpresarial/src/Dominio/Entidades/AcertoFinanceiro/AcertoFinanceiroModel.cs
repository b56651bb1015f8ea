/*
 * Header of one financial settlement, kept in public fields. CodigoAdiantamento is nullable, so
 * null means no advance is linked, while ValorAdiantamento simply stays zero unless set.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.AcertoFinanceiro
{
	public class AcertoFinanceiroModel
	{
        #region Propiedades
        public int CodigoAcertoFinanceiro;
        public int CodigoEmpresa; 
        public int CodigoFilial;
        public int CodigoEntidade; 
        public int? CodigoAdiantamento;
        public DateTime DataAcerto; 
        public Mivorio.Empresarial.Enumerador.TipoOperacaoAcertoFinanceiro TipoOperacao; 
        public decimal ValorAdiantamento;
        #endregion
    }
}
