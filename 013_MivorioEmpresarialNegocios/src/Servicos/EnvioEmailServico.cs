/*
 * Sends an e-mail described by EnviarEmailDto, either through the Microsoft Graph integration or
 * over SMTP with EmailService, chosen by the DTO's IsMicrosoftDomain flag. Failures become errors
 * on the base service instead of being thrown, and Response carries the outcome. CopiasEmail is a
 * separate helper that splits a recipient string into a list.
 */
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Negocios.Dtos.Validators;
using Mivorio.Empresarial.Negocios.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tecnologia.Application.Enums;
using Tecnologia.Application.Models;
using Tecnologia.Application.Services;

namespace Mivorio.Empresarial.Negocios.Servicos
{
    public class EnvioEmailServico : AbstractServico, IEnvioEmailServico, IAutoInjecao
    {
        private readonly IIntegracaoMicrosoftGraphServico _integracaoMicrosoftGraphServico;
        private readonly EmailService _emailServico;

        public EnvioEmailServico(IIntegracaoMicrosoftGraphServico microsoftGraphEmailServico)
        {
            _integracaoMicrosoftGraphServico = microsoftGraphEmailServico;
            // EmailService is created here and not passed in, so of the two senders only the Graph
            // service can be supplied from outside.
            _emailServico = new EmailService();
        }

        public async Task<ServicoResposta> EnviarEmailAsync(EnviarEmailDto dto)
        {
            if (!this.IsDtoValido<EnviarEmailDto, EnviarEmailDtoValidator>(dto))
            {
                return this.Response();
            }

            try
            {
                if (dto.IsMicrosoftDomain)
                {
                    await _integracaoMicrosoftGraphServico.EnviarEmailOAuth2Async(dto);
                }
                else
                {
                    await _emailServico.EnviarEmailAsync(this.MapearEmailModel(dto));
                }
            }
            catch (InvalidOperationException ex)
            {
                // InvalidOperationException messages are passed on unchanged; any other exception
                // gets a generic prefix.
                AdicionarErro(ex.Message);
            }
            catch (Exception ex)
            {
                AdicionarErro($"Ocorreu um erro ao enviar o e-mail: {ex.Message}");
            }

            return this.Response();
        }

        public List<string> CopiasEmail(string destinatariosCopias, bool ignorarPrimeiro = false)
        {
            var copias = new List<string>();

            if (string.IsNullOrWhiteSpace(destinatariosCopias))
            {
                return copias;
            }

            var destinatariosSeparados = destinatariosCopias.Trim().Replace(",", ";").Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            for (int i = ignorarPrimeiro ? 1 : 0; i < destinatariosSeparados.Length; i++)
            {
                copias.Add(destinatariosSeparados[i].Trim());
            }

            return copias;
        }

        private EnvioEmailModel MapearEmailModel(EnviarEmailDto dto)
        {
            return new EnvioEmailModel(
                this.MapearClientModel(dto),
                dto.Destinatario,
                dto.Assunto,
                dto.Corpo,
                copias: dto.Copias,
                copiasOcultas: dto.CopiasOcultas,
                anexos: this.MapearAnexos(dto.Anexos)
            );
        }

        private EmailSmtpClientModel MapearClientModel(EnviarEmailDto dto)
        {
            // UsuarioEmail is the separate SMTP user only for hosts containing "amazonaws" or
            // "smtplw.", and only when UsuarioSMTP is not blank; otherwise the sender address is
            // used as the login. UsaSsl picks ssl, otherwise tster, and self-signed certificates
            // are always off.
            return new EmailSmtpClientModel() 
            {
                UsuarioEmail = dto.Host.Contains("amazonaws") || dto.Host.Contains("smtplw.") ? (!string.IsNullOrWhiteSpace(dto.UsuarioSMTP) ? dto.UsuarioSMTP : dto.Remetente) : dto.Remetente,
                SenhaEmail = dto.Senha,
                Porta = dto.Porta,
                UsarSsl = dto.UsaSsl,
                SegurancaEmail = dto.UsaSsl ? SegurancaEmailEnum.ssl : SegurancaEmailEnum.tster,
                Host = dto.Host,
                CertificadoAutoAssinado = false,
                NomeRemetente = dto.NomeRemetente,
                Remetente = dto.Remetente
            };
        }

        private List<ArquivoModel> MapearAnexos(IEnumerable<AnexoDto> anexos)
        {
            // A null attachment list becomes an empty list, so EnvioEmailModel always receives a
            // list.
            if (anexos == null)
            {
                return new List<ArquivoModel>();
            }

            return anexos.Select(a => new ArquivoModel(a.NomeArquivo, a.Conteudo)).ToList();
        }

    }
}
