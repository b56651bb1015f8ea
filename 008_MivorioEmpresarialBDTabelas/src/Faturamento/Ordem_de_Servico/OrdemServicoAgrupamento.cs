/*
 * Maps rows of TMP_ORDEM_SERVICO_AGRUPAMENTO, each a service order summary with codes and matching
 * descriptions for client, portfolio, payment form, seller and equipment, along with the order's
 * value breakdown and an X_AGRUPAR selection flag. No column is declared as primary key, so rows
 * can only be told apart by query filters, for example on CD_ORDEM and CD_USUARIO.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Ordem_de_Servico
{
  /// <summary>
  /// The positional argument sets the table name and has the same effect as the Name = form used in
  /// the other mappings.
  /// </summary>
  [Table("TMP_ORDEM_SERVICO_AGRUPAMENTO")]
    public class OrdemServicoAgrupamento
    {
        [Column(Name = "CD_ID")]
        public int Codigo { get; set; }

        [Column(Name = "CD_ORDEM")]
        public int CodigoOrdem { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// This property is nullable, so a NULL company code round-trips as null. The other int?
        /// codes below behave the same way, while the plain int codes always carry a number.
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public int? CodigoEmpresa { get; set; }

        /// <summary>
        /// NotNull explicitly sets CanBeNull to false for CD_USUARIO in the mapping.
        /// </summary>
        [Column(Name = "CD_USUARIO"), NotNull]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_CLIENTE")]
        public int CodigoCliente { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        [Column(Name = "CD_VENDEDOR")]
        public int? CodigoVendedor { get; set; }

        [Column(Name = "CD_EQUIPAMENTO")]
        public int? CodigoEquipagmaneto { get; set; }

        [Column(Name = "DS_EQUIPAMENTO")]
        public string DescricaoEquipagamento { get; set; }

        [Column(Name = "DS_CLIENTE")]
        public string DescricaoCliente { get; set; }

        [Column(Name = "DS_CARTEIRA")]
        public string DescricaoCarteira { get; set; }

        [Column(Name = "DS_FORMA_PAGAMENTO")]
        public string DescricaoFormaPagamento { get; set; }

        [Column(Name = "DS_VENDEDOR")]
        public string DescricaoVendedor { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public DateTime DataEmissao { get; set; }

        [Column(Name = "X_AGRUPAR")]
        public bool Agrupar { get; set; }

        /// <summary>
        /// VL_TOTAL is stored apart from the discount, item discount, service and product value
        /// columns, and nothing in this mapping derives one of them from the others.
        /// </summary>
        [Column(Name = "VL_TOTAL")]
        public decimal ValorTotal { get; set; }

        [Column(Name = "CD_ORDEM_AGRUPADA")]
        public int? CodigooOrdemAgrupada { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        [Column(Name = "VL_DESCONTO_ITEM")]
        public decimal ValorDescontoItem { get; set; }

        [Column(Name = "VL_SERVICOS")]
        public decimal ValorServicos { get; set; }

        [Column(Name = "VL_PRODUTOS")]
        public decimal ValorProdutos { get; set; }

        [Column(Name = "DS_STATUS")]
        public string DescricaoStatus { get; set; }

        [Column(Name = "DS_STATUS_SITUACAO")]
        public string DescricaoStatusSituacao { get; set; }

        [Column(Name = "CD_VENDEDOR_INDICADOR")]
        public int? CodigoVendedorIndicador { get; set; }

        [Column(Name = "CD_ALMOXARIFADO")]
        public int CodigoAlmoxarifado { get; set; }

        [Column(Name = "CD_TIPO_ATENDIMENTO")]
        public int CodigoTipoAtendimento { get; set; }
    }
}
