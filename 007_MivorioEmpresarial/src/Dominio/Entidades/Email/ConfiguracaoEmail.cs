/*
 * Holds e-mail sending settings read from TBL_CONFIGURACOES_EMAIL, in two shapes.
 * ConfiguracaoEmail mirrors one settings row. ConfiguracaoEmailUsuario pairs a user from
 * TBL_USUARIOS with the settings row that user points to, plus two flags from
 * TBL_CONFIGURACOES_PADRAO_SISTEMA. Neither class runs a query; each exposes a static ObterSQL
 * that only builds the SELECT text. The AS aliases in that text spell each property name, so a
 * caller that runs the query and maps columns to members by name gets filled objects. Both queries
 * have no WHERE or ORDER BY, so the returned text selects every row unless the caller appends
 * more.
 */
#region Diretivas

using System;
using System.Data.Linq.Mapping;
using System.Text;

#endregion

namespace Mivorio.Empresarial.Dominio.Entidades.Email
{
    /// <summary>
    /// The LINQ to SQL Table attribute binds the class to TBL_CONFIGURACOES_EMAIL, but the
    /// properties carry no Column attributes, so the only link between each property and its column
    /// is the alias written in ObterSQL.
    /// </summary>
    [Table(Name = "TBL_CONFIGURACOES_EMAIL")]
    public class ConfiguracaoEmail
    {
        /// <summary>
        /// Key of the settings row, read from CD_CONFIGURACAO; ConfiguracaoEmailUsuario reaches
        /// this same row through the user's CD_CONFIGURACAO_EMAIL.
        /// </summary>
        public int CodigoConfiguracao { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoUsuarioAt { get; set; }
        public string CabecalhoEmail { get; set; }
        public string CabecalhoEmailNfse { get; set; }
        public string DescricaoConfiguracao { get; set; }
        public string CopiaPara { get; set; }
        /// <summary>
        /// DS_EMAIL maps to Email here but to DescricaoEmail in ConfiguracaoEmailUsuario, and
        /// DS_EMAIL_NOME_CONTA maps to EmailNomeConta here but to ContaEmail there. Renaming an
        /// alias in one query affects only that class.
        /// </summary>
        public string Email { get; set; }
        public string EmailNomeConta { get; set; }
        public string SenhaEmail { get; set; }
        public string RodapeEmail { get; set; }
        public string RodapeEmailNfse { get; set; }
        /// <summary>
        /// Smtp, Porta and Ssl come from DS_SMTP, NR_PORTA and X_SSL. The EmailPadrao set comes
        /// from the separate _EMAIL_PADRAO columns, so each row stores two server setups side by
        /// side.
        /// </summary>
        public string Smtp { get; set; }
        public string SmtpEmailPadrao { get; set; }
        public string TituloPadrao { get; set; }
        public string TituloPadraoNfse { get; set; }
        /// <summary>
        /// DateTime is a value type, so an instance whose dates were never set holds
        /// DateTime.MinValue, not null.
        /// </summary>
        public DateTime DataAtualizacao { get; set; }
        public DateTime DataCadastro { get; set; }
        public int Porta { get; set; }
        public int PortaEmailPadrao { get; set; }
        public bool Ssl { get; set; }
        public bool SslEmailPadrao { get; set; }

        /// <summary>
        ///     ObterSQL
        /// </summary>
        public static string ObterSQL()
        {
            // AppendLine writes each column on its own line; the first line opens the SELECT and
            // the rest begin with a comma. A new column must go in as a comma-led line before
            // FROM, with an alias equal to its property name.
            StringBuilder SQL = new StringBuilder();
            SQL.AppendLine("SELECT CD_CONFIGURACAO AS CodigoConfiguracao");
            SQL.AppendLine("      ,CD_EMPRESA AS CodigoEmpresa");
            SQL.AppendLine("      ,CD_FILIAL AS CodigoFilial");
            SQL.AppendLine("      ,CD_USUARIO AS CodigoUsuario");
            SQL.AppendLine("      ,CD_USUARIOAT AS CodigoUsuarioAt");
            SQL.AppendLine("      ,DS_CABECALHO_EMAIL AS CabecalhoEmail");
            SQL.AppendLine("      ,DS_CABECALHO_EMAIL_NFSE AS CabecalhoEmailNfse");
            SQL.AppendLine("      ,DS_CONFIGURACAO AS DescricaoConfiguracao");
            SQL.AppendLine("      ,DS_COPIA AS CopiaPara");
            SQL.AppendLine("      ,DS_EMAIL AS Email");
            SQL.AppendLine("      ,DS_EMAIL_NOME_CONTA AS EmailNomeConta");
            SQL.AppendLine("      ,DS_EMAIL_SENHA AS SenhaEmail");
            SQL.AppendLine("      ,DS_RODAPE_EMAIL AS RodapeEmail");
            SQL.AppendLine("      ,DS_RODAPE_EMAIL_NFSE AS RodapeEmailNfse");
            SQL.AppendLine("      ,DS_SMTP AS Smtp");
            SQL.AppendLine("      ,DS_SMTP_EMAIL_PADRAO AS SmtpEmailPadrao");
            SQL.AppendLine("      ,DS_TITULO_PADRAO AS TituloPadrao");
            SQL.AppendLine("      ,DS_TITULO_PADRAO_NFSE AS TituloPadraoNfse");
            SQL.AppendLine("      ,DT_ATUALIZACAO AS DataAtualizacao");
            SQL.AppendLine("      ,DT_CADASTRO AS DataCadastro");
            SQL.AppendLine("      ,NR_PORTA AS Porta");
            SQL.AppendLine("      ,NR_PORTA_EMAIL_PADRAO AS PortaEmailPadrao");
            SQL.AppendLine("      ,X_SSL AS Ssl");
            SQL.AppendLine("      ,X_SSL_EMAIL_PADRAO AS SslEmailPadrao");
            SQL.AppendLine("FROM TBL_CONFIGURACOES_EMAIL");

            // The text ends with a line break after the FROM clause, so any clause a caller
            // appends starts on a fresh line.
            return SQL.ToString();
        }
    }

