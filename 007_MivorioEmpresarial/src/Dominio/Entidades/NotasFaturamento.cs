/*
 * Maps four database tables or views to plain classes that LINQ to SQL fills and writes: a
 * billing-note table, a permission query by group, a document-type table and a user permission
 * table. Each class keeps one private field per column and exposes it through a property whose
 * ColumnAttribute names the column. No Storage is given, so a DataContext assigns values through
 * the setters when it reads rows and reads the getters when it builds INSERT and UPDATE
 * statements. No class raises change notifications, so edits are detected by comparing against the
 * snapshot taken when a row was read. Only NotasFaturamento and TipoDocumentos mark a primary key.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
namespace Mivorio.Empresarial.Dominio.Entidades {
	/// <summary>
	/// Each instance stands for one row of TBL_NOTAS_FATURAMENTO. The class declares no association
	/// members, so linked records such as the client, series, carrier, seller, vehicle and order
	/// appear only as the integer codes stored in this row, and loading them takes separate
	/// queries. Every mapped column is loaded whenever an instance is read, including the binary
	/// ones, because no member is marked for delayed loading.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="TBL_NOTAS_FATURAMENTO")]
	public  class NotasFaturamento {
		/// <summary>
		/// Backing store of the primary key. A new instance holds 0 here. The key is not marked as
		/// generated by the database, so an insert sends 0 unless a caller assigns a real value
		/// first.
		/// </summary>
		private int _cdLancamento;
		
		private int _cdEmpresa;
		
		private int _cdFilial;
		
		private int _cdCliente;
		
		private int _cdSerie;
		
		/// <summary>
		/// Nullable codes map to columns that may hold NULL: a null here is written as NULL, and a
		/// NULL read from the row becomes null. The plain int codes beside them have no such state
		/// and are written as 0 when never assigned.
		/// </summary>
		private System.Nullable<int> _cdTransportador;
		
		private int _cdCarteira;
		
		private int _cdFormaPagamento;
		
		private int _cdFrete;
		
		private int _cdStatus;
		
		private int _cdStatusNfe;
		
		private System.Nullable<int> _cdStatusNfeRetorno;
		
		private System.Nullable<int> _cdVendedor;
		
		private int _cdUsuario;
		
		private int _cdUsuarioat;
		
		/// <summary>
		/// Non-nullable dates start at DateTime.MinValue, which lies before the earliest value SQL
		/// Server's datetime type accepts. If DT_EMISSAO, DT_CADASTRO or DT_ATUALIZACAO use that
		/// type, inserting an instance without assigning them fails with an overflow. The nullable
		/// dates are sent as NULL instead.
		/// </summary>
		private System.DateTime _dtEmissao;
		
		private System.Nullable<System.DateTime> _dtSaida;
		
		/// <summary>
		/// HR_SAIDA gets its own DateTime?, apart from DT_SAIDA. The class never merges the two, so
		/// each is read, compared and written on its own.
		/// </summary>
		private System.Nullable<System.DateTime> _hrSaida;
		
		private string _dsEspecie;
		
		private string _dsMarca;
		
		private string _dsObs;
		
		private string _dsStatusRetornoNfe;
		
		private string _dsDigestValueNfe;
		
		private System.DateTime _dtCadastro;
		
		private System.DateTime _dtAtualizacao;
		
		private System.Nullable<System.DateTime> _dtGeracaoNsu;
		
		/// <summary>
		/// Binary columns map to byte arrays held by reference. The getter returns this very array,
		/// so changing its bytes in place alters the entity's value without passing through the
		/// setter.
		/// </summary>
		private byte[] _imCodigoBarras;
		
		/// <summary>
		/// Nullable, so an instance can be saved with NR_DOCUMENTO left NULL.
		/// </summary>
		private System.Nullable<int> _nrDocumento;
		
		/// <summary>
		/// Numbers kept as text, such as this one and the key, protocol, receipt and batch numbers
		/// below, keep any leading zeros exactly as stored. Nothing here checks their length or
		/// whether they hold only digits.
		/// </summary>
		private string _nrCompoeChaveNfe;
		
		private System.Nullable<int> _nrNsu;
		
		private string _nrOrdemCompra;
		
		/// <summary>
		/// Plain int that starts at 0. Nothing in this class checks it against a minimum or against
		/// the payment codes.
		/// </summary>
		private int _nrParcelas;
		
		private string _nrPlaca;
		
		/// <summary>
		/// The only single-precision member of this class. Unlike the decimal weights and amounts
		/// around it, a float holds values such as 0.1 only approximately, so sums of this quantity
		/// or exact equality tests on it can drift.
		/// </summary>
		private float _nrQuantidade;
		
		private decimal _nrPesoBruto;
		
		private decimal _nrPesoLiquido;
		
		private string _nrLoteNfe;
		
		private string _nrReciboNfe;
		
		private string _nrChaveNfe;
		
		private string _nrProtocoloNfe;
		
		private System.Nullable<int> _nrItens;
		 
		private decimal _vlFrete;
		
		private decimal _vlSeguro;
		
		private decimal _vlOutras;
		
		private decimal _vlDesconto;
		
		private decimal _vlProdutos;
		
		/// <summary>
		/// Amounts are stored, not computed. No member of this class derives VL_TOTAL from
		/// products, freight, insurance, other charges, discounts or taxes, so whoever fills the
		/// entity has to keep them consistent. For example, with 100.00 in products, 10.00 freight
		/// and a 5.00 discount, vlTotal stays at whatever it was set to; it does not become 105.00
		/// by itself.
		/// </summary>
		private decimal _vlTotal;
		
		private decimal _vlBaseIcms;
		
		private decimal _vlBaseIcmsSubst;
		
		private decimal _vlBaseIpi;
		
		private decimal _vlIcms;
		
		private decimal _vlIcmsSubst;
		
		private decimal _vlIpi;
		
		private decimal _vlServicos;
		
		private decimal _vlIss;
		
		private decimal _vlDescontoItens;
		
		private decimal _vlIrrf;
		
		private System.Nullable<int> _cdVeiculo;
		
		private System.Nullable<int> _cdReceituario;
		
		private int _nrFinalidadeNfe;
		
		private int _nrTipoNfe;
		
		private byte[] _imXml;
		
		private System.Nullable<System.DateTime> _dtProtocoloNfe;
		
		private System.Nullable<int> _nrAmbienteNfe;
		
		private string _dsVersaoNfe;
		
		private System.Nullable<int> _cdUsuarioAutorizouCredito;
		
		private System.Nullable<int> _cdCereais;
		
		private decimal _vlPreEmprego;
		
		private System.Nullable<int> _nrReceitaAgronomica;
		
		private decimal _vlPis;
		
		private decimal _vlCofins;
		
		private byte[] _imBoleto;
		
		private byte[] _imXmlCancelamento;
		
		private decimal _vlBaseIss;
		
		private System.Nullable<int> _cdSerieNf;
		
		private decimal _vlFreteFob;
		
		/// <summary>
		/// Stored independently of vlFreteFob and vlIcmsFreteFob. No member multiplies one by
		/// another, so changing this rate leaves both amounts as they were.
		/// </summary>
		private decimal _alFreteFob;
		
		private decimal _vlIcmsFreteFob;
		
		private string _dsLacres;
		
		private string _dsLinkImpressaoRpsNfse;
		
		private decimal _vlInss;
		
		private decimal _vlCsll;
		
		private decimal _vlPisServicos;
		
		private decimal _vlCofinsServicos;
		
		private decimal _vlImpostoRetidoServicos;
		
		private System.Nullable<int> _cdTransportadorRedespacho;
		
		private decimal _nrPesoDestino;
		
		private string _dsMotivoCancelamento;
		
		private string _nrIeSt;
		
		private System.Nullable<int> _cdPedido;
		
		private int _cdSintegra;
		
		/// <summary>
		/// 64-bit nullable code. Together with the NFS-e number, it is one of only two long members
		/// in this class.
		/// </summary>
		private System.Nullable<long> _cdChaveMivorioTributario;
		
		private int _cdStatusIntegracaoMivorio;
		
		private bool _xGravouXmlFtp;
		
		private System.Nullable<int> _cdMoeda;
		
		/// <summary>
		/// Starts at 0 on a new instance, not 1. With decimal, dividing by it while it is 0 throws
		/// DivideByZeroException, and multiplying by it turns any amount into 0.
		/// </summary>
		private decimal _vlCotacao;
		
		private string _dsUfEmbarqueExportacao;
		
		private string _dsLocalEmbarqueExportacao;
		
		private string _nrProtocoloNfse;
		
		private System.Nullable<long> _nrNumeroNfse;
		
		private string _dsVerificacaoNfse;
		
		/// <summary>
		/// Declared last among the fields, while its property sits between vlIss and
		/// vlDescontoItens. Mapping goes by the attributes, so this ordering has no effect on reads
		/// or writes.
		/// </summary>
		private decimal _vlTotal_Comissao;
		/// <summary>
		/// Leaves every field at its type default: 0 for numbers, false for flags, null for
		/// strings, arrays and nullable values, and DateTime.MinValue for the required dates. A
		/// DataContext needs a parameterless constructor to materialize rows, so this one has to
		/// stay parameterless.
		/// </summary>
		public NotasFaturamento() {
		}
		
		/// <summary>
		/// IsPrimaryKey makes this the identity. Within one DataContext, rows with the same
		/// CD_LANCAMENTO come back as the same object, and updates and deletes locate the row by
		/// this value. Changing it on an entity the DataContext already tracks is rejected, because
		/// an identity member cannot change. Since IsDbGenerated is not set, the assigned value
		/// goes into the INSERT unchanged.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_LANCAMENTO", IsPrimaryKey=true)]
		public int cdLancamento {
			get {
				// Returns the field directly. The DataContext reads through this getter both for
				// the snapshot and for the values it writes.
				return this._cdLancamento;
			}
			// Setters compare before assigning. Since no change notification is raised, the check
			// only skips a redundant store, and removing it would change nothing observable; edits
			// are found by comparing against the DataContext's snapshot, not through these
			// setters.
			set {
				if ((this._cdLancamento != value)) {
					this._cdLancamento = value;
				}
			}
		}
		
		/// <summary>
		/// No member sets UpdateCheck, so each keeps the default, Always. An UPDATE or DELETE of
		/// this entity compares every mapped column's original value in its WHERE clause. If any
		/// column of the row changed in the database after the read, SubmitChanges reports a change
		/// conflict instead of overwriting it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_EMPRESA")]
		public int cdEmpresa {
			get {
				return this._cdEmpresa;
			}
			set {
				if ((this._cdEmpresa != value)) {
					this._cdEmpresa = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_FILIAL")]
		public int cdFilial {
			get {
				return this._cdFilial;
			}
			set {
				if ((this._cdFilial != value)) {
					this._cdFilial = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_CLIENTE")]
		public int cdCliente {
			get {
				return this._cdCliente;
			}
			set {
				if ((this._cdCliente != value)) {
					this._cdCliente = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_SERIE")]
		public int cdSerie {
			get {
				return this._cdSerie;
			}
			set {
				if ((this._cdSerie != value)) {
					this._cdSerie = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_TRANSPORTADOR")]
		public System.Nullable<int> cdTransportador {
			get {
				return this._cdTransportador;
			}
			set {
				// Nullable<int> comparison is lifted. null and null count as equal, while null and
				// 5 do not, so assigning null over a stored 5 does replace it, and assigning 5
				// over null stores 5.
				if ((this._cdTransportador != value)) {
					this._cdTransportador = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_CARTEIRA")]
		public int cdCarteira {
			get {
				return this._cdCarteira;
			}
			set {
				if ((this._cdCarteira != value)) {
					this._cdCarteira = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_FORMA_PAGAMENTO")]
		public int cdFormaPagamento {
			get {
				return this._cdFormaPagamento;
			}
			set {
				if ((this._cdFormaPagamento != value)) {
					this._cdFormaPagamento = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_FRETE")]
		public int cdFrete {
			get {
				return this._cdFrete;
			}
			set {
				if ((this._cdFrete != value)) {
					this._cdFrete = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_STATUS")]
		public int cdStatus {
			get {
				return this._cdStatus;
			}
			set {
				if ((this._cdStatus != value)) {
					this._cdStatus = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_STATUS_NFE")]
		public int cdStatusNfe {
			get {
				return this._cdStatusNfe;
			}
			set {
				if ((this._cdStatusNfe != value)) {
					this._cdStatusNfe = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_STATUS_NFE_RETORNO")]
		public System.Nullable<int> cdStatusNfeRetorno {
			get {
				return this._cdStatusNfeRetorno;
			}
			set {
				if ((this._cdStatusNfeRetorno != value)) {
					this._cdStatusNfeRetorno = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_VENDEDOR")]
		public System.Nullable<int> cdVendedor {
			get {
				return this._cdVendedor;
			}
			set {
				if ((this._cdVendedor != value)) {
					this._cdVendedor = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_USUARIO")]
		public int cdUsuario {
			get {
				return this._cdUsuario;
			}
			set {
				if ((this._cdUsuario != value)) {
					this._cdUsuario = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_USUARIOAT")]
		public int cdUsuarioat {
			get {
				return this._cdUsuarioat;
			}
			set {
				if ((this._cdUsuarioat != value)) {
					this._cdUsuarioat = value;
				}
			}
		}
		
		/// <summary>
		/// A NULL in DT_EMISSAO cannot be assigned to this non-nullable DateTime. Reading such a
		/// row throws instead of producing an entity.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DT_EMISSAO")]
		public System.DateTime dtEmissao {
			get {
				return this._dtEmissao;
			}
			set {
				if ((this._dtEmissao != value)) {
					this._dtEmissao = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DT_SAIDA")]
		public System.Nullable<System.DateTime> dtSaida {
			get {
				return this._dtSaida;
			}
			set {
				if ((this._dtSaida != value)) {
					this._dtSaida = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="HR_SAIDA")]
		public System.Nullable<System.DateTime> hrSaida {
			get {
				return this._hrSaida;
			}
			set {
				if ((this._hrSaida != value)) {
					this._hrSaida = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DS_ESPECIE")]
		public string dsEspecie {
			get {
				return this._dsEspecie;
			}
			set {
				// For strings, != compares contents. Assigning an equal string held in a different
				// instance keeps the existing reference.
				if ((this._dsEspecie != value)) {
					this._dsEspecie = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DS_MARCA")]
		public string dsMarca {
			get {
				return this._dsMarca;
			}
			set {
				if ((this._dsMarca != value)) {
					this._dsMarca = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DS_OBS")]
		public string dsObs {
			get {
				return this._dsObs;
			}
			set {
				if ((this._dsObs != value)) {
					this._dsObs = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DS_STATUS_RETORNO_NFE")]
		public string dsStatusRetornoNfe {
			get {
				return this._dsStatusRetornoNfe;
			}
			set {
				if ((this._dsStatusRetornoNfe != value)) {
					this._dsStatusRetornoNfe = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DS_DIGEST_VALUE_NFE")]
		public string dsDigestValueNfe {
			get {
				return this._dsDigestValueNfe;
			}
			set {
				if ((this._dsDigestValueNfe != value)) {
					this._dsDigestValueNfe = value;
				}
			}
		}
		
		/// <summary>
		/// Not filled automatically on insert. The column receives whatever DateTime the caller
		/// assigned, or DateTime.MinValue if none was.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DT_CADASTRO")]
		public System.DateTime dtCadastro {
			get {
				return this._dtCadastro;
			}
			set {
				if ((this._dtCadastro != value)) {
					this._dtCadastro = value;
				}
			}
		}
		
		/// <summary>
		/// No other setter touches this value. Changing any column leaves DT_ATUALIZACAO as it was
		/// unless the caller sets it too.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DT_ATUALIZACAO")]
		public System.DateTime dtAtualizacao {
			get {
				return this._dtAtualizacao;
			}
			set {
				if ((this._dtAtualizacao != value)) {
					this._dtAtualizacao = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DT_GERACAO_NSU")]
		public System.Nullable<System.DateTime> dtGeracaoNsu {
			get {
				return this._dtGeracaoNsu;
			}
			set {
				if ((this._dtGeracaoNsu != value)) {
					this._dtGeracaoNsu = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="IM_CODIGO_BARRAS")]
		public byte[] imCodigoBarras {
			get {
				return this._imCodigoBarras;
			}
			set {
				// For byte arrays, != compares references. A new array with the same bytes still
				// replaces the stored one, and an array edited in place is never caught by this
				// check.
				if ((this._imCodigoBarras != value)) {
					this._imCodigoBarras = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_DOCUMENTO")]
		public System.Nullable<int> nrDocumento {
			get {
				return this._nrDocumento;
			}
			set {
				if ((this._nrDocumento != value)) {
					this._nrDocumento = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_COMPOE_CHAVE_NFE")]
		public string nrCompoeChaveNfe {
			get {
				return this._nrCompoeChaveNfe;
			}
			set {
				if ((this._nrCompoeChaveNfe != value)) {
					this._nrCompoeChaveNfe = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_NSU")]
		public System.Nullable<int> nrNsu {
			get {
				return this._nrNsu;
			}
			set {
				if ((this._nrNsu != value)) {
					this._nrNsu = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_ORDEM_COMPRA")]
		public string nrOrdemCompra {
			get {
				return this._nrOrdemCompra;
			}
			set {
				if ((this._nrOrdemCompra != value)) {
					this._nrOrdemCompra = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_PARCELAS")]
		public int nrParcelas {
			get {
				return this._nrParcelas;
			}
			set {
				if ((this._nrParcelas != value)) {
					this._nrParcelas = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_PLACA")]
		public string nrPlaca {
			get {
				return this._nrPlaca;
			}
			set {
				if ((this._nrPlaca != value)) {
					this._nrPlaca = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_QUANTIDADE")]
		public float nrQuantidade {
			get {
				return this._nrQuantidade;
			}
			set {
				// For float, NaN != NaN is true. Assigning NaN therefore always stores it, even
				// when NaN is already held.
				if ((this._nrQuantidade != value)) {
					this._nrQuantidade = value;
				}
			}
		}
		
		/// <summary>
		/// Decimal keeps base-10 fractions exact. For example, 12.345 plus 0.005 gives exactly
		/// 12.350, which a float could not promise.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_PESO_BRUTO")]
		public decimal nrPesoBruto {
			get {
				return this._nrPesoBruto;
			}
			set {
				if ((this._nrPesoBruto != value)) {
					this._nrPesoBruto = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_PESO_LIQUIDO")]
		public decimal nrPesoLiquido {
			get {
				return this._nrPesoLiquido;
			}
			set {
				if ((this._nrPesoLiquido != value)) {
					this._nrPesoLiquido = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_LOTE_NFE")]
		public string nrLoteNfe {
			get {
				return this._nrLoteNfe;
			}
			set {
				if ((this._nrLoteNfe != value)) {
					this._nrLoteNfe = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_RECIBO_NFE")]
		public string nrReciboNfe {
			get {
				return this._nrReciboNfe;
			}
			set {
				if ((this._nrReciboNfe != value)) {
					this._nrReciboNfe = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_CHAVE_NFE")]
		public string nrChaveNfe {
			get {
				return this._nrChaveNfe;
			}
			set {
				if ((this._nrChaveNfe != value)) {
					this._nrChaveNfe = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_PROTOCOLO_NFE")]
		public string nrProtocoloNfe {
			get {
				return this._nrProtocoloNfe;
			}
			set {
				if ((this._nrProtocoloNfe != value)) {
					this._nrProtocoloNfe = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_ITENS")]
		public System.Nullable<int> nrItens {
			get {
				return this._nrItens;
			}
			set {
				if ((this._nrItens != value)) {
					this._nrItens = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_FRETE")]
		public decimal vlFrete {
			get {
				return this._vlFrete;
			}
			set {
				if ((this._vlFrete != value)) {
					this._vlFrete = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_SEGURO")]
		public decimal vlSeguro {
			get {
				return this._vlSeguro;
			}
			set {
				if ((this._vlSeguro != value)) {
					this._vlSeguro = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_OUTRAS")]
		public decimal vlOutras {
			get {
				return this._vlOutras;
			}
			set {
				if ((this._vlOutras != value)) {
					this._vlOutras = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_DESCONTO")]
		public decimal vlDesconto {
			get {
				return this._vlDesconto;
			}
			set {
				if ((this._vlDesconto != value)) {
					this._vlDesconto = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_PRODUTOS")]
		public decimal vlProdutos {
			get {
				return this._vlProdutos;
			}
			set {
				if ((this._vlProdutos != value)) {
					this._vlProdutos = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_TOTAL")]
		public decimal vlTotal {
			get {
				return this._vlTotal;
			}
			set {
				if ((this._vlTotal != value)) {
					this._vlTotal = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_BASE_ICMS")]
		public decimal vlBaseIcms {
			get {
				return this._vlBaseIcms;
			}
			set {
				if ((this._vlBaseIcms != value)) {
					this._vlBaseIcms = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_BASE_ICMS_SUBST")]
		public decimal vlBaseIcmsSubst {
			get {
				return this._vlBaseIcmsSubst;
			}
			set {
				if ((this._vlBaseIcmsSubst != value)) {
					this._vlBaseIcmsSubst = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_BASE_IPI")]
		public decimal vlBaseIpi {
			get {
				return this._vlBaseIpi;
			}
			set {
				if ((this._vlBaseIpi != value)) {
					this._vlBaseIpi = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="Vl_ICMS")]
		public decimal vlIcms {
			get {
				return this._vlIcms;
			}
			set {
				if ((this._vlIcms != value)) {
					this._vlIcms = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="Vl_ICMS_SUBST")]
		public decimal vlIcmsSubst {
			get {
				return this._vlIcmsSubst;
			}
			set {
				if ((this._vlIcmsSubst != value)) {
					this._vlIcmsSubst = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="Vl_IPI")]
		public decimal vlIpi {
			get {
				return this._vlIpi;
			}
			set {
				if ((this._vlIpi != value)) {
					this._vlIpi = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_SERVICOS")]
		public decimal vlServicos {
			get {
				return this._vlServicos;
			}
			set {
				if ((this._vlServicos != value)) {
					this._vlServicos = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="Vl_ISS")]
		public decimal vlIss {
			get {
				return this._vlIss;
			}
			set {
				if ((this._vlIss != value)) {
					this._vlIss = value;
				}
			}
		}

		/// <summary>
		/// The property keeps the underscore of its field. LINQ queries refer to vlTotal_Comissao,
		/// and the translator turns it into VL_TOTAL_COMISSAO.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name = "VL_TOTAL_COMISSAO")]
		public decimal vlTotal_Comissao {
			get {
				return this._vlTotal_Comissao;
			}
			set {
				if ((this._vlTotal_Comissao != value)) {
					this._vlTotal_Comissao = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_DESCONTO_ITENS")]
		public decimal vlDescontoItens {
			get {
				return this._vlDescontoItens;
			}
			set {
				if ((this._vlDescontoItens != value)) {
					this._vlDescontoItens = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_IRRF")]
		public decimal vlIrrf {
			get {
				return this._vlIrrf;
			}
			set {
				if ((this._vlIrrf != value)) {
					this._vlIrrf = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_VEICULO")]
		public System.Nullable<int> cdVeiculo {
			get {
				return this._cdVeiculo;
			}
			set {
				if ((this._cdVeiculo != value)) {
					this._cdVeiculo = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_RECEITUARIO")]
		public System.Nullable<int> cdReceituario {
			get {
				return this._cdReceituario;
			}
			set {
				if ((this._cdReceituario != value)) {
					this._cdReceituario = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_FINALIDADE_NFE")]
		public int nrFinalidadeNfe {
			get {
				return this._nrFinalidadeNfe;
			}
			set {
				if ((this._nrFinalidadeNfe != value)) {
					this._nrFinalidadeNfe = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_TIPO_NFE")]
		public int nrTipoNfe {
			get {
				return this._nrTipoNfe;
			}
			set {
				if ((this._nrTipoNfe != value)) {
					this._nrTipoNfe = value;
				}
			}
		}
		
		/// <summary>
		/// Holds the whole document as raw bytes. No encoding is fixed here, so readers must decode
		/// it the same way it was encoded when stored.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="IM_XML")]
		public byte[] imXml {
			get {
				return this._imXml;
			}
			set {
				if ((this._imXml != value)) {
					this._imXml = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DT_PROTOCOLO_NFE")]
		public System.Nullable<System.DateTime> dtProtocoloNfe {
			get {
				return this._dtProtocoloNfe;
			}
			set {
				if ((this._dtProtocoloNfe != value)) {
					this._dtProtocoloNfe = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_AMBIENTE_NFE")]
		public System.Nullable<int> nrAmbienteNfe {
			get {
				return this._nrAmbienteNfe;
			}
			set {
				if ((this._nrAmbienteNfe != value)) {
					this._nrAmbienteNfe = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DS_VERSAO_NFE")]
		public string dsVersaoNfe {
			get {
				return this._dsVersaoNfe;
			}
			set {
				if ((this._dsVersaoNfe != value)) {
					this._dsVersaoNfe = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_USUARIO_AUTORIZOU_CREDITO")]
		public System.Nullable<int> cdUsuarioAutorizouCredito {
			get {
				return this._cdUsuarioAutorizouCredito;
			}
			set {
				if ((this._cdUsuarioAutorizouCredito != value)) {
					this._cdUsuarioAutorizouCredito = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_CEREAIS")]
		public System.Nullable<int> cdCereais {
			get {
				return this._cdCereais;
			}
			set {
				if ((this._cdCereais != value)) {
					this._cdCereais = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_PRE_EMPREGO")]
		public decimal vlPreEmprego {
			get {
				return this._vlPreEmprego;
			}
			set {
				if ((this._vlPreEmprego != value)) {
					this._vlPreEmprego = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_RECEITA_AGRONOMICA")]
		public System.Nullable<int> nrReceitaAgronomica {
			get {
				return this._nrReceitaAgronomica;
			}
			set {
				if ((this._nrReceitaAgronomica != value)) {
					this._nrReceitaAgronomica = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_PIS")]
		public decimal vlPis {
			get {
				return this._vlPis;
			}
			set {
				if ((this._vlPis != value)) {
					this._vlPis = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_COFINS")]
		public decimal vlCofins {
			get {
				return this._vlCofins;
			}
			set {
				if ((this._vlCofins != value)) {
					this._vlCofins = value;
				}
			}
		}
		
		/// <summary>
		/// The getter and setter pass the same array through without copying. Assigning null writes
		/// NULL to IM_BOLETO.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="IM_BOLETO")]
		public byte[] imBoleto {
			get {
				return this._imBoleto;
			}
			set {
				if ((this._imBoleto != value)) {
					this._imBoleto = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="IM_XML_CANCELAMENTO")]
		public byte[] imXmlCancelamento {
			get {
				return this._imXmlCancelamento;
			}
			set {
				if ((this._imXmlCancelamento != value)) {
					this._imXmlCancelamento = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_BASE_ISS")]
		public decimal vlBaseIss {
			get {
				return this._vlBaseIss;
			}
			set {
				if ((this._vlBaseIss != value)) {
					this._vlBaseIss = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_SERIE_NF")]
		public System.Nullable<int> cdSerieNf {
			get {
				return this._cdSerieNf;
			}
			set {
				if ((this._cdSerieNf != value)) {
					this._cdSerieNf = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_FRETE_FOB")]
		public decimal vlFreteFob {
			get {
				return this._vlFreteFob;
			}
			set {
				if ((this._vlFreteFob != value)) {
					this._vlFreteFob = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="AL_FRETE_FOB")]
		public decimal alFreteFob {
			get {
				return this._alFreteFob;
			}
			set {
				if ((this._alFreteFob != value)) {
					this._alFreteFob = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_ICMS_FRETE_FOB")]
		public decimal vlIcmsFreteFob {
			get {
				return this._vlIcmsFreteFob;
			}
			set {
				if ((this._vlIcmsFreteFob != value)) {
					this._vlIcmsFreteFob = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DS_LACRES")]
		public string dsLacres {
			get {
				return this._dsLacres;
			}
			set {
				if ((this._dsLacres != value)) {
					this._dsLacres = value;
				}
			}
		}
		
		/// <summary>
		/// The property name differs from both its field and its column. LINQ queries must use
		/// DescricaoLinkImpressaoRpsNfse, and the mapping turns it into DS_LINK_IMPRESSAO_RPS_NFSE.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DS_LINK_IMPRESSAO_RPS_NFSE")]
		public string DescricaoLinkImpressaoRpsNfse {
			get {
				return this._dsLinkImpressaoRpsNfse;
			}
			set {
				if ((this._dsLinkImpressaoRpsNfse != value)) {
					this._dsLinkImpressaoRpsNfse = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_INSS")]
		public decimal vlInss {
			get {
				return this._vlInss;
			}
			set {
				if ((this._vlInss != value)) {
					this._vlInss = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_CSLL")]
		public decimal vlCsll {
			get {
				return this._vlCsll;
			}
			set {
				if ((this._vlCsll != value)) {
					this._vlCsll = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_PIS_SERVICOS")]
		public decimal vlPisServicos {
			get {
				return this._vlPisServicos;
			}
			set {
				if ((this._vlPisServicos != value)) {
					this._vlPisServicos = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_COFINS_SERVICOS")]
		public decimal vlCofinsServicos {
			get {
				return this._vlCofinsServicos;
			}
			set {
				if ((this._vlCofinsServicos != value)) {
					this._vlCofinsServicos = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_IMPOSTO_RETIDO_SERVICOS")]
		public decimal vlImpostoRetidoServicos {
			get {
				return this._vlImpostoRetidoServicos;
			}
			set {
				if ((this._vlImpostoRetidoServicos != value)) {
					this._vlImpostoRetidoServicos = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_TRANSPORTADOR_REDESPACHO")]
		public System.Nullable<int> cdTransportadorRedespacho {
			get {
				return this._cdTransportadorRedespacho;
			}
			set {
				if ((this._cdTransportadorRedespacho != value)) {
					this._cdTransportadorRedespacho = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_PESO_DESTINO")]
		public decimal nrPesoDestino {
			get {
				return this._nrPesoDestino;
			}
			set {
				if ((this._nrPesoDestino != value)) {
					this._nrPesoDestino = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DS_MOTIVO_CANCELAMENTO")]
		public string dsMotivoCancelamento {
			get {
				return this._dsMotivoCancelamento;
			}
			set {
				if ((this._dsMotivoCancelamento != value)) {
					this._dsMotivoCancelamento = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_IE_ST")]
		public string nrIeSt {
			get {
				return this._nrIeSt;
			}
			set {
				if ((this._nrIeSt != value)) {
					this._nrIeSt = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_PEDIDO")]
		public System.Nullable<int> cdPedido {
			get {
				return this._cdPedido;
			}
			set {
				if ((this._cdPedido != value)) {
					this._cdPedido = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_SINTEGRA")]
		public int cdSintegra {
			get {
				return this._cdSintegra;
			}
			set {
				if ((this._cdSintegra != value)) {
					this._cdSintegra = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_CHAVE_MIVORIO_TRIBUTARIO")]
		public System.Nullable<long> cdChaveMivorioTributario {
			get {
				return this._cdChaveMivorioTributario;
			}
			set {
				// Nullable<long> comparison is lifted in the same way as for int?: null against
				// null is equal, and null against any number is not.
				if ((this._cdChaveMivorioTributario != value)) {
					this._cdChaveMivorioTributario = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_STATUS_INTEGRACAO_MIVORIO")]
		public int cdStatusIntegracaoMivorio {
			get {
				return this._cdStatusIntegracaoMivorio;
			}
			set {
				if ((this._cdStatusIntegracaoMivorio != value)) {
					this._cdStatusIntegracaoMivorio = value;
				}
			}
		}
		
		/// <summary>
		/// Plain bool, so the column must not hold NULL when read. A new instance writes false.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_GRAVOU_XML_FTP")]
		public bool xGravouXmlFtp {
			get {
				return this._xGravouXmlFtp;
			}
			set {
				if ((this._xGravouXmlFtp != value)) {
					this._xGravouXmlFtp = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_MOEDA")]
		public System.Nullable<int> cdMoeda {
			get {
				return this._cdMoeda;
			}
			set {
				if ((this._cdMoeda != value)) {
					this._cdMoeda = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="VL_COTACAO")]
		public decimal vlCotacao {
			get {
				return this._vlCotacao;
			}
			set {
				if ((this._vlCotacao != value)) {
					this._vlCotacao = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DS_UF_EMBARQUE_EXPORTACAO")]
		public string dsUfEmbarqueExportacao {
			get {
				return this._dsUfEmbarqueExportacao;
			}
			set {
				if ((this._dsUfEmbarqueExportacao != value)) {
					this._dsUfEmbarqueExportacao = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DS_LOCAL_EMBARQUE_EXPORTACAO")]
		public string dsLocalEmbarqueExportacao {
			get {
				return this._dsLocalEmbarqueExportacao;
			}
			set {
				if ((this._dsLocalEmbarqueExportacao != value)) {
					this._dsLocalEmbarqueExportacao = value;
				}
			}
		}
		
		/// <summary>
		/// The last three properties use long names (NumeroProtocoloNfse, NumeroNfse,
		/// DescricaoVerificacaoNfse), while their fields keep the nr and ds prefixes. Queries must
		/// use the property names, which the attributes map to the columns shown.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_PROTOCOLO_NFSE")]
		public string NumeroProtocoloNfse {
			get {
				return this._nrProtocoloNfse;
			}
			set {
				if ((this._nrProtocoloNfse != value)) {
					this._nrProtocoloNfse = value;
				}
			}
		}
		
		/// <summary>
		/// long? maps to a 64-bit column. A value such as 3000000000 fits here, but it would not
		/// fit nrDocumento, whose int? tops out at 2147483647.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_NUMERO_NFSE")]
		public System.Nullable<long> NumeroNfse {
			get {
				return this._nrNumeroNfse;
			}
			set {
				if ((this._nrNumeroNfse != value)) {
					this._nrNumeroNfse = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DS_VERIFICACAO_NFSE")]
		public string DescricaoVerificacaoNfse {
			get {
				return this._dsVerificacaoNfse;
			}
			set {
				if ((this._dsVerificacaoNfse != value)) {
					this._dsVerificacaoNfse = value;
				}
			}
		}
	}
	
	/// <summary>
	/// Read-only mapping. With no member marked as key, a DataContext rejects insert, update and
	/// delete of these objects, so they serve only as query results. Every member is nullable, so a
	/// row with NULL in any column still materializes.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="SEL_PESQUISA_PERMISSOES_USUARIOS_GRUPO")]
	public class PesquisaPermissoesUsuariosGrupo {
		
		/// <summary>
		/// Three-state flags, where null means the row carried NULL. A test such as xAcesso == true
		/// treats null as false, while reading .Value on null throws InvalidOperationException.
		/// </summary>
		private System.Nullable<bool> _xAcesso;
		
		private System.Nullable<bool> _xVisualizar;
		
		private System.Nullable<bool> _xExcluir;
		
		private System.Nullable<bool> _xAlterar;
		
		private System.Nullable<bool> _xIncluir;
		
		private string _dsNomeform;
		
		private System.Nullable<int> _cdGrupo;
		
		private System.Nullable<bool> _xOcultaPesquisa;
		
		private System.Nullable<bool> _xMetodo;
		
		private System.Nullable<int> _cdCampo;
		
		private System.Nullable<bool> _xHabilitaCampos;
		
		private System.Nullable<int> _cdModulo;
		
		private string _dsFormulario;
		
		/// <summary>
		/// Nullable here, while UsuarioPermissoes holds the same column as a plain int. Copying
		/// from this class to that one needs a rule for null; GetValueOrDefault() gives 0.
		/// </summary>
		private System.Nullable<int> _nrDiasAlterarDados;
		
		private string _dsCampoOrdenar;
		
		private System.Nullable<int> _cdEmpresa;
		
		private System.Nullable<int> _cdFilial;
		
		private System.Nullable<int> _cdFormulario;
		
		/// <summary>
		/// Every field starts null, since every member of this class is nullable.
		/// </summary>
		public PesquisaPermissoesUsuariosGrupo() {
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_ACESSO")]
		public System.Nullable<bool> xAcesso {
			get {
				return this._xAcesso;
			}
			set {
				// Nullable<bool> comparison is lifted. null and false are unequal, so assigning
				// false over null stores false.
				if ((this._xAcesso != value)) {
					this._xAcesso = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_VISUALIZAR")]
		public System.Nullable<bool> xVisualizar {
			get {
				return this._xVisualizar;
			}
			set {
				if ((this._xVisualizar != value)) {
					this._xVisualizar = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_EXCLUIR")]
		public System.Nullable<bool> xExcluir {
			get {
				return this._xExcluir;
			}
			set {
				if ((this._xExcluir != value)) {
					this._xExcluir = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_ALTERAR")]
		public System.Nullable<bool> xAlterar {
			get {
				return this._xAlterar;
			}
			set {
				if ((this._xAlterar != value)) {
					this._xAlterar = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_INCLUIR")]
		public System.Nullable<bool> xIncluir {
			get {
				return this._xIncluir;
			}
			set {
				if ((this._xIncluir != value)) {
					this._xIncluir = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DS_NOMEFORM")]
		public string dsNomeform {
			get {
				return this._dsNomeform;
			}
			set {
				if ((this._dsNomeform != value)) {
					this._dsNomeform = value;
				}
			}
		}
		
		/// <summary>
		/// CD_GRUPO exists only in this class. UsuarioPermissoes carries a user code
		/// (CD_CODUSUARIO) in its place.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_GRUPO")]
		public System.Nullable<int> cdGrupo {
			get {
				return this._cdGrupo;
			}
			set {
				if ((this._cdGrupo != value)) {
					this._cdGrupo = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_OCULTA_PESQUISA")]
		public System.Nullable<bool> xOcultaPesquisa {
			get {
				return this._xOcultaPesquisa;
			}
			set {
				if ((this._xOcultaPesquisa != value)) {
					this._xOcultaPesquisa = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_METODO")]
		public System.Nullable<bool> xMetodo {
			get {
				return this._xMetodo;
			}
			set {
				if ((this._xMetodo != value)) {
					this._xMetodo = value;
				}
			}
		}
		
		/// <summary>
		/// int? here, but a plain int in UsuarioPermissoes. A null copied across has to become a
		/// number first.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_CAMPO")]
		public System.Nullable<int> cdCampo {
			get {
				return this._cdCampo;
			}
			set {
				if ((this._cdCampo != value)) {
					this._cdCampo = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_HABILITA_CAMPOS")]
		public System.Nullable<bool> xHabilitaCampos {
			get {
				return this._xHabilitaCampos;
			}
			set {
				if ((this._xHabilitaCampos != value)) {
					this._xHabilitaCampos = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_MODULO")]
		public System.Nullable<int> cdModulo {
			get {
				return this._cdModulo;
			}
			set {
				if ((this._cdModulo != value)) {
					this._cdModulo = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DS_FORMULARIO")]
		public string dsFormulario {
			get {
				return this._dsFormulario;
			}
			set {
				if ((this._dsFormulario != value)) {
					this._dsFormulario = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_DIAS_ALTERAR_DADOS")]
		public System.Nullable<int> nrDiasAlterarDados {
			get {
				return this._nrDiasAlterarDados;
			}
			set {
				if ((this._nrDiasAlterarDados != value)) {
					this._nrDiasAlterarDados = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DS_CAMPO_ORDENAR")]
		public string dsCampoOrdenar {
			get {
				return this._dsCampoOrdenar;
			}
			set {
				if ((this._dsCampoOrdenar != value)) {
					this._dsCampoOrdenar = value;
				}
			}
		}
		
		/// <summary>
		/// Nullable in both permission classes, so company and branch codes copy between them
		/// without conversion. A null here is a distinct value from 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_EMPRESA")]
		public System.Nullable<int> cdEmpresa {
			get {
				return this._cdEmpresa;
			}
			set {
				if ((this._cdEmpresa != value)) {
					this._cdEmpresa = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_FILIAL")]
		public System.Nullable<int> cdFilial {
			get {
				return this._cdFilial;
			}
			set {
				if ((this._cdFilial != value)) {
					this._cdFilial = value;
				}
			}
		}
		
		/// <summary>
		/// No member is marked as key, so rows are read without identity caching. Rows returning
		/// the same CD_FORMULARIO each keep their own values.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_FORMULARIO")]
		public System.Nullable<int> cdFormulario {
			get {
				return this._cdFormulario;
			}
			set {
				if ((this._cdFormulario != value)) {
					this._cdFormulario = value;
				}
			}
		}
	}
	
	/// <summary>
	/// Maps TBL_TIPO_DOCUMENTOS. With cdTipodocumento as key, instances are tracked by identity and
	/// can be inserted, updated and deleted through a DataContext. Most members are plain bool
	/// flags, each read from a column that must not hold NULL.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="TBL_TIPO_DOCUMENTOS")]
	public class TipoDocumentos : EntidadeBase {
		
		/// <summary>
		/// Backing store of the key. It starts at 0, and because the key is not marked as generated
		/// by the database, the assigned value is what an insert sends.
		/// </summary>
		private int _cdTipodocumento;
		
		private int _cdOperacao;
		
		private int _cdUsuario;
		
		private int _cdUsuarioat;
		
		private string _dsTipodocumento;
		
		private System.DateTime _dtCadastro;
		
		private System.DateTime _dtAtualizacao;
		
		private bool _xAtivo;
		
		private System.Nullable<int> _cdCme;
		
		private bool _xCreditoCiap;
		
		private bool _xGeraFinCp;
		
		private bool _xGeraFinCr;
		
		private bool _xGeraDebitoEntrega;
		
		private bool _xTransferencia;
		
		private bool _xCupomReferenciado;
		
		private bool _xCreditoIcms;
		
		private System.Nullable<int> _cdOperacaoComFiscal;
		
		private bool _xSimplesRemessa;
		
		private int _nrValorUnitario;
		
		private bool _xBuscaCstMaterial;
		
		private bool _xCreditoIpi;
		
		private bool _xNotaImportacao;
		
		private bool _xAlterarValorTotalItem;
		
		/// <summary>
		/// Nullable here, though NotasFaturamento stores CD_CARTEIRA and CD_FORMA_PAGAMENTO as
		/// plain int. Carrying a null from this class into that one needs an explicit default, or
		/// the Value access throws.
		/// </summary>
		private System.Nullable<int> _cdCarteira;
		
		private System.Nullable<int> _cdFormaPagamento;
		
		private bool _xNotaExportacao;
		
		private bool _xEstoqueFuturo;
		
		private int _cdTipoDevolucao;
		
		private System.Nullable<int> _cdCmeTransferencia;
		
		private bool _xContraNotaProdutor;
		
		private System.Nullable<int> _cdEmpresa;
		
		private System.Nullable<int> _cdTipodocumentoDuplicado;
		
		private System.Nullable<int> _cdCmeCupomReferenciado;
		
		private string _dsRegraObservacaoDevolucao;
		
		private bool _xBloquearEdicaoDados;
		
		private bool _xExibirConferenciaEntrega;
		
		private bool _xConferenciaProduto;
		
		private bool _xUtilizaGradeTributaria;
		
		private System.Nullable<int> _cdSerieNf;
		
		private bool _xVerificarDocumentoReferenciado;
		
		private bool _xBuscarFormaPagamentoEntidade;
		
		private bool _xBuscarCarteiraEntidade;
		
		private bool _xValorUnitarioRateio;
		
		private bool _xUtilizarGradeTributariaTransferenciaEntrada;
		
		private bool _xAtualizaDataUltimaCompra;
		
		private bool _xZerarFreteDocumentoOrigem;
		
		private System.Nullable<int> _cdMensagem;
		
		/// <summary>
		/// Same column name and same int type as NotasFaturamento.nrFinalidadeNfe, so the value
		/// copies across without conversion.
		/// </summary>
		private int _nrFinalidadeNfe;
		
		private bool _xSomaFreteAdiantamento;
		
		private bool _xUtilizaAbreviaturaUnidadeConversao;
		
		private bool _xObrigatorioInserirMotivoDevolucao;
		
		private int _nrTipoEntregaFutura;
		
		private bool _xAtualizaFichaTecnica;
		
		private bool _xTransferenciaCompraPropriaFilial;
		
		private int _nrFormaEmissao;
		
		private bool _xGeraDifal;
		
		/// <summary>
		/// A new instance has all 33 flags false, including xAtivo. X_ATIVO is therefore written as
		/// false unless it is set before insert.
		/// </summary>
		public TipoDocumentos() {
		}
		
		/// <summary>
		/// Primary key of this class. Two reads of the same CD_TIPODOCUMENTO in one DataContext
		/// return the same object, so an edit made through one reference shows through the other.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_TIPODOCUMENTO", IsPrimaryKey=true)]
		public int cdTipodocumento {
			get {
				return this._cdTipodocumento;
			}
			set {
				if ((this._cdTipodocumento != value)) {
					this._cdTipodocumento = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_OPERACAO")]
		public int cdOperacao {
			get {
				return this._cdOperacao;
			}
			set {
				if ((this._cdOperacao != value)) {
					this._cdOperacao = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_USUARIO")]
		public int cdUsuario {
			get {
				return this._cdUsuario;
			}
			set {
				if ((this._cdUsuario != value)) {
					this._cdUsuario = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_USUARIOAT")]
		public int cdUsuarioat {
			get {
				return this._cdUsuarioat;
			}
			set {
				if ((this._cdUsuarioat != value)) {
					this._cdUsuarioat = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DS_TIPODOCUMENTO")]
		public string dsTipodocumento {
			get {
				return this._dsTipodocumento;
			}
			set {
				if ((this._dsTipodocumento != value)) {
					this._dsTipodocumento = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DT_CADASTRO")]
		public System.DateTime dtCadastro {
			get {
				return this._dtCadastro;
			}
			set {
				if ((this._dtCadastro != value)) {
					this._dtCadastro = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DT_ATUALIZACAO")]
		public System.DateTime dtAtualizacao {
			get {
				return this._dtAtualizacao;
			}
			set {
				if ((this._dtAtualizacao != value)) {
					this._dtAtualizacao = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_ATIVO")]
		public bool xAtivo {
			get {
				return this._xAtivo;
			}
			set {
				if ((this._xAtivo != value)) {
					this._xAtivo = value;
				}
			}
		}
		
		/// <summary>
		/// Nullable, so X columns aside, the links held by this class can be absent. A null is
		/// written as NULL rather than 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_CME")]
		public System.Nullable<int> cdCme {
			get {
				return this._cdCme;
			}
			set {
				if ((this._cdCme != value)) {
					this._cdCme = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_CREDITO_CIAP")]
		public bool xCreditoCiap {
			get {
				return this._xCreditoCiap;
			}
			set {
				if ((this._xCreditoCiap != value)) {
					this._xCreditoCiap = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_GERA_FIN_CP")]
		public bool xGeraFinCp {
			get {
				return this._xGeraFinCp;
			}
			set {
				if ((this._xGeraFinCp != value)) {
					this._xGeraFinCp = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_GERA_FIN_CR")]
		public bool xGeraFinCr {
			get {
				return this._xGeraFinCr;
			}
			set {
				if ((this._xGeraFinCr != value)) {
					this._xGeraFinCr = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_GERA_DEBITO_ENTREGA")]
		public bool xGeraDebitoEntrega {
			get {
				return this._xGeraDebitoEntrega;
			}
			set {
				if ((this._xGeraDebitoEntrega != value)) {
					this._xGeraDebitoEntrega = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_TRANSFERENCIA")]
		public bool xTransferencia {
			get {
				return this._xTransferencia;
			}
			set {
				if ((this._xTransferencia != value)) {
					this._xTransferencia = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_CUPOM_REFERENCIADO")]
		public bool xCupomReferenciado {
			get {
				return this._xCupomReferenciado;
			}
			set {
				if ((this._xCupomReferenciado != value)) {
					this._xCupomReferenciado = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_CREDITO_ICMS")]
		public bool xCreditoIcms {
			get {
				return this._xCreditoIcms;
			}
			set {
				if ((this._xCreditoIcms != value)) {
					this._xCreditoIcms = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_OPERACAO_COM_FISCAL")]
		public System.Nullable<int> cdOperacaoComFiscal {
			get {
				return this._cdOperacaoComFiscal;
			}
			set {
				if ((this._cdOperacaoComFiscal != value)) {
					this._cdOperacaoComFiscal = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_SIMPLES_REMESSA")]
		public bool xSimplesRemessa {
			get {
				return this._xSimplesRemessa;
			}
			set {
				if ((this._xSimplesRemessa != value)) {
					this._xSimplesRemessa = value;
				}
			}
		}
		
		/// <summary>
		/// An int, so it holds whole numbers only; a value like 2.5 cannot be stored here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_VALOR_UNITARIO")]
		public int nrValorUnitario {
			get {
				return this._nrValorUnitario;
			}
			set {
				if ((this._nrValorUnitario != value)) {
					this._nrValorUnitario = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_BUSCA_CST_MATERIAL")]
		public bool xBuscaCstMaterial {
			get {
				return this._xBuscaCstMaterial;
			}
			set {
				if ((this._xBuscaCstMaterial != value)) {
					this._xBuscaCstMaterial = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_CREDITO_IPI")]
		public bool xCreditoIpi {
			get {
				return this._xCreditoIpi;
			}
			set {
				if ((this._xCreditoIpi != value)) {
					this._xCreditoIpi = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_NOTA_IMPORTACAO")]
		public bool xNotaImportacao {
			get {
				return this._xNotaImportacao;
			}
			set {
				if ((this._xNotaImportacao != value)) {
					this._xNotaImportacao = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_ALTERAR_VALOR_TOTAL_ITEM")]
		public bool xAlterarValorTotalItem {
			get {
				return this._xAlterarValorTotalItem;
			}
			set {
				if ((this._xAlterarValorTotalItem != value)) {
					this._xAlterarValorTotalItem = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_CARTEIRA")]
		public System.Nullable<int> cdCarteira {
			get {
				return this._cdCarteira;
			}
			set {
				if ((this._cdCarteira != value)) {
					this._cdCarteira = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_FORMA_PAGAMENTO")]
		public System.Nullable<int> cdFormaPagamento {
			get {
				return this._cdFormaPagamento;
			}
			set {
				if ((this._cdFormaPagamento != value)) {
					this._cdFormaPagamento = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_NOTA_EXPORTACAO")]
		public bool xNotaExportacao {
			get {
				return this._xNotaExportacao;
			}
			set {
				if ((this._xNotaExportacao != value)) {
					this._xNotaExportacao = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_ESTOQUE_FUTURO")]
		public bool xEstoqueFuturo {
			get {
				return this._xEstoqueFuturo;
			}
			set {
				if ((this._xEstoqueFuturo != value)) {
					this._xEstoqueFuturo = value;
				}
			}
		}
		
		/// <summary>
		/// Plain int, unlike the nullable codes around it. A new instance writes 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_TIPO_DEVOLUCAO")]
		public int cdTipoDevolucao {
			get {
				return this._cdTipoDevolucao;
			}
			set {
				if ((this._cdTipoDevolucao != value)) {
					this._cdTipoDevolucao = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_CME_TRANSFERENCIA")]
		public System.Nullable<int> cdCmeTransferencia {
			get {
				return this._cdCmeTransferencia;
			}
			set {
				if ((this._cdCmeTransferencia != value)) {
					this._cdCmeTransferencia = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_CONTRA_NOTA_PRODUTOR")]
		public bool xContraNotaProdutor {
			get {
				return this._xContraNotaProdutor;
			}
			set {
				if ((this._xContraNotaProdutor != value)) {
					this._xContraNotaProdutor = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_EMPRESA")]
		public System.Nullable<int> cdEmpresa {
			get {
				return this._cdEmpresa;
			}
			set {
				if ((this._cdEmpresa != value)) {
					this._cdEmpresa = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_TIPODOCUMENTO_DUPLICADO")]
		public System.Nullable<int> cdTipodocumentoDuplicado {
			get {
				return this._cdTipodocumentoDuplicado;
			}
			set {
				if ((this._cdTipodocumentoDuplicado != value)) {
					this._cdTipodocumentoDuplicado = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_CME_CUPOM_REFERENCIADO")]
		public System.Nullable<int> cdCmeCupomReferenciado {
			get {
				return this._cdCmeCupomReferenciado;
			}
			set {
				if ((this._cdCmeCupomReferenciado != value)) {
					this._cdCmeCupomReferenciado = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DS_REGRA_OBSERVACAO_DEVOLUCAO")]
		public string dsRegraObservacaoDevolucao {
			get {
				return this._dsRegraObservacaoDevolucao;
			}
			set {
				if ((this._dsRegraObservacaoDevolucao != value)) {
					this._dsRegraObservacaoDevolucao = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_BLOQUEAR_EDICAO_DADOS")]
		public bool xBloquearEdicaoDados {
			get {
				return this._xBloquearEdicaoDados;
			}
			set {
				if ((this._xBloquearEdicaoDados != value)) {
					this._xBloquearEdicaoDados = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_EXIBIR_CONFERENCIA_ENTREGA")]
		public bool xExibirConferenciaEntrega {
			get {
				return this._xExibirConferenciaEntrega;
			}
			set {
				if ((this._xExibirConferenciaEntrega != value)) {
					this._xExibirConferenciaEntrega = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_CONFERENCIA_PRODUTO")]
		public bool xConferenciaProduto {
			get {
				return this._xConferenciaProduto;
			}
			set {
				if ((this._xConferenciaProduto != value)) {
					this._xConferenciaProduto = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_UTILIZA_GRADE_TRIBUTARIA")]
		public bool xUtilizaGradeTributaria {
			get {
				return this._xUtilizaGradeTributaria;
			}
			set {
				if ((this._xUtilizaGradeTributaria != value)) {
					this._xUtilizaGradeTributaria = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_SERIE_NF")]
		public System.Nullable<int> cdSerieNf {
			get {
				return this._cdSerieNf;
			}
			set {
				if ((this._cdSerieNf != value)) {
					this._cdSerieNf = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_VERIFICAR_DOCUMENTO_REFERENCIADO")]
		public bool xVerificarDocumentoReferenciado {
			get {
				return this._xVerificarDocumentoReferenciado;
			}
			set {
				if ((this._xVerificarDocumentoReferenciado != value)) {
					this._xVerificarDocumentoReferenciado = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_BUSCAR_FORMA_PAGAMENTO_ENTIDADE")]
		public bool xBuscarFormaPagamentoEntidade {
			get {
				return this._xBuscarFormaPagamentoEntidade;
			}
			set {
				if ((this._xBuscarFormaPagamentoEntidade != value)) {
					this._xBuscarFormaPagamentoEntidade = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_BUSCAR_CARTEIRA_ENTIDADE")]
		public bool xBuscarCarteiraEntidade {
			get {
				return this._xBuscarCarteiraEntidade;
			}
			set {
				if ((this._xBuscarCarteiraEntidade != value)) {
					this._xBuscarCarteiraEntidade = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_VALOR_UNITARIO_RATEIO")]
		public bool xValorUnitarioRateio {
			get {
				return this._xValorUnitarioRateio;
			}
			set {
				if ((this._xValorUnitarioRateio != value)) {
					this._xValorUnitarioRateio = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_UTILIZAR_GRADE_TRIBUTARIA_TRANSFERENCIA_ENTRADA")]
		public bool xUtilizarGradeTributariaTransferenciaEntrada {
			get {
				return this._xUtilizarGradeTributariaTransferenciaEntrada;
			}
			set {
				if ((this._xUtilizarGradeTributariaTransferenciaEntrada != value)) {
					this._xUtilizarGradeTributariaTransferenciaEntrada = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_ATUALIZA_DATA_ULTIMA_COMPRA")]
		public bool xAtualizaDataUltimaCompra {
			get {
				return this._xAtualizaDataUltimaCompra;
			}
			set {
				if ((this._xAtualizaDataUltimaCompra != value)) {
					this._xAtualizaDataUltimaCompra = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_ZERAR_FRETE_DOCUMENTO_ORIGEM")]
		public bool xZerarFreteDocumentoOrigem {
			get {
				return this._xZerarFreteDocumentoOrigem;
			}
			set {
				if ((this._xZerarFreteDocumentoOrigem != value)) {
					this._xZerarFreteDocumentoOrigem = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_MENSAGEM")]
		public System.Nullable<int> cdMensagem {
			get {
				return this._cdMensagem;
			}
			set {
				if ((this._cdMensagem != value)) {
					this._cdMensagem = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_FINALIDADE_NFE")]
		public int nrFinalidadeNfe {
			get {
				return this._nrFinalidadeNfe;
			}
			set {
				if ((this._nrFinalidadeNfe != value)) {
					this._nrFinalidadeNfe = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_SOMA_FRETE_ADIANTAMENTO")]
		public bool xSomaFreteAdiantamento {
			get {
				return this._xSomaFreteAdiantamento;
			}
			set {
				if ((this._xSomaFreteAdiantamento != value)) {
					this._xSomaFreteAdiantamento = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_UTILIZA_ABREVIATURA_UNIDADE_CONVERSAO")]
		public bool xUtilizaAbreviaturaUnidadeConversao {
			get {
				return this._xUtilizaAbreviaturaUnidadeConversao;
			}
			set {
				if ((this._xUtilizaAbreviaturaUnidadeConversao != value)) {
					this._xUtilizaAbreviaturaUnidadeConversao = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_OBRIGATORIO_INSERIR_MOTIVO_DEVOLUCAO")]
		public bool xObrigatorioInserirMotivoDevolucao {
			get {
				return this._xObrigatorioInserirMotivoDevolucao;
			}
			set {
				if ((this._xObrigatorioInserirMotivoDevolucao != value)) {
					this._xObrigatorioInserirMotivoDevolucao = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_TIPO_ENTREGA_FUTURA")]
		public int nrTipoEntregaFutura {
			get {
				return this._nrTipoEntregaFutura;
			}
			set {
				if ((this._nrTipoEntregaFutura != value)) {
					this._nrTipoEntregaFutura = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_ATUALIZA_FICHA_TECNICA")]
		public bool xAtualizaFichaTecnica {
			get {
				return this._xAtualizaFichaTecnica;
			}
			set {
				if ((this._xAtualizaFichaTecnica != value)) {
					this._xAtualizaFichaTecnica = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_TRANSFERENCIA_COMPRA_PROPRIA_FILIAL")]
		public bool xTransferenciaCompraPropriaFilial {
			get {
				return this._xTransferenciaCompraPropriaFilial;
			}
			set {
				if ((this._xTransferenciaCompraPropriaFilial != value)) {
					this._xTransferenciaCompraPropriaFilial = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_FORMA_EMISSAO")]
		public int nrFormaEmissao {
			get {
				return this._nrFormaEmissao;
			}
			set {
				if ((this._nrFormaEmissao != value)) {
					this._nrFormaEmissao = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_GERA_DIFAL")]
		public bool xGeraDifal {
			get {
				return this._xGeraDifal;
			}
			set {
				if ((this._xGeraDifal != value)) {
					this._xGeraDifal = value;
				}
			}
		}
	}
	
	/// <summary>
	/// Maps TBL_USUARIOS_PERMISSOES without a key member. A DataContext can query these rows but
	/// rejects insert, update and delete of them. The flags are plain bool, unlike the bool? in
	/// PesquisaPermissoesUsuariosGrupo, so a NULL in any flag column makes the read fail.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="TBL_USUARIOS_PERMISSOES")]
	public class UsuarioPermissoes {
		
		/// <summary>
		/// Plain int, so a NULL in CD_CODUSUARIO would make the row unreadable into this class.
		/// </summary>
		private int _cdCodusuario;
		
		private int _cdFormulario;
		
		private bool _xAcesso;
		
		private bool _xVisualizar;
		
		private bool _xExcluir;
		
		private bool _xAlterar;
		
		private bool _xIncluir;
		
		private bool _xOcultaPesquisa;
		
		private bool _xMetodo;
		
		private int _cdCampo;
		
		private bool _xHabilitaCampos;
		
		private int _nrDiasAlterarDados;
		
		private string _dsCampoOrdenar;
		
		private System.Nullable<int> _cdEmpresa;
		
		private System.Nullable<int> _cdFilial;
		
		/// <summary>
		/// All flags start false, the codes and day count start at 0, and the text and company and
		/// branch codes start null.
		/// </summary>
		public UsuarioPermissoes() {
		}
		
		/// <summary>
		/// Neither this member nor cdFormulario is marked as key. No identity map applies, so a
		/// user and form pair that appears in several rows yields several separate objects.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_CODUSUARIO")]
		public int cdCodusuario {
			get {
				return this._cdCodusuario;
			}
			set {
				if ((this._cdCodusuario != value)) {
					this._cdCodusuario = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_FORMULARIO")]
		public int cdFormulario {
			get {
				return this._cdFormulario;
			}
			set {
				if ((this._cdFormulario != value)) {
					this._cdFormulario = value;
				}
			}
		}
		
		/// <summary>
		/// Two-state flag. When a row is read into this class, a NULL here throws instead of
		/// becoming false.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_ACESSO")]
		public bool xAcesso {
			get {
				return this._xAcesso;
			}
			set {
				// Plain bool comparison. Assigning the value already held leaves the field
				// untouched.
				if ((this._xAcesso != value)) {
					this._xAcesso = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_VISUALIZAR")]
		public bool xVisualizar {
			get {
				return this._xVisualizar;
			}
			set {
				if ((this._xVisualizar != value)) {
					this._xVisualizar = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_EXCLUIR")]
		public bool xExcluir {
			get {
				return this._xExcluir;
			}
			set {
				if ((this._xExcluir != value)) {
					this._xExcluir = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_ALTERAR")]
		public bool xAlterar {
			get {
				return this._xAlterar;
			}
			set {
				if ((this._xAlterar != value)) {
					this._xAlterar = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_INCLUIR")]
		public bool xIncluir {
			get {
				return this._xIncluir;
			}
			set {
				if ((this._xIncluir != value)) {
					this._xIncluir = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_OCULTA_PESQUISA")]
		public bool xOcultaPesquisa {
			get {
				return this._xOcultaPesquisa;
			}
			set {
				if ((this._xOcultaPesquisa != value)) {
					this._xOcultaPesquisa = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_METODO")]
		public bool xMetodo {
			get {
				return this._xMetodo;
			}
			set {
				if ((this._xMetodo != value)) {
					this._xMetodo = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_CAMPO")]
		public int cdCampo {
			get {
				return this._cdCampo;
			}
			set {
				if ((this._cdCampo != value)) {
					this._cdCampo = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="X_HABILITA_CAMPOS")]
		public bool xHabilitaCampos {
			get {
				return this._xHabilitaCampos;
			}
			set {
				if ((this._xHabilitaCampos != value)) {
					this._xHabilitaCampos = value;
				}
			}
		}
		
		/// <summary>
		/// 0 when never set. Copying the int? counterpart from PesquisaPermissoesUsuariosGrupo with
		/// GetValueOrDefault() also turns null into 0, so the two cases look the same here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NR_DIAS_ALTERAR_DADOS")]
		public int nrDiasAlterarDados {
			get {
				return this._nrDiasAlterarDados;
			}
			set {
				if ((this._nrDiasAlterarDados != value)) {
					this._nrDiasAlterarDados = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DS_CAMPO_ORDENAR")]
		public string dsCampoOrdenar {
			get {
				return this._dsCampoOrdenar;
			}
			set {
				if ((this._dsCampoOrdenar != value)) {
					this._dsCampoOrdenar = value;
				}
			}
		}
		
		/// <summary>
		/// Nullable, matching PesquisaPermissoesUsuariosGrupo. A null company or branch code is
		/// kept apart from 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_EMPRESA")]
		public System.Nullable<int> cdEmpresa {
			get {
				return this._cdEmpresa;
			}
			set {
				if ((this._cdEmpresa != value)) {
					this._cdEmpresa = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CD_FILIAL")]
		public System.Nullable<int> cdFilial {
			get {
				return this._cdFilial;
			}
			set {
				if ((this._cdFilial != value)) {
					this._cdFilial = value;
				}
			}
		}
	}
}
