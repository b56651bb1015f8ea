/*
 * Maps an accounting ledger entry: its origin, optional history code, entity, instalment, company
 * and branch, date, document, amount and the credit and debit accounts, plus audit columns for the
 * creating and updating users. Codigo is the database-supplied key. CodigoLancamento is an
 * ordinary column that this mapping does not treat as unique. The type also implements Ifiltros.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Enumeradores;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using System;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_CONTABIL_LANCAMENTOS_CTB")]
    public class LancamentoContabil : Ifiltros
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        /// <summary>
        /// Read and written through the OrigemContabilizacao enum type, so the column's stored
        /// values must match that enum.
        /// </summary>
        [Column(Name = "CD_ORIGEM")]
        public OrigemContabilizacao Origem { get; set; }

        [Column(Name ="CD_HISTORICO")]
        public int? CodigoHistorico { get; set; }

        [Column(Name = "DS_COMPLEMENTO")]
        public string Complemento { get; set; }

        [Column(Name ="CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        [Column(Name ="NR_PARCELA")]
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

        [Column(Name = "VL_LANCAMENTO")]
        public decimal Valor { get; set; }

        /// <summary>
        /// Both accounts are nullable, so an entry may leave its credit side, its debit side or
        /// both as NULL.
        /// </summary>
        [Column(Name = "CD_CONTA_CREDITO")]
        public int? CodigoContaCredito { get; set; }

        [Column(Name = "CD_CONTA_DEBITO")]
        public int? CodigoContaDebito { get; set; }

        [Column(Name ="CD_USUARIO")]
        public int CodigoUsuarioCadastrou { get; set; }

        [Column(Name ="CD_USUARIOAT")]
        public int CodigoUsuarioAtualizo { get; set; }

        /// <summary>
        /// DT_CADASTRO is nullable here, while DT_ATUALIZACAO below is not, so only the
        /// registration date can come back as null.
        /// </summary>
        [Column(Name ="DT_CADASTRO")]
        public DateTime? DataEmissao { get; set; }

        [Column(Name ="DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name ="DS_TEXTO")]
        public string Texto { get; set; }

        [Column(Name ="NR_PARCELAS")]
        public int NumeroParcelas { get; set; }

        /// <summary>
        /// Carries no Column attribute, so under the Table attribute's default LinqToDB neither
        /// loads nor saves it. It only holds what the calling code sets.
        /// </summary>
        public string CodigoSerieNota { get; set; }
    }
}
