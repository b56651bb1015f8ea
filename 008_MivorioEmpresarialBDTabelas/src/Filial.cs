/*
 * Maps a branch row of TBL_EMPRESAS_FILIAIS for linq2db, holding its owning company, default
 * accounts and histories, decimal-place settings and integration settings grouped in regions.
 * Optional references are nullable ints, so an unset link is stored as NULL rather than 0. The
 * Entidades association lets LINQ queries reach the branch's Entidade row through CodigoEntidade
 * without writing the join.
 */
using System;
using LinqToDB.Mapping;
using Mivorio.Empresarial.Entities.Configuracoes.Enum;
using Mivorio.Empresarial.Utilitarios.Enums.GerenciadorEmrepsa;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_EMPRESAS_FILIAIS")]
    public class Filial : TabelaBase
    {
        /// <summary>
        /// Primary key without SkipOnInsert, so the caller assigns the branch code on insert.
        /// </summary>
        [Column(Name = "CD_FILIAL", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "NR_REGISTRO_CIDASC")]
        public int? NumeroRegistroCidasc { get; set; }

        [Column(Name = "CD_CONTA_CORRENTE_DEVOLUCAO")]
        public int? CodigoContaCorrenteDevolucao { get; set; }

        [Column(Name = "CD_HISTORICO_DEVOLUCAO")]
        public int? CodigoHistoricoDevolucao { get; set; }

        [Column(Name = "DS_FILIAL")]
        public string DescricaoFilial { get; set; }

        [Column(Name = "NR_REGIME_APURACAO_CUSTOS")]
        public int NumeroRegimeApuracaoCustos { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        [Column(Name = "CD_ALMOXARIFADO_PADRAO")]
        public int? CodigoAlmoxarifadoPadrao { get; set; }

        [Column(Name = "DS_SOFTWARE_NFSE")]
        public string NomeModuloNfse { get; set; }

        [Column(Name = "CD_HISTORICO_RECEITAS")]
        public int? CodigoHistoricoContabilRecebimentos { get; set; }

        [Column(Name = "CD_CONTA_CORRENTE_CAIXA")]
        public int? CodigoContaCorrenteRecebimentos { get; set; }

        [Column(Name = "CD_CONTA_CTB_RECEITA_AVISTA")]
        public int? CodigoContaContabilReceitaAVista { get; set; }

        [Column(Name = "CD_CONTA_CTB_RECEITA_SERVICOS_AVISTA")]
        public int? CodigoContaContabilReceitaServicosAVista { get; set; }

        [Column(Name = "X_PLANO_PADRAO_INTEGRACAO_CONTABIL")]
        public bool PlanoPadraoIntegracaoContabil { get; set; }

        [Column(Name = "DS_URL_INTEGRACAO_ZEN")]
        public string DescricaoUrlIntegracaoZen { get; set; }

        /// <summary>
        /// CasasDecimaisValorUnitario and CasasDecimaisQuantidade are non-nullable, so a new object
        /// inserts 0 decimal places for each unless the caller sets them.
        /// </summary>
        [Column(Name = "NR_CASAS_DECIMAIS_VALOR_UNITARIO")]
        public int CasasDecimaisValorUnitario { get; set; }

        [Column(Name = "NR_CASAS_DECIMAIS_QUANTIDADES")]
        public int CasasDecimaisQuantidade { get; set; }

        [Column(Name = "DS_CHAVE_INTEGRACAO_ESCRITORIO_CONTABIL")]
        public string ChaveIntegracaoSyn { get; set; }

        /// <summary>
        /// Nullable, so NULL means no generation date has been recorded for the key.
        /// </summary>
        [Column(Name = "DT_CHAVE_INTEGRACAO_ULTIMA_GERACAO")]
        public DateTime? DataUltimaGeracaoChave { get; set; }

        [Column(Name = "CD_FILIAL_MIVORIO")]
        public int? CodigoFilialMivorio { get; set; }

        #region Certificado NFE – Produtos

        [Column(Name = "NR_FABRICANTE_DFPC")]
        public string NumeroFabricanteDfpc { get; set; }

        #endregion

        #region Central certificados NFS-e

        [Column(Name = "X_UTILIZA_CENTRAL_CERTIFICADOS")]
        public bool? UtilizaCentralCertificados { get; set; }

        [Column(Name = "NR_CNPJCPF_CENTRAL_CERTIFICADOS")]
        public string NumeroCnpjCpfCentralCertificados { get; set; }

        /// <summary>
        /// Typed as ETipoIntegracaoEdoc, so linq2db converts the stored value to and from that enum
        /// when reading and writing.
        /// </summary>
        [Column(Name = "CD_TIPO_INTEGRA_EDOC")]
        public ETipoIntegracaoEdoc CodigoTipoIntegraEdoc { get; set; }

        [Column(Name = "DS_USUARIO_SIGA")]
        public string DescricaoUsuarioSiga { get; set; }

        [Column(Name = "DS_SENHA_SIGA")]
        public string DescricaoSenhaSiga { get; set; }

        /// <summary>
        /// Same enum conversion as above, here to EAmbiente.
        /// </summary>
        [Column(Name = "NR_AMBIENTE_SIGA")]
        public EAmbiente TipoAmbienteSiga { get; set; }

        [Column(Name = "DS_TOKEN_SIGA")]
        public string DescricaoTokenSiga { get; set; }

        /// <summary>
        /// Nullable, so a row with no token expiry reads as null rather than a default date.
        /// </summary>
        [Column(Name = "DT_EXPIRACAO_TOKEN_SIGA")]
        public DateTime? DataExpiracaoTokenSiga { get; set; }

        #endregion

        /// <summary>
        /// Many-to-one link: CodigoEntidade here matches Entidade.Codigo, and linq2db only builds
        /// the join when a query uses or loads this property.
        /// </summary>
        [Association(ThisKey = "CodigoEntidade", OtherKey = "Codigo")]
        public Entidade Entidades { get; set; }
    }
}
