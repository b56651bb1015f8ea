/*
 * Holds one shared set of fixed SMTP settings behind a private constructor, so Instance is the
 * only object. Every value is get-only except UtilizaDadosPadrao, and a change to it is seen by
 * every reader of Instance.
 */
using System.Net.Mail;


namespace Mivorio.Empresarial.BD.Tabelas.Administracao.Email;

public sealed class DadosEmailPadraoMivorio
{
    public string Host { get; } = "email-smtp.us-east-1.amazonaws.com";
    public int Porta { get; } = 587;
    public string Remetente { get; } = "naoresponder@empresa.example";
    public string Username { get; } = "<SMTP_USERNAME>";
    public string Password { get; } = "<SMTP_PASSWORD>";
    public bool AtivarSsl { get; } = true;
    public bool UtilizaDadosPadrao { get; set; }
    /// <summary>
    /// With no initializer and no setter, it is always false.
    /// </summary>
    public bool DefaultCredentials { get; } 
    /// <summary>
    /// Holds the member name as text, "Network", not the enum value itself.
    /// </summary>
    public string DeliveryMethod { get; } = nameof(SmtpDeliveryMethod.Network);


    private DadosEmailPadraoMivorio() { }

    public static DadosEmailPadraoMivorio Instance { get; } = new DadosEmailPadraoMivorio();
}