    /// <summary>
    /// Flattened view of a user joined to the e-mail settings row linked to that user. Besides the
    /// settings columns, it carries the user's code, the link code and two flags taken from
    /// TBL_CONFIGURACOES_PADRAO_SISTEMA.
    /// </summary>
    public class ConfiguracaoEmailUsuario
    {
        public int CodigoUsuario { get; set; }
        public int CodigoConfiguracaoEmail { get; set; }
        public bool EnviarEmailResponderParaTodos { get; set; }
        public bool UtilizarNomeFantasia { get; set; }
        /// <summary>
        /// Codigoempresa, Codigofilial, Codigousuario and Codigousuarioat come from
        /// TBL_CONFIGURACOES_EMAIL. Codigousuario, the settings row's CD_USUARIO, differs from
        /// CodigoUsuario (TBL_USUARIOS.CD_CODUSUARIO) only in letter case, so the two must not be
        /// swapped.
        /// </summary>
        public int Codigoempresa { get; set; }
        public int Codigofilial { get; set; }
        public int Codigousuario { get; set; }
        public int Codigousuarioat { get; set; }
        public string CabecalhoEmail { get; set; }
        public string CabecalhoEmailNfse { get; set; }
        public string DescricaoConfiguracao { get; set; }
        public string CopiaPara { get; set; }
        public string DescricaoEmail { get; set; }
        public string ContaEmail { get; set; }
        public string SenhaEmail { get; set; }
        public string RodapeEmail { get; set; }
        public string RodapeEmailNfse { get; set; }
        public string Smtp { get; set; }
        public string SmtpEmailPadrao { get; set; }
        public string TituloPadrao { get; set; }
        public string TituloPadraoNfse { get; set; }
        public int Porta { get; set; }
        public int PortaEmailPadrao { get; set; }
        public bool Ssl { get; set; }
        public bool SslEmailPadrao { get; set; }

        /// <summary>
        ///     ObterSQL
        /// </summary>
        public static string ObterSQL()
        {
            StringBuilder SQL = new StringBuilder();
            // Rows are driven by TBL_USUARIOS. The LEFT JOIN keeps a user even when
            // CD_CONFIGURACAO_EMAIL matches no settings row, and in that case every
            // TBL_CONFIGURACOES_EMAIL column in the result is NULL.
            SQL.AppendLine("SELECT TBL_USUARIOS.CD_CODUSUARIO AS CodigoUsuario");
            SQL.AppendLine("    , TBL_USUARIOS.CD_CONFIGURACAO_EMAIL AS CodigoConfiguracaoEmail");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_PADRAO_SISTEMA.X_ENVIAR_EMAIL_RESPONDER_PARA_TODOS AS EnviarEmailResponderParaTodos");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_PADRAO_SISTEMA.X_ENVIAR_NOME_FANTASIA_EMAIL_NOTA_FISCAL AS utilizarNomeFantasia");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_EMAIL.CD_EMPRESA AS Codigoempresa");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_EMAIL.CD_FILIAL AS Codigofilial");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_EMAIL.CD_USUARIO AS Codigousuario");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_EMAIL.CD_USUARIOAT AS Codigousuarioat");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_EMAIL.DS_CABECALHO_EMAIL AS CabecalhoEmail");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_EMAIL.DS_CABECALHO_EMAIL_NFSE AS CabecalhoEmailNfse");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_EMAIL.DS_CONFIGURACAO AS DescricaoConfiguracao");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_EMAIL.DS_COPIA AS CopiaPara");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_EMAIL.DS_EMAIL AS DescricaoEmail");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_EMAIL.DS_EMAIL_NOME_CONTA AS ContaEmail");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_EMAIL.DS_EMAIL_SENHA AS SenhaEmail");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_EMAIL.DS_RODAPE_EMAIL AS RodapeEmail");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_EMAIL.DS_RODAPE_EMAIL_NFSE AS RodapeEmailNfse");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_EMAIL.DS_SMTP AS Smtp");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_EMAIL.DS_SMTP_EMAIL_PADRAO AS SmtpEmailPadrao");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_EMAIL.DS_TITULO_PADRAO AS TituloPadrao");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_EMAIL.DS_TITULO_PADRAO_NFSE AS TituloPadraoNfse");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_EMAIL.NR_PORTA AS Porta");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_EMAIL.NR_PORTA_EMAIL_PADRAO AS PortaEmailPadrao");
            SQL.AppendLine("\t, TBL_CONFIGURACOES_EMAIL.X_SSL AS Ssl");
            SQL.AppendLine("    , TBL_CONFIGURACOES_EMAIL.X_SSL_EMAIL_PADRAO AS SslEmailPadrao");
            SQL.AppendLine("FROM TBL_USUARIOS");
            SQL.AppendLine("LEFT JOIN TBL_CONFIGURACOES_EMAIL");
            SQL.AppendLine("\tON TBL_CONFIGURACOES_EMAIL.CD_CONFIGURACAO = TBL_USUARIOS.CD_CONFIGURACAO_EMAIL");
            SQL.AppendLine("JOIN TBL_CONFIGURACOES_PADRAO_SISTEMA");
            SQL.AppendLine("\tON TBL_CONFIGURACOES_PADRAO_SISTEMA.CD_CONFIGURACAO = TBL_CONFIGURACOES_PADRAO_SISTEMA.CD_CONFIGURACAO");

            return SQL.ToString();
        }
    }
}
