/*
 * Holds one row of TBL_ORCAMENTOS as a plain object with one public auto-property per column, and
 * supplies the SELECT text that reads those columns. ObterSQL lists every column of the table with
 * an alias spelled exactly like its property, in the same order the properties are declared, so
 * each result column of that query carries the name of the property it belongs to. The class does
 * no validation, calculation or database access. The static method builds a new string on each
 * call and shares nothing with instances.
 */
namespace Mivorio.Empresarial.Dominio.Entidades
{
    using System;
    using System.Text;

    /// <summary>
    /// Header entity with 102 properties, each paired with exactly one aliased column in ObterSQL.
    /// Adding, removing or renaming a property means changing its query line too, or the alias and
    /// the property stop matching.
    /// </summary>
    public class Orcamento
    {
        //  TBL_ORCAMENTOS

        public String CodigoCarteira { get; set; }
        public String CodigoContato { get; set; }
        public String CodigoEmpresa { get; set; }
        public String CodigoEntidade { get; set; }
        public String CodigoEntidadeAutorizada { get; set; }
        public String CodigoEvento { get; set; }
        public String CodigoFilial { get; set; }
        public String CodigoFormaPagamento { get; set; }
        public String CodigoFrete { get; set; }
        public String CodigoImpressora { get; set; }
        public String CodigoLancamentoOrigem { get; set; }
        public String CodigoMoeda { get; set; }
        public String CodigoObra { get; set; }
        /// <summary>
        /// Read from CD_ORCAMENTO. OrcamentoItem has a property of the same name read from its own
        /// CD_ORCAMENTO column, but neither ObterSQL joins the two tables.
        /// </summary>
        public String CodigoOrcamento { get; set; }
        public String CodigoOrdemServico { get; set; }
        public String CodigoOrigem { get; set; }
        public String CodigoOrigemDados { get; set; }
        public String CodigoPdvStandalone { get; set; }
        public String CodigoPedido { get; set; }
        public String CodigoPrazoEntrega { get; set; }
        public String CodigoRequisicao { get; set; }
        public String CodigoStatus { get; set; }
        public String CodigoStatusPdvStandalone { get; set; }
        public String CodigoStatusSituacao { get; set; }
        public String CodigoTabelaPreco { get; set; }
        public String CodigoTipoOrcamento { get; set; }
        public String CodigoTransportador { get; set; }
        public String CodigoUsuario { get; set; }
        public String CodigoUsuarioAutorizou { get; set; }
        public String CodigoUsuarioAutorizouDesconto { get; set; }
        public String CodigoUsuarioEditandoRegistro { get; set; }
        /// <summary>
        /// The alias CodigoUsuarioat, for column CD_USUARIOAT, must stay spelled exactly like this
        /// property, including the lowercase ending.
        /// </summary>
        public String CodigoUsuarioat { get; set; }
        public String CodigoVeiculo { get; set; }
        public String CodigoVendedor { get; set; }
        public String CodigoVendedorIndicador { get; set; }
        /// <summary>
        /// From here through Validade, the properties are Strings read from DS_ columns.
        /// </summary>
        public String Atencao { get; set; }
        public String Cabecalho { get; set; }
        public String DescontoCascata { get; set; }
        public String Email { get; set; }
        public String EntidadeDigitada { get; set; }
        public String Impostos { get; set; }
        /// <summary>
        /// The four Md5 properties are plain Strings copied from DS_MD5_ columns. This class
        /// neither computes nor compares them, so changing for example ValorTotal leaves Md5VlTotal
        /// as it was.
        /// </summary>
        public String Md5DtEmissao { get; set; }
        public String Md5Integridade { get; set; }
        public String Md5NrDavGerencial { get; set; }
        public String Md5VlTotal { get; set; }
        public String MotivoNaoAutorizacao { get; set; }
        public String Obs { get; set; }
        /// <summary>
        /// Validade is a String, not a DateTime, so no date parsing happens on it here.
        /// </summary>
        public String Validade { get; set; }
        /// <summary>
        /// The eight Data properties are non-nullable DateTime. An instance built without a row
        /// holds DateTime.MinValue in each, and a null column value cannot be kept as null in them.
        /// </summary>
        public DateTime DataAtualizacao { get; set; }
        public DateTime DataAutorizacao { get; set; }
        public DateTime DataAutorizacaoDesconto { get; set; }
        public DateTime DataCadastro { get; set; }
        public DateTime DataEmissao { get; set; }
        public DateTime DataEntrega { get; set; }
        public DateTime DataRetorno { get; set; }
        public DateTime DataVencimento { get; set; }
        /// <summary>
        /// DavGerencial and Itens are Strings even though their columns use the NR_ prefix.
        /// PesoBruto, PesoLiquido, Quantidade, QuilometragemFinal and QuilometragemInicial, also
        /// from NR_ columns, are Decimal, so the prefix does not decide the property type.
        /// </summary>
        public String DavGerencial { get; set; }
        public String Itens { get; set; }
        public String NumeroDispositivoMobile { get; set; }
        public String OrdemCompra { get; set; }
        public Decimal PesoBruto { get; set; }
        public Decimal PesoLiquido { get; set; }
        public Decimal Quantidade { get; set; }
        public Decimal QuilometragemFinal { get; set; }
        public Decimal QuilometragemInicial { get; set; }
        /// <summary>
        /// RegistroBloqueadoEdicao and TipoAutorizacaoCredito are further NR_ columns held as
        /// Strings, stored exactly as read.
        /// </summary>
        public String RegistroBloqueadoEdicao { get; set; }
        public String TipoAutorizacaoCredito { get; set; }
        /// <summary>
        /// PorcentagemDesconto comes from PR_DESCONTO and ValorDesconto from VL_DESCONTO. The class
        /// stores both side by side and derives neither from the other.
        /// </summary>
        public Decimal PorcentagemDesconto { get; set; }
        /// <summary>
        /// All Valor properties are Decimal and default to 0 on a new instance. None of them is
        /// added into ValorTotal by this class.
        /// </summary>
        public Decimal ValorAcrescimoItens { get; set; }
        public Decimal ValorBaseIcms { get; set; }
        public Decimal ValorBaseIcmsSubst { get; set; }
        public Decimal ValorBaseIpi { get; set; }
        public Decimal ValorBaseIss { get; set; }
        public Decimal ValorCofins { get; set; }
        public Decimal ValorCofinsServicos { get; set; }
        public Decimal ValorCotacao { get; set; }
        public Decimal ValorCsll { get; set; }
        public Decimal ValorDesconto { get; set; }
        public Decimal ValorDescontoItens { get; set; }
        public Decimal ValorDescontoServicos { get; set; }
        public Decimal ValorFcpSt { get; set; }
        public Decimal ValorFrete { get; set; }
        public Decimal ValorFreteFob { get; set; }
        public Decimal ValorIcms { get; set; }
        public Decimal ValorIcmsSubst { get; set; }
        public Decimal ValorImpostoRetidoServicos { get; set; }
        public Decimal ValorInss { get; set; }
        public Decimal ValorIpi { get; set; }
        public Decimal ValorIrrf { get; set; }
        public Decimal ValorIss { get; set; }
        public Decimal ValorMateriais { get; set; }
        public Decimal ValorOutras { get; set; }
        public Decimal ValorPis { get; set; }
        public Decimal ValorPisServicos { get; set; }
        public Decimal ValorPreEmprego { get; set; }
        public Decimal ValorServicos { get; set; }
        /// <summary>
        /// Read directly from VL_TOTAL. No arithmetic over the other Valor fields happens here, so
        /// the total is only as consistent as the stored row.
        /// </summary>
        public Decimal ValorTotal { get; set; }
        /// <summary>
        /// The five Boolean flags come from X_ columns and default to false on a new instance.
        /// </summary>
        public Boolean AlterouDadoBanco { get; set; }
        public Boolean Conferido { get; set; }
        public Boolean DavMesclada { get; set; }
        public Boolean ImprimiuDav { get; set; }
        public Boolean ImprimiuDavNaoFiscal { get; set; }

