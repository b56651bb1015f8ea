/*
 * Maps one installment of a payable title from TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS, with its
 * due date, amount, cash register and reference codes. Each row is keyed by CD_ID, while
 * CD_LANCAMENTO and NR_PARCELA place it under its title.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Finaceiro
{
    [LinqToDB.Mapping.Table(Name = "TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS")]
    public class TituloPagarParcela
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }
        [Column(Name = "NR_PARCELA")]
        public int Numero { get; set; }
        [Column(Name = "DT_VENCIMENTO")]
        public System.DateTime DataVencimento { get; set; }
        [Column(Name = "VL_PARCELA")]
        public decimal ValorParcela { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuarioCadastrou { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizo { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public System.DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public System.DateTime DataAtualizacao { get; set; }
        [Column(Name = "DS_CODIGO_RECEITA")]
        public string DescricaoCodigoReceita { get; set; }
        /// <summary>
        /// DS_BORDERO is exposed as CodigoReferencia, so queries written against the property must
        /// use that name.
        /// </summary>
        [Column(Name = "DS_BORDERO")]
        public string CodigoReferencia { get; set; }
        [Column(Name = "CD_CAIXA")]
        public int? CodigoCaixa { get; set; }
        [Column(Name = "CD_LACRE_CONECTIVIDADE")]
        public string CodigoLacreConectividade { get; set; }
        /// <summary>
        /// CD_DV maps to the companion property of CD_LACRE_CONECTIVIDADE. Both are strings, so any
        /// leading zeros are kept.
        /// </summary>
        [Column(Name = "CD_DV")]
        public string CodigoLacreConectividadeDV { get; set; }





    }
}
