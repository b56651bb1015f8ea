/*
 * Maps each installment row of TBL_NOTAS_EMITIDAS_PARCELAS for LINQ to SQL. It holds the
 * installment number, due date and value, plus the users and dates of creation and last update.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_NOTAS_EMITIDAS_PARCELAS")]
    public class NotasEmitidasParcelas
    {
        [Column(Name = "CD_ID")]
        public int cdId { get; set; }

        [Column(Name = "CD_NOTA")]
        public int cdNota { get; set; }

        [Column(Name = "NR_PARCELA")]
        public int nrParcela { get; set; }

        [Column(Name = "DT_VENCIMENTO")]
        public DateTime dtVencimento { get; set; }

        /// <summary>
        /// The value is a decimal, so amounts keep exact base-10 cents when they are read and
        /// written.
        /// </summary>
        [Column(Name = "VL_PARCELA")]
        public decimal vlParcela { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }

        [Column(Name = "CD_USUARIO_AT")]
        public int cdUsuarioAt { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        /// <summary>
        /// These two text columns use PascalCase property names, unlike the others; the Column
        /// attribute carries the mapping, so the name style does not affect loading.
        /// </summary>
        [Column(Name = "DS_PARCELA_EXTENSO")]
        public string DescricaoParcelaExtenso { get; set; }

        [Column(Name = "DS_INTERVALOS_VENCIMENTOS")]
        public string DescricaoIntervalosVencimentos { get; set; }
    }
}
