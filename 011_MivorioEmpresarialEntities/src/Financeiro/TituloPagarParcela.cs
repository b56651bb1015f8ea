/*
 * Maps one installment of a payable title to TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS and carries
 * storage only. Installments are grouped under a title by CodigoLancamento and numbered by Numero.
 * Nothing here checks that their ValorParcela values add up to the title's Valor.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    [Table(Name = "TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS")]
    public class TituloPagarParcela : IEntidadeBase
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }
        [Column(Name = "NR_PARCELA")]
        public int Numero { get; set; }
        [Column(Name = "DT_VENCIMENTO")]
        public DateTime DataVencimento { get; set; }
        [Column(Name = "VL_PARCELA")]
        public decimal ValorParcela { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        [Column(Name = "DS_CODIGO_RECEITA")]
        public string DescricaoCodigoReceita { get; set; }
        /// <summary>
        /// These property names differ from their columns: CodigoReferencia stores DS_BORDERO and
        /// CodigoLacreConectividadeDV stores CD_DV. Queries written against column names must use
        /// these properties.
        /// </summary>
        [Column(Name = "DS_BORDERO")]
        public string CodigoReferencia { get; set; }
        [Column(Name = "CD_CAIXA")]
        public int? CodigoCaixa { get; set; }
        [Column(Name = "CD_LACRE_CONECTIVIDADE")]
        public string CodigoLacreConectividade { get; set; }
        [Column(Name = "CD_DV")]
        public string CodigoLacreConectividadeDV { get; set; }
    }
}
