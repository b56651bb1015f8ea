/*
 * Maps contracts to TBL_CEREAIS_CONTRATOS with LINQ to SQL attributes and adds a wider row type
 * for reading them. ContratoRcv is the table entity keyed by CD_CONTRATO; DadosContratoRcv repeats
 * its columns and adds description, login and cancellation columns, with no Table attribute of its
 * own. Neither class computes anything: rates, values and quantities are stored side by side and
 * must be kept consistent by the code that fills them.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Entities.Cereais.Abstratas;
using Mivorio.Empresarial.Entities.Faturamento;

namespace Mivorio.Empresarial.Entities.Cereais.Contratos
{
    [Table(Name = "TBL_CEREAIS_CONTRATOS")]
    public class ContratoRcv : MonsantoBase,
        ILancamentoCarteira,
        ILancamentoEntidade
    {
        #region atributos

        /// <summary>
        /// Primary key used to track the entity and to locate the row on update or delete; it isn't
        /// marked as database generated, so on insert the value held here is sent as is.
        /// </summary>
        [Column(Name = "CD_CONTRATO", IsPrimaryKey = true)]
        public Int32 Codigo { get; set; }

        /// <summary>
        /// Each aliquota is stored next to its value column (VL_FUNRURAL, VL_ROYALTIES, VL_SENAR);
        /// nothing in this class derives one from the other, so changing a rate without setting the
        /// matching value leaves the stored value unchanged.
        /// </summary>
        [Column(Name = "AL_FUNRURAL")]
        public Decimal AliquotaFunrural { get; set; }

        [Column(Name = "AL_ROYALTIES")]
        public Decimal AliquotaRoyalties { get; set; }

        [Column(Name = "AL_SENAR")]
        public Decimal AliquotaSenar { get; set; }

        /// <summary>
        /// Non-nullable Int32 codes: an unset code is written as 0 rather than NULL, and a NULL in
        /// the column can't be loaded into this property.
        /// </summary>
        [Column(Name = "CD_CARTEIRA")]
        public Int32 CodigoCarteira { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public Int32 CodigoEntidade { get; set; }

        /// <summary>
        /// The Int32? codes accept NULL both ways: a contract without a payment form, productive
        /// unit, operations or safra loads with null here.
        /// </summary>
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public Int32? CodigoFormaPagamento { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public Int32 CodigoMaterial { get; set; }

        [Column(Name = "CD_STATUS")]
        public Int32 CodigoStatus { get; set; }

        [Column(Name = "CD_UNIDADE_PRODUTIVA")]
        public Int32? CodigoUnidadeProdutiva { get; set; }

        [Column(Name = "CD_OPERACAO_COMPRA")]
        public Int32? CodigoOperacaoCompra { get; set; }

        [Column(Name = "CD_OPERACAO_DEVOLUCAO")]
        public Int32? CodigoOperacaoDevolucao { get; set; }

        [Column(Name = "CD_SAFRA")]
        public Int32? CodigoSafra { get; set; }

        [Column(Name = "CD_FRETE")]
        public Int32 CodigoFrete { get; set; }

        [Column(Name = "CD_USUARIO")]
        public Int32 CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIO_AUTORIZOU_CREDITO")]
        public Int32? CodigoUsuarioAutorizouCredito { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public Int32 CodigoUsuarioAt { get; set; }

        [Column(Name = "DS_OBS")]
        public String Observacao { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        /// <summary>
        /// DataCadastro and DataAtualizacao are required and stay DateTime.MinValue if never set;
        /// DataEmissao, like the blocking and billing dates below, may be null.
        /// </summary>
        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        [Column(Name = "NR_QUANTIDADE")]
        public Decimal Quantidade { get; set; }

        /// <summary>
        /// Two stored totals read and written as plain columns; no sum over other records happens
        /// in this class.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE_TOTAL_ARMAZENADA_CONTRATO")]
        public Decimal QuantidadeTotalArmazenadaContrato { get; set; }

        [Column(Name = "NR_QUANTIDADE_TOTAL_ARMAZENADA_SAIDA_CONTRATO")]
        public Decimal QuantidadeTotalArmazenadaSaidaContrato { get; set; }

        [Column(Name = "NR_TIPO_CONTRATO")]
        public Int32 TipoContrato { get; set; }

        [Column(Name = "VL_FUNRURAL")]
        public Decimal ValorFunrural { get; set; }

        [Column(Name = "VL_ROYALTIES")]
        public Decimal ValorRoyalties { get; set; }

        [Column(Name = "VL_SENAR")]
        public Decimal ValorSenar { get; set; }

        /// <summary>
        /// Valor maps to VL_TOTAL, a different column from VL_TOTAL_RCV below; the two are set
        /// independently.
        /// </summary>
        [Column(Name = "VL_TOTAL")]
        public Decimal Valor { get; set; }

        [Column(Name = "VL_TOTAL_RCV")]
        public Decimal ValorTotalRcv { get; set; }

        /// <summary>
        /// Nullable unlike ValorUnitarioDevolucao, so a contract without a unit price loads with
        /// null rather than 0.
        /// </summary>
        [Column(Name = "VL_UNITARIO")]
        public Decimal? ValorUnitario { get; set; }

        [Column(Name = "VL_UNITARIO_DEVOLUCAO")]
        public Decimal ValorUnitarioDevolucao { get; set; }

        [Column(Name = "VL_FRETE")]
        public Decimal ValorFrete { get; set; }

        [Column(Name = "X_DESCONTO_FUNRURAL")]
        public Boolean DescontoFunrural { get; set; }

        [Column(Name = "X_DESCONTO_SENAR")]
        public Boolean DescontoSenar { get; set; }      

        [Column(Name = "DT_BLOQUEIO_SALDO")]
        public DateTime? DataBloqueioSaldo { get; set; }

        [Column(Name = "DT_FATURAMENTO")]
        public DateTime? DataFaturamento { get; set; }

        /// <summary>
        /// Int32 here but Int32? in DadosContratoRcv, so a row with NULL in CD_LAVOURA can be read
        /// through DadosContratoRcv but not loaded into this class.
        /// </summary>
        [Column(Name = "CD_LAVOURA")] 
        public Int32 CodigoLavoura { get; set; }
        #endregion
    }

   
   
    /// <summary>
    /// Has no Table attribute, so it isn't a DataContext table entity; its Column attributes record
    /// which result column fills each property. It implements IContratoRcv instead of
    /// ILancamentoCarteira and ILancamentoEntidade.
    /// </summary>
    public class DadosContratoRcv : MonsantoBase, IContratoRcv
    {
        #region atributos

        [Column(Name = "CD_CONTRATO", IsPrimaryKey = true)]
        public Int32 Codigo { get; set; }

        [Column(Name = "AL_FUNRURAL")]
        public Decimal AliquotaFunrural { get; set; }

        [Column(Name = "AL_ROYALTIES")]
        public Decimal AliquotaRoyalties { get; set; }

        [Column(Name = "AL_SENAR")]
        public Decimal AliquotaSenar { get; set; }

        /// <summary>
        /// Nullable here while ContratoRcv.CodigoCarteira is not, so a row without a carteira still
        /// loads.
        /// </summary>
        [Column(Name = "CD_CARTEIRA")]
        public Int32? CodigoCarteira { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public Int32 CodigoEntidade { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public Int32? CodigoFormaPagamento { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public Int32 CodigoMaterial { get; set; }

        [Column(Name = "CD_STATUS")]
        public Int32 CodigoStatus { get; set; }

        [Column(Name = "CD_UNIDADE_PRODUTIVA")]
        public Int32? CodigoUnidadeProdutiva { get; set; }

        [Column(Name = "CD_USUARIO")]
        public Int32 CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIO_AUTORIZOU_CREDITO")]
        public Int32? CodigoUsuarioAutorizouCredito { get; set; }

        [Column(Name = "CD_OPERACAO_COMPRA")]
        public Int32? CodigoOperacaoCompra { get; set; }

        [Column(Name = "CD_OPERACAO_DEVOLUCAO")]
        public Int32? CodigoOperacaoDevolucao { get; set; }

        [Column(Name = "CD_SAFRA")]
        public Int32? CodigoSafra { get; set; }

        [Column(Name = "CD_FRETE")]
        public Int32 CodigoFrete { get; set; }

        /// <summary>
        /// Description columns pair with the code columns above: OperacaoCompra with
        /// CD_OPERACAO_COMPRA, Safra with CD_SAFRA, Frete with CD_FRETE.
        /// </summary>
        [Column(Name = "DS_OPERACAO_COMPRA")]
        public String OperacaoCompra { get; set; }

        [Column(Name = "DS_OPERACAO_DEVOLUCAO")]
        public String OperacaoDevolucao { get; set; }

        [Column(Name = "DS_SAFRA")]
        public String Safra { get; set; }

        [Column(Name = "DS_FRETE")]
        public String Frete { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public Int32 CodigoUsuarioAt { get; set; }

        [Column(Name = "DS_OBS")]
        public String Observacao { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        [Column(Name = "NR_QUANTIDADE")]
        public Decimal Quantidade { get; set; }

        [Column(Name = "NR_QUANTIDADE_TOTAL_ARMAZENADA_CONTRATO")]
        public Decimal QuantidadeTotalArmazenadaContrato { get; set; }

        [Column(Name = "NR_QUANTIDADE_TOTAL_ARMAZENADA_SAIDA_CONTRATO")]
        public Decimal QuantidadeTotalArmazenadaSaidaContrato { get; set; }

        [Column(Name = "NR_TIPO_CONTRATO")]
        public Int32 TipoContrato { get; set; }

        [Column(Name = "VL_FUNRURAL")]
        public Decimal ValorFunrural { get; set; }

        [Column(Name = "VL_ROYALTIES")]
        public Decimal ValorRoyalties { get; set; }

        [Column(Name = "VL_SENAR")]
        public Decimal ValorSenar { get; set; }

        [Column(Name = "VL_TOTAL")]
        public Decimal Valor { get; set; }

        [Column(Name = "VL_TOTAL_RCV")]
        public Decimal ValorTotalRcv { get; set; }

        [Column(Name = "VL_UNITARIO")]
        public Decimal? ValorUnitario { get; set; }

        [Column(Name = "VL_FRETE")]
        public Decimal ValorFrete { get; set; }

        [Column(Name = "VL_UNITARIO_DEVOLUCAO")]
        public Decimal ValorUnitarioDevolucao { get; set; }

        [Column(Name = "X_DESCONTO_FUNRURAL")]
        public Boolean DescontoFunrural { get; set; }

        [Column(Name = "X_DESCONTO_SENAR")]
        public Boolean DescontoSenar { get; set; }

        [Column(Name = "DS_LOGIN")]
        public String Login { get; set; }

        [Column(Name = "DS_LOGINAT")]
        public String LoginAtualizou { get; set; }

        [Column(Name = "DS_ENTIDADE")]
        public String Entidade { get; set; }

        [Column(Name = "DS_FORMA_PAGAMENTO")]
        public String FormaPagamento { get; set; }

        /// <summary>
        /// Careteira is the property name callers use; it is filled from DS_CARTEIRA.
        /// </summary>
        [Column(Name = "DS_CARTEIRA")]
        public String Careteira { get; set; }

        [Column(Name = "DS_MATERIAL")]
        public String Material { get; set; }

        /// <summary>
        /// UnidadeProdutiva is filled from the DS_DESCRICAO column, not from a DS_UNIDADE_PRODUTIVA
        /// column, so a query feeding this class must return the description under that name.
        /// </summary>
        [Column(Name = "DS_DESCRICAO")]
        public String UnidadeProdutiva { get; set; }

        /// <summary>
        /// Cancellation date and user are read here only; ContratoRcv has no matching columns, so
        /// these values can't be written back through it.
        /// </summary>
        [Column(Name = "DT_MOTIVO_CANCELAMENTO")]
        public DateTime? DataMotivoCancelamento { get; set; }

        [Column(Name = "CD_USUARIO_MOTIVO_CANCELAMENTO")]
        public Int32? CodigoUsuarioMotivoCancelamento { get; set; }

        [Column(Name = "DT_BLOQUEIO_SALDO")]
        public DateTime? DataBloqueioSaldo { get; set; }

        [Column(Name = "DT_FATURAMENTO")]
        public DateTime? DataFaturamento { get; set; }

        [Column(Name = "CD_LAVOURA")]
        public Int32? CodigoLavoura { get; set; }
        #endregion
    }
}
