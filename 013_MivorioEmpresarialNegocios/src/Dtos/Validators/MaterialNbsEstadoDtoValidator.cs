/*
 * Validates an NBS record for one state. The NBS code and number and the company, branch and state
 * codes must be positive, and both period dates must be set. A missing nullable code counts as 0,
 * so a missing code and a zero code get the same message. Most rules pair an error code with the
 * message text.
 */
using FluentValidation;
using nMivorio.Tools;
using Mivorio.Empresarial.Negocios.Dtos;
using System;

namespace Mivorio.Empresarial.Negocios.Dtos.Validators;

public class MaterialNbsEstadoDtoValidator : AbstractValidator<MaterialNbsEstadoDto>
{
    public MaterialNbsEstadoDtoValidator()
    {
        ValidarCodigoNbs();
        ValidarNumeroNbs();
        ValidarCodigoEmpresa();
        ValidarCodigoFilial();
        ValidarCodigoEstado();
        ValidarDataInicio();
        ValidarDataFim();
    }

    private void ValidarCodigoNbs()
    {
        RuleFor(x => x.CodigoMaterialNbs)
            .GreaterThan(0)
            .WithMessage("Informe o código do NBS!");
    }

    private void ValidarNumeroNbs()
    {
        // ToInt converts the NBS number before the positive check. The error is reported under the
        // name NumeroNbs, not NumeroMaterialNbs.
        RuleFor(x => x.NumeroMaterialNbs.ToInt())
            .Configure(y => y.PropertyName = "NumeroNbs")
            .GreaterThan(0)
            .WithMessage("Informe o número do NBS!");
    }

    private void ValidarCodigoEmpresa()
    {
        // A missing company code is compared as 0 and fails. Configure names the error
        // CodigoEmpresa, because the coalescing expression has no property name of its own.
        RuleFor(x => x.CodigoEmpresa ?? 0)
            .Configure(y => y.PropertyName = nameof(MaterialNbsEstadoDto.CodigoEmpresa))
            .GreaterThan(0)
            .WithErrorCode("txt_IdEmpresa")
            .WithMessage("Informe o código da empresa!");
    }

    private void ValidarCodigoFilial()
    {
        RuleFor(x => x.CodigoFilial ?? 0)
            .Configure(y => y.PropertyName = nameof(MaterialNbsEstadoDto.CodigoFilial))
            .GreaterThan(0)
            .WithErrorCode("txt_IdFilial")
            .WithMessage("Informe o código da filial!");
    }

    private void ValidarCodigoEstado()
    {
        RuleFor(x => x.CodigoEstado ?? 0)
            .Configure(y => y.PropertyName = nameof(MaterialNbsEstadoDto.CodigoEstado))
            .GreaterThan(0)
            .WithErrorCode("txt_IdEstado")
            .WithMessage("Informe o código do estado!");
    }

    private void ValidarDataInicio()
    {
        // A value equal to DateTime.MinValue, the default for DateTime, fails, and any later date
        // passes. The start date is not compared with DataFim.
        RuleFor(x => x.DataInicio)
            .GreaterThan(DateTime.MinValue)
            .WithErrorCode("txt_DataInicio")
            .WithMessage("Informe a data de início!");
    }

    private void ValidarDataFim()
    {
        RuleFor(x => x.DataFim)
            .GreaterThan(DateTime.MinValue)
            .WithErrorCode("txt_DataFim")
            .WithMessage("Informe a data final!");
    }
}
