/*
 * FluentValidation validator for CiotConfiguracoesDto; its constructor registers no rules, so any
 * instance passes.
 */
using FluentValidation;
using Mivorio.Empresarial.Negocios.CIOT.Dtos;

namespace Mivorio.Empresarial.Negocios.CIOT.Validators
{
    public class CiotConfiguracoesValidator : AbstractValidator<CiotConfiguracoesDto>
    {
        public CiotConfiguracoesValidator()
        {
        }
    }
}
