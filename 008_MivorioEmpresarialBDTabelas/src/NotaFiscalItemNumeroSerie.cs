/*
 * Maps one serial-number row of a billing note item for LinqToDB. CodigoLancamento links it to
 * NotaFiscal.Codigo, and CodigoItem and CodigoMaterial name the item and material the serial
 * belongs to.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_NOTAS_FATURAMENTO_ITENS_NUMEROS_SERIE")]
    public class NotaFiscalItemNumeroSerie
    {
        [Column(Name = "CD_ID")]
        public int Codigo { get; set; }
        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }
        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }
        [Column(Name = "DS_NR_SERIE")]
        public string DescricaoNumeroSerie { get; set; }
    }
}
