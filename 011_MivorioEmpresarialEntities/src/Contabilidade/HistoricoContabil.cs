/*
 * Maps TBL_CONTABIL_HISTORICO through LINQ to SQL. Each row is an accounting history text keyed by
 * CD_HISTORICO, with audit fields and four flags about invoice complements, showing NFS-e numbers
 * and complement observations.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Contabilidade
{
    [Table(Name = "TBL_CONTABIL_HISTORICO")]
    public class HistoricoContabil
    {
        [Column(Name = "CD_HISTORICO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        
        [Column(Name = "DS_HISTORICO")]
        public string Descricao { get; set; }

        /// <summary>
        /// The creating-user property is named CodigoUsuarioCadastrou here but maps to the same
        /// CD_USUARIO column used on the other entities.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuarioCadastrou { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizo { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Declared with System.Boolean, the same type as bool, so these four flags map like the
        /// other bool columns.
        /// </summary>
        [Column(Name = "X_COMPLEMENTO_NOTA_FISCAL")]
        public Boolean ComplementoNotaFiscal { get; set; }

        [Column(Name = "X_EXIBIR_NUMERO_NFSE")]
        public Boolean ExibirNumeroNfse { get; set; }

        [Column(Name = "X_USAR_OBSERVACAO_COMPLEMENTO_LANCAMENTO_DIARIO")]
        public Boolean UsarObservacaoComplementoLancamentoDiario { get; set; }

        [Column(Name = "X_USAR_OBSERVACOES_COMPLEMENTO")]
        public Boolean UsarObservacaoComplemento { get; set; }
    }
}
