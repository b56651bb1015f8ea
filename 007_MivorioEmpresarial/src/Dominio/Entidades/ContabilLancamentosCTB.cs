/*
 * Maps each row of TBL_CONTABIL_LANCAMENTOS_CTB for LINQ to SQL, with a debit account, a credit
 * account, an amount and a date on each row. No member is a version column, so every mapped column
 * is checked against its loaded value when an update is submitted.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_CONTABIL_LANCAMENTOS_CTB")]
    public class ContabilLancamentosCTB
    {
        /// <summary>
        /// cdLancamento is not the key, so several rows can share one value while LINQ to SQL still
        /// tracks them as distinct objects by cdId.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO")]
        public int cdLancamento { get; set; }

        [Column(Name = "CD_ORIGEM")]
        public int cdOrigem { get; set; }

        [Column(Name = "NR_PARCELA")]
        public int nrParcela { get; set; }

        [Column(Name = "CD_ITEM_PARCELA")]
        public int cdItemParcela { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int cdEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int cdFilial { get; set; }

        /// <summary>
        /// Both account codes are nullable, so a row can name only a debit account or only a credit
        /// account, and a NULL loads as null.
        /// </summary>
        [Column(Name = "CD_CONTA_DEBITO")]
        public int? cdContaDebito { get; set; }

        [Column(Name = "CD_CONTA_CREDITO")]
        public int? cdContaCredito { get; set; }

        [Column(Name = "CD_HISTORICO")]
        public int? cdHistorico { get; set; }

        [Column(Name = "DT_LANCAMENTO")]
        public DateTime dtLancamento { get; set; }

        [Column(Name = "DS_COMPLEMENTO")]
        public string dsComplemento { get; set; }

        [Column(Name = "NR_DOCUMENTO")]
        public string nrDocumento { get; set; }

        [Column(Name = "VL_LANCAMENTO")]
        public decimal vlLancamento { get; set; }

        [Column(Name = "DS_TEXTO")]
        public string dsTexto { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int? cdUsuario { get; set; }

        [Column(Name = "CD_CHAVE")]
        public int? cdChave { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        /// <summary>
        /// This is the identity used for change tracking. IsDbGenerated is not set, so the insert
        /// sends this property's value and reads nothing back.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int cdId { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int? cdEntidade { get; set; }

        [Column(Name = "NR_PARCELAS")]
        public int nrParcelas { get; set; }

        [Column(Name = "DS_REFERENTE")]
        public string dsReferente { get; set; }
    }
}
