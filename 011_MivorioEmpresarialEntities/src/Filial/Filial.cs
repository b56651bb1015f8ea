/*
 * Maps rows of TBL_EMPRESAS_FILIAIS through LINQ to SQL, one object per branch of a company. It
 * holds accounting defaults and warehouse defaults, billing modes as enums, decimal-place
 * settings, NFS-e module and delivery flags, and a SIGA group of user, password, environment,
 * token and token expiry.
 */
using System;
using Mivorio.Empresarial.Entities.Configuracoes.Enum;
using Mivorio.Empresarial.Entities.ConfiguracoesEmpresa.Enums;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Filial
{
    [Table(Name = "TBL_EMPRESAS_FILIAIS")]
    public class Filial : IEntidadeBase
    {
        /// <summary>
        /// The key CD_FILIAL is not IsDbGenerated, so inserts must set it. CodigoEmpresa alone does
        /// not identify the branch.
        /// </summary>
        [Column(Name = "CD_FILIAL", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "NR_REGIME_APURACAO_CUSTOS")]
        public int NumeroRegimeApuracaoCustos { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        [Column(Name = "CD_ALMOXARIFADO_PADRAO")]
        public int CodigoAlmoxarifadoPadrao { get; set; }

        [Column(Name = "DS_SOFTWARE_NFSE")]
        public string NomeModuloNfse { get; set; }

        /// <summary>
        /// The four int? accounting codes map database NULL to null. Callers must handle a missing
        /// historical or account code, since 0 and null are not the same value.
        /// </summary>
        [Column(Name = "CD_HISTORICO_RECEITAS")]
        public int? CodigoHistoricoContabilRecebimentos { get; set; }

        [Column(Name = "CD_CONTA_CORRENTE_CAIXA")]
        public int? CodigoContaCorrenteRecebimentos { get; set; }

        [Column(Name = "CD_CONTA_CTB_RECEITA_AVISTA")]
        public int? CodigoContaContabilReceitaAVista { get; set; }

        [Column(Name = "CD_CONTA_CTB_RECEITA_SERVICOS_AVISTA")]
        public int? CodigoContaContabilReceitaServicosAVista { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// Enum-typed column. LINQ to SQL converts the stored value to FormaFaturamentoGeracao, as
        /// it does for the order-of-service mode below.
        /// </summary>
        [Column(Name = "NR_FORMA_FATURAMENTO_ORCAMENTO")]
        public FormaFaturamentoGeracao FormaFaturamentoOrcamento { get; set; }

        [Column(Name = "NR_FORMA_FATURAMENTO_ORDEM_SERVICO")]
        public FormaFaturamentoGeracao FormaFaturamentoOrdemServico { get; set; }


        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// The X_ flag is mapped to bool here, while X_USA_CONTROLE_ENTREGA below is mapped to int.
        /// </summary>
        [Column(Name = "X_PLANO_PADRAO_INTEGRACAO_CONTABIL")]
        public bool PlanoPadraoIntegracaoContabil { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// A count of decimal places for unit values, with CasasDecimaisQuantidade as the same for
        /// quantities. No bounds are enforced in this class.
        /// </summary>
        [Column(Name = "NR_CASAS_DECIMAIS_VALOR_UNITARIO")]
        public int CasasDecimaisValorUnitario { get; set; }

        [Column(Name = "NR_CASAS_DECIMAIS_QUANTIDADES")]
        public int CasasDecimaisQuantidade { get; set; }        

        /// <summary>
        /// Kept as an int and not a bool, so code that reads it must compare against numbers.
        /// </summary>
        [Column(Name = "X_USA_CONTROLE_ENTREGA")]
        public int ControleEntrega { get; set; }

        [Column(Name = "DS_FILIAL")]
        public string NomeFilial { get; set; }

        [Column(Name = "X_NOME_VENDA_MATERIAIS")]
        public bool NomeVendaMateriaisNfe { get; set; }

        /// <summary>
        /// The SIGA properties are plain strings mapped directly to their columns. The password and
        /// token are stored and read as given, with no transformation in this class.
        /// </summary>
        [Column(Name = "DS_USUARIO_SIGA")]
        public string DescricaoUsuarioSiga { get; set; }

        [Column(Name = "DS_SENHA_SIGA")]
        public string DescricaoSenhaSiga { get; set; }

        /// <summary>
        /// Enum column converted by LINQ to SQL to EAmbiente.
        /// </summary>
        [Column(Name = "NR_AMBIENTE_SIGA")]
        public EAmbiente TipoAmbienteSiga { get; set; }

        [Column(Name = "DS_TOKEN_SIGA")]
        public string DescricaoTokenSiga { get; set; }

        /// <summary>
        /// Nullable, so a branch without a stored token expiry reads as null instead of
        /// DateTime.MinValue.
        /// </summary>
        [Column(Name = "DT_EXPIRACAO_TOKEN_SIGA")]
        public DateTime? DataExpiracaoTokenSiga { get; set; }

    }
}
