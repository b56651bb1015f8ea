/*
 * Maps each row of TBL_CIOT to a Ciot object through LinqToDB attributes, one property per column,
 * with no behaviour of its own. The class inherits TabelaBase and adds only column mappings, so
 * reads and writes go through whatever LinqToDB data connection the caller uses. Rows in
 * TBL_CIOT_CONTRATANTES point at it by value only, since no association attribute is declared, so
 * joins between the two are written by hand.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.CIOT
{
    [Table(Name = "TBL_CIOT")]
    public class Ciot : TabelaBase
    {
        /// <summary>
        /// SkipOnInsert leaves CD_CIOT out of INSERT statements, so the database supplies the key
        /// and any value set here before inserting is ignored; the property still serves as the key
        /// for updates and deletes.
        /// </summary>
        [Column(Name = "CD_CIOT", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        /// <summary>
        /// Typed with the same EStatusLancamento enum that OrdemCompra uses for its own CD_STATUS
        /// column.
        /// </summary>
        [Column(Name = "CD_STATUS")]
        public EStatusLancamento CodigoStatus { get; set; }
        [Column(Name = "CD_SERIE")]
        public int CodigoSerie { get; set; }
        [Column(Name = "CD_OPERACAO_TRANSPORTE")]
        public string CodigoOperacaoTransporte { get; set; }
        [Column(Name = "CD_TIPO_OPERACAO")]
        public int CodigoTipoOperacao { get; set; }
        [Column(Name = "CD_CONTRATADO")]
        public string CodigoContratado { get; set; }
        [Column(Name = "DS_RNTRC_CONTRATADO")]
        public string DescricaoRntrcContratado { get; set; }
        /// <summary>
        /// Held as text here, while CiotContratantes maps its CD_CONTRATANTE as int, so matching
        /// the two needs a conversion.
        /// </summary>
        [Column(Name = "CD_CONTRATANTE")]
        public string CodigoContratante { get; set; }
        [Column(Name = "DS_RNTRC_CONTRATANTE")]
        public string DescricaoRntrcContratante { get; set; }
        [Column(Name = "CD_DESTINATARIO")]
        public string CodigoDestinatario { get; set; }
        [Column(Name = "X_CONTINGENCIA")]
        public bool BoolContingencia { get; set; }
        [Column(Name = "DS_JUSTIFICATIVA_CONTINGENCIA")]
        public string DescricaoJustificativaContingencia { get; set; }
        /// <summary>
        /// The three trip and declaration dates are non-nullable: a new object holds
        /// DateTime.MinValue in each until set, and that is the value an insert would write.
        /// </summary>
        [Column(Name = "DT_DECLARACAO")]
        public DateTime DataDeclaracao { get; set; }
        [Column(Name = "DT_INICIO_VIAGEM")]
        public DateTime DataInicioViagem { get; set; }
        [Column(Name = "DT_FIM_VIAGEM")]
        public DateTime DataFimViagem { get; set; }
        [Column(Name = "NR_TIPO_LOCALIZACAO")]
        public int NumeroTipoLocalizacao { get; set; }
        /// <summary>
        /// Nullable, unlike most numeric columns in this class, so null stays distinct from 0.
        /// </summary>
        [Column(Name = "CD_MUNICIPIO_ORIGEM")]
        public int? CodigoMunicipioOrigem { get; set; }
        [Column(Name = "CD_MUNICIPIO_DESTINO")]
        public int? CodigoMunicipioDestino { get; set; }
        [Column(Name = "DS_CEP_ORIGEM")]
        public string DescricaoCepOrigem { get; set; }
        [Column(Name = "DS_CEP_DESTINO")]
        public string DescricaoCepDestino { get; set; }
        /// <summary>
        /// Coordinates are stored as text, so any numeric use needs parsing first.
        /// </summary>
        [Column(Name = "DS_LAT_ORIGEM")]
        public string DescricaoLatOrigem { get; set; }
        [Column(Name = "DS_LONG_ORIGEM")]
        public string DescricaoLongOrigem { get; set; }
        [Column(Name = "DS_LAT_DESTINO")]
        public string DescricaoLatDestino { get; set; }
        [Column(Name = "DS_LONG_DESTINO")]
        public string DescricaoLongDestino { get; set; }
        [Column(Name = "VL_DISTANCIA_PERCORRIDA")]
        public decimal ValorDistanciaPercorrida { get; set; }
        [Column(Name = "CD_CME")]
        public int CodigoCme { get; set; }
        [Column(Name = "VL_PESO_CARGA")]
        public decimal ValorPesoCarga { get; set; }
        [Column(Name = "CD_TIPO_CARGA")]
        public int CodigoTipoCarga { get; set; }
        [Column(Name = "X_ALTO_DESEMPENHO")]
        public bool BoolAltoDesempenho { get; set; }
        [Column(Name = "X_RETORNO_VAZIO")]
        public bool BoolRetornoVazio { get; set; }
        [Column(Name = "X_COMPOSICAO_VEICULAR")]
        public bool BoolComposicaoVeicular { get; set; }
        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }
        [Column(Name = "NR_QUANTIDADE_VIAGENS")]
        public int? NumeroQuantidadeViagens { get; set; }
        [Column(Name = "CD_PROTOCOLO")]
        public string CodigoProtocolo { get; set; }
        /// <summary>
        /// Raw bytes with no encoding fixed by the mapping; selecting whole Ciot objects loads both
        /// XML columns, so queries that do not need them can project only the columns they use.
        /// </summary>
        [Column(Name = "IM_XML_ENVIO")]
        public byte[] ImagemXmlEnvio { get; set; }
        [Column(Name = "IM_XML_RETORNO")]
        public byte[] ImagemXmlRetorno { get; set; }
        /// <summary>
        /// Null in this and DataEncerramento is kept apart from any real date, which the
        /// non-nullable DateTime columns above cannot express.
        /// </summary>
        [Column(Name = "DT_CANCELAMENTO")]
        public DateTime? DataCancelamento { get; set; }
        [Column(Name = "DS_JUSTIFICATIVA_CANCELAMENTO")]
        public string DescricaoJustificativaCancelamento { get; set; }
        [Column(Name = "DT_ENCERRAMENTO")]
        public DateTime? DataEncerramento { get; set; }
    }
}
