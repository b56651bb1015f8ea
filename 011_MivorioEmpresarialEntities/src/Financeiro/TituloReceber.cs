/*
 * Maps a receivable title to TBL_FINANCEIRO_TITULOS_ARECEBER through LINQ to SQL attributes. It
 * exposes the same four interfaces as TituloPagar, so shared code can treat both kinds of title
 * alike. It holds data only. Installments (TituloReceberParcela) refer back to Codigo through
 * CodigoTituloReceber, and settlements (TituloReceberBaixa) through CodigoLancamento. Many link
 * codes are nullable, so a title may be stored without a payment, invoice, agreement, employee,
 * seller or point of sale.
 */
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using Mivorio.Empresarial.Entities.Faturamento;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    [Table(Name = "TBL_FINANCEIRO_TITULOS_ARECEBER")]
    public class TituloReceber : ITitulo, IEntidadeBase, ILancamentoBase, IMovimentacao
    {
        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_PAGAMENTO")]
        public int? CodigoPagamento { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        /// <summary>
        /// This property is mapped to the client column, while TituloPagar maps the same name to
        /// its supplier column.
        /// </summary>
        [Column(Name = "CD_CLIENTE")]
        public int CodigoEntidade { get; set; }
        [Column(Name = "CD_HISTORICO")]
        public int? CodigoHistorico { get; set; }
        [Column(Name = "CD_CONVENIO")]
        public int? CodigoConvenio { get; set; }
        [Column(Name = "CD_FUNCIONARIO")]
        public int? CodigoFuncionario { get; set; }
        [Column(Name = "CD_VENDEDOR")]
        public int? CodigoVendedor { get; set; }
        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }
        [Column(Name = "CD_PDV")]
        public int? CodigoPdv { get; set; }
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }
        [Column(Name = "CD_NOTA_FATURAMENTO")]
        public int? CodigoNotaFaturamento { get; set; }
        [Column(Name = "CD_NOTA_EMITIDA")]
        public int? CodigoOutrasNotas { get; set; }
        /// <summary>
        /// Typed as the OrigemDados enum, while the payable and settlement entities keep
        /// CD_ORIGEM_DADOS as a plain int. Comparisons on this class therefore use enum members
        /// rather than raw numbers.
        /// </summary>
        [Column(Name = "CD_ORIGEM_DADOS")]
        public OrigemDados OrigemDados { get; set; }
        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }
        [Column(Name = "DT_LANCAMENTO")]
        public DateTime DataLancamento { get; set; }
        /// <summary>
        /// Named QuantidadeParcelas here but NumeroParcelas on TituloPagar; both map NR_PARCELAS.
        /// </summary>
        [Column(Name = "NR_PARCELAS")]
        public int QuantidadeParcelas { get; set; }
        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }
        [Column(Name = "DS_REFERENTE")]
        public string Referente { get; set; }
        [Column(Name = "NR_DOCUMENTO")]
        public string NumeroDocumento { get; set; }
        [Column(Name = "VL_TITULO")]
        public decimal Valor { get; set; }
        [Column(Name = "CD_MOEDA")]
        public int? CodigoMoeda { get; set; }
        [Column(Name = "NR_NUMERO_NFSE")]
        public string NumeroNFSe { get; set; }
        /// <summary>
        /// ValorMoeda and ValorCotacao are independent columns beside Valor. No code here derives
        /// any one of them from the others, so any relation among them is set by whoever fills the
        /// entity.
        /// </summary>
        [Column(Name = "VL_TITULO_MOEDA")]
        public decimal ValorMoeda { get; set; }
        [Column(Name = "VL_COTACAO")]
        public decimal ValorCotacao { get; set; }
        [Column(Name = "DS_ESPECIE")]
        public string DescricaoEspecie { get; set; }
        /// <summary>
        /// Only the flag is stored; nothing in this class changes a credit limit.
        /// </summary>
        [Column(Name = "X_MOVIMENTA_LIMITE_CREDITO")]
        public bool MovimentaLimiteCredito { get; set; }
        [Column(Name = "DT_COMPETENCIA")]
        public DateTime? DataCompetencia { get; set; }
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
