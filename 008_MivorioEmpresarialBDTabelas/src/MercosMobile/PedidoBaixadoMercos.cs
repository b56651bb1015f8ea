/*
 * Maps TBL_PEDIDO_BAIXADOS_MERCOS, which records orders from an integration platform with the
 * local order code, the external order code, the local status and the date. The external code is
 * numeric in one column and text in another. Association properties attach the local order, its
 * other issued notes, its invoices and its e-commerce shipment record, all joined on
 * CodigoPedidoEmpresarial; these are navigation members, not columns.
 */
using System;
using LinqToDB.Mapping;
using AssociationAttribute = LinqToDB.Compat.AssociationAttribute;
using Mivorio.Empresarial.BD.Enumeradores;
using System.Collections.Generic;

namespace Mivorio.Empresarial.BD.Tabelas.MercosMobile
{
    [Table("TBL_PEDIDO_BAIXADOS_MERCOS")]
    public class PedidoBaixadoMercos
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true,SkipOnInsert = true)]
        public long Codigo { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_PEDIDO_EMPRESARIAL")]
        public int CodigoPedidoEmpresarial { get; set; }

        [Column(Name = "CD_PEDIDO_MERCOS")]
        public long CodigoPedidoMercos { get; set; }

        [Column(Name = "CD_PEDIDO_PLUGGTO")]
        public string CodigoPedidoPluggTo { get; set; }

        [Column(Name = "CD_STATUS_EMPRESARIAL")]
        public int CodigoStatusEmpresarial { get; set; }

        [Column(Name = "DT_BAIXA")]
        public DateTime DataBaixa { get; set; }

        /// <summary>
        /// Nullable enum, so a row with no platform recorded reads as null.
        /// </summary>
        [Column(Name = "NR_PLATAFORMA_INTEGRACAO")]
        public ETipoPlataformaIntegracao? NumeroPlataformaIntegracao { get; set; }

        /// <summary>
        /// The alias at the top selects LinqToDB.Compat's AssociationAttribute, so [Association]
        /// here uses that type even though LinqToDB.Mapping is also imported.
        /// </summary>
        [Association(ThisKey = "CodigoPedidoEmpresarial",OtherKey = "Codigo")]
        public Tabelas.Pedido AssociationPedido { get; set; }

        /// <summary>
        /// OneToMany here and for NotaFiscal, so both come back as lists matched on CodigoPedido;
        /// the shipment below is OneToOne and maps to a single object.
        /// </summary>
        [Association(ThisKey = "CodigoPedidoEmpresarial",OtherKey = "CodigoPedido",Relationship = Relationship.OneToMany)]
        public List<Tabelas.OutrasNotasEmitidas> AssociationOutrasNotas { get; set; }

        [Association(ThisKey = "CodigoPedidoEmpresarial",OtherKey = "CodigoPedido",Relationship = Relationship.OneToMany)]
        public List<Tabelas.NotaFiscal> AssociationNotaFiscal { get; set; }

        [Association(ThisKey = "CodigoPedidoEmpresarial",OtherKey = "CodigoPedido",Relationship = Relationship.OneToOne)]
        public Faturamento.Pedidos.PedidoEcommerceEnvio AssociationPedidoEcommerceEnvio { get; set; }
    }
}
