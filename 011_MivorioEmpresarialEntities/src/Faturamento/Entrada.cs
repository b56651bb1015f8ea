/*
 * Maps a row of the purchase inbound-invoice table TBL_COMPRAS_NOTAFISCAL_ENTRADA through LINQ to
 * SQL attributes and exposes it through the shared entity, entry and movement interfaces.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento
{
    [Table(Name = "TBL_COMPRAS_NOTAFISCAL_ENTRADA")]
    public class Entrada : IEntidadeBase, ILancamentoEntidade, ILancamentoBase, IMovimentacao
    {
        [Column(Name = "CD_ENTRADA", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_TABELA_CONTABIL")]
        public int? CodigoTabelaContabil { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        /// <summary>
        /// The VL_TOTAL column is exposed as Valor, so queries must use that property name.
        /// </summary>
        [Column(Name = "VL_TOTAL")]
        public decimal Valor { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// The supplier column CD_FORNECEDOR is exposed under the generic name CodigoEntidade. Use
        /// that name in queries, not a supplier-specific one.
        /// </summary>
        [Column(Name = "CD_FORNECEDOR")]
        public int CodigoEntidade { get; set; }
    }
}
