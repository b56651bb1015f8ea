/*
 * Checks a request to calculate antidumping for other notes by requiring four codes, for the
 * company, branch, import declaration and note, to be above zero. The constructor registers one
 * rule per code through its own private method. FluentValidation runs every rule on each
 * validation, so a request with several bad codes gets one message for each.
 */
using FluentValidation;

namespace Mivorio.Empresarial.Negocios.Dtos.Validators
{
    public class CalcularAntidumpingOutrasNotasEnvioDtoValidator : AbstractValidator<CalcularAntidumpingOutrasNotasEnvioDto>
    {
        public CalcularAntidumpingOutrasNotasEnvioDtoValidator()
        {
            ValidarCodigoEmpresa();
            ValidarCodigoFilial();
            ValidarCodigoDeclaracaoImportacao();
            ValidarCodigoOutrasNotas();
        }

        private void ValidarCodigoEmpresa()
        {
            // Zero and negative codes both fail.
            RuleFor(x => x.CodigoEmpresa).GreaterThan(0).WithMessage("O codigo da empresa deve ser maior que zero!");
        }

        private void ValidarCodigoFilial()
        {
            RuleFor(x => x.CodigoFilial).GreaterThan(0).WithMessage("O codigo da filial deve ser maior que zero!");
        }

        private void ValidarCodigoDeclaracaoImportacao()
        {
            RuleFor(x => x.CodigoDeclaracaoImportacao).GreaterThan(0).WithMessage("O codigo da declaração de importação deve ser maior que zero!");
        }

        private void ValidarCodigoOutrasNotas()
        {
            RuleFor(x => x.CodigoOutrasNotas).GreaterThan(0).WithMessage("O codigo da nota deve ser maior que zero!");
        }
    }
}
