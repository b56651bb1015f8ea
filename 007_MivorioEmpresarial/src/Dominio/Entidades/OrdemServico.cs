/*
 * Maps one row of a service-order table to a LINQ to SQL entity, one property per column, with no
 * behaviour beyond what it inherits from EntidadeBase. A DataContext fills the properties from the
 * columns named in the attributes on read, and writes them back under the same names when changes
 * are submitted. Value-type properties such as int, decimal, bool and DateTime cannot carry a
 * database NULL, while the nullable ones (int?, DateTime?, decimal?) can. The class keeps no rules
 * between fields, so any agreement among totals, discounts, dates and codes is left to whoever
 * fills it.
 */
using System;
using System.Data.Linq.Mapping;
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// LINQ to SQL builds its SELECT, INSERT, UPDATE and DELETE statements from this name, so it
    /// must match the database table exactly.
    /// </summary>
    [Table(Name = "TBL_ORDEM_SERVICO")]
    public class OrdemServico : EntidadeBase
    {
        /// <summary>
        /// The DataContext tracks object identity by this key and uses it to find the row on update
        /// and delete. It has no IsDbGenerated flag, so the value held here is sent as is on
        /// insert; left unset, that value is 0.
        /// </summary>
        [Column(Name = "CD_ORDEM", IsPrimaryKey = true)]
        public int cdOrdem { get; set; }
        /// <summary>
        /// Company and branch codes are plain ints, so an unset value is written as 0, never NULL.
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public int cdEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int cdFilial { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }
        [Column(Name = "CD_STATUS")]
        public int cdStatus { get; set; }
        /// <summary>
        /// A non-nullable DateTime that is never assigned holds DateTime.MinValue (year 1), and
        /// that is the value an insert would send, so set it before submitting.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }
        /// <summary>
        /// Nullable, unlike cdCarteira and cdFormaPagamento below: null is written as a database
        /// NULL rather than 0, and a NULL read back stays null.
        /// </summary>
        [Column(Name = "CD_CLIENTE")]
        public int? cdCliente { get; set; }
        [Column(Name = "CD_CARTEIRA")]
        public int cdCarteira { get; set; }
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int cdFormaPagamento { get; set; }
        [Column(Name = "DT_EMISSAO")]
        public DateTime dtEmissao { get; set; }
        [Column(Name = "CD_EQUIPAMENTO")]
        public int? cdEquipamento { get; set; }
        [Column(Name = "CD_MARCA")]
        public int? cdMarca { get; set; }
        [Column(Name = "CD_MODELO")]
        public int? cdModelo { get; set; }
        /// <summary>
        /// The mapping sets no length or null rule on string columns; a null string goes out as
        /// NULL, and only the database enforces any size limit.
        /// </summary>
        [Column(Name = "DS_CLIENTE")]
        public string dsCliente { get; set; }
        [Column(Name = "DS_CONTATO")]
        public string dsContato { get; set; }
        [Column(Name = "DS_EQUIPAMENTO")]
        public string dsEquipamento { get; set; }
        [Column(Name = "DS_OBS")]
        public string dsObs { get; set; }
        [Column(Name = "DT_GARANTIA")]
        public DateTime? dtGarantia { get; set; }
        [Column(Name = "DT_ENTREGA")]
        public DateTime? dtEntrega { get; set; }
        [Column(Name = "HR_ENTREGA")]
        public DateTime? hrEntrega { get; set; }
        [Column(Name = "NR_TELEFONE")]
        public string nrTelefone { get; set; }
        [Column(Name = "NR_SERIE")]
        public string nrSerie { get; set; }
        /// <summary>
        /// A bool flag cannot hold NULL on this side, and a new instance starts at false.
        /// </summary>
        [Column(Name = "X_ENVIAR")]
        public bool xEnviar { get; set; }
        /// <summary>
        /// Amounts use decimal, so base-10 fractions stay exact: 0.1m + 0.2m is exactly 0.3m, where
        /// double would not give 0.3.
        /// </summary>
        [Column(Name = "VL_TOTAL")]
        public decimal vlTotal { get; set; }
        [Column(Name = "NR_ITENS")]
        public int? nrItens { get; set; }
        [Column(Name = "NR_ANO_FABRICACAO")]
        public int? nrAnoFabricacao { get; set; }
        [Column(Name = "NR_ANO_MODELO")]
        public int? nrAnoModelo { get; set; }
        [Column(Name = "NR_PLACA")]
        public string nrPlaca { get; set; }
        [Column(Name = "NR_RENAVAM")]
        public string nrRenavam { get; set; }
        [Column(Name = "NR_QUILOMETRAGEM")]
        public decimal nrQuilometragem { get; set; }
        [Column(Name = "HR_INICIO")]
        public DateTime? hrInicio { get; set; }
        [Column(Name = "CD_VENDEDOR")]
        public int? cdVendedor { get; set; }
        [Column(Name = "CD_NOTA_ENTRADA")]
        public int? cdNotaEntrada { get; set; }
        [Column(Name = "NR_DOCUMENTO_ENTRADA")]
        public string nrDocumentoEntrada { get; set; }
        [Column(Name = "CD_ORCAMENTO")]
        public int? cdOrcamento { get; set; }
        /// <summary>
        /// vlDesconto, vlDescontoItem, prDesconto and vlDescontoServicos are stored side by side,
        /// and nothing here ties them to each other or to vlTotal. Code that changes one must
        /// update the others itself.
        /// </summary>
        [Column(Name = "VL_DESCONTO")]
        public decimal vlDesconto { get; set; }
        [Column(Name = "VL_DESCONTO_ITEM")]
        public decimal vlDescontoItem { get; set; }
        [Column(Name = "CD_STATUS_SITUACAO")]
        public int? cdStatusSituacao { get; set; }
        [Column(Name = "PR_DESCONTO")]
        public decimal prDesconto { get; set; }
        [Column(Name = "DS_OBS_INTERNA")]
        public string dsObsInterna { get; set; }
        [Column(Name = "VL_PRODUTOS")]
        public decimal vlProdutos { get; set; }
        [Column(Name = "VL_SERVICOS")]
        public decimal vlServicos { get; set; }
        [Column(Name = "CD_ORDEM_CODBARRA")]
        public string cdOrdemCodbarra { get; set; }
        [Column(Name = "CD_VEICULO")]
        public int? cdVeiculo { get; set; }
        [Column(Name = "DS_OBS_TRANSPORTE")]
        public string dsObsTransporte { get; set; }

        /// <summary>
        /// The date and the user code are separate nullable columns, and the mapping does not
        /// require them to be set together.
        /// </summary>
        [Column(Name = "DT_AUTORIZACAO_CREDITO")]
        public DateTime? dtAutorizacaoCredito { get; set; }
        [Column(Name = "CD_USUARIO_AUTORIZOU_CREDITO")]
        public int? cdUsuarioAutorizouCredito { get; set; }
        [Column(Name = "CD_ORDEM_AGRUPADA")]
        public int? cdOrdemAgrupada { get; set; }
        [Column(Name = "NR_DAV_GERENCIAL")]
        public int? nrDavGerencial { get; set; }

        [Column(Name = "X_IMPRIMIU_DAV")]
        public bool xImprimiuDav { get; set; }
        [Column(Name = "X_IMPRIMIU_DAV_NAO_FISCAL")]
        public bool xImprimiuDavNaoFiscal { get; set; }
        [Column(Name = "X_ALTEROU_DADO_BANCO")]
        public bool xAlterouDadoBanco { get; set; }
        [Column(Name = "VL_FRETE")]
        public decimal vlFrete { get; set; }
        [Column(Name = "CD_NOTA")]
        public int? cdNota { get; set; }
        [Column(Name = "DT_LANCAMENTO")]
        public DateTime? dtLancamento { get; set; }

        [Column(Name = "NR_BLOCO_OS")]
        public int? nrBlocoOs { get; set; }

        [Column(Name = "HR_SAIDA")]
        public DateTime? hrSaida { get; set; }
        [Column(Name = "HR_CHEGADA")]
        public DateTime? hrChegada { get; set; }
        [Column(Name = "CD_OBRA")]
        public int? cdObra { get; set; }
        [Column(Name = "CD_CONTRATO")]
        public int? cdContrato { get; set; }
        [Column(Name = "CD_ORIGEM_DADOS")]
        public int? cdOrigemDados { get; set; }
        [Column(Name = "VL_DESCONTO_SERVICOS")]
        public decimal vlDescontoServicos { get; set; }
        [Column(Name = "NR_PRISMA")]
        public string nrPrisma { get; set; }
        [Column(Name = "DT_CHEGADA")]
        public DateTime? dtChegada { get; set; }

        [Column(Name = "NR_REGISTRO_BLOQUEADO_EDICAO")]
        public int? nrRegistroBloqueadoEdicao { get; set; }
        [Column(Name = "CD_USUARIO_EDITANDO_REGISTRO")]
        public int? cdUsuarioEditandoRegistro { get; set; }
        [Column(Name = "CD_TIPO_ATENDIMENTO")]
        public int? cdTipoAtendimento { get; set; }
        [Column(Name = "CD_PDV_STANDALONE")]
        public int? cdPdvStandalone { get; set; }
        [Column(Name = "CD_STATUS_PDV_STANDALONE")]
        public int? cdStatusPdvStandalone { get; set; }
        [Column(Name = "CD_LANCAMENTO_ORIGEM")]
        public int? cdLancamentoOrigem { get; set; }
        [Column(Name = "CD_TERCEIRO")]
        public int? cdTerceiro { get; set; }

        /// <summary>
        /// The three DS_MD5 strings are stored values only. This class neither computes nor
        /// compares them, so changing vlTotal, dtEmissao or nrDavGerencial does not refresh them.
        /// </summary>
        [Column(Name = "DS_MD5_VL_TOTAL")]
        public string dsMd5VlTotal { get; set; }

        [Column(Name = "DS_MD5_DT_EMISSAO")]
        public string dsMd5DtEmissao { get; set; }

        [Column(Name = "DS_MD5_NR_DAV_GERENCIAL")]
        public string dsMd5NrDavGerencial { get; set; }

        [Column(Name = "CD_TABELA_PRECO")]
        public int? cdTabelaPreco { get; set; }

        [Column(Name = "CD_LANCAMENTO_NF")]
        public int? cdLancamentoNf { get; set; }

        [Column(Name = "NR_ATRACACAO")]
        public int? nrAtracacao { get; set; }

        [Column(Name = "NR_BERCO")]
        public int? nrBerco { get; set; }

        [Column(Name = "CD_PAIS_ORIGEM")]
        public int? cdPaisOrigem { get; set; }

        [Column(Name = "DS_PORTO_ORIGEM")]
        public string dsPortoOrigem { get; set; }

        [Column(Name = "CD_PAIS_DESTINO")]
        public int? cdPaisDestino { get; set; }

        [Column(Name = "DS_PORTO_DESTINO")]
        public string dsPortoDestino { get; set; }

        /// <summary>
        /// Nullable, unlike vlTotal, so an absent value stays NULL instead of reading as 0.
        /// </summary>
        [Column(Name = "VL_LOA")]
        public decimal? vlLoa { get; set; }

        [Column(Name = "NR_IMO")]
        public int? nrImo { get; set; }

        [Column(Name = "DS_NACIONALIDADE")]
        public string dsNacionalidade { get; set; }

        [Column(Name = "DS_NAVEGACAO")]
        public string dsNavegacao { get; set; }

        [Column(Name = "DS_TIPO_CARGA")]
        public string dsTipoCarga { get; set; }

        [Column(Name = "DS_MATERIAL_CARGA")]
        public string dsMaterialCarga { get; set; }

        [Column(Name = "VL_CARREGADO")]
        public decimal? vlCarregado { get; set; }

        [Column(Name = "VL_DESCARREGADO")]
        public decimal? vlDescarregado { get; set; }

        [Column(Name = "CD_PAIS_ORIGEM_CARGA")]
        public int? cdPaisOrigemCarga { get; set; }

        [Column(Name = "DS_PORTO_ORIGEM_CARGA")]
        public string dsPortoOrigemCarga { get; set; }

        [Column(Name = "CD_PAIS_DESTINO_CARGA")]
        public int? cdPaisDestinoCarga { get; set; }

        [Column(Name = "DS_PORTO_DESTINO_CARGA")]
        public string dsPortoDestinoCarga { get; set; }

        [Column(Name = "DS_ARMADOR")]
        public string dsArmador { get; set; }

        [Column(Name = "CD_MOEDA")]
        public int ? cdMoeda { get; set; }

        /// <summary>
        /// Non-nullable, so an unset rate is written as 0 rather than NULL.
        /// </summary>
        [Column(Name = "VL_COTACAO")]
        public decimal vlCotacao { get; set; }

        [Column(Name = "CD_VENDEDOR_INDICADOR")]
        public int? cdVendedorIndicador { get; set; }

        [Column(Name = "CD_EVENTO")]
        public int? cdEvento { get; set; }

        /// <summary>
        /// The space in int ? is only spacing; the type is int?, like the other nullable codes.
        /// </summary>
        [Column(Name = "CD_IMPRESSORA")]
        public int ? cdImpressora { get; set; }
    }
}
