/*
 * Maps one row of TBL_CONFIGURACOES_EMAIL through LINQ to SQL attributes. Each row holds the
 * collection email settings for one company and branch: account, credentials, SMTP server, port
 * and SSL flag, plus the subject, header and footer text. Every property names its column
 * explicitly, so a property can be renamed freely, but a renamed column needs its attribute
 * changed.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Administracao.Email
{
    [Table(Name = "TBL_CONFIGURACOES_EMAIL")]
    public class ConfiguracoesEmail
    {
        /// <summary>
        /// CD_CONFIGURACAO is the only primary key column, and LINQ to SQL uses it to identify the
        /// row on update and delete.
        /// </summary>
        [Column(Name="CD_CONFIGURACAO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name="CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name="CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [Column(Name="DS_CONFIGURACAO_EMAIL")]
        public string NomeConfiguracaoEmail { get; set; }
        [Column(Name="DS_EMAIL_COBRANCA")]
        public string EmailCobranca { get; set; }
        [Column(Name="DS_SENHA_EMAIL_COBRANCA")]
        public string SenhaEmailCobranca { get; set; }
        [Column(Name="DS_CONTA_EMAIL_COBRANCA")]
        public string ContaEmailCobranca { get; set; }
        /// <summary>
        /// Permite que a pessoa que foi enviado o email copie outra pessoa 
        /// na mensagem.
        /// </summary>
        [Column(Name="DS_COPIA_EMAIL_COBRANCA")]
        public string CopiaEmailCobranca { get; set; }
        [Column(Name="DS_SMTP_EMAIL_COBRANCA")]
        public string SmtpEmailCobranca { get; set; }
        /// <summary>
        /// Nullable, so a NULL port column maps to null rather than to a number.
        /// </summary>
        [Column(Name="NR_PORTA_EMAIL_COBRANCA")]
        public int? PortaEmailCobranca { get; set; }
        [Column(Name="X_SSL_EMAIL_COBRANCA")]
        public bool UsaSslEmailCobranca { get; set; }

        /// <summary>
        /// Subject, header and footer are stored per row, so each company and branch can word its
        /// collection email differently.
        /// </summary>
        [Column(Name="DS_TITULO_EMAIL_COBRANCA")]
        public string TituloEmailCobranca { get; set; }
        [Column(Name="DS_CABECALHO_EMAIL_COBRANCA")]
        public string CabecalhoEmailCobranca { get; set; }
        [Column(Name="DS_RODAPE_EMAIL_COBRANCA")]
        public string RodapeEmailCobranca { get; set; }
    }
}
