/*
 * Maps one row of TBL_COMPRAS_ORDEM_COMPRA to an OrdemCompra object with LinqToDB attributes; the
 * class only carries data and computes nothing. Header totals such as VL_TOTAL, VL_ICMS and
 * NR_ITENS are stored columns, so they agree with the rows in TBL_COMPRAS_ORDEM_COMPRA_ITENS only
 * if the writing code keeps them in step. Items and department permissions refer back to the order
 * through their own CD_ORDEM_COMPRA columns, with no association declared here.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Compras
{
    [Table(Name = "TBL_COMPRAS_ORDEM_COMPRA")]
    public class OrdemCompra : TabelaBase
    {
        /// <summary>
        /// IsIdentity makes LinqToDB leave this key out of inserts and updates; a plain Insert does
        /// not fill the property, so code that needs the new number must use an identity-returning
        /// insert such as InsertWithInt32Identity.
        /// </summary>
        [Column(Name = "CD_ORDEM_COMPRA", IsPrimaryKey = true, IsIdentity = true)]
        public int CodigoOrdemCompra { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }
        /// <summary>
        /// Enum-typed, while CD_STATUS_ANTERIOR below is a plain int?, so copying a status between
        /// the two needs a cast.
        /// </summary>
        [Column(Name = "CD_STATUS")]
        public EStatusLancamento CodigoStatus { get; set; }
        /// <summary>
        /// Nullable codes like this one hold null when unset, whereas non-nullable ones such as
        /// CD_FRETE default to 0 on a new object and are written as 0.
        /// </summary>
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int? CodigoFormaPagamento { get; set; }
        [Column(Name = "CD_CARTEIRA")]
        public int? CodigoCarteira { get; set; }
        [Column(Name = "CD_FRETE")]
        public int CodigoFrete { get; set; }
        [Column(Name = "CD_PRAZO_ENTREGA")]
        public int? CodigoPrazoEntrega { get; set; }
        [Column(Name = "CD_TRANSPORTADOR")]
        public int? CodigoTransportador { get; set; }
        [Column(Name = "DS_COMPRADOR")]
        public string DescricaoComprador { get; set; }
        [Column(Name = "DS_SOLICITANTE")]
        public string DescricaoSolicitante { get; set; }
        [Column(Name = "DS_REFERENTE")]
        public string DescricaoReferente { get; set; }
        [Column(Name = "DS_IMPOSTOS")]
        public string DescricaoImpostos { get; set; }
        [Column(Name = "DS_ATENCAO")]
        public string DescricaoAtencao { get; set; }
        [Column(Name = "DS_OBS")]
        public string DescricaoObs { get; set; }
        /// <summary>
        /// Amounts are non-nullable decimals that default to 0 on a new object, so unset values are
        /// inserted as zero rather than null.
        /// </summary>
        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }
        [Column(Name = "CD_COTACAO")]
        public int? CodigoCotacao { get; set; }
        [Column(Name = "CD_USUARIO_AUTORIZOU")]
        public int? CodigoUsuarioAutorizou { get; set; }
        [Column(Name = "DT_AUTORIZACAO")]
        public DateTime? DataAutorizacao { get; set; }
        [Column(Name = "CD_MODALIDADE")]
        public int? CodigoModalidade { get; set; }
        [Column(Name = "DS_MOTIVO_REPROVADO")]
        public string DescricaoMotivoReprovado { get; set; }
        [Column(Name = "DT_RECEBIMENTO")]
        public DateTime? DataRecebimento { get; set; }
        [Column(Name = "VL_COTACAO")]
        public decimal ValorCotacao { get; set; }
        [Column(Name = "CD_MOEDA")]
        public int? CodigoMoeda { get; set; }
        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }
        [Column(Name = "DT_ENTREGA_PREVISTA")]
        public DateTime? DataEntregaPrevista { get; set; }
        [Column(Name = "VL_OUTRAS")]
        public decimal ValorOutras { get; set; }
        [Column(Name = "VL_BASE_ICMS")]
        public decimal ValorBaseIcms { get; set; }
        [Column(Name = "Vl_ICMS")]
        public decimal ValorIcms { get; set; }
        [Column(Name = "Vl_ICMS_SUBST")]
        public decimal ValorIcmsSubst { get; set; }
        [Column(Name = "Vl_IPI")]
        public decimal ValorIpi { get; set; }
        [Column(Name = "VL_MATERIAIS")]
        public decimal ValorMateriais { get; set; }
        [Column(Name = "VL_BASE_IPI")]
        public decimal ValorBaseIpi { get; set; }
        [Column(Name = "NR_ITENS")]
        public int NumeroItens { get; set; }
        [Column(Name = "VL_TOTAL")]
        public decimal ValorTotal { get; set; }
        [Column(Name = "VL_FRETEAP")]
        public decimal ValorFreteap { get; set; }
        [Column(Name = "AL_ICMS_FRETEAP")]
        public decimal AliquotaIcmsFreteap { get; set; }
        [Column(Name = "VL_BASE_ICMS_SUBST")]
        public decimal ValorBaseIcmsSubst { get; set; }
        [Column(Name = "CD_USUARIO_REPROVOU")]
        public int? CodigoUsuarioReprovou { get; set; }
        [Column(Name = "DT_REPROVACAO")]
        public DateTime? DataReprovacao { get; set; }
        /// <summary>
        /// Each of the three vehicle codes has a matching text column (DS_VEICULO_DIGITADO,
        /// DS_VEICULO_DOIS_DIGITADO, DS_VEICULO_TRES_DIGITADO); the mapping does not tie a code to
        /// its text, so either can be set or left empty independently.
        /// </summary>
        [Column(Name = "CD_VEICULO")]
        public int? CodigoVeiculo { get; set; }
        [Column(Name = "CD_OBRA")]
        public int? CodigoObra { get; set; }
        [Column(Name = "CD_ORIGEM_DADOS")]
        public int? CodigoOrigemDados { get; set; }
        [Column(Name = "DS_TRANSPORTADOR_DIGITADO")]
        public string DescricaoTransportadorDigitado { get; set; }
        [Column(Name = "DS_VEICULO_DIGITADO")]
        public string DescricaoVeiculoDigitado { get; set; }
        [Column(Name = "NR_REGISTRO_BLOQUEADO_EDICAO")]
        public int? NumeroRegistroBloqueadoEdicao { get; set; }
        [Column(Name = "CD_USUARIO_EDITANDO_REGISTRO")]
        public int? CodigoUsuarioEditandoRegistro { get; set; }
        [Column(Name = "CD_LANCAMENTO_ORIGEM")]
        public int? CodigoLancamentoOrigem { get; set; }
        /// <summary>
        /// VL_DESCONTO and VL_FUNRURAL sit beside item columns of the same names in
        /// OrdemCompraItem; this class does not sum the items into them.
        /// </summary>
        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }
        [Column(Name = "VL_FUNRURAL")]
        public decimal ValorFunrural { get; set; }
        [Column(Name = "CD_VEICULO_DOIS")]
        public int? CodigoVeiculoDois { get; set; }
        [Column(Name = "DS_VEICULO_DOIS_DIGITADO")]
        public string DescricaoVeiculoDoisDigitado { get; set; }
        [Column(Name = "CD_VEICULO_TRES")]
        public int? CodigoVeiculoTres { get; set; }
        [Column(Name = "DS_VEICULO_TRES_DIGITADO")]
        public string DescricaoVeiculoTresDigitado { get; set; }
        [Column(Name = "CD_MOTORISTA")]
        public int? CodigoMotorista { get; set; }
        [Column(Name = "DS_MOTORISTA_DIGITADO")]
        public string DescricaoMotoristaDigitado { get; set; }
        /// <summary>
        /// Stored as int? rather than EStatusLancamento, so it can hold null where CD_STATUS
        /// cannot.
        /// </summary>
        [Column(Name = "CD_STATUS_ANTERIOR")]
        public int? CodigoStatusAnterior { get; set; }
        [Column(Name = "DS_ORDEM_TRABALHO")]
        public string DescricaoOrdemTrabalho { get; set; }
        [Column(Name = "DS_NRO_CONTROLE")]
        public string DescricaoNroControle { get; set; }
        [Column(Name = "CD_CONTA_CONTABIL")]
        public int? CodigoContaContabil { get; set; }
        [Column(Name = "CD_DEPARTAMENTO")]
        public int? CodigoDepartamento { get; set; }
        [Column(Name = "NR_NOTA_FISCAL_COMPRA ")]
        public int? NumeroDocumentoNotaEntrada { get; set; }
        [Column(Name = "NR_NOTA_EMPENHO ")]
        public string NumeroNotaEmpenho { get; set; }
    }
}
