// Stands in for Tecnologia.Application's mail sending (not served): only the members 013 calls, sent with System.Net.Mail.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;
using Tecnologia.Application.Enums;
using Tecnologia.Application.Models;

namespace Tecnologia.Application.Enums
{
    public enum SegurancaEmailEnum
    {
        ssl,
        tster
    }
}

namespace Tecnologia.Application.Models
{
    public class EmailSmtpClientModel
    {
        public string UsuarioEmail { get; set; }
        public string SenhaEmail { get; set; }
        public int Porta { get; set; }
        public bool UsarSsl { get; set; }
        public SegurancaEmailEnum SegurancaEmail { get; set; }
        public string Host { get; set; }
        public bool CertificadoAutoAssinado { get; set; }
        public string NomeRemetente { get; set; }
        public string Remetente { get; set; }
    }

    public class ArquivoModel
    {
        public ArquivoModel(string nome, byte[] conteudo)
        {
            Nome = nome;
            Conteudo = conteudo;
        }

        public string Nome { get; }
        public byte[] Conteudo { get; }
    }

    public class EnvioEmailModel
    {
        public EnvioEmailModel(EmailSmtpClientModel cliente, string destinatario, string assunto, string corpo,
            IEnumerable<string> copias = null, IEnumerable<string> copiasOcultas = null, List<ArquivoModel> anexos = null)
        {
            Cliente = cliente;
            Destinatario = destinatario;
            Assunto = assunto;
            Corpo = corpo;
            Copias = copias ?? new List<string>();
            CopiasOcultas = copiasOcultas ?? new List<string>();
            Anexos = anexos ?? new List<ArquivoModel>();
        }

        public EmailSmtpClientModel Cliente { get; }
        public string Destinatario { get; }
        public string Assunto { get; }
        public string Corpo { get; }
        public IEnumerable<string> Copias { get; }
        public IEnumerable<string> CopiasOcultas { get; }
        public List<ArquivoModel> Anexos { get; }
    }
}

namespace Tecnologia.Application.Services
{
    public class EmailService
    {
        public async Task EnviarEmailAsync(EnvioEmailModel email)
        {
            var cliente = email.Cliente;
            using (var mensagem = new MailMessage { From = new MailAddress(cliente.Remetente, cliente.NomeRemetente), Subject = email.Assunto, Body = email.Corpo, IsBodyHtml = true })
            using (var smtp = new SmtpClient(cliente.Host, cliente.Porta) { EnableSsl = cliente.UsarSsl, Credentials = new NetworkCredential(cliente.UsuarioEmail, cliente.SenhaEmail) })
            {
                mensagem.To.Add(email.Destinatario);
                foreach (var copia in email.Copias) mensagem.CC.Add(copia);
                foreach (var copia in email.CopiasOcultas) mensagem.Bcc.Add(copia);
                foreach (var anexo in email.Anexos) mensagem.Attachments.Add(new Attachment(new MemoryStream(anexo.Conteudo), anexo.Nome));
                await smtp.SendMailAsync(mensagem);
            }
        }
    }
}
