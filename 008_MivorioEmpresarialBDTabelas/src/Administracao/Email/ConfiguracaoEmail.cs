/*
 * Maps one row of TBL_CONFIGURACOES_EMAIL, tagged with company, branch and user codes. It holds
 * three sets of message texts (title, header and footer): a default set, an NFSe set and a billing
 * set. The billing set also has its own account, password, copy address, SMTP server, port and SSL
 * flag.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Administracao.Email;

[Table("TBL_CONFIGURACOES_EMAIL")]
public class ConfiguracaoEmail
{
    /// <summary>
    /// The key has no identity or skip setting, so an insert writes whatever value the caller set,
    /// including 0 when it was left unset.
    /// </summary>
    [Column("CD_CONFIGURACAO", IsPrimaryKey = true)]
    public int CodigoConfiguracao { get; set; }

    [Column("DS_TITULO_PADRAO")]
    public string? DescricaoTituloPadrao { get; set; }

    [Column("DS_CABECALHO_EMAIL")]
    public string? DescricaoCabecalhoEmail  { get; set; }

    [Column("DS_RODAPE_EMAIL")]
    public string? DescricaoRodapeEmail { get; set; }
    
    [Column("DS_TITULO_PADRAO_NFSE")]
    public string? DescricaoTituloPadraoNFSe { get; set; }

    [Column("DS_CABECALHO_EMAIL_NFSE")]
    public string? DescricaoCabecalhoEmailNFSe  { get; set; }

    [Column("DS_RODAPE_EMAIL_NFSE")]
    public string? DescricaoRodapeEmailNFSe { get; set; }

    [Column("CD_EMPRESA")]
    public int CodigoEmpresa { get; set; }

    [Column("CD_FILIAL")]
    public int CodigoFilial { get; set; }
    
    [Column("CD_USUARIO")]
    public int CodigoUsuario { get; set; }

    [Column("DS_EMAIL_COBRANCA")]
    public string? EmailCobranca { get; set; }

    [Column("DS_SENHA_EMAIL_COBRANCA")]
    public string? SenhaEmailCobranca { get; set; }

    [Column("DS_CONTA_EMAIL_COBRANCA")]
    public string? ContaEmailCobranca { get; set; }

    [Column("DS_COPIA_EMAIL_COBRANCA")]
    public string? CopiaEmailCobranca { get; set; }

    [Column("DS_SMTP_EMAIL_COBRANCA")]
    public string ? SmtpEmailCobranca { get; set; }

    /// <summary>
    /// The port is nullable, so a missing port stays null, while the SSL flag is a plain bool that
    /// starts as false on new objects.
    /// </summary>
    [Column("NR_PORTA_EMAIL_COBRANCA")]
    public int? PortaEmailCobranca { get; set; }

    [Column("X_SSL_EMAIL_COBRANCA")]
    public bool UsaSslEmailCobranca { get; set; }
    
    [Column("DS_TITULO_EMAIL_COBRANCA")]
    public string? TituloEmailCobranca  { get; set; }

    [Column("DS_CABECALHO_EMAIL_COBRANCA")]
    public string? CabecalhoEmailCobranca   { get; set; }

    [Column("DS_RODAPE_EMAIL_COBRANCA")]
    public string? RodapeEmailCobranca  { get; set; }
}
