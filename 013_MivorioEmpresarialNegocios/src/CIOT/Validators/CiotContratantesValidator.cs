/*
 * FluentValidation rules for one CIOT contractor; the only check is that CodigoContratante is
 * present and positive.
 */
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using FluentValidation;

namespace Mivorio.Empresarial.Negocios.CIOT.Validators
{
    public class CiotContratantesValidator : AbstractValidator<CiotContratantesDto>
    {
        public CiotContratantesValidator()
        {
            ValidarCodigoContratante();
        }

        private void ValidarCodigoContratante()
        {
            // NotNull runs first, so a missing code reports its own message, and zero or a
            // negative code reports the second message.
            RuleFor(x => x.CodigoContratante)
                    .NotNull().WithMessage("O codigo do contratante deve ser informado.")
                    .GreaterThan(0).WithMessage("O codigo do contratante deve ser maior que zero.");
        }
    }
}
