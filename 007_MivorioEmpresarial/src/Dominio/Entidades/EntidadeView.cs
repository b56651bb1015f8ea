/*
 * Maps each row of SEL_ENTIDADES onto one EntidadeView object through LINQ to SQL attribute
 * mapping. The Table attribute names the source, and each Column attribute binds one property to
 * one column by its Name value, so a property can be renamed without changing the SQL it reads.
 * The class holds only auto-properties, so values come straight from the query and nothing is
 * computed, checked or kept in step between members. Nullable<T> members and strings accept NULL,
 * while every plain Int32, Boolean, Decimal and DateTime member needs a non-null value in each row
 * read.
 */
using System.Data.Linq.Mapping;
using System;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// No member is marked IsPrimaryKey, so LINQ to SQL treats this type as read-only: it can be
    /// queried, but inserts, updates and deletes through SubmitChanges are refused.
    /// </summary>
    [Table(Name = "SEL_ENTIDADES")]
    public class EntidadeView
    {
        /// <summary>
        /// A plain Int32, so a NULL in this column makes LINQ to SQL throw while materializing the
        /// row instead of yielding 0; the same holds for every other non-nullable value-type member
        /// below.
        /// </summary>
        [Column(Name = "CD_ENTIDADE")] public Int32 cdEntidade { get; set; }
        [Column(Name = "DS_ENTIDADE")] public String dsEntidade { get; set; }
        [Column(Name = "DS_ENDERECO")] public String dsEndereco { get; set; }
        [Column(Name = "DS_CIDADE")] public String dsCidade { get; set; }
        [Column(Name = "DS_UF")] public String dsUf { get; set; }
        [Column(Name = "NR_CPFCNPJ")] public String nrCpfcnpj { get; set; }
        [Column(Name = "NR_TELEFONE")] public String nrTelefone { get; set; }
        /// <summary>
        /// X_ columns mapped to Boolean come through as true or false and cannot take NULL, unlike
        /// xGradeTributaria and xGradeTributariaFornecedor, which are Nullable&lt;Boolean&gt; and
        /// so have three states.
        /// </summary>
        [Column(Name = "X_CLIENTE")] public Boolean xCliente { get; set; }
        [Column(Name = "X_FORNECEDOR")] public Boolean xFornecedor { get; set; }
        [Column(Name = "X_TRANSPORTADOR")] public Boolean xTransportador { get; set; }
        [Column(Name = "X_VENDEDOR")] public Boolean xVendedor { get; set; }
        [Column(Name = "X_FUNCIONARIO")] public Boolean xFuncionario { get; set; }
        [Column(Name = "X_ATIVO")] public Boolean xAtivo { get; set; }
        [Column(Name = "X_PRODUTOR_RURAL")] public Boolean xProdutorRural { get; set; }
        [Column(Name = "DS_LETRA")] public String dsLetra { get; set; }
        [Column(Name = "NR_IE")] public String nrIe { get; set; }
        [Column(Name = "NR_IE_SUFRAMA")] public String nrIeSuframa { get; set; }
        /// <summary>
        /// Nullable&lt;Int32&gt;, unlike the string address members around it, so a row with no
        /// value here yields null rather than 0, and only a whole number can be held.
        /// </summary>
        [Column(Name = "NR_NUMERO")] public Nullable<Int32> nrNumero { get; set; }
        [Column(Name = "DS_COMPLEMENTO")] public String dsComplemento { get; set; }
        [Column(Name = "DS_BAIRRO")] public String dsBairro { get; set; }
        [Column(Name = "CD_RAIS")] public Int32 cdRais { get; set; }
        /// <summary>
        /// Kept as String, so the characters arrive exactly as the source returns them, including
        /// any leading zeros or punctuation; the same applies to nrDdd and the other NR_ members
        /// typed as String.
        /// </summary>
        [Column(Name = "NR_CEP")] public String nrCep { get; set; }
        [Column(Name = "NR_DDD")] public String nrDdd { get; set; }
        [Column(Name = "DS_HOME_PAGE")] public String dsHomePage { get; set; }
        [Column(Name = "DS_EMAIL")] public String dsEmail { get; set; }
        [Column(Name = "NR_INSCMUNICIPAL")] public String nrInscmunicipal { get; set; }
        [Column(Name = "CD_VENDEDOR")] public Nullable<Int32> cdVendedor { get; set; }
        [Column(Name = "DS_FANTASIA")] public String dsFantasia { get; set; }
        [Column(Name = "NR_FAX")] public String nrFax { get; set; }
        [Column(Name = "NR_CELULAR")] public String nrCelular { get; set; }
        /// <summary>
        /// cdCidade, like cdEstado below, is non-nullable, whereas dsCidade and dsUf are strings
        /// that may be null, so a row must carry the codes even when the matching text columns are
        /// empty.
        /// </summary>
        [Column(Name = "CD_CIDADE")] public Int32 cdCidade { get; set; }
        [Column(Name = "CD_ATIVIDADE_FEDERAL")] public Nullable<Int32> cdAtividadeFederal { get; set; }
        [Column(Name = "NR_CAIXAPOSTAL")] public String nrCaixapostal { get; set; }
        [Column(Name = "DS_OBS")] public String dsObs { get; set; }
        [Column(Name = "NR_CRC_CONTADOR")] public String nrCrcContador { get; set; }
        [Column(Name = "X_FATURAMENTO_BLOQUEADO")] public Boolean xFaturamentoBloqueado { get; set; }
        [Column(Name = "X_ISENTO_PIS_COFINS")] public Boolean xIsentoPisCofins { get; set; }
        [Column(Name = "X_ISENTO_ICMS")] public Boolean xIsentoIcms { get; set; }
        /// <summary>
        /// A non-nullable Decimal, so every row must supply a value here; the class applies no
        /// range or sign check to it.
        /// </summary>
        [Column(Name = "VL_LIMITE")] public Decimal vlLimite { get; set; }
        /// <summary>
        /// dtCadastro and dtAtualizacao are non-nullable DateTime, so both must be present in each
        /// row; a NULL is not turned into DateTime.MinValue but makes the read fail.
        /// </summary>
        [Column(Name = "DT_CADASTRO")] public DateTime dtCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")] public DateTime dtAtualizacao { get; set; }
        [Column(Name = "DS_TIPO")] public String dsTipo { get; set; }
        /// <summary>
        /// dtUltimaCompra may be null while vlUltimaCompra cannot, so a row with no purchase date
        /// still has to supply a non-null value column; dtUltimaVenda and vlUltimaVenda follow the
        /// same pattern.
        /// </summary>
        [Column(Name = "DT_ULTIMA_COMPRA")] public Nullable<DateTime> dtUltimaCompra { get; set; }
        [Column(Name = "VL_ULTIMA_COMPRA")] public Decimal vlUltimaCompra { get; set; }
        [Column(Name = "DT_ULTIMA_VENDA")] public Nullable<DateTime> dtUltimaVenda { get; set; }
        [Column(Name = "VL_ULTIMA_VENDA")] public Decimal vlUltimaVenda { get; set; }
        [Column(Name = "NR_DDD_FAX")] public String nrDddFax { get; set; }
        [Column(Name = "NR_DDD_CELULAR")] public String nrDddCelular { get; set; }
        [Column(Name = "CD_ESTADO")] public Int32 cdEstado { get; set; }
        [Column(Name = "NR_IE_PRODUTOR_RURAL")] public String nrIeProdutorRural { get; set; }
        [Column(Name = "NR_RG")] public String nrRg { get; set; }
        [Column(Name = "DS_ORGAO_EXPEDIDOR_RG")] public String dsOrgaoExpedidorRg { get; set; }
        [Column(Name = "DS_UF_RG")] public String dsUfRg { get; set; }
        [Column(Name = "CD_TABELA_PRECO")] public Nullable<Int32> cdTabelaPreco { get; set; }
        [Column(Name = "AL_ICMS_DENTRO")] public Decimal alIcmsDentro { get; set; }
        [Column(Name = "AL_ICMS_FORA")] public Decimal alIcmsFora { get; set; }
        /// <summary>
        /// Nullable&lt;Boolean&gt;: null, true and false are distinct states, so tests need == true
        /// or GetValueOrDefault(), because a plain if on a bool? does not compile.
        /// </summary>
        [Column(Name = "X_GRADE_TRIBUTARIA")] public Nullable<Boolean> xGradeTributaria { get; set; }
        [Column(Name = "X_EXIBIR_HISTORICO_MOVIMENTACAO")] public Boolean xExibirHistoricoMovimentacao { get; set; }
        [Column(Name = "PR_COMISSAO")] public Decimal prComissao { get; set; }
        [Column(Name = "PR_COMISSAO_SERV")] public Decimal prComissaoServ { get; set; }
        /// <summary>
        /// A String column despite its X_ prefix; it is separate from the Boolean
        /// xFaturamentoBloqueado, and setting one property never changes the other. xAtivoExtenso
        /// stands beside xAtivo in the same way.
        /// </summary>
        [Column(Name = "X_FATURAMENTO_BLOQUEADO_EXTENSO")] public String xFaturamentoBloqueadoExtenso { get; set; }
        [Column(Name = "NR_SEQUENCIAL")] public Int32 nrSequencial { get; set; }
        [Column(Name = "CD_CLASSIFICACAO_FORNECEDOR")] public Nullable<Int32> cdClassificacaoFornecedor { get; set; }
        [Column(Name = "X_GRADE_TRIBUTARIA_FORNECEDOR")] public Nullable<Boolean> xGradeTributariaFornecedor { get; set; }
        [Column(Name = "PR_DESCONTO_FINANCEIRO")] public Decimal prDescontoFinanceiro { get; set; }
        [Column(Name = "X_ATIVO_EXTENSO")] public String xAtivoExtenso { get; set; }
        [Column(Name = "AL_ISS")] public Decimal alIss { get; set; }
        [Column(Name = "DS_PAI")] public String dsPai { get; set; }
        [Column(Name = "DS_MAE")] public String dsMae { get; set; }
        [Column(Name = "NR_MELHOR_DIA")] public Int32 nrMelhorDia { get; set; }
        /// <summary>
        /// cdUsuario and cdUsuarioat are non-nullable Int32 columns read independently of the
        /// string columns dsLogin and dsLoginat, so nothing here checks that a code and its login
        /// belong together.
        /// </summary>
        [Column(Name = "CD_USUARIO")] public Int32 cdUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")] public Int32 cdUsuarioat { get; set; }
        [Column(Name = "DS_LOGIN")] public String dsLogin { get; set; }
        [Column(Name = "DS_LOGINAT")] public String dsLoginat { get; set; }
        [Column(Name = "X_RETEM_PIS")] public Boolean xRetemPis { get; set; }
        [Column(Name = "X_RETEM_COFINS")] public Boolean xRetemCofins { get; set; }
        [Column(Name = "X_RETEM_CSLL")] public Boolean xRetemCsll { get; set; }
        [Column(Name = "X_RETEM_INSS")] public Boolean xRetemInss { get; set; }
        [Column(Name = "X_RETEM_IRRF")] public Boolean xRetemIrrf { get; set; }
        [Column(Name = "X_RETEM_ISS")] public Boolean xRetemIss { get; set; }
        [Column(Name = "CD_REGIAO")] public Nullable<Int32> cdRegiao { get; set; }
        [Column(Name = "DS_REGIAO")] public String dsRegiao { get; set; }
        [Column(Name = "CD_ORIGEM")] public Nullable<Int32> cdOrigem { get; set; }
        [Column(Name = "CD_CLASSIFICACAO")] public Nullable<Int32> cdClassificacao { get; set; }
        [Column(Name = "CD_TIPO")] public Nullable<Int32> cdTipo { get; set; }
        [Column(Name = "CD_GRUPO")] public Nullable<Int32> cdGrupo { get; set; }
        [Column(Name = "PR_COTA_CAPITAL_FUNRURAL")] public Decimal prCotaCapitalFunrural { get; set; }
        [Column(Name = "CD_FILIAL")] public Int32 cdFilial { get; set; }
        [Column(Name = "DS_FILIAL")] public String dsFilial { get; set; }
        /// <summary>
        /// The whole value is stored as one String; the class does no splitting or parsing, so any
        /// structure inside it is left to callers.
        /// </summary>
        [Column(Name = "DS_FILIAIS_ACESSO")] public String dsFiliaisAcesso { get; set; }
        [Column(Name = "CD_FORMA_PAGAMENTO")] public Nullable<Int32> cdFormaPagamento { get; set; }
        [Column(Name = "CD_CARTEIRA")] public Nullable<Int32> cdCarteira { get; set; }
        [Column(Name = "DS_CARTEIRA")] public String dsCarteira { get; set; }
        [Column(Name = "DS_FORMA_PAGAMENTO")] public String dsFormaPagamento { get; set; }
        [Column(Name = "DS_VENDEDOR")] public String dsVendedor { get; set; }
        [Column(Name = "NR_DIAS_VALIDADE_ORCAMENTO")] public Int32 nrDiasValidadeOrcamento { get; set; }
        [Column(Name = "DT_ABERTURA")] public Nullable<DateTime> dtAbertura { get; set; }
        [Column(Name = "DT_ANIVERSARIO")] public Nullable<DateTime> dtAniversario { get; set; }
        [Column(Name = "VL_PIS")] public Decimal vlPis { get; set; }
        [Column(Name = "VL_INSS")] public Decimal vlInss { get; set; }
        [Column(Name = "DS_CLASSIFICACAO")] public String dsClassificacao { get; set; }
        [Column(Name = "CD_TRANSPORTADOR")] public Nullable<Int32> cdTransportador { get; set; }
        [Column(Name = "DS_GRUPO")] public String dsGrupo { get; set; }
        [Column(Name = "DS_CONTATO")] public String dsContato { get; set; }
        [Column(Name = "CD_PAIS_BACEN")] public Nullable<Int32> cdPaisBacen { get; set; }
        [Column(Name = "DS_EMAIL_BOLETO")] public String dsEmailBoleto { get; set; }
        [Column(Name = "DS_EMAIL_PEDIDO")] public String dsEmailPedido { get; set; }
        [Column(Name = "DS_EMAIL_ORCAMENTO")] public String dsEmailOrcamento { get; set; }
        [Column(Name = "X_UTILIZA_GRADE_TRIBUTARIA")] public Boolean xUtilizaGradeTributaria { get; set; }
        [Column(Name = "NR_REGISTRO_INTERNACIONAL")] public String nrRegistroInternacional { get; set; }
        [Column(Name = "CD_CONVENIO")] public Nullable<Int32> cdConvenio { get; set; }
        [Column(Name = "DS_CONVENIO")] public String dsConvenio { get; set; }
        [Column(Name = "X_FORNECEDOR_DESPESA")] public Boolean xFornecedorDespesa { get; set; }
        [Column(Name = "DS_COMENTARIO")] public String dsComentario { get; set; }
        [Column(Name = "CD_CENTRO_CUSTO")] public Nullable<Int32> cdCentroCusto { get; set; }
        [Column(Name = "NR_CNH")] public String nrCnh { get; set; }
        [Column(Name = "PR_COMISSAO_VENDEDOR")] public Decimal prComissaoVendedor { get; set; }
        [Column(Name = "NR_MELHOR_DIA_DA_VIRADA")] public Int32 nrMelhorDiaDaVirada { get; set; }
        [Column(Name = "CD_FRETE")] public Nullable<Int32> cdFrete { get; set; }
        [Column(Name = "X_ENVIAR_DOCUMENTO_XML_DUPLICATA_NFE")] public Boolean xEnviarDocumentoXmlDuplicataNfe { get; set; }
        [Column(Name = "X_EXIBIR_MOVIMENTACAO_ORDEM_COMPRA")] public Boolean xExibirMovimentacaoOrdemCompra { get; set; }
        [Column(Name = "AL_FUNRURAL")] public Decimal alFunrural { get; set; }
        [Column(Name = "CD_VENDEDOR_INDICADOR")] public Nullable<Int32> cdVendedorIndicador { get; set; }
        [Column(Name = "CD_TRANSPORTADOR_REDESPACHO")] public Nullable<Int32> cdTransportadorRedespacho { get; set; }
        /// <summary>
        /// nrIndicadorInscEstadual, xEntidadePublica and nrLocalTomador are plain Int32 codes;
        /// although xEntidadePublica carries the X_ prefix, it is an Int32 rather than a Boolean,
        /// so callers compare it as a number.
        /// </summary>
        [Column(Name = "NR_INDICADOR_INSC_ESTADUAL")] public Int32 nrIndicadorInscEstadual { get; set; }
        [Column(Name = "X_ENTIDADE_PUBLICA")] public Int32 xEntidadePublica { get; set; }
        [Column(Name = "NR_LOCAL_TOMADOR")] public Int32 nrLocalTomador { get; set; }
        /// <summary>
        /// A separate column from nrCpfcnpj; nothing here derives one from the other, so each
        /// reflects only what the source returns for that row.
        /// </summary>
        [Column(Name = "NR_CPFCNPJ_SEM_FORMATO")] public String nrCpfcnpjSemFormato { get; set; }
        /// <summary>
        /// The column name has no prefix and the property keeps it in lowercase; the mapping
        /// follows the Name value, so renaming the property does not change the column read.
        /// </summary>
        [Column(Name = "TIPOFORNECEDOR")] public Int32 tipofornecedor { get; set; }
        [Column(Name = "DS_FILIAL_ENTIDADE")] public String dsFilialEntidade { get; set; }
        [Column(Name = "X_BLOQUEAR_NF_VENDA")] public Boolean xBloquearNfVenda { get; set; }
        /// <summary>
        /// Non-nullable, unlike cdClassificacao and cdClassificacaoFornecedor above, so each row
        /// must carry a value in this column.
        /// </summary>
        [Column(Name = "CD_CLASSIFICACAO_ENTIDADE")] public Int32 cdClassificacaoEntidade { get; set; }
    }
}
