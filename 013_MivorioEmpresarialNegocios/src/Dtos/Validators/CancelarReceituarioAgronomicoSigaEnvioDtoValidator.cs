/*
 * FluentValidation rules for a SIGA prescription cancellation request. The constructor requires
 * CodigoEmpresa and CodigoFilial above zero, each with its own message. It also runs
 * ReceituarioAgronomicoSigaEnvioNotaFiscalDtoValidator on each NotasFiscais entry, and an empty
 * list adds no errors.
 */
using FluentValidation;
namespace Mivorio.Empresarial.Negocios.Dtos.Validators;



public class CancelarReceituarioAgronomicoSigaEnvioDtoValidator : AbstractValidator<CancelarReceituarioAgronomicoSigaEnvioDto>
{

    #region Construtores

    public CancelarReceituarioAgronomicoSigaEnvioDtoValidator()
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
        RuleForEach(x => x.NotasFiscais).SetValidator(new ReceituarioAgronomicoSigaEnvioNotaFiscalDtoValidator());
    }

    #endregion
}
