/*
 * Maps one accounting entry in TBL_CONTABIL_LANCAMENTOS_CTB through LINQ to SQL. An entry holds
 * its origin, a history code and complement, a source entity and installment, company and branch,
 * date, document, amount, and debit and credit accounts. It also carries the audit fields found on
 * the other IEntidadeBase types.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Contabilidade
{
    [Table(Name = "TBL_CONTABIL_LANCAMENTOS_CTB")]
    public class LancamentoContabil : IEntidadeBase
    {
        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        /// <summary>
        /// The origin is an OrigemContabilizacao enum from the Financeiro namespace, converted from
        /// the CD_ORIGEM value on load.
        /// </summary>
        [Column(Name = "CD_ORIGEM")]
        public Financeiro.Enumeradores.OrigemContabilizacao Origem { get; set; }

        /// <summary>
        /// Uses the same CD_HISTORICO column name that HistoricoContabil uses for its key.
        /// </summary>
        [Column(Name = "CD_HISTORICO")]
        public int CodigoHistorico { get; set; }

        [Column(Name = "DS_COMPLEMENTO")]
        public string Complemento { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        [Column(Name = "NR_PARCELA")]
        public int NumeroParcela { get; set; }

        [Column(Name = "CD_ITEM_PARCELA")]
        public int CodigoItemParcela { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "DT_LANCAMENTO")]
        public DateTime DataLancamento { get; set; }

        [Column(Name = "NR_DOCUMENTO")]
        public string NumeroDocumento { get; set; }

        [Column(Name = "DS_REFERENTE")]
        public string Referente { get; set; }

        [Column(Name = "X_CONTABILIZACAO_MANUAL")]
        public bool ContabilizacaoManual { get; set; }

        /// <summary>
        /// One amount serves both sides, while the debit and credit accounts are separate nullable
        /// codes, so an entry may name only one of them.
        /// </summary>
        [Column(Name = "VL_LANCAMENTO")]
        public decimal Valor { get; set; }

        [Column(Name = "CD_CONTA_CREDITO")]
        public int? CodigoContaCredito { get; set; }

        [Column(Name = "CD_CONTA_DEBITO")]
        public int? CodigoContaDebito { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
