/*
 * Maps one item line of a purchase entry to TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS, keyed by CD_ID.
 * IEntidadeBase and IItemLancamento let shared code handle it together with other entry items. It
 * holds quantity, unit value, operation cost, tax situation, PIS and COFINS rates and audit
 * fields, and has no behavior of its own.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.NotaCompra
{
    [Table(Name = "TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS")]
    public class NotaCompraItem : IEntidadeBase, IItemLancamento
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        /// <summary>
        /// Held as long here, while the serial-number entity for purchase entries stores
        /// CD_MATERIAL as int, so copying between them needs an explicit conversion.
        /// </summary>
        [Column(Name = "CD_MATERIAL")]
        public long CodigoMaterial { get; set; }

        [Column(Name = "NR_QUANTIDADE")]
        public decimal Quantidade { get; set; }

        /// <summary>
        /// The property CodigoLancamento is backed by the CD_ENTRADA column, which ties the item to
        /// its purchase entry.
        /// </summary>
        [Column(Name = "CD_ENTRADA")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "CD_SITTRIBUTARIA")]
        public string CodigoSituacaoTributaria { get; set; }

        [Column(Name = "VL_CUSTO_OPERACAO")]
        public decimal ValorCustoOperacao { get; set; }

        [Column(Name = "VL_UNITARIO")]
        public decimal ValorUnitario { get; set; }

        [Column(Name = "AL_PIS")]
        public decimal AliquotaPis { get; set; }

        [Column(Name = "AL_COFINS")]
        public decimal AliquotaCofins { get; set; }

        [Column(Name = "CD_CME")]
        public int? CodigoCme { get; set; }
    }
}
