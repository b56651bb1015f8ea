/*
 * Holds everything needed to send one email: subject and body, sender and recipients, SMTP
 * credentials, host, port and SSL choice, and attachments.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class EnviarEmailDto
    {
        public string Assunto { get; set; }
        public string Corpo { get; set; }
        public string Destinatario { get; set; }
        public string Remetente { get; set; }
        public string NomeRemetente { get; set; }
        public string UsuarioSMTP { get; set; }
        public string Senha { get; set; }
        public int Porta { get; set; }
        public string Host { get; set; }
        public bool UsaSsl { get; set; }
        /// <summary>
        /// Copy, blind-copy and attachment collections start as empty lists, not null.
        /// </summary>
        public IEnumerable<string> Copias { get; set; } = new List<string>();
        public IEnumerable<string> CopiasOcultas { get; set; } = new List<string>();
        public IEnumerable<AnexoDto> Anexos { get; set; } = new List<AnexoDto>();
        /// <summary>
        /// Case-insensitive substring test on Host, so "smtp.Office365.com" gives true; Host must
        /// be set first, since a null Host throws here.
        /// </summary>
        public bool IsMicrosoftDomain => Host.IndexOf("office365", StringComparison.OrdinalIgnoreCase) >= 0 || Host.IndexOf("outlook", StringComparison.OrdinalIgnoreCase) >= 0;
    }
}