        /// <summary>
        /// Retorna a estrutura SQL base desta entidade, trazendo os campos da tabela TBL_ORCAMENTOS
        /// </summary>
        /// <returns>string</returns>
        public static String ObterSQL()
        {
            // A fresh StringBuilder per call keeps the method free of shared state, so separate
            // calls each build their own text.
            StringBuilder stbRetorno = new StringBuilder();

            // This line opens the SELECT and produces "SELECT CD_CARTEIRA AS CodigoCarteira,"
            // followed by a line terminator. Each later column line starts with a tab and three
            // spaces, which only affects layout.
            stbRetorno.AppendLine("SELECT CD_CARTEIRA AS CodigoCarteira,");
            stbRetorno.AppendLine("\t   CD_CONTATO AS CodigoContato,");
            stbRetorno.AppendLine("\t   CD_EMPRESA AS CodigoEmpresa,");
            stbRetorno.AppendLine("\t   CD_ENTIDADE AS CodigoEntidade,");
            stbRetorno.AppendLine("\t   CD_ENTIDADE_AUTORIZADA AS CodigoEntidadeAutorizada,");
            stbRetorno.AppendLine("\t   CD_EVENTO AS CodigoEvento,");
            stbRetorno.AppendLine("\t   CD_FILIAL AS CodigoFilial,");
            stbRetorno.AppendLine("\t   CD_FORMA_PAGAMENTO AS CodigoFormaPagamento,");
            stbRetorno.AppendLine("\t   CD_FRETE AS CodigoFrete,");
            stbRetorno.AppendLine("\t   CD_IMPRESSORA AS CodigoImpressora,");
            stbRetorno.AppendLine("\t   CD_LANCAMENTO_ORIGEM AS CodigoLancamentoOrigem,");
            stbRetorno.AppendLine("\t   CD_MOEDA AS CodigoMoeda,");
            stbRetorno.AppendLine("\t   CD_OBRA AS CodigoObra,");
            stbRetorno.AppendLine("\t   CD_ORCAMENTO AS CodigoOrcamento,");
            stbRetorno.AppendLine("\t   CD_ORDEM_SERVICO AS CodigoOrdemServico,");
            stbRetorno.AppendLine("\t   CD_ORIGEM AS CodigoOrigem,");
            stbRetorno.AppendLine("\t   CD_ORIGEM_DADOS AS CodigoOrigemDados,");
            stbRetorno.AppendLine("\t   CD_PDV_STANDALONE AS CodigoPdvStandalone,");
            stbRetorno.AppendLine("\t   CD_PEDIDO AS CodigoPedido,");
            stbRetorno.AppendLine("\t   CD_PRAZO_ENTREGA AS CodigoPrazoEntrega,");
            stbRetorno.AppendLine("\t   CD_REQUISICAO AS CodigoRequisicao,");
            stbRetorno.AppendLine("\t   CD_STATUS AS CodigoStatus,");
            stbRetorno.AppendLine("\t   CD_STATUS_PDV_STANDALONE AS CodigoStatusPdvStandalone,");
            stbRetorno.AppendLine("\t   CD_STATUS_SITUACAO AS CodigoStatusSituacao,");
            stbRetorno.AppendLine("\t   CD_TABELA_PRECO AS CodigoTabelaPreco,");
            stbRetorno.AppendLine("\t   CD_TIPO_ORCAMENTO AS CodigoTipoOrcamento,");
            stbRetorno.AppendLine("\t   CD_TRANSPORTADOR AS CodigoTransportador,");
            stbRetorno.AppendLine("\t   CD_USUARIO AS CodigoUsuario,");
            stbRetorno.AppendLine("\t   CD_USUARIO_AUTORIZOU AS CodigoUsuarioAutorizou,");
            stbRetorno.AppendLine("\t   CD_USUARIO_AUTORIZOU_DESCONTO AS CodigoUsuarioAutorizouDesconto,");
            stbRetorno.AppendLine("\t   CD_USUARIO_EDITANDO_REGISTRO AS CodigoUsuarioEditandoRegistro,");
            stbRetorno.AppendLine("\t   CD_USUARIOAT AS CodigoUsuarioat,");
            stbRetorno.AppendLine("\t   CD_VEICULO AS CodigoVeiculo,");
            stbRetorno.AppendLine("\t   CD_VENDEDOR AS CodigoVendedor,");
            stbRetorno.AppendLine("\t   CD_VENDEDOR_INDICADOR AS CodigoVendedorIndicador,");
            stbRetorno.AppendLine("\t   DS_ATENCAO AS Atencao,");
            stbRetorno.AppendLine("\t   DS_CABECALHO AS Cabecalho,");
            stbRetorno.AppendLine("\t   DS_DESCONTO_CASCATA AS DescontoCascata,");
            stbRetorno.AppendLine("\t   DS_EMAIL AS Email,");
            stbRetorno.AppendLine("\t   DS_ENTIDADE_DIGITADA AS EntidadeDigitada,");
            stbRetorno.AppendLine("\t   DS_IMPOSTOS AS Impostos,");
            stbRetorno.AppendLine("\t   DS_MD5_DT_EMISSAO AS Md5DtEmissao,");
            stbRetorno.AppendLine("\t   DS_MD5_INTEGRIDADE AS Md5Integridade,");
            stbRetorno.AppendLine("\t   DS_MD5_NR_DAV_GERENCIAL AS Md5NrDavGerencial,");
            stbRetorno.AppendLine("\t   DS_MD5_VL_TOTAL AS Md5VlTotal,");
            stbRetorno.AppendLine("\t   DS_MOTIVO_NAO_AUTORIZACAO AS MotivoNaoAutorizacao,");
            stbRetorno.AppendLine("\t   DS_OBS AS Obs,");
            stbRetorno.AppendLine("\t   DS_VALIDADE AS Validade,");
            stbRetorno.AppendLine("\t   DT_ATUALIZACAO AS DataAtualizacao,");
            stbRetorno.AppendLine("\t   DT_AUTORIZACAO AS DataAutorizacao,");
            stbRetorno.AppendLine("\t   DT_AUTORIZACAO_DESCONTO AS DataAutorizacaoDesconto,");
            stbRetorno.AppendLine("\t   DT_CADASTRO AS DataCadastro,");
            stbRetorno.AppendLine("\t   DT_EMISSAO AS DataEmissao,");
            stbRetorno.AppendLine("\t   DT_ENTREGA AS DataEntrega,");
            stbRetorno.AppendLine("\t   DT_RETORNO AS DataRetorno,");
            stbRetorno.AppendLine("\t   DT_VENCIMENTO AS DataVencimento,");
            stbRetorno.AppendLine("\t   NR_DAV_GERENCIAL AS DavGerencial,");
            stbRetorno.AppendLine("\t   NR_ITENS AS Itens,");
            stbRetorno.AppendLine("\t   NR_NUMERO_DISPOSITIVO_MOBILE AS NumeroDispositivoMobile,");
            stbRetorno.AppendLine("\t   NR_ORDEM_COMPRA AS OrdemCompra,");
            stbRetorno.AppendLine("\t   NR_PESO_BRUTO AS PesoBruto,");
            stbRetorno.AppendLine("\t   NR_PESO_LIQUIDO AS PesoLiquido,");
            stbRetorno.AppendLine("\t   NR_QUANTIDADE AS Quantidade,");
            stbRetorno.AppendLine("\t   NR_QUILOMETRAGEM_FINAL AS QuilometragemFinal,");
            stbRetorno.AppendLine("\t   NR_QUILOMETRAGEM_INICIAL AS QuilometragemInicial,");
            stbRetorno.AppendLine("\t   NR_REGISTRO_BLOQUEADO_EDICAO AS RegistroBloqueadoEdicao,");
            stbRetorno.AppendLine("\t   NR_TIPO_AUTORIZACAO_CREDITO AS TipoAutorizacaoCredito,");
            // PR_DESCONTO is the only PR_ column selected from this table and feeds the Decimal
            // PorcentagemDesconto.
            stbRetorno.AppendLine("\t   PR_DESCONTO AS PorcentagemDesconto,");
            stbRetorno.AppendLine("\t   VL_ACRESCIMO_ITENS AS ValorAcrescimoItens,");
            stbRetorno.AppendLine("\t   VL_BASE_ICMS AS ValorBaseIcms,");
            stbRetorno.AppendLine("\t   VL_BASE_ICMS_SUBST AS ValorBaseIcmsSubst,");
            stbRetorno.AppendLine("\t   VL_BASE_IPI AS ValorBaseIpi,");
            stbRetorno.AppendLine("\t   VL_BASE_ISS AS ValorBaseIss,");
            stbRetorno.AppendLine("\t   VL_COFINS AS ValorCofins,");
            stbRetorno.AppendLine("\t   VL_COFINS_SERVICOS AS ValorCofinsServicos,");
            stbRetorno.AppendLine("\t   VL_COTACAO AS ValorCotacao,");
            stbRetorno.AppendLine("\t   VL_CSLL AS ValorCsll,");
            stbRetorno.AppendLine("\t   VL_DESCONTO AS ValorDesconto,");
            stbRetorno.AppendLine("\t   VL_DESCONTO_ITENS AS ValorDescontoItens,");
            stbRetorno.AppendLine("\t   VL_DESCONTO_SERVICOS AS ValorDescontoServicos,");
            stbRetorno.AppendLine("\t   VL_FCP_ST AS ValorFcpSt,");
            stbRetorno.AppendLine("\t   VL_FRETE AS ValorFrete,");
            stbRetorno.AppendLine("\t   VL_FRETE_FOB AS ValorFreteFob,");
            stbRetorno.AppendLine("\t   VL_ICMS AS ValorIcms,");
            stbRetorno.AppendLine("\t   Vl_ICMS_SUBST AS ValorIcmsSubst,");
            stbRetorno.AppendLine("\t   VL_IMPOSTO_RETIDO_SERVICOS AS ValorImpostoRetidoServicos,");
            stbRetorno.AppendLine("\t   VL_INSS AS ValorInss,");
            stbRetorno.AppendLine("\t   VL_IPI AS ValorIpi,");
            stbRetorno.AppendLine("\t   VL_IRRF AS ValorIrrf,");
            stbRetorno.AppendLine("\t   Vl_ISS AS ValorIss,");
            stbRetorno.AppendLine("\t   VL_MATERIAIS AS ValorMateriais,");
            stbRetorno.AppendLine("\t   VL_OUTRAS AS ValorOutras,");
            stbRetorno.AppendLine("\t   VL_PIS AS ValorPis,");
            stbRetorno.AppendLine("\t   VL_PIS_SERVICOS AS ValorPisServicos,");
            stbRetorno.AppendLine("\t   VL_PRE_EMPREGO AS ValorPreEmprego,");
            stbRetorno.AppendLine("\t   VL_SERVICOS AS ValorServicos,");
            stbRetorno.AppendLine("\t   VL_TOTAL AS ValorTotal,");
            // The X_ columns close the list, in the same order as the Boolean properties above.
            stbRetorno.AppendLine("\t   X_ALTEROU_DADO_BANCO AS AlterouDadoBanco,");
            stbRetorno.AppendLine("\t   X_CONFERIDO AS Conferido,");
            stbRetorno.AppendLine("\t   X_DAV_MESCLADA AS DavMesclada,");
            stbRetorno.AppendLine("\t   X_IMPRIMIU_DAV AS ImprimiuDav,");
            // The last column has no trailing comma, while every earlier column line ends with
            // one. Appending a column after this one needs a comma added here.
            stbRetorno.AppendLine("\t   X_IMPRIMIU_DAV_NAO_FISCAL AS ImprimiuDavNaoFiscal");
            // The query stops at the FROM clause with no WHERE or ORDER BY. Run as is, it reads
            // every row of the table in whatever order the database returns.
            stbRetorno.AppendLine("FROM TBL_ORCAMENTOS");

            // AppendLine leaves a line terminator after FROM TBL_ORCAMENTOS, so any text
            // concatenated to the result starts on a new line.
            return stbRetorno.ToString();
        }
    }
}
