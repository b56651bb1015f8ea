/*
 * FluentValidation rules for a SIGA movement cancellation request. The constructor registers three
 * rules: CodigoEmpresa and CodigoFilial must each be above zero, and every NotasFiscais entry goes
 * through the per-note validator. An empty list adds no errors because RuleForEach has nothing to
 * visit.
 */
using FluentValidation;
namespace Mivorio.Empresarial.Negocios.Dtos.Validators;



public class CancelarMovimentacaoAgrotoxicoSigaEnvioDtoValidator : AbstractValidator<CancelarMovimentacaoAgrotoxicoSigaEnvioDto>
{

    #region Construtores

    public CancelarMovimentacaoAgrotoxicoSigaEnvioDtoValidator()
    {
        ValidarCodigoEmpresa();

        ValidarCodigoFilial();

        ValidarNotasFiscais();
    }

    #endregion

    #region Métodos

    private void ValidarCodigoEmpresa()
    {
        RuleFor(x => x.CodigoEmpresa).GreaterThan(0).WithMessage("O codigo da empresa deve ser maior que zero!");
    }

    private void ValidarCodigoFilial()
    {
        RuleFor(x => x.CodigoFilial).GreaterThan(0).WithMessage("O codigo da filial deve ser maior que zero!");
    }

    private void ValidarNotasFiscais()
    {
        // This is the same per-note validator that the registration request uses, so both requests
        // enforce the same rule on items versus origins.
        RuleForEach(x => x.NotasFiscais).SetValidator(new MovimentacaoAgrotoxicoSigaEnvioNotaFiscalDtoValidator());
    }

    #endregion
}
