/*
 * Maps one row of TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS through LinqToDB attributes, with its own
 * primary key Codigo (CD_ID) and the TabelaBase audit columns. CodigoLancamento, NumeroParcela and
 * CodigoItem are plain columns. No association to TituloReceber is declared, so relating these
 * rows to it takes an explicit join.
 */
using System;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [LinqToDB.Mapping.Table(Name = "TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS")]
    public class TituloReceberBaixa : TabelaBase
    {
        [LinqToDB.Mapping.Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_TABELA_CONTABIL")]
        public int? CodigoTabelaContabil { get; set; }
        [LinqToDB.Mapping.Column(Name = "NR_PARCELA")]
        public int NumeroParcela { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        /// <summary>
        /// CodigoHistorico is non-nullable here, unlike the int? of the same column in
        /// TituloReceber, so a new object holds 0 until it is set.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_HISTORICO")]
        public int CodigoHistorico { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CORRENTE")]
        public int CodigoContaCorrente { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_ORIGEM_DADOS")]
        public int CodigoOrigemDados { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_BAIXADO_RETORNO_BOLETO")]
        public bool BaixadoRetornoBoleto { get; set; }
        [LinqToDB.Mapping.Column(Name = "DT_PAGAMENTO")]
        public DateTime DataPagamento { get; set; }
        /// <summary>
        /// The amounts are separate decimal columns; this class computes no total from
        /// ValorPagamento, ValorJuros, ValorDesconto and ValorMulta.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "VL_PAGAMENTO")]
        public decimal ValorPagamento { get; set; }
        [LinqToDB.Mapping.Column(Name = "VL_JURO")]
        public decimal ValorJuros { get; set; }
        [LinqToDB.Mapping.Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }
        /// <summary>
        /// CodigoMoeda is also a plain int here, whereas TituloReceber maps CD_MOEDA as int?, so
        /// only there can it be null.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_MOEDA")]
        public int CodigoMoeda { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CONTABIL")]
        public int? CodigoContaContabil { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_CAIXA")]
        public int? CodigoCaixa { get; set; }
        [LinqToDB.Mapping.Column(Name = "VL_MULTA")]
        public decimal ValorMulta { get; set; }
    }
}
