/*
 * Maps a row of TBL_PDV_FORMAS_PAGAMENTO_MULTIPLAS, one card payment record keyed by CD_ID, and
 * implements IPagamentoCartao. Properties with a Column attribute are tied to table columns.
 * Properties marked Campo(Ignorar = true) carry no column name and only hold values in memory.
 */
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Financeiro.Cartoes;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.PDV
{
    [Table(Name = "TBL_PDV_FORMAS_PAGAMENTO_MULTIPLAS")]
    public class PagamentoCartaoPdv : IPagamentoCartao
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// The property and column names differ: CodigoPagamento is filled from CD_PDV.
        /// </summary>
        [Column(Name = "CD_PDV")]
        public int CodigoPagamento { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        [Column(Name = "VL_PAGAMENTO")]
        public decimal ValorPagamento { get; set; }

        /// <summary>
        /// This is a nullable enum, so a row with no CD_TIPO_PAGAMENTO value maps to null instead
        /// of the enum's default member.
        /// </summary>
        [Column(Name = "CD_TIPO_PAGAMENTO")]
        public TipoPagamentoCartao? TipoPagamentoCartao { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public int CodigoUsuario { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public int CodigoUsuarioAtualizo { get; set; }

        [Column(Name = "DS_NSU")]
        public string Nsu { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public string NsuHost { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public string ReciboOperadora { get; set; }

        [Column(Name="DS_BANDEIRA_MFE")]
        public string Bandeira { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public string Nome { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public string NumeroCartao { get; set; }

        /// <summary>
        /// This is nullable, and null means no DT_CANCELAMENTO_TEF value is stored for this
        /// payment.
        /// </summary>
        [Column(Name = "DT_CANCELAMENTO_TEF")]
        public DateTime? DataCancelamento { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public TipoCartao TipoCartao { get; set; }

        [Column(Name = "CD_ID_PAGAMENTO_STONE")]
        public string CodigoIdPagamentoStone { get; set; }

        [Column(Name="VL_TROCO")]
        public decimal ValorTroco { get; set; }

        [Column(Name ="CD_ENTIDADE_PDV_FORMAS_PAGAMENTO_MULTIPLAS")]
        public int CodigoEntidadePdvFormasPagamentoMultiplas { get; set; }

        [Column(Name = "X_CONFIRMADO_TEF")]
        public bool ConfirmadoTef { get; set; }

        /// <summary>
        /// Set to the clock time when the object is constructed. It has no Column attribute, so
        /// LINQ to SQL does not map it from the row.
        /// </summary>
        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public DateTime DataCadastro { get; set; } = DateTime.Now;

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public DateTime DataAtualizacao { get; set; } = DateTime.Now;

        /// <summary>
        /// Defaults to 0 rather than null on a new object, so null appears only when it is assigned
        /// or read from a null column.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE_PARCELAS")]
        public int? NumeroParcelas { get; set; } = 0;
    }
}
