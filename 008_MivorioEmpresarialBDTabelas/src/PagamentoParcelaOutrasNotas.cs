using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    /// <summary>
    /// Essa classe representa a tabela "TBL_NOTAS_EMITIDAS_PARCELAS".
    /// </summary>
    [Table(Name = "TBL_NOTAS_EMITIDAS_PARCELAS")]
    public class PagamentoParcelaOutrasNotas : TabelaBase
    {
        /// <summary>
        /// Not marked as identity, so the caller must set this value before insert.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_PAGAMENTO")]
        public int CodigoPagamento { get; set; }

        /// <summary>
        /// Holds the invoice code from CD_NOTA despite the property name.
        /// </summary>
        [Column(Name = "CD_NOTA")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "NR_PARCELA")]
        public int NumeroParcela { get; set; }

        [Column(Name = "DT_VENCIMENTO")]
        public DateTime DataVencimento { get; set; }

        [Column(Name = "VL_PARCELA")]
        public decimal Valor { get; set; }

        /// <summary>
        /// Stored alongside VL_PARCELA as a second amount for the same instalment.
        /// </summary>
        [Column(Name = "VL_PARCELA_MOEDA")]
        public decimal ValorMoeda { get; set; }

        //db_column O nome da coluna pela qual o campo será mapeado.
        [Column(Name = "CD_CARTEIRA")]
        public int? CodigoCarteira { get; set; }

        //db_column O nome da coluna pela qual o campo será mapeado.
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuarioCadastrou { get; set; }

        //db_column O nome da coluna pela qual o campo será mapeado.
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizo { get; set; }

        //db_column O nome da coluna pela qual o campo será mapeado.
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        //db_column O nome da coluna pela qual o campo será mapeado.
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// A plain string, so null is written when no transaction id is set.
        /// </summary>
        [Column(Name = "DS_ID_TRANSACAO_PAGAMENTO_PARCELA")]
        public String IdTransacaoPagamento { get; set; }
    }
}
