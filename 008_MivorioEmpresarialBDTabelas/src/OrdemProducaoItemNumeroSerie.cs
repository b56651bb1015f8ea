/*
 * Maps rows of TBL_ORDEM_PRODUCAO_CONSUMO_NUMEROS_SERIE through LinqToDB. It holds integer codes
 * for entry, item, invoice item and material, text for material, unit, serial number and notes,
 * and a decimal consumed quantity. No property is marked IsPrimaryKey.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_ORDEM_PRODUCAO_CONSUMO_NUMEROS_SERIE")]
    public class OrdemProducaoItemNumeroSerie : TabelaBase
    {
        [Column("CD_ENTRADA")]
        public Int32 CodigoEntrada { get; set; }

        [Column("CD_ITEM")]
        public Int32 CodigoItem { get; set; }

        [Column("CD_ITEM_NF")]
        public Int32 CodigoItemNota { get; set; }

        [Column("CD_MATERIAL")]
        public Int32 CodigoMaterial { get; set; }

        [Column("DS_MATERIAL")]
        public String DescricaoMaterial { get; set; }

        [Column("DS_UNIDADE")]
        public String DescricaoUnidade { get; set; }

        [Column("DS_NR_SERIE")]
        public String DescricaoNumeroSerie { get; set; }

        [Column("NR_QUANTIDADE_CONSUMO")]
        public Decimal NumeroQuantidade { get; set; }

        [Column("DS_OBS")]
        public String Observacao { get; set; }
    }
}
