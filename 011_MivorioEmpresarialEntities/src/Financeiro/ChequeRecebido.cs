/*
 * Maps TBL_FINANCEIRO_CHEQUES_RECEBIDOS through LINQ to SQL with CD_LANCAMENTO as the key, and
 * implements the same three interfaces as ChequeEmitido. The two classes share the same columns
 * apart from CodigoCliente (CD_CLIENTE), which only this class has.
 */
using Mivorio.Empresarial.Entities.Faturamento;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    [Table(Name = "TBL_FINANCEIRO_CHEQUES_RECEBIDOS")]
    public class ChequeRecebido : IEntidadeBase, ILancamentoBase, IMovimentacao
    {
        #region Propriedades

        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
        public Int32 Codigo { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public Int32 CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public Int32 CodigoFilial { get; set; }

        /// <summary>
        /// CodigoCliente is non-nullable, so an unset value is written as 0 rather than NULL.
        /// </summary>
        [Column(Name = "CD_CLIENTE")]
        public Int32 CodigoCliente { get; set; }

        [Column(Name = "CD_USUARIO")]
        public Int32 CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public Int32 CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "VL_CHEQUE")]
        public Decimal Valor { get; set; }
        #endregion
    }
}
