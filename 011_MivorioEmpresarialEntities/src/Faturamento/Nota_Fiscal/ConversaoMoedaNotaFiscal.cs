/*
 * Maps an invoice currency conversion to the table named in the Table attribute, keyed by
 * CD_CONVERSAO and tied to the invoice by CD_LANCAMENTO. Nothing is computed here, so
 * ValorConvertido is whatever is stored.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.Nota_Fiscal
{
    [Table(Name = "TBL_NOTAS_FATURAMENTO_MENSAGENS")]
    public class ConversaoMoedaNotaFiscal
    {
        [Column(Name = "CD_CONVERSAO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "CD_MOEDA")]
        public int CodigoMoeda { get; set; }

        [Column(Name = "VL_COTACAO")]
        public decimal ValorCotacao { get; set; }

        [Column(Name = "VL_RECEBIDO")]
        public decimal ValorRecebido { get; set; }

        [Column(Name = "VL_CONVERTIDO")]
        public decimal ValorConvertido { get; set; }

        /// <summary>
        /// Typed decimal, unlike the int user codes on the other entities, so values passed between
        /// them need a conversion.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public decimal CodigoUsuario { get; set; }
    }
}
