/*
 * Maps one row of the TMP_NFE_IMPORTAR table to a plain object for LinqToDB, with each property
 * bound by attribute to a named column. The class holds no logic. Queries, inserts and updates
 * made through LinqToDB read and write these columns by the names in the attributes, not by the
 * property names.
 */
using System;
using LinqToDB.Mapping;
using System.Linq.Expressions;

//*** Tabela de destino: TMP_NFE_IMPORTAR.CD_ID ***//
namespace Mivorio.Empresarial.BD.TabelaMemoria
{
    /// <summary>
    /// The class name and property names are free to change, but the Name values in the attributes
    /// must match the real table and columns, or the generated SQL will reference columns that do
    /// not exist.
    /// </summary>
    [Table(Name = "TMP_NFE_IMPORTAR")]
    public class NfeImportar
    {
        /// <summary>
        /// Identity tells LinqToDB the database fills this key, so plain inserts leave it out. The
        /// value is only known after an identity-returning insert or a re-read of the row.
        /// </summary>
        [PrimaryKey, Identity]
        [Column(Name = "CD_ID")]
        public long CodigoId { get; set; }

        [Column(Name = "CD_FORNECEDOR"), NotNull]
        public int CodigoFornecedor { get; set; }

        /// <summary>
        /// Optional codes use int? so that a database NULL reads back as null, not as zero. NotNull
        /// codes such as CD_FORNECEDOR use plain int and default to 0 when unset.
        /// </summary>
        [Column(Name = "CD_TRANSPORTADOR"), Nullable]
        public int? CodigoTransportador { get; set; }

        [Column(Name = "CD_CARTEIRA"), NotNull]
        public int CodigoCarteira { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO"), NotNull]
        public int CodigoFormaPagamento { get; set; }

        [Column(Name = "CD_USUARIO"), NotNull]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// NotNull here only marks the column's nullability for LinqToDB. C# still lets the string
        /// be null, and such a value is sent as NULL for the database to reject.
        /// </summary>
        [Column(Name = "DS_FORNECEDOR"), NotNull]
        public string DescricaoFornecedor { get; set; }

        [Column(Name = "DS_SERIE"), Nullable]
        public string DescricaoSerie { get; set; }

        /// <summary>
        /// DateTime is a value type, so an unset date is sent as DateTime.MinValue rather than
        /// NULL. This is unlike the nullable DT_PROTOCOLO_NFE further down.
        /// </summary>
        [Column(Name = "DT_EMISSAO"), NotNull]
        public DateTime DataEmissao { get; set; }

        [Column(Name = "DT_ENTRADA"), NotNull]
        public DateTime DataEntrada { get; set; }

        [Column(Name = "NR_DOCUMENTO"), NotNull]
        public int NumeroDocumento { get; set; }

        [Column(Name = "NR_CHAVE_NFE"), NotNull]
        public string NumeroChaveNfe { get; set; }

        [Column(Name = "NR_CPFCNPJ_FORNECEDOR"), NotNull]
        public string NumeroCpfCnpjFornecedor { get; set; }

        [Column(Name = "VL_FRETENF"), NotNull]
        public decimal ValorFretenf { get; set; }

        [Column(Name = "VL_SEGURO"), NotNull]
        public decimal ValorSeguro { get; set; }

        [Column(Name = "VL_OUTRAS"), NotNull]
        public decimal ValorOutras { get; set; }

        [Column(Name = "VL_DESCONTO"), NotNull]
        public decimal ValorDesconto { get; set; }

        [Column(Name = "VL_TOTAL"), NotNull]
        public decimal ValorTotal { get; set; }

        [Column(Name = "CD_FRETE"), NotNull]
        public int CodigoFrete { get; set; }

        [Column(Name = "NR_ITENS"), NotNull]
        public int NumeroItens { get; set; }

        [Column(Name = "DS_OBS"), Nullable]
        public string DescricaoObs { get; set; }

        [Column(Name = "DS_OBS_FISCO"), Nullable]
        public string DescricaoObsFisco { get; set; }

        [Column(Name = "NR_PLACA"), Nullable]
        public string NumeroPlaca { get; set; }

        [Column(Name = "CD_CLIENTE"), Nullable]
        public int? CodigoCliente { get; set; }

        [Column(Name = "CD_VEICULO"), Nullable]
        public int? CodigoVeiculo { get; set; }

        [Column(Name = "NR_QUANTIDADE"), NotNull]
        public decimal NumeroQuantidade { get; set; }

        [Column(Name = "NR_PESO_LIQUIDO"), NotNull]
        public decimal NumeroPesoLiquido { get; set; }

        [Column(Name = "NR_PESO_BRUTO"), NotNull]
        public decimal NumeroPesoBruto { get; set; }

        [Column(Name = "NR_ID_PROTOCOLO_NFE"), Nullable]
        public string NumeroIdProtocoloNfe { get; set; }

        [Column(Name = "NR_AMBIENTE_NFE"), Nullable]
        public int? NumeroAmbienteNfe { get; set; }

        [Column(Name = "DS_VERSAO_NFE"), Nullable]
        public string DescricaoVersaoNfe { get; set; }

        [Column(Name = "DT_PROTOCOLO_NFE"), Nullable]
        public DateTime? DataProtocoloNfe { get; set; }

        [Column(Name = "NR_PROTOCOLO_NFE"), Nullable]
        public string NumeroProtocoloNfe { get; set; }

        [Column(Name = "DS_DIGVAL_PROTOCOLO_NFE"), Nullable]
        public string DescricaoDigvalProtocoloNfe { get; set; }

        [Column(Name = "CD_STATUS_NFE_RETORNO"), Nullable]
        public string CodigoStatusNfeRetorno { get; set; }

        [Column(Name = "DS_STATUS_RETORNO_NFE"), Nullable]
        public string DescricaoStatusRetornoNfe { get; set; }

        [Column(Name = "NR_FINALIDADE_NFE"), Nullable]
        public int? NumeroFinalidadeNfe { get; set; }

        /// <summary>
        /// The FCP ST value is nullable while the FCP ICMS value on the next column is not. Code
        /// that sums them must treat a null ValorFcpSt separately.
        /// </summary>
        [Column(Name = "VL_FCP_ST"), Nullable]
        public decimal? ValorFcpSt { get; set; }

        [Column(Name = "VL_FCP_ICMS"), NotNull]
        public decimal ValorFcpIcms { get; set; }

        /// <summary>
        /// Precision = 7 is handed to LinqToDB as the column's numeric precision for this and the
        /// next four tax values. No Scale is set on any of them. NotNull() with parentheses is the
        /// same attribute as NotNull.
        /// </summary>
        [Column(Name = "VL_BASE_IBS_CBS", Precision = 7), NotNull()]
        public decimal ValorBaseIbsCbs { get; set; }

        [Column(Name = "VL_IBS_MUNICIPAL", Precision = 7), NotNull()]
        public decimal ValorIbsMunicipal { get; set; }

        [Column(Name = "VL_IBS_ESTADUAL", Precision = 7), NotNull()]
        public decimal ValorIbsEstadual { get; set; }

        [Column(Name = "VL_CBS", Precision = 7), NotNull()]
        public decimal ValorCbs { get; set; }

        [Column(Name = "VL_IMPOSTO_SELETIVO", Precision = 7), NotNull()]
        public decimal ValorImpostoSeletivo { get; set; }
    }
}
