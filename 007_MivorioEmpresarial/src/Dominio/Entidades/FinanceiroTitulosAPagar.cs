/*
 * Maps one row of TBL_FINANCEIRO_TITULOS_APAGAR onto an object through LINQ to SQL attributes, one
 * property per column with no logic between them. Nullable<int> members take NULL from the
 * database, while the plain int, bool, decimal and DateTime members need a value in every row, or
 * reading the row fails. Since no column is marked as key, objects of this type can be read but
 * not written back through SubmitChanges.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
	[Table(Name = "TBL_FINANCEIRO_TITULOS_APAGAR")]
	public class FinanceiroTitulosAPagar
	{
        /// <summary>
        /// Mapped as an ordinary column rather than IsPrimaryKey, so the DataContext keeps no
        /// identity cache for this type, and each query returns new objects even for the same
        /// cdLancamento.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO")]
        public int cdLancamento { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int cdEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int cdFilial { get; set; }
        [Column(Name = "CD_FORNECEDOR")]
        public int cdFornecedor { get; set; }
        [Column(Name = "CD_CARTEIRA")]
        public int cdCarteira { get; set; }
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int cdFormaPagamento { get; set; }
        [Column(Name = "CD_PORTADOR")]
        public Nullable<int> cdPortador { get; set; }
        [Column(Name = "CD_ENTRADA_COMPRA")]
        public Nullable<int> cdEntradaCompra { get; set; }
        [Column(Name = "CD_CONTA_CREDITO")]
        public Nullable<int> cdContaCredito { get; set; }
        [Column(Name = "CD_CONTA_DEBITO")]
        public Nullable<int> cdContaDebito { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }
        [Column(Name = "DT_EMISSAO")]
        public DateTime dtEmissao { get; set; }
        [Column(Name = "DT_LANCAMENTO")]
        public DateTime dtLancamento { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }
        [Column(Name = "DS_OBS")]
        public string dsObs { get; set; }
        [Column(Name = "DS_REFERENTE")]
        public string dsReferente { get; set; }
        [Column(Name = "DS_ESPECIE")]
        public string dsEspecie { get; set; }
        /// <summary>
        /// Typed int here, while FinanceiroExtratoBancario maps its NR_DOCUMENTO as string, so
        /// matching the two needs an explicit conversion.
        /// </summary>
        [Column(Name = "NR_DOCUMENTO")]
        public int nrDocumento { get; set; }
        [Column(Name = "NR_PARCELAS")]
        public int nrParcelas { get; set; }
        [Column(Name = "NR_CHAVE_NFE")]
        public string nrChaveNfe { get; set; }
        /// <summary>
        /// vlTitulo, vlTituloMoeda and vlTituloOriginal are separate decimal columns; nothing in
        /// this class computes one from another or from vlCotacao, so each must be set on its own.
        /// </summary>
        [Column(Name = "VL_TITULO")]
        public decimal vlTitulo { get; set; }
        /// <summary>
        /// Stored independently of nrParcelas; changing one does not update the other.
        /// </summary>
        [Column(Name = "X_GEROU_PARCELAS")]
        public bool xGerouParcelas { get; set; }
        [Column(Name = "CD_CEREAIS")]
        public Nullable<int> cdCereais { get; set; }
        [Column(Name = "CD_HISTORICO")]
        public Nullable<int> cdHistorico { get; set; }
        [Column(Name = "CD_NOTA_EMITIDA")]
        public Nullable<int> cdNotaEmitida { get; set; }
        [Column(Name = "CD_MOEDA")]
        public Nullable<int> cdMoeda { get; set; }
        [Column(Name = "VL_COTACAO")]
        public decimal vlCotacao { get; set; }
        [Column(Name = "VL_TITULO_MOEDA")]
        public decimal vlTituloMoeda { get; set; }
        [Column(Name = "X_DEVOLUCAO_NF")]
        public bool xDevolucaoNf { get; set; }
        [Column(Name = "CD_LANCAMENTO_PROJECAO")]
        public Nullable<int> cdLancamentoProjecao { get; set; }
        [Column(Name = "CD_ORIGEM_DADOS")]
        public Nullable<int> cdOrigemDados { get; set; }
        [Column(Name = "CD_IMPORTACAO")]
        public Nullable<int> cdImportacao { get; set; }
        [Column(Name = "CD_LANCAMENTO_ORIGEM")]
        public Nullable<int> cdLancamentoOrigem { get; set; }
        [Column(Name = "CD_GNRE")]
        public Nullable<int> cdGnre { get; set; }
        /// <summary>
        /// The property name differs from the column name, but the Name value drives the SQL, so
        /// queries on CodigoRegistroIntegracao still read CD_REGISTRO_INTEGRACAO. CanBeNull = true
        /// matches the Nullable&lt;int&gt; type, and OrigemIntegracao below follows the same
        /// pattern.
        /// </summary>
        [Column(Name = "CD_REGISTRO_INTEGRACAO", CanBeNull = true)]
        public Nullable<int> CodigoRegistroIntegracao { get; set; }
        [Column(Name = "NR_ORIGEM_INTEGRACAO", CanBeNull = true)]
        public Nullable<int> OrigemIntegracao { get; set; }
        [Column(Name = "VL_TITULO_ORIGINAL")]
        public decimal vlTituloOriginal { get; set; }
	}
}
