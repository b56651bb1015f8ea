/*
 * Maps one serial-number row of a purchase entry item to an object for LinqToDB. CodigoEntrada and
 * CodigoItem place the row under an entry and one of its items, while CD_ID alone is the primary
 * key.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS_NUMEROS_SERIE")]
    public class NotaFiscalEntradaItensNumeroSerie : TabelaBase
    {
        /// <summary>
        /// Entity updates and deletes match on this column only.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_ENTRADA")]
        public int CodigoEntrada { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public string DescricaoUnidade { get; set; }

        [Column(Name = "DS_NR_SERIE")]
        public string DescricaoNumeroSerie { get; set; }

        [Column(Name = "NR_CNPJ_IMPORTADOR")]
        public string NumeroCnpjImportador { get; set; }

        /// <summary>
        /// Decimal is System.Decimal, the same type as decimal, so a fractional purchase quantity
        /// is kept.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE_COMPRA")]
        public Decimal NumeroQuantidadeCompra { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }
    }
}
