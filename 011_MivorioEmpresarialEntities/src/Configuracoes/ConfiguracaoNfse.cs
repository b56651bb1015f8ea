/*
 * Maps one row of TBL_NFSE_CONFIGURACOES to an object through LINQ to SQL attributes. The row
 * holds per-company and per-branch settings for electronic service invoices: the environment,
 * credentials and keys, provider identifiers, and flags for how services are combined. Each
 * property is bound to its column by the Name string of its Column attribute, so a property can be
 * renamed without touching the table, but changing a Name string changes which column is read. It
 * implements IEntidadeBase and also carries audit fields for the creating user, the updating user
 * and both timestamps.
 */
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using System;
using System.Data.Linq.Mapping;
 

namespace Mivorio.Empresarial.Entities.Configuracoes
{
    [Table(Name = "TBL_NFSE_CONFIGURACOES")]
    public class ConfiguracaoNfse : IEntidadeBase
    {
        /// <summary>
        /// CD_CONFIGURACAO is the only column marked as primary key, so LINQ to SQL uses it alone
        /// to tell rows of this entity apart.
        /// </summary>
        [Column(Name = "CD_CONFIGURACAO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// The NR_AMBIENTE column value is converted to the AmbienteNfse enum when the row is
        /// loaded.
        /// </summary>
        [Column(Name = "NR_AMBIENTE")]
        public Enum.AmbienteNfse Ambiente { get; set; }

        [Column(Name = "CD_UTILIZA_API")]
        public int UtilizaApi { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "DS_SENHA_CERTIFICADO")]
        public string SenhaCertificado { get; set; }

        [Column(Name = "DS_SENHA")]
        public string Senha { get; set; }

        [Column(Name = "DS_CHAVE_NFSE")]
        public string ChaveNfse { get; set; }

        [Column(Name = "X_CANCELA_NFSE_SOMENTE_SITE")]
        public bool CancelarNfseSomentePeloSite { get; set; }

        [Column (Name = "DS_ID_EMPRESA_NOTA_FACIL")]
        public string IdEmpresaNotaFacil { get; set; }

        /// <summary>
        /// Both provider codes are nullable, so a NULL in either column loads as null instead of
        /// zero.
        /// </summary>
        [Column(Name = "CD_CERTIFICADO_NOTA_FACIL")]
        public int? CodigoCertificado { get; set; }

        [Column(Name = "CD_ID_EMPRESA_NOTA_FACIL")]
        public int? CodigoEmpresaNotaFacil { get; set; }
        
        [Column(Name = "CD_NATUREZA_OPERACAO")]
        public int CodigoNaturezaOperacao { get; set; }
        
        [Column(Name = "NR_REGIME_TRIBUTACAO")]
        public int CodigoRegimeEspecialTributacao { get; set; }

        [Column(Name = "X_CONCATENAR_SERVICOS")]
        public bool ConcatenarServicos { get; set; }

        [Column(Name = "X_CONCATENAR_SERVICO_DISCRIMINACAO")]
        public bool ConcatenarValorServicos { get; set; }

        [Column(Name = "DS_CODIGO_CERTIFICADO_TECNOSPEED")]
        public string CodigoCertificadoTecnoSpeed { get; set; }

        [Column(Name = "DS_CHAVE_CONSUMIDOR_NFSE")]
        public string ChaveConsumidorNfse { get; set; }

        [Column(Name = "DS_CHAVE_SECRETA_NFSE")]
        public string ChaveSecretaNfse { get; set; }

        [Column(Name = "NR_INSCRICAO_MOBILIARIA")]
        public string NumeroInscricaoImobiliaria { get; set; }

        [Column(Name = "NR_SIMPLES_NACIONAL_REGIME_APURACAO")]
        public int RegimeApuracaoTributaria { get; set; }

        /// <summary>
        /// Typed with ENFSeSimplesNacionalAtividade from the Faturamento enums namespace, unlike
        /// Ambiente, which uses Enum.AmbienteNfse.
        /// </summary>
        [Column(Name = "NR_SIMPLES_NACIONAL_ATIVIDADE")]
        public ENFSeSimplesNacionalAtividade NumeroSimplesNacionalAtividade { get; set; }
    }
}
