/*
 * Maps TBL_NOTAS_EMITIDAS_ITENS_NUMEROS_SERIE for linq2db. Each row holds one serial-number text
 * for an item of a note, along with its own copies of the material code, description and unit. No
 * property is marked as primary key. Quantity is a decimal, so fractional amounts map without
 * rounding.
 */
using System;
using LinqToDB.Mapping;


namespace Mivorio.Empresarial.BD.Tabelas
{
    /// <summary>
    /// Essa classe representa a tabela "TBL_NOTAS_EMITIDAS_ITENS_NUMEROS_SERIE".
    /// </summary>


    [Table(Name = "TBL_NOTAS_EMITIDAS_ITENS_NUMEROS_SERIE")]
    public class OutrasNotasItensNumeroSerie : TabelaBase
    {
        [Column(Name = "CD_NOTA")]
        public int CodigoNota { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_ITEM_NF")]
        public int CodigoItemNota { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "DS_MATERIAL")]
        public String DescricaoMaterial { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public String DescricaoUnidade { get; set; }

        [Column(Name = "DS_NR_SERIE")]
        public String DescricaoNumeroSerie { get; set; }

        [Column(Name = "NR_QUANTIDADE")]
        public decimal NumeroQuantidade { get; set; }

        [Column(Name = "DS_OBS")]
        public String Observacao { get; set; }

    }
}
