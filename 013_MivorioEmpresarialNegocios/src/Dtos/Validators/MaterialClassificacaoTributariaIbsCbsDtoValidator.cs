using FluentValidation;

namespace Mivorio.Empresarial.Negocios.Dtos.Validators
{
    public class MaterialClassificacaoTributariaIbsCbsDtoValidator : AbstractValidator<MaterialClassificacaoTributariaIbsCbsDto>
    {
        public MaterialClassificacaoTributariaIbsCbsDtoValidator()
        {
            ValidarIdClassificacaoTributariaIbsCbs();
            ValidarIdMaterial();
        }

        private void ValidarIdClassificacaoTributariaIbsCbs()
        {
            // A null Id is treated as 0, so it fails the > 0 rule with the same message as an
            // explicit 0. The property name is set because the error cannot be linked to the
            // property by way of the ?? expression.
            RuleFor(x => x.IdClassificacaoTributariaIbsCbs ?? 0).Configure(y => y.PropertyName = "IdClassificacaoTributariaIbsCbs").GreaterThan(0).WithMessage("Informe o código da classificação tributária IBS/CBS!");
        }

        private void ValidarIdMaterial()
        {
            RuleFor(x => x.IdMaterial).GreaterThan(0).WithMessage("Informe o código do produto!");
        }
    }
}
