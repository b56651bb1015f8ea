/*
 * Maps the licensing and personalization row, keyed by CNPJ/CPF, with one text column per feature
 * switch, along with limits on accesses, companies and cash registers. Several identifiers are
 * kept in stored form and decoded on demand through CriptografiaServico.Decifra. The two
 * Desencriptar methods each take a trailing fixed-length slice of the decoded text. Several
 * strings start as String.Empty, so a new instance holds empty text rather than null in those
 * fields.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using System;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_CONFIGURACOES_PERSONALIZACAO")]
    public class ConfiguracoesPersonalizacao
    {
        /// <summary>
        /// Marked as identity but not as primary key. LinqToDB leaves identity columns out of
        /// inserts.
        /// </summary>
        [Column(Name = "CD_ID", IsIdentity = true)]
        public int CodigoId { get; set; }

        /// <summary>
        /// Holds the stored form; DesencriptarIdMivorio decodes it and keeps only its last 6
        /// characters.
        /// </summary>
        [Column(Name = "CD_ID_MIVORIO")]
        public string CodigoIdMivorio { get; set; } = String.Empty;

        [Column(Name = "CD_REVENDA_MIVORIO")]
        public string CodigoRevendaMivorio { get; set; } = String.Empty;

        [Column(Name = "CD_TIPO_EMPRESA")]
        public string CodigoTipoEmpresa { get; set; }

        [Column(Name = "DT_EXPIRACAO")]
        public string DataExpiracao { get; set; } = String.Empty;

        /// <summary>
        /// Each feature switch is a string, not a bool, so its meaning depends on the text stored.
        /// The mapping does no conversion to true or false.
        /// </summary>
        [Column(Name ="X_AGRICOLA")]
        public string BoolAgricola { get; set; }

        [Column(Name ="X_ARMAZENA_XML")]
        public string BoolArmazenaXml { get; set; }

        [Column(Name = "X_COMPRAS")]
        public string BoolCompras { get; set; }

        [Column(Name ="X_CRM")]
        public string BoolCrm { get; set; }

        [Column(Name ="X_CTE")]
        public string BoolCte { get; set; }

        [Column(Name ="X_DDA")]
        public string BoolDda { get; set; }

        [Column(Name="X_ESTOQUE")]
        public string BoolEstoque { get; set; }

        [Column(Name ="X_EXPORTAR")]
        public string BoolExportar { get; set; }

        [Column(Name ="X_FATURAMENTO")]
        public string BoolFaturamento { get; set; }

        [Column(Name ="X_FINANCEIRO")]
        public string BoolFinanceiro { get; set; }

        [Column(Name = "X_NFE")]
        public string BoolNfe { get; set; }

        [Column(Name ="X_NFSE")]
        public string BoolNfse { get; set; }

        [Column(Name ="X_PDV")]
        public string BoolPdv { get; set; }

        [Column(Name ="X_PDV_STANDALONE")]
        public string BoolPdvStandalone { get; set; }

        [Column(Name ="X_PEDIDO_WEB")]
        public string BoolPedidoWeb { get; set; }

        [Column(Name ="X_SPED")]
        public string BoolSped { get; set; }

        [Column(Name ="X_TEF")]
        public string BoolTef { get; set; }

        [Column(Name ="X_TEF_DEDICADO")]
        public string BoolTefDedicado { get; set; }

        [Column(Name ="X_WEBSERVICE_PERSONALIZACAO")]
        public string BoolWebservicePersonalizacao { get; set; }

        [Column(Name ="NR_ACESSOS_LIBERADOS")]
        public string NumeroAcessosLiberados { get; set; }= String.Empty;

        [Column(Name ="DT_LIBERACAO")]
        public DateTime DataLiberacao { get; set; }

        /// <summary>
        /// The only primary key here, so updates and deletes by entity match on this CNPJ/CPF text.
        /// </summary>
        [Column(Name ="NR_CNPJCPF",IsPrimaryKey =true)]
        public string NumeroCnpjcpf { get; set; } = String.Empty;

        [Column(Name ="NR_CODIGO_REGISTRO")]
        public string NumeroCodigoRegistro { get; set; } = String.Empty;

        [Column(Name ="DS_DATABASE")]
        public string DescricaoDatabase { get; set; }

        [Column(Name ="DS_FILIAL_NAO_UTILIZA_PDV")]
        public string DescricaoFilialNaoUtilizaPdv { get; set; }

        [Column(Name ="NR_COMPUTADOR")]
        public string NumeroComputador { get; set; } = String.Empty;

        [Column(Name ="DS_REVENDA")]
        public string DescricaoRevenda { get; set; }

        [Column(Name = "NR_QUANTIDADE_CAIXAS")]
        public string NumeroQuantidadeCaixas { get; set; }

        [Column(Name ="DS_TOKEN_MOVIDESK")]
        public string DescricaoTokenMovidesk { get; set; }

        [Column(Name ="NR_EMPRESAS_LIBERADAS")]
        public string NumeroEmpresasLiberadas { get; set; } = String.Empty;

        /// <summary>
        /// Decrypts CodigoIdMivorio and keeps only its last 6 characters. For a decrypted length
        /// of 10 this is Substring(4, 6), characters 4 to 9. A result shorter than 6 makes
        /// Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public string DesencriptarIdMivorio()
        {
            // A new service instance decodes the stored value on every call. Nothing is cached,
            // and CodigoIdMivorio keeps its stored form.
            var desencriptado = new CriptografiaServico().Decifra(CodigoIdMivorio);

            return desencriptado.Substring(desencriptado.Length - 6, 6);
        }

        /// <summary>
        /// Decodes CodigoRevendaMivorio and keeps only its last 3 characters.
        /// </summary>
        public string DesencriptarCodigoRevendaMivorio()
        {
            var desencriptado = new CriptografiaServico().Decifra(CodigoRevendaMivorio);

            // For a decoded length of 8 this is Substring(5, 3). A decoded result shorter than 3
            // characters makes Substring throw ArgumentOutOfRangeException.
            return desencriptado.Substring(desencriptado.Length - 3, 3);
        }
    }
}
