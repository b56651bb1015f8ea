/*
 * Holds the e-commerce data for one order in TBL_PEDIDOS_ECOMMERCE, linked to that order through
 * CD_PEDIDO. The e-commerce values are public fields, while the audit columns are auto-properties;
 * LINQ to SQL maps both kinds the same way.
 */
using Mivorio.Mapper.Anotacoes.Base;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities
{
    [Table(Name = "TBL_PEDIDOS_ECOMMERCE")]
    public class PedidoDadosEcommerce : IEntidadeBase
    {
        /// <summary>
        /// Surrogate key of this table, separate from the order code held in CodigoPedido.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo;

        /// <summary>
        /// Holds the Pedido.Codigo value of the order this row belongs to.
        /// </summary>
        [Column(Name = "CD_PEDIDO")]
        public int CodigoPedido;

        /// <summary>
        /// A long, unlike the int order code, so the external order number may exceed the int
        /// range.
        /// </summary>
        [Column(Name = "CD_PEDIDO_ECOMMERCE")]
        public long CodigoPedidoEcommerce;

        [Column(Name = "CD_SITUACAO_ECOMMERCE")]
        public int CodigoSituacaoEcommerce;

        [Column(Name = "DS_SITUACAO_ECOMMERCE")]
        public string DescricaoSituacaoEcommerce;

        [Column(Name = "DT_VENCIMENTO")]
        public DateTime? DataVencimento;

        [Column(Name = "DS_CUPOM_DESCONTO")]
        public string CupomDesconto;

        [Column(Name = "DT_CADASTRO_ECOMMERCE")]
        public DateTime DataCadastroEcommerce;

        [Column(Name = "DT_ATUALIZACAO_ECOMMERCE")]
        public DateTime DataAtualizacaoEcommece;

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
