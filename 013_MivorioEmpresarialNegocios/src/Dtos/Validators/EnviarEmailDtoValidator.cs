/*
 * Checks an e-mail send request. The sender and recipient must be present and be valid addresses,
 * and the subject must be present. Unless the request is flagged as a Microsoft domain, the basic
 * SMTP settings must also be complete. The constructor registers these rules, and FluentValidation
 * runs all of them on each validation.
 */
using FluentValidation;
using FluentValidation.Validators;

namespace Mivorio.Empresarial.Negocios.Dtos.Validators
{
    public class EnviarEmailDtoValidator : AbstractValidator<EnviarEmailDto>
    {
        public EnviarEmailDtoValidator()
        {
            ValidarRemetente();
            ValidarDestinatario();
            ValidarAssunto();
            ValidarConfiguracoesSmtp();
        }

        private void ValidarRemetente()
        {
            RuleFor(x => x.Remetente)
                .NotEmpty().WithMessage("O remetente é obrigatório.")
                .EmailAddress(EmailValidationMode.AspNetCoreCompatible).WithMessage("O e-mail do remetente é inválido.");
        }

        private void ValidarDestinatario()
        {
            RuleFor(x => x.Destinatario)
                .NotEmpty().WithMessage("O destinatário é obrigatório.")
                .EmailAddress(EmailValidationMode.AspNetCoreCompatible).WithMessage("O e-mail do destinatário é inválido.");
        }

        private void ValidarAssunto()
        {
            RuleFor(x => x.Assunto)
                .NotEmpty().WithMessage("O assunto do e-mail é obrigatório.");
        }

        private void ValidarConfiguracoesSmtp()
        {
            // For a Microsoft-domain request this rule is skipped. Otherwise a single rule over
            // the whole object checks the host, a port above zero, the password and the sender
            // together. Any missing piece produces one combined message, not a message for each
            // field.
            When(x => !x.IsMicrosoftDomain, () =>
            {
                RuleFor(x => x)
                    .Must(x => !string.IsNullOrWhiteSpace(x.Host) &&
                              x.Porta > 0 &&
                              !string.IsNullOrWhiteSpace(x.Senha) &&
                              !string.IsNullOrWhiteSpace(x.Remetente))
                    .WithMessage("Configurações de autenticação básica incompletas (SMTP, Porta, E-mail ou Senha). \nPor favor, verifique os dados de e-mail no cadastro do usuário.");
            });
        }
    }
}
