/*
 * Maps TBL_FORMA_PAGAMENTO_INTEGRACOES_API rows, which tie a company, branch and payment-form code
 * to an optional code held by an external API, along with a deletion flag and an integration
 * timestamp.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Finaceiro.Cadastros
{
    [LinqToDB.Mapping.Table(Name = "TBL_FORMA_PAGAMENTO_INTEGRACOES_API")]
    public class FormaPagamentoIntegracaoApi
    {
        /// <summary>
        /// SkipOnInsert leaves CD_ID out of LinqToDB inserts, so the database must generate it.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public long CodigoId { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO_API")]
        public long? CodigoFormaPagamentoApi { get; set; }

        [Column(Name = "X_EXCLUIDO")]
        public bool Excluido { get; set; }

        [Column(Name = "DT_INTEGRACAO")]
        public DateTime DataIntegracao { get; set; }
    }
}
