/*
 * Maps TBL_ORCAMENTOS rows through LinqToDB and implements ILancamentoImpostosCompleto.
 * CD_ORCAMENTO is bound twice, as the integer key and as a string, and neither binding is written
 * on insert or update. OrigemLancamento and Itens exist only in memory, while OrcamentoItens comes
 * through an association on Codigo.
 */
using System;
using System.Collections.Generic;
using LinqToDB.Mapping;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;

namespace Mivorio.Empresarial.BD.Tabelas
{
	[Table(Name = "TBL_ORCAMENTOS")]
    public class Orcamento : TabelaBase, ILancamentoImpostosCompleto
    {
        /// <summary>
        /// Skipped on insert and update, so inserting an Orcamento never sends Codigo; the value
        /// only arrives when the row is read.
        /// </summary>
        [Column("CD_ORCAMENTO" , IsPrimaryKey = true ,SkipOnUpdate = true , SkipOnInsert = true)]
        public Int32 Codigo { get; set; }

        [Column("CD_STATUS")]
        public EStatusLancamento Status { get; set; }

        [Column("CD_EMPRESA")]
        public Int32 CodigoEmpresa { get; set; }

        [Column("CD_ENTIDADE")]
        public Int32 CodigoEntidade { get; set; }

        [Column("CD_FILIAL")]
        public Int32 CodigoFilial { get; set; }

        /// <summary>
        /// Carries no column name and is skipped on fetch, insert and update, so it holds only what
        /// the caller assigns.
        /// </summary>
        [Column(SkipOnUpdate = true , SkipOnInsert = true , SkipOnEntityFetch = true)]
        public OrigemPagamento OrigemLancamento { get; set; }
        
        [Column("DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        /// <summary>
        /// Second binding of CD_ORCAMENTO, read as a string; setting it never changes the stored
        /// row.
        /// </summary>
        [Column("CD_ORCAMENTO" , SkipOnUpdate = true , SkipOnInsert = true )]
        public String NumeroDocumento { get; set; }

        [Column("VL_TOTAL")]
        public Decimal Valor { get; set; }

        [Column("VL_FRETE")]
        public Decimal ValorFrete { get; set; }

        /// <summary>
        /// In memory only, like OrigemLancamento; the database-backed items are reached through
        /// OrcamentoItens.
        /// </summary>
        [Column(SkipOnUpdate = true , SkipOnInsert = true , SkipOnEntityFetch = true)]
        public List<Mivorio.Empresarial.Entities.Faturamento.IItemEstoqueLancamento> Itens { get; set; }

		[Column("CD_VENDEDOR")]
		public Int32? CodigoVendedor { get; set; }

		[Column("CD_OBRA")]
		public Int32? CodigoObra { get; set; }

		[Column("DS_OBS")]
		public String Observacao { get; set; }

		[Column("CD_FORMA_PAGAMENTO")]
		public Int32 CodigoFormaPagamento { get; set; }

		[Column("VL_DESCONTO")]
		public Decimal ValorDesconto { get; set; }

		[Column("PR_DESCONTO")]
		public Decimal PercentualDesconto { get; set; }

		[Column("VL_MATERIAIS")]
		public Decimal ValorMateriais { get; set; }

		[Column("VL_SERVICOS")]
		public Decimal ValorServicos { get; set; }

		[Column("VL_IRRF")]
		public Decimal ValorIrrf { get; set; }

		[Column("CD_STATUS_SITUACAO")]
		public Int32 CodigoStatusSituacao { get; set; }

		[Column("CD_CARTEIRA")]
		public Int32 CodigoCarteira { get; set; }

		[Column("CD_FRETE")]
		public Int32 CodigoFrete { get; set; }

		[Column("CD_TRANSPORTADOR")]
		public Int32? CodigoTransportador { get; set; }

		[Column("Vl_ICMS_SUBST")]
		public Decimal ValorIcmsSubstituicao { get; set; }

		[Column("VL_IPI")]
		public Decimal ValorIpi { get; set; }

		[Column("VL_FCP_ST")]
		public Decimal ValorFcpSubstituicao { get; set; }

		[Column("VL_DESCONTO_SERVICOS")]
		public Decimal ValorDescontoServicos { get; set; }

		[Column("VL_DESCONTO_ITENS")]
		public Decimal ValorDescontoItens { get; set; }

		[Column("NR_ITEM_ENDERECO_ENTREGA_NF")]
		public Int32 CodigoItemEntrega { get; set; }

		[Column("VL_OUTRAS")]
		public Decimal OutrosValores { get; set; }

		[Column("NR_REGISTRO_BLOQUEADO_EDICAO")]
		public Int32? NumeroRegistroBloqueadoEdicao { get; set; }

		[Column("CD_USUARIO_EDITANDO_REGISTRO")]
		public Int32? CodigoUsuarioEditandoRegistro { get; set; }

		[Column("CD_USUARIO_AUTORIZOU")]
		public Int32? CodigoUsuarioAutorizou { get; set; }

		/// <summary>
		/// These five nullable codes carry no Column attribute, so they are not bound to any named
		/// column.
		/// </summary>
		public Int32? CodigoTipoDocumento { get; set; }
		public Int32? CodigoPedido { get; set; }
		public Int32? CodigoSerie { get; set; }
		public Int32? CodigoOrdemServico { get; set; }
		public Int32? CodigoOrcamento { get; set; }

		/// <summary>
		/// Loads the OrcamentoItem rows whose CodigoOrcamento equals Codigo; stays null unless
		/// requested, e.g. with LoadWith.
		/// </summary>
		[Association(ThisKey = "Codigo", OtherKey = "CodigoOrcamento")]
		public List<Faturamento.Orcamento.OrcamentoItem> OrcamentoItens { get; set; }
    }
}
