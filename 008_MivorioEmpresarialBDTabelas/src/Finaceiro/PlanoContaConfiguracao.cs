/*
 * Maps TBL_CONTABIL_PLANO_CONTAS_CONFIGURACAO through LinqToDB, keyed by CodigoEmpresa alone, so
 * the mapping treats each company as having one configuration row. It holds start and end account
 * codes plus a classification string for clients and for suppliers. It does not relate or check
 * these values against each other.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Finaceiro
{
    [Table(Name = "TBL_CONTABIL_PLANO_CONTAS_CONFIGURACAO")]
    public class PlanoContaConfiguracao
    {
        /// <summary>
        /// No SkipOnInsert is set, so the company code written on insert comes from the caller.
        /// </summary>
        [Column(Name = "CD_EMPRESA", IsPrimaryKey = true)]
        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// Start and end codes are plain ints, and nothing in the class requires the start to be at
        /// or below the end.
        /// </summary>
        [Column(Name = "CD_CONTA_CTB_CLIENTE_INICIAL")]
        public int ContaCtbClienteInicial { get; set; }

        [Column(Name = "CD_CONTA_CTB_CLIENTE_FINAL")]
        public int ContaCtbClienteFinal { get; set; }

        [Column(Name = "DS_CLASSIFICACAO_CLIENTE")]
        public string ClassificacaoCliente { get; set; }

        [Column(Name = "DS_CLASSIFICACAO_FORNECEDOR")]
        public string ClassificacaoFornecedor { get; set; }

        [Column(Name = "CD_CONTA_CTB_FORNECEDOR_INICIAL")]
        public int ContaCtbFornecedorInicial { get; set; }

        [Column(Name = "CD_CONTA_CTB_FORNECEDOR_FINAL")]
        public int ContaCtbFornecedorFinal { get; set; }
    }
}
