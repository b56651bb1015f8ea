/*
 * Maps one item line of TBL_NOTAS_EMITIDAS_ITENS and implements IItemEstoqueLancamento, so the
 * line fits where that interface is expected, such as OrdemServico.Itens. Every property has a
 * Column attribute, so all of them are read and written through LINQ to SQL. They cover material,
 * lot and almoxarifado codes, original and converted quantities and unit values, totals, freight,
 * insurance, discounts, rates with their values, and fiscal codes.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.OutrasNotas
{
    [Table(Name = "TBL_NOTAS_EMITIDAS_ITENS")]
    public class OutrasNotasItem : IEntidadeBase, IItemEstoqueLancamento
    {
        /// <summary>
        /// CD_ID is the row key, and CodigoItem below is a separate column that is not part of the
        /// key.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        /// <summary>
        /// CodigoLancamento reads CD_NOTA, the same column OutrasNotasServico maps to
        /// CodigoOrcamento, so the items and services of one note share that code.
        /// </summary>
        [Column(Name = "CD_NOTA")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// CodigoMaterial is a long, while the other codes in this entity are int.
        /// </summary>
        [Column(Name = "CD_MATERIAL")]
        public long CodigoMaterial { get; set; }

        /// <summary>
        /// CodigoLote is nullable, like CodigoAlmoxarifado and UnidadeConversao, so a missing lot
        /// reads as null rather than zero.
        /// </summary>
        [Column(Name = "CD_LOTE")]
        public int? CodigoLote { get; set; }

        [Column(Name = "CD_ALMOXARIFADO")]
        public int? CodigoAlmoxarifado { get; set; }

        [Column(Name = "NR_QUANTIDADE")]
        public decimal Quantidade { get; set; }

        /// <summary>
        /// CodigoVendedor is non-nullable here, unlike OrdemServico.CodigoVendedor.
        /// </summary>
        [Column(Name = "CD_VENDEDOR")]
        public int CodigoVendedor { get; set; }

        [Column(Name = "CD_CME")]
        public int CodigoCme { get; set; }

        [Column(Name = "DS_MATERIAL")]
        public string Material { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public string Unidade { get; set; }

        [Column(Name = "DS_CME")]
        public string Cme { get; set; }

        [Column(Name = "DS_INFO_ADICIONAL_NFE")]
        public string InformacaoAdicionalNfe { get; set; }

        [Column(Name = "AL_FUNRURAL")]
        public decimal AliquotaFunrual { get; set; }

        [Column(Name = "AL_ROYALTIE")]
        public decimal AliquotaRoyaltie { get; set; }

        [Column(Name = "AL_SENAR")]
        public decimal AliquotaSenar { get; set; }

        [Column(Name = "VL_UNITARIO")]
        public decimal ValorUnitario { get; set; }

        [Column(Name = "VL_TOTAL")]
        public decimal ValorTotal { get; set; }

        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }

        [Column(Name = "VL_SEGURO")]
        public decimal ValorSeguro { get; set; }

        [Column(Name = "VL_OUTRAS")]
        public decimal ValorOutras { get; set; }

        [Column(Name = "VL_ROYALTIE")]
        public decimal ValorRoyaltie { get; set; }

        [Column(Name = "VL_SENAR")]
        public decimal ValorSenar { get; set; }

        /// <summary>
        /// QuantidadeConvertida and ValorUnitarioConvertido are stored next to Quantidade and
        /// ValorUnitario, and this class derives neither pair from the other or from
        /// UnidadeConversao.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE_CONVERTIDA")]
        public decimal QuantidadeConvertida { get; set; }

        [Column(Name = "VL_UNITARIO_CONVERTIDO")]
        public decimal ValorUnitarioConvertido { get; set; }

        [Column(Name = "CD_UNIDADE_CONVERSAO")]
        public int? UnidadeConversao { get; set; }

        [Column(Name = "VL_DESCONTO_RATEADO")]
        public decimal ValorDescontoRateado { get; set; }

        [Column(Name = "VL_DESCONTO_ITEM")]
        public decimal ValorDescontoItem { get; set; }

        [Column(Name = "VL_CUSTO_OPERACAO")]
        public decimal ValorCustoOperacional { get; set; }

        /// <summary>
        /// The CFOP and IBS/CBS codes are kept as strings, so they are stored and compared as text
        /// rather than as numbers.
        /// </summary>
        [Column(Name = "DS_CFOP")]
        public string DescricaoCfop { get; set; }

        [Column(Name = "CD_CST_IBS_CBS")]
        public string CodigoCstIbsCbs { get; set; }

        [Column(Name = "CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS")]
        public string CodigoClassificacaoTributariaIbsCbs { get; set; }
    }
}
