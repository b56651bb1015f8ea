/*
 * Applies FluentValidation rules to CiotVeiculosDto, and they check only CodigoVeiculo: one rule
 * requires it to be present, and a second requires it to be above zero.
 */
using FluentValidation;
using Mivorio.Empresarial.Negocios.CIOT.Dtos;

namespace Mivorio.Empresarial.Negocios.CIOT.Validators
{
    public class CiotVeiculosValidator : AbstractValidator<CiotVeiculosDto>
    {
        public CiotVeiculosValidator()
        {
            // On an int?, NotEmpty also rejects 0, the default value. So 0 fails here as well as
            // in the rule below, and null fails both NotNull and NotEmpty.
            RuleFor(x => x.CodigoVeiculo)
                .NotNull()
                .NotEmpty().WithMessage("Código da filial é obrigatório.");

            // GreaterThan passes on null, so null is caught only by the rule above. For example,
            // -3 fails only this rule, while 0 fails both rules.
            RuleFor(x => x.CodigoVeiculo)
                .GreaterThan(0).WithMessage("Código da filial deve ser maior que 0.");
        }
    }
}
