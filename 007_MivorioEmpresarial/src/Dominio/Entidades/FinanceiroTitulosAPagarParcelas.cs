/*
 * Maps each row of TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS to a LINQ to SQL entity. Each property
 * carries a Column attribute with the exact database column name, and a DataContext reads and
 * writes rows through those attributes. Non-nullable value-typed properties expect their column
 * never to hold null. The nullable ones (dtProrogacao, dtAceiteBoleto, dtGerouDda, cdCarteira,
 * cdIdContaAnaliseCreditoDda) accept it.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// The Name string must match the table exactly, because a misspelling still compiles and fails
    /// only when a query runs.
    /// </summary>
    [Table(Name = "TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS")]
    public class FinanceiroTitulosAPagarParcelas
    {
        [Column(Name = "CD_LANCAMENTO")]
        public int cdLancamento { get; set; }

        [Column(Name = "NR_PARCELA")]
        public int nrParcela { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }

        /// <summary>
        /// An unset DateTime holds DateTime.MinValue (year 1), so inserting without setting it
        /// sends that date, which a SQL Server datetime column, whose range starts in 1753,
        /// rejects. dtCadastro and dtAtualizacao work the same way.
        /// </summary>
        [Column(Name = "DT_VENCIMENTO")]
        public DateTime dtVencimento { get; set; }

        [Column(Name = "DT_PROROGACAO")]
        public DateTime? dtProrogacao { get; set; }

        [Column(Name = "VL_PARCELA")]
        public decimal vlParcela { get; set; }

        [Column(Name = "VL_SALDO")]
        public decimal vlSaldo { get; set; }

        [Column(Name = "NR_ATRASO")]
        public int nrAtraso { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        [Column(Name = "DT_ACEITE_BOLETO")]
        public DateTime? dtAceiteBoleto { get; set; }

        /// <summary>
        /// LINQ to SQL uses cdId alone for identity tracking, updates and deletes, and treats
        /// cdLancamento and nrParcela as plain columns. Without IsDbGenerated, an insert sends
        /// whatever cdId holds (0 if unset) and no generated value is read back.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int cdId { get; set; }

        [Column(Name = "VL_PARCELA_MOEDA")]
        public decimal vlParcelaMoeda { get; set; }

        [Column(Name = "DS_PARCELA_EXTENSO")]
        public string dsParcelaExtenso { get; set; }

        [Column(Name = "DS_INTERVALOS_VENCIMENTOS")]
        public string dsIntervalosVencimentos { get; set; }

        [Column(Name = "X_AUTORIZADO")]
        public bool xAutorizado { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int? cdCarteira { get; set; }

        [Column(Name = "DS_OBS")]
        public string dsObs { get; set; }

        [Column(Name = "DS_CODIGO_BARRA")]
        public string dsCodigoBarra { get; set; }

        [Column(Name = "DS_BORDERO")]
        public string dsBordero { get; set; }

        [Column(Name = "VL_PARCELA_ORIGINAL")]
        public decimal vlParcelaOriginal { get; set; }

        [Column(Name = "VL_JUROS_CALCULADO")]
        public decimal vlJurosCalculado { get; set; }

        [Column(Name = "VL_MULTA_CALCULADO")]
        public decimal vlMultaCalculado { get; set; }

        [Column(Name = "VL_DESCONTO_CALCULADO")]
        public decimal vlDescontoCalculado { get; set; }

        [Column(Name = "X_GEROU_DDA")]
        public bool xGerouDda { get; set; }

        [Column(Name = "DT_GEROU_DDA")]
        public DateTime? dtGerouDda { get; set; }

        [Column(Name = "DS_LINHA_DIGITAVEL")]
        public string dsLinhaDigitavel { get; set; }

        [Column(Name = "CD_ID_CONTA_ANALISE_CREDITO_DDA")]
        public int? cdIdContaAnaliseCreditoDda { get; set; }
    }
}
