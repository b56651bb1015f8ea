/*
 * Maps one row of TBL_COMPRAS_NOTAFISCAL_ENTRADA_RETIDO for LinqToDB, holding the withheld taxes
 * of an entry invoice item. For each of INSS, ISSQN, IRRF, PIS, COFINS and CSLL there is a
 * calculation base, a rate, an amount and a payment date. IRRF, PIS, COFINS and CSLL also carry an
 * optional withholding code and variation. The class has no logic, so any reading, writing or
 * calculation happens in the callers.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_COMPRAS_NOTAFISCAL_ENTRADA_RETIDO")]
    public class NotaCompraItensRetido : TabelaBase
    {
        /// <summary>
        /// The key spans CD_ENTRADA, CD_ITEM and CD_NATUREZA, so one item of one entry can have a
        /// separate row for each CD_NATUREZA value. Unlike NotaCompraParcela, no PrimaryKeyOrder is
        /// set.
        /// </summary>
        [Column(Name = "CD_ENTRADA", IsPrimaryKey = true)]
        public Int32 CodigoEntrada { get; set; }

        [Column(Name = "CD_ITEM", IsPrimaryKey = true)]
        public Int32 Codigo { get; set; }

        [Column(Name = "CD_NATUREZA", IsPrimaryKey = true)]
        public Int32 CodigoNatureza { get; set; }

        /// <summary>
        /// The base, rate and amount of each tax are stored exactly as assigned. Nothing here
        /// checks that an amount equals its base times its rate, and an unassigned decimal is saved
        /// as 0.
        /// </summary>
        [Column(Name = "VL_BASE_CALCULO_INSS")]
        public Decimal ValorBaseCalculoInss { get; set; }

        [Column(Name = "AL_INSS")]
        public Decimal AliquotaInss { get; set; }

        [Column(Name = "VL_INSS")]
        public Decimal ValorInss { get; set; }

        [Column(Name = "VL_CONTABIL")]
        public Decimal ValorContabil { get; set; }

        [Column(Name = "VL_BASE_CALCULO_ISSQN")]
        public Decimal ValorBaseCalculoIssQn { get; set; }

        [Column(Name = "AL_ISSQN")]
        public Decimal AliquotaIssQn { get; set; }

        [Column(Name = "VL_ISSQN")]
        public Decimal ValorIssQn { get; set; }

        [Column(Name = "VL_BASE_CALCULO_IRRF")]
        public Decimal ValorBaseCalculoIrrf { get; set; }

        [Column(Name = "AL_IRRF")]
        public Decimal AliquotaIrrf { get; set; }

        [Column(Name = "VL_IRRF")]
        public Decimal ValorIrrf { get; set; }

        /// <summary>
        /// This total is a column of its own and is not computed from ValorPis, ValorCofins and
        /// ValorCsll, so callers must keep it consistent with them.
        /// </summary>
        [Column(Name = "VL_TOTAL_PIS_COFINS_CSSL")]
        public Decimal ValorTotalPisCofinsCssl { get; set; }

        [Column(Name = "NR_FINALIDADE_RETENCAO")]
        public Int32 NumeroFinalidadeRetencao { get; set; }

        [Column(Name = "VL_BASE_CALCULO_PIS")]
        public Decimal ValorBaseCalculoPis { get; set; }

        [Column(Name = "AL_PIS")]
        public Decimal AliquotaPis { get; set; }

        [Column(Name = "VL_PIS")]
        public Decimal ValorPis { get; set; }

        [Column(Name = "VL_BASE_CALCULO_COFINS")]
        public Decimal ValorBaseCalculoCofins { get; set; }

        [Column(Name = "AL_COFINS")]
        public Decimal AliquotaCofins { get; set; }

        [Column(Name = "VL_COFINS")]
        public Decimal ValorCofins { get; set; }

        [Column(Name = "VL_BASE_CALCULO_CSLL")]
        public Decimal ValorBaseCalculoCsll { get; set; }

        [Column(Name = "AL_CSLL")]
        public Decimal AliquotaCsll { get; set; }

        [Column(Name = "VL_CSLL")]
        public Decimal ValorCsll { get; set; }

        /// <summary>
        /// The nullable code and variation properties map NULL columns to null rather than 0, which
        /// keeps "not informed" distinct from zero.
        /// </summary>
        [Column(Name = "CD_IMPOSTO_RETIDO_IRRF")]
        public Int32? CodigoImpostoRetidoIRRF { get; set; }

        [Column(Name = "NR_VARIACAO_IRRF")]
        public Decimal? ValorVariacaoIRRF { get; set; }

        [Column(Name = "CD_IMPOSTO_RETIDO_PIS")]
        public Int32? CodigoImpostoRetidoPIS { get; set; }

        [Column(Name = "NR_VARIACAO_PIS")]
        public Decimal? ValorVariacaoPIS { get; set; }

        [Column(Name = "CD_IMPOSTO_RETIDO_COFINS")]
        public Int32? CodigoImpostoRetidoCofins { get; set; }

        [Column(Name = "NR_VARIACAO_COFINS")]
        public Decimal? ValorVariacaoCofins { get; set; }

        [Column(Name = "CD_IMPOSTO_RETIDO_CSLL")]
        public Int32? CodigoImpostoRetidoCSLL { get; set; }

        [Column(Name = "NR_VARIACAO_CSLL")]
        public Decimal? ValorVariacaoCSLL { get; set; }

        /// <summary>
        /// The payment dates are non-nullable. An unassigned date holds DateTime.MinValue and is
        /// written as that value.
        /// </summary>
        [Column(Name = "DT_PAGAMENTO_INSS")]
        public DateTime DataPagamentoInss { get; set; }

        [Column(Name = "DT_PAGAMENTO_ISSQN")]
        public DateTime DataPagamentoIssqn { get; set; }

        [Column(Name = "DT_PAGAMENTO_IRRF")]
        public DateTime DataPagamentoIrrf { get; set; }

        [Column(Name = "DT_PAGAMENTO_PIS")]
        public DateTime DataPagamentoPis { get; set; }

        [Column(Name = "DT_PAGAMENTO_COFINS")]
        public DateTime DataPagamentoCofins { get; set; }

        [Column(Name = "DT_PAGAMENTO_CSLL")]
        public DateTime DataPagamentoCsll { get; set; }
    }
}
