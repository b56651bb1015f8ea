/*
 * Maps a card-payment row of TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO_CARTAO through LINQ to SQL
 * attributes and implements IPagamentoCartao. Member for member, it has the same properties as the
 * unmapped PagamentoCartao, so one payment's data can be held in either type. Every property
 * except the last is bound to exactly one column.
 */
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Financeiro.Cadastros;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using Mivorio.Mapper.Anotacoes.Base;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro.Cartoes
{
    [Table(Name = "TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO_CARTAO")]
    public class PagamentoCartaoOutrasNotas : IPagamentoCartao
    {
        [Column(Name = "CD_CODIGO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_PAGAMENTO")]
        public int CodigoPagamento { get; set; }

        /// <summary>
        /// A nullable enum column, so a NULL in the row loads as null rather than as the enum's
        /// zero value.
        /// </summary>
        [Column(Name = "NR_TIPO_PAGAMENTO_CARTAO")]
        public TipoPagamentoCartao? TipoPagamentoCartao { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// Spelled CodigoUsuarioAtualizo here and in PagamentoCartao, unlike CodigoUsuarioAtualizou
        /// in the other entities. Keep both spellings the same when renaming.
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizo { get; set; }

        [Column(Name = "DS_NSU")]
        public string Nsu { get; set; }

        [Column(Name = "DS_NSU_HOST")]
        public string NsuHost { get; set; }

        [Column(Name = "DS_RECIBO_OPERADORA")]
        public string ReciboOperadora { get; set; }

        [Column(Name = "DS_BANDEIRA")]
        public string Bandeira { get; set; }

        [Column(Name = "DS_NOME")]
        public string Nome { get; set; }

        [Column(Name = "DS_NUMERO_CARTAO")]
        public string NumeroCartao { get; set; }

        /// <summary>
        /// Nullable, so NULL stays distinct from zero installments.
        /// </summary>
        [Column(Name = "NR_PARCELAS")]
        public int? NumeroParcelas { get; set; }

        /// <summary>
        /// Nullable, so a row with no cancellation date loads as null.
        /// </summary>
        [Column(Name = "DT_CANCELAMENTO")]
        public DateTime? DataCancelamento { get; set; }

        /// <summary>
        /// Unlike TipoPagamentoCartao, this enum is not nullable, so it always holds a value.
        /// </summary>
        [Column(Name = "NR_TIPO_CARTAO")]
        public TipoCartao TipoCartao { get; set; }

        /// <summary>
        /// Marked to be ignored by the Mivorio mapper, and it has no Column attribute, so it is
        /// never read from or written to the table.
        /// </summary>
        [Campo(Ignorar = true)]
        public string CodigoIdPagamentoStone { get; set; }
    }
}
