/*
 * Maps one row of TBL_EMPRESAS_FILIAIS to an object, with one property per column named by a LINQ
 * to SQL Column attribute. When EntidadeBaseMapper<T> is built for this type, it reads those
 * attributes to build the DapperExtensions map, so only the attribute names reach SQL. The
 * inherited EntidadeBase columns also join the map, except DS_USUARIO and DS_USUARIOAT, which that
 * mapper skips. int? properties can stay null. A new object holds 0 in its int properties and
 * false in its bool properties, and those values are written unless set first.
 */
using Mivorio.Empresarial.Dominio.Atributos;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// EntidadeBaseMapper passes this name to Table(). It looks only at the first attribute
    /// reflection returns for the class, so this must be the only attribute on the class or come
    /// back first.
    /// </summary>
    [Table(Name = "TBL_EMPRESAS_FILIAIS")]
    public class EmpresaFilial : EntidadeBase
    {
        /// <summary>
        /// This is the only key. The mapper maps IsPrimaryKey columns with KeyType.Identity, so
        /// DapperExtensions treats CD_FILIAL as generated by the database on insert. The mapper
        /// checks only the first attribute reflection returns for each property. It never reads
        /// SearchColumn or Filter, whose caption is 'Código' and whose width is 10.
        /// </summary>
        [Column(Name = "CD_FILIAL", IsPrimaryKey = true)]
        [SearchColumn(Name = "Código", Width = 10)]
        [Filter(Name = "Código")]
        public int cdFilial { get; set; }

        /// <summary>
        /// This is a plain int, so a new object holds 0 here until it is set, and 0 is the value
        /// written. Unlike the int? columns, it cannot be null.
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public int cdEmpresa { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int cdEntidade { get; set; }

        /// <summary>
        /// Because this and the other int? properties can stay null, leaving one unset writes NULL
        /// rather than 0.
        /// </summary>
        [Column(Name = "CD_CME_DUF")]
        public int? cdCmeDuf { get; set; }

        [Column(Name = "CD_CME_FUF")]
        public int? cdCmeFuf { get; set; }

        /// <summary>
        /// This is the second field with SearchColumn and Filter attributes. Its width of 90 and
        /// cdFilial's 10 add up to 100. A new object holds null here until it is set.
        /// </summary>
        [Column(Name = "DS_FILIAL")]
        [SearchColumn(Name = "Descrição", Width = 90)]
        [Filter(Name = "Descrição")]
        public string dsFilial { get; set; }

        /// <summary>
        /// The CD_CONTA_CTB_* properties from here to cdContaCtbVariacaoPag form a _REC block
        /// followed by a _PAG block with the same three suffixes. All six are optional int? codes.
        /// </summary>
        [Column(Name = "CD_CONTA_CTB_JURO_REC")]
        public int? cdContaCtbJuroRec { get; set; }

        [Column(Name = "CD_CONTA_CTB_DESCONTO_REC")]
        public int? cdContaCtbDescontoRec { get; set; }

        [Column(Name = "CD_CONTA_CTB_VARIACAO_REC")]
        public int? cdContaCtbVariacaoRec { get; set; }

        [Column(Name = "CD_CONTA_CTB_JURO_PAG")]
        public int? cdContaCtbJuroPag { get; set; }

        [Column(Name = "CD_CONTA_CTB_DESCONTO_PAG")]
        public int? cdContaCtbDescontoPag { get; set; }

        [Column(Name = "CD_CONTA_CTB_VARIACAO_PAG")]
        public int? cdContaCtbVariacaoPag { get; set; }

        /// <summary>
        /// bool properties like this one start as false on a new object and are always written, so
        /// unlike the int? codes they cannot be left unset.
        /// </summary>
        [Column(Name = "X_SEG_NR_FORM")]
        public bool xSegNrForm { get; set; }

        [Column(Name = "DS_NOME_NOTA")]
        public string dsNomeNota { get; set; }

        /// <summary>
        /// This is a non-nullable int, so a freshly constructed object carries 0, which is stored
        /// if the value is not loaded or set first.
        /// </summary>
        [Column(Name = "NR_ULTIMA_NF_EMITIDA")]
        public int nrUltimaNfEmitida { get; set; }

        [Column(Name = "CD_CME_PADRAO_IMP_ORDEM_COMPRA")]
        public int? cdCmePadraoImpOrdemCompra { get; set; }

        [Column(Name = "CD_CONTA_CORRENTE_CAIXA")]
        public int? cdContaCorrenteCaixa { get; set; }

        [Column(Name = "CD_CONTA_CTB_RECEITA_AVISTA")]
        public int? cdContaCtbReceitaAvista { get; set; }

        [Column(Name = "CD_HISTORICO_RECEITAS")]
        public int? cdHistoricoReceitas { get; set; }

        [Column(Name = "X_USA_NFE")]
        public bool xUsaNfe { get; set; }

        [Column(Name = "X_DANFE_PAI_RET")]
        public bool xDanfePaiRet { get; set; }

        /// <summary>
        /// The decimal-place counts here and in the _ENTRADA pair further down are plain ints. This
        /// class checks no range, so it accepts any value, including a negative one.
        /// </summary>
        [Column(Name = "NR_CASAS_DECIMAIS_QUANTIDADES")]
        public int nrCasasDecimaisQuantidades { get; set; }

        [Column(Name = "NR_CASAS_DECIMAIS_VALOR_UNITARIO")]
        public int nrCasasDecimaisValorUnitario { get; set; }

        [Column(Name = "CD_RESPTECNICO")]
        public int? cdResptecnico { get; set; }

        [Column(Name = "CD_HISTORICO_JURO_REC")]
        public int? cdHistoricoJuroRec { get; set; }

        [Column(Name = "CD_HISTORICO_JURO_PAGO")]
        public int? cdHistoricoJuroPago { get; set; }

        [Column(Name = "CD_HISTORICO_DESCONTOS_REC")]
        public int? cdHistoricoDescontosRec { get; set; }

        [Column(Name = "CD_HISTORICO_DESCONTOS_PAGO")]
        public int? cdHistoricoDescontosPago { get; set; }

        [Column(Name = "CD_HISTORICO_PDV")]
        public int? cdHistoricoPdv { get; set; }

        [Column(Name = "CD_CONTA_CONTABIL_PDV")]
        public int? cdContaContabilPdv { get; set; }

        [Column(Name = "CD_CONTA_CORRENTE_PDV")]
        public int? cdContaCorrentePdv { get; set; }

        [Column(Name = "X_USA_CONTROLE_ENTREGA")]
        public bool xUsaControleEntrega { get; set; }

        [Column(Name = "CD_CENTRO_CUSTO")]
        public int? cdCentroCusto { get; set; }

        [Column(Name = "DS_NOME_NOTA_OUTRAS")]
        public string dsNomeNotaOutras { get; set; }

        [Column(Name = "DS_NOME_NOTA_VENDAS")]
        public string dsNomeNotaVendas { get; set; }

        [Column(Name = "NR_SEAPA")]
        public string nrSeapa { get; set; }

        [Column(Name = "CD_CONTA_CONTABIL_SUPRIMENTO_PDV")]
        public int? cdContaContabilSuprimentoPdv { get; set; }

        [Column(Name = "CD_HISTORICO_SANGRIA_PDV")]
        public int? cdHistoricoSangriaPdv { get; set; }

        [Column(Name = "CD_CONTA_CONTABIL_SANGRIA_PDV")]
        public int? cdContaContabilSangriaPdv { get; set; }

        [Column(Name = "CD_CONTA_CORRENTE_SANGRIA_PDV")]
        public int? cdContaCorrenteSangriaPdv { get; set; }

        [Column(Name = "CD_CONTADOR")]
        public int? cdContador { get; set; }

        [Column(Name = "X_APURACAO_IPI")]
        public bool xApuracaoIpi { get; set; }

        [Column(Name = "NR_METODO_CALCULO_ST")]
        public int nrMetodoCalculoSt { get; set; }

        [Column(Name = "CD_FILIAL_MIVORIO")]
        public int? cdFilialMivorio { get; set; }

        /// <summary>
        /// The value is held as a raw byte array, so the whole binary value goes wherever the row
        /// is loaded or saved through this mapping.
        /// </summary>
        [Column(Name = "DS_LOGOMARCA")]
        public byte[] dsLogomarca { get; set; }

        [Column(Name = "CD_HISTORICO_DESPESAS")]
        public int? cdHistoricoDespesas { get; set; }

        [Column(Name = "X_ATUALIZA_FICHA_TECNICA_NFENTRADA")]
        public bool xAtualizaFichaTecnicaNfentrada { get; set; }

        [Column(Name = "NR_METODO_CALCULO_ST_BASE")]
        public int nrMetodoCalculoStBase { get; set; }

        [Column(Name = "X_INTEGRACAO_WEBSERVICE")]
        public bool xIntegracaoWebservice { get; set; }

        [Column(Name = "DS_URL_WEBSERVICE")]
        public string dsUrlWebservice { get; set; }

        [Column(Name = "CD_TABELA_PRECO")]
        public int? cdTabelaPreco { get; set; }

        [Column(Name = "X_NOME_VENDA_MATERIAIS")]
        public bool xNomeVendaMateriais { get; set; }

        [Column(Name = "DS_TEXTO_PROMOCIONAL_PDV")]
        public string dsTextoPromocionalPdv { get; set; }

        [Column(Name = "DS_SOFTWARE_NFSE")]
        public string dsSoftwareNfse { get; set; }

        [Column(Name = "NR_RENASEM")]
        public string nrRenasem { get; set; }

        [Column(Name = "X_DATA_HORA_SAIDA_NF")]
        public bool xDataHoraSaidaNf { get; set; }

        [Column(Name = "NR_FORMA_FATURAMENTO_ORDEM_SERVICO")]
        public int nrFormaFaturamentoOrdemServico { get; set; }

        [Column(Name = "NR_REGIME_APURACAO_CUSTOS")]
        public int nrRegimeApuracaoCustos { get; set; }

        [Column(Name = "X_PLANO_PADRAO_INTEGRACAO_CONTABIL")]
        public bool xPlanoPadraoIntegracaoContabil { get; set; }

        [Column(Name = "CD_EMPRESA_MIVORIO")]
        public int? cdEmpresaMivorio { get; set; }

        [Column(Name = "CD_CONTA_CTB_PAGAMENTO_AVISTA")]
        public int? cdContaCtbPagamentoAvista { get; set; }

        [Column(Name = "CD_HISTORICO_ADIANTAMENTO_CLIENTE")]
        public int? cdHistoricoAdiantamentoCliente { get; set; }

        /// <summary>
        /// This is another non-nullable flag, so a new object holds false until it is set.
        /// </summary>
        [Column(Name = "X_ATIVA")]
        public bool xAtiva { get; set; }

        [Column(Name = "DS_URL_ARMAZENAMENTO_XML")]
        public string dsUrlArmazenamentoXml { get; set; }

        [Column(Name = "X_USA_METODO_INTEGRACAO_WEB")]
        public bool xUsaMetodoIntegracaoWeb { get; set; }

        [Column(Name = "CD_CONTA_CORRENTE_DEVOLUCAO")]
        public int? cdContaCorrenteDevolucao { get; set; }

        [Column(Name = "CD_HISTORICO_DEVOLUCAO")]
        public int? cdHistoricoDevolucao { get; set; }

        [Column(Name = "X_ARMAZENA_XML")]
        public bool xArmazenaXml { get; set; }

        [Column(Name = "CD_ALMOXARIFADO_PADRAO")]
        public int? cdAlmoxarifadoPadrao { get; set; }

        [Column(Name = "CD_CONTA_CTB_RECEITA_SERVICOS_AVISTA")]
        public int? cdContaCtbReceitaServicosAvista { get; set; }

        /// <summary>
        /// This property has the same int type as NR_CASAS_DECIMAIS_QUANTIDADES but its own column,
        /// so the two hold separate values.
        /// </summary>
        [Column(Name = "NR_CASAS_DECIMAIS_QUANTIDADES_ENTRADA")]
        public int nrCasasDecimaisQuantidadesEntrada { get; set; }

        [Column(Name = "NR_CASAS_DECIMAIS_VALOR_UNITARIO_ENTRADA")]
        public int nrCasasDecimaisValorUnitarioEntrada { get; set; }

        [Column(Name = "NR_FORMA_FATURAMENTO_ORCAMENTO")]
        public int nrFormaFaturamentoOrcamento { get; set; }

        [Column(Name = "X_VALIDAR_LICENCA_POLICIA_FEDERAL_ENTIDADE")]
        public bool xValidarLicencaPoliciaFederalEntidade { get; set; }

        [Column(Name = "CD_HISTORICO_ADIANTAMENTO_FORNECEDOR")]
        public int? cdHistoricoAdiantamentoFornecedor { get; set; }

        [Column(Name = "CD_ENTIDADE_ESCRITORIO_CTB")]
        public int? cdEntidadeEscritorioCtb { get; set; }

        [Column(Name = "CD_HISTORICO_MULTA_REC")]
        public int? cdHistoricoMultaRec { get; set; }

        [Column(Name = "CD_HISTORICO_MULTA_PAG")]
        public int? cdHistoricoMultaPag { get; set; }

        [Column(Name = "CD_CONTA_CTB_MULTA_REC")]
        public int? cdContaCtbMultaRec { get; set; }

        [Column(Name = "CD_CONTA_CTB_MULTA_PAG")]
        public int? cdContaCtbMultaPag { get; set; }

        [Column(Name = "X_HABILITAR_PERSONALIZACAO_MENU")]
        public bool xHabilitarPersonalizacaoMenu { get; set; }

        [Column(Name = "NR_EAN")]
        public int? nrEan { get; set; }

        [Column(Name = "CD_CONTA_CONTABIL_OUTROS_ACRESCIMOS_CR")]
        public int? cdContaContabilOutrosAcrescimosCr { get; set; }

        [Column(Name = "CD_CONTA_CONTABIL_OUTRAS_DEDUCOES_CR")]
        public int? cdContaContabilOutrasDeducoesCr { get; set; }

        [Column(Name = "CD_CONTA_CONTABIL_OUTROS_ACRESCIMOS_CP")]
        public int? cdContaContabilOutrosAcrescimosCp { get; set; }

        [Column(Name = "CD_CONTA_CONTABIL_OUTRAS_DEDUCOES_CP")]
        public int? cdContaContabilOutrasDeducoesCp { get; set; }

        [Column(Name = "X_INTEGRACAO_MONSANTO")]
        public bool xIntegracaoMonsanto { get; set; }

        [Column(Name = "X_INTEGRA_Q_DRIVE")]
        public bool xIntegraQDrive { get; set; }

        /// <summary>
        /// Document numbers are strings, so leading zeros and any separators are kept exactly as
        /// given. Nothing in this class checks their length or digits.
        /// </summary>
        [Column(Name = "NR_CPFCNPJ")]
        public string nrCpfcnpj { get; set; }

        [Column(Name = "NR_CPFCNPJ_RESPTECNICO")]
        public string nrCpfcnpjResptecnico { get; set; }

        /// <summary>
        /// This is the last declared column. The table map also includes the inherited EntidadeBase
        /// columns, minus the two name columns the mapper skips.
        /// </summary>
        [Column(Name = "X_VALIDAR_LICENCA_EXERCITO_ENTIDADE")]
        public bool xValidarLicencaExercitoEntidade { get; set; }
    }
}
