/*
 * Checks an update script request. The version must be non-empty and no longer than 20 characters,
 * and the script body must be non-empty.
 */
using FluentValidation;

namespace Mivorio.Empresarial.Negocios.Dtos.Validators
{
    public class ScriptAtualizacaoDtoValidator : AbstractValidator<ScriptAtualizacaoDto>
    {
        public ScriptAtualizacaoDtoValidator()
        {
            ValidarVersao();
            ValidarScript();
        }

        private void ValidarVersao()
        {
            // FluentValidation fills in the {MaxLength} and {TotalLength} placeholders. A
            // 25-character version, for example, reports 20 and 25.
            RuleFor(x => x.Versao)
                .NotEmpty().WithMessage("A versão do script deve ser informada!")
                .MaximumLength(20)
                    .WithMessage("A versão deve ter no máximo {MaxLength} caracteres. Você informou: {TotalLength}!");
        }

        private void ValidarScript()
        {
            RuleFor(x => x.Script)
                .NotEmpty().WithMessage("O conteúdo do script deve ser informado!");
        }
    }
}
