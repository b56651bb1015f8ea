/*
 * Maps serial-number records of purchase-entry items to
 * TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS_NUMEROS_SERIE, keyed by CD_ID and exposed through
 * IEntidadeBase. Each row points at an entry and an item line through CD_ENTRADA and CD_ITEM. It
 * repeats the material description and unit next to the serial number, importer CNPJ, quantity
 * bought and a note.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.NotaCompra
{
    [Table(Name = "TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS_NUMEROS_SERIE")]
    public class NotaFiscalEntradaItensNumeroSerie : IEntidadeBase
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Together with CodigoItem this locates the item line. On NotaCompraItem the matching
        /// value is CodigoLancamento, which is read from a column also named CD_ENTRADA.
        /// </summary>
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

        [Column(Name = "NR_QUANTIDADE_COMPRA")]
        public decimal NumeroQuantidadeCompra { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
