/*
 * Maps one installment of a point-of-sale sale in TBL_PDV_PARCELAS, with its due date, amount and
 * the audit fields of IEntidadeBase.
 */
namespace Mivorio.Empresarial.Entities.PDV
{
    using System;
    using System.Data.Linq.Mapping;

    /// <summary>
    /// Classe de <see cref="PdvParcelas"/>.
    /// </summary>
    [Table(Name = "TBL_PDV_PARCELAS")]
    public class PdvParcelas : IEntidadeBase
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Holds CD_PDV, the key of the owning PdvLancamentoContabil row; several installments can
        /// share it and are told apart by NumeroParcela.
        /// </summary>
        [Column(Name = "CD_PDV")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "NR_PARCELA")]
        public int NumeroParcela { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_VENCIMENTO")]
        public DateTime DataVencimento { get; set; }

        [Column(Name = "VL_PARCELA")]
        public decimal ValorParcela { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
