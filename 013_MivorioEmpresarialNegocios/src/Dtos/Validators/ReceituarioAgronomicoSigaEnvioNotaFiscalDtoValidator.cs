/*
 * Validates one invoice entry of a receituário send. The launch code must be positive, the origin
 * must be set, and the receituário number and material code must be either both given or both
 * absent. Every message begins with the invoice's launch code.
 */
using FluentValidation;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Utilitarios.Enums;

namespace Mivorio.Empresarial.Negocios.Dtos.Validators
{
    public class ReceituarioAgronomicoSigaEnvioNotaFiscalDtoValidator :
        AbstractValidator<ReceituarioAgronomicoSigaEnvioNotaFiscalDto>
    {
        public ReceituarioAgronomicoSigaEnvioNotaFiscalDtoValidator()
        {
            ValidarCodigoLancamento();
            ValidarReferencia();
        }

        private void ValidarCodigoLancamento()
        {
            RuleFor(x => x.CodigoLancamento)
                .GreaterThan(0)
                .WithMessage(y => $"Nota Fiscal {y.CodigoLancamento}: O código do lançamento deve ser maior que zero!");
        }

        private void ValidarReferencia()
        {
            // RuleFor(x => x) lets one predicate read several fields. With the origin set, number
            // 12 and material 7 pass, and both at 0 also pass. Number 12 with material 0 fails,
            // and so does any entry with no origin.
            RuleFor(x => x)
                .Must(y => IsOrigemValida(y.Origem) && (y.NumeroReceituario > 0) == (y.CodigoMaterial > 0))
                .WithMessage(z =>
                    $"Nota Fiscal {z.CodigoLancamento}: " +
                    "O Número do Receituário, o Código do Material e a Origem, ou só a Origem, deve(m) ser(em) informado(s)!");
        }

        private bool IsOrigemValida(EOrigemNotaFiscalIntegracaoReceituario? origem)
        {
            // GetValueOrDefault turns a null origin into 0, so both null and the enum's zero value
            // are rejected.
            return origem.GetValueOrDefault() != 0;
        }
    }
}
