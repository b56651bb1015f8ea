/*
 * Maps rows of TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES for LINQ to SQL. Each row carries company,
 * branch, item, posting, lot, material and origin codes, entry and exit quantities, and cost
 * values.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Materiais
{
    [Table(Name = "TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES")]
    public class MaterialKardexEstoqueLote
    {
        /// <summary>
        /// No column is marked IsPrimaryKey, so LINQ to SQL treats this type as read-only and will
        /// not insert, update or delete through it.
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "CD_LOTE")]
        public int CodigoLote { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "CD_ORIGEM")]
        public int CodigoOrigem { get; set; }

        [Column(Name = "CD_PDV_STANDALONE")]
        public int CodigoPdvStandalone { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_LANCAMENTO")]
        public DateTime DataLancamento { get; set; }

        [Column(Name = "DT_ULTIMA_COMPRA")]
        public DateTime DataUltimaCompra { get; set; }

        /// <summary>
        /// Entry and exit quantities are separate non-nullable decimal columns, so each row must
        /// carry a value in both.
        /// </summary>
        [Column(Name = "NR_ENTRADA")]
        public decimal QuantidadeEntrada { get; set; }

        [Column(Name = "NR_SAIDA")]
        public decimal QuantidadeSaida { get; set; }

        /// <summary>
        /// NR_SERIE_STANDALONE is mapped to a string despite its NR prefix, so its value passes
        /// through as text without any numeric conversion.
        /// </summary>
        [Column(Name = "NR_SERIE_STANDALONE")]
        public string SerieStandalone { get; set; }

        [Column(Name = "VL_CUSTO_MEDIO")]
        public decimal ValorCustoMedio { get; set; }

        [Column(Name = "VL_ULTIMA_COMPRA")]
        public decimal ValorUltimaCompra { get; set; }
    }
}
