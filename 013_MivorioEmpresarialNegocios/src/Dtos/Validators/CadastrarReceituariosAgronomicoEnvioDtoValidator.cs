/*
 * Validates a Siga receituário send request: the company and branch codes must be positive, the
 * logged-in user code may be zero or more, and each invoice in NotasFiscais is checked by the
 * nested invoice validator. The constructor registers the rules in that order, and
 * FluentValidation runs them in the order they were registered.
 */
using FluentValidation;
using Mivorio.Empresarial.Negocios.Dtos;

namespace Mivorio.Empresarial.Negocios.Dtos.Validators;

public class CadastrarReceituariosAgronomicoEnvioDtoValidator : AbstractValidator<CadastrarReceituariosAgronomicoSigaEnvioDto>
{
    public CadastrarReceituariosAgronomicoEnvioDtoValidator()
    {
        ValidarCodigoEmpresa();

        ValidarCodigoFilial();

        ValidarCodigoUsuarioLogado();

        ValidarNotasFiscais();
    }

    private void ValidarCodigoEmpresa()
    {
        RuleFor(x => x.CodigoEmpresa)
            .GreaterThan(0)
            .WithMessage("O codigo da empresa deve ser maior que zero!");
    }

    private void ValidarCodigoFilial()
    {
        RuleFor(x => x.CodigoFilial)
            .GreaterThan(0)
            .WithMessage("O codigo da filial deve ser maior que zero!");
    }

    private void ValidarCodigoUsuarioLogado()
    {
        // GreaterThan(-1) accepts zero, so a request with user code 0 passes while -1 fails.
        RuleFor(x => x.CodigoUsuarioLogado)
            .GreaterThan(-1)
            .WithMessage("O codigo do usuário logado deve ser maior ou igual a zero!");
    }

    private void ValidarNotasFiscais()
    {
        // Each element is checked against the ReceituarioAgronomicoSigaEnvioNotaFiscalDtoValidator
        // rules. Their messages name the invoice's launch code, so a failure can be traced to one
        // invoice.
        RuleForEach(x => x.NotasFiscais)
            .SetValidator(new ReceituarioAgronomicoSigaEnvioNotaFiscalDtoValidator());
    }
}
