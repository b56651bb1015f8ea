/*
 * Maps a payable title header from TBL_FINANCEIRO_TITULOS_APAGAR, which holds the supplier,
 * payment form, portfolio, document data, total value, installment count and audit columns. Its
 * CD_LANCAMENTO key has the same column name that the installment and settlement tables carry. No
 * association is declared, so queries must join those tables explicitly.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Enumeradores;

namespace Mivorio.Empresarial.BD.Tabelas.Finaceiro
{
    [LinqToDB.Mapping.Table(Name = "TBL_FINANCEIRO_TITULOS_APAGAR")]
    public class TituloPagar : Ifiltros
    {
        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        /// <summary>
        /// CD_FORNECEDOR is exposed as CodigoEntidade, so a query that filters on that property
        /// filters the supplier column.
        /// </summary>
        [Column(Name = "CD_FORNECEDOR")]
        public int CodigoEntidade { get; set; }
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }
        [Column(Name = "DS_REFERENTE")]
        public string Referente { get; set; }
        [Column(Name = "NR_DOCUMENTO")]
        public string NumeroDocumento { get; set; }
        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }
        /// <summary>
        /// The currency, issued-note and purchase-entry codes and the issue date are nullable, so
        /// NULL in the database reads back as null rather than a value.
        /// </summary>
        [Column(Name = "CD_MOEDA")]
        public int? CodigoMoeda { get; set; }
        [Column(Name = "CD_NOTA_EMITIDA")]
        public int? CodigoOutrasNotas { get; set; }
        [Column(Name = "CD_ENTRADA_COMPRA")]
        public int? CodigoEntrada { get; set; }
        [Column(Name = "CD_ORIGEM_DADOS")]
        public int CodigoOrigemDados { get; set; }
        [Column(Name = "DT_EMISSAO")]
        public System.DateTime? DataEmissao { get; set; }
        [Column(Name = "DT_LANCAMENTO")]
        public System.DateTime DataLancamento { get; set; }
        [Column(Name = "NR_PARCELAS")]
        public int NumeroParcelas { get; set; }
        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }
        [Column(Name = "VL_TITULO")]
        public decimal Valor { get; set; }
        [Column(Name = "DS_ESPECIE")]
        public string Especie { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuarioCadastrou { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizo { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public System.DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public System.DateTime DataAtualizacao { get; set; }
        /// <summary>
        /// This property has no Column attribute, so under LinqToDB's default table mapping it is
        /// neither read nor written and only holds a value in memory.
        /// </summary>
        public string CodigoSerieNota { get; set; }

    }
}
