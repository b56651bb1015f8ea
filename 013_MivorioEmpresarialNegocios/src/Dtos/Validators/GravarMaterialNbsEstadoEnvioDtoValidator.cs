/*
 * FluentValidation rules for a GravarMaterialNbsEstadoEnvioDto. The constructor registers seven
 * rules, and failures come back in that order. The rates, Chave, Versao, Fonte and
 * NumeroExportacao have no rule, so any value passes for them.
 */
using System;
using FluentValidation;
using nMivorio.Tools;

namespace Mivorio.Empresarial.Negocios.Dtos.Validators
{
    public class GravarMaterialNbsEstadoEnvioDtoValidator : AbstractValidator<GravarMaterialNbsEstadoEnvioDto>
    {
        public GravarMaterialNbsEstadoEnvioDtoValidator()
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
            // Neither this rule nor the number rule has WithErrorCode, so their failures carry
            // FluentValidation's default code for the check instead of a txt_ code.
            RuleFor(x => x.CodigoMaterialNbs)
                .GreaterThan(0)
                .WithMessage("Informe o código do NBS!");
        }

        private void ValidarNumeroNbs()
        {
            // Checks the int that ToInt() makes from the text. A failure is reported under
            // NumeroNbs rather than NumeroMaterialNbs.
            RuleFor(x => x.NumeroMaterialNbs.ToInt())
                .Configure(y => y.PropertyName = "NumeroNbs")
                .GreaterThan(0)
                .WithMessage("Informe o número do NBS!");
        }
        
        private void ValidarCodigoEmpresa()
        {
            RuleFor(x => x.CodigoEmpresa)
                .GreaterThan(0)
                .WithErrorCode("txt_IdEmpresa")
                .WithMessage("Informe o código da empresa!");
        }
        
        private void ValidarCodigoFilial()
        {
            RuleFor(x => x.CodigoFilial)
                .GreaterThan(0)
                .WithErrorCode("txt_IdFilial")
                .WithMessage("Informe o código da filial!");
        }
        
        private void ValidarCodigoEstado()
        {
            RuleFor(x => x.CodigoEstado)
                .GreaterThan(0)
                .WithErrorCode("txt_IdEstado")
                .WithMessage("Informe o código do estado!");
        }

        private void ValidarDataInicio()
        {
            // An unset DateTime equals DateTime.MinValue, so GreaterThan(MinValue) fails for a
            // date never given. Any real date passes, past or future.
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
}
