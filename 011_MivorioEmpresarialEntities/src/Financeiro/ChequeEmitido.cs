/*
 * Maps TBL_FINANCEIRO_CHEQUES_EMITIDOS through LINQ to SQL, keyed by CD_LANCAMENTO, and also
 * implements IEntidadeBase, ILancamentoBase and IMovimentacao. Its columns match ChequeRecebido
 * except that it has no CD_CLIENTE.
 */
using Mivorio.Empresarial.Entities.Faturamento;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    [Table(Name = "TBL_FINANCEIRO_CHEQUES_EMITIDOS")]
    public class ChequeEmitido : IEntidadeBase, ILancamentoBase, IMovimentacao
    {
        #region Propriedades
        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
        public Int32 Codigo { get; set; }

        /// <summary>
        /// DataEmissao is the only nullable date, so a row may lack it, while the two audit dates
        /// are non-nullable DateTime values.
        /// </summary>
        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public Int32 CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public Int32 CodigoFilial { get; set; }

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
