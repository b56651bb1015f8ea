/*
 * FluentValidation rules for a GravarMaterialNbsEnvioDto. The constructor registers the NBS number
 * rule and then the description rule. A Validate call runs them in that order and collects each
 * failure with its txt_ error code and message. The public date methods add further rules to an
 * instance only when a caller invokes them; from then on, every later Validate on that instance
 * also checks those rules.
 */
using System;
using FluentValidation;
using nMivorio.Tools;

namespace Mivorio.Empresarial.Negocios.Dtos.Validators;

public class GravarMaterialNbsEnvioDtoValidator : AbstractValidator<GravarMaterialNbsEnvioDto>
{
    public GravarMaterialNbsEnvioDtoValidator()
    {
        ValidarNumeroNbs();
        ValidarDescricaoNbs();
    }

    private void ValidarNumeroNbs()
    {
        // The rule checks the int that ToInt() makes from the text. Configure gives the rule the
        // name NumeroNbs, because a lambda over a method call has no property name of its own.
        RuleFor(x => x.NumeroNbs.ToInt())
            .Configure(y => y.PropertyName = "NumeroNbs")
            .GreaterThan(0)
            .WithErrorCode("txt_Nbs")
            .WithMessage("O número NBS deve ser maior do que 0!");
    }

    private void ValidarDescricaoNbs()
    {
        // WithErrorCode and WithMessage each attach to the check just before them. All three
        // checks therefore share txt_DescricaoNbs but have their own text. With the default
        // cascade mode the chain keeps going after a failure, but FluentValidation's length checks
        // pass on null, so a null value gives only the NotNull message. For example, "ab" gives "A
        // descrição NBS deve ter no mínimo 3 caracteres. Você informou: 2!".
        RuleFor(x => x.DescricaoNbs)
            .NotNull()
            .WithErrorCode("txt_DescricaoNbs")
            .WithMessage("A {PropertyName} deve ser informada!")
            .MinimumLength(3)
            .WithErrorCode("txt_DescricaoNbs")
            .WithMessage("A {PropertyName} deve ter no mínimo {MinLength} caracteres. Você informou: {TotalLength}!")
            .MaximumLength(1500)
            .WithErrorCode("txt_DescricaoNbs")
            .WithMessage("A {PropertyName} deve ter no máximo {MaxLength} caracteres. Você informou: {TotalLength}!")
            .WithName("descrição NBS");
    }

    private void ValidarCapituloNbs()
    {
        RuleFor(x => x.CodigoCapitulo)
            .GreaterThan(0)
            .WithErrorCode("txt_CapituloNbs")
            .WithMessage("O capítulo NBS deve ser maior do que 0!");
    }

    private void ValidarDescricaoAliquota()
    {
        RuleFor(x => string.IsNullOrWhiteSpace(x.DescricaoAliquota))
            .Configure(y => y.PropertyName = "DescricaoAliquota")
            .Equal(false)
            .WithErrorCode("txt_DescricaoAliquota")
            .WithMessage("A descrição da alíquota deve ser informada!");
        
        When(x => IsTextoValido(x.DescricaoAliquota), () =>
        {
            RuleFor(x => x.DescricaoAliquota)
                .MinimumLength(3)
                .WithErrorCode("txt_DescricaoAliquota")
                .WithMessage("A {PropertyName} deve ter no mínimo {MinLength} caracteres. Você informou: {TotalLength}!")
                .WithName("descrição alíquota");
        });

        RuleFor(x => x.DescricaoAliquota)
            .MaximumLength(10)
            .When(x => IsTextoValido(x.DescricaoAliquota))
            .WithErrorCode("txt_DescricaoAliquota")
            .WithMessage("A {PropertyName} deve ter no máximo {MaxLength} caracteres. Você informou: {TotalLength}!")
            .WithName("descrição alíquota");
    }

    private void ValidarPercentualTributos()
    {
        RuleFor(x => x.AliquotaTributosNotaFiscal)
            .GreaterThan(0)
            .WithErrorCode("txt_PercentualTributos")
            .WithMessage("Informe o percentual de tributos!");
    }
    
    private void ValidarPercentualTributosImportacao()
    {
        RuleFor(x => x.AliquotaTributosNotaFiscalImportacao)
            .GreaterThan(0)
            .WithErrorCode("txt_PercentualTributosImportacao")
            .WithMessage("Informe o percentual de tributos de importação!");
    }
    
    private void ValidarCodigoUsuarioCadastro()
    {
        RuleFor(x => x.CodigoUsuarioCadastro)
            .GreaterThanOrEqualTo(0)
            .WithMessage("Informe o usuário que realizou o cadastro!");
    }

    /// <summary>
    /// Adds a rule, for records with Codigo 0 only, that DataCadastro be later than two minutes
    /// before now. DateTime.Now is read once, when this method runs, so the cutoff stays fixed for
    /// every later Validate on this instance.
    /// </summary>
    public void ValidarDataCadastro()
    {
        When(x => x.Codigo == 0, () =>
        {
            RuleFor(x => x.DataCadastro)
                .GreaterThan(DateTime.Now.AddMinutes(-2))
                .WithMessage("Informe a data de cadastro!");
        });
    }

    private void ValidarCodigoUsuarioAtualizou()
    {
        RuleFor(x => x.CodigoUsuarioAtualizou)
            .GreaterThanOrEqualTo(0)
            .WithMessage("Informe o usuário que atualizou o cadastro!");
    }

    /// <summary>
    /// Uses the same cutoff, fixed at call time, but for every record regardless of Codigo. An
    /// unset DataAtualizacao (DateTime.MinValue) fails.
    /// </summary>
    public void ValidarDataAtualizacao()
    {
        RuleFor(x => x.DataAtualizacao)
            .GreaterThan(DateTime.Now.AddMinutes(-2))
            .WithMessage("Informe a data de atualização!");
    }

    private bool IsTextoValido(string valorEntrada)
    {
        return (valorEntrada ?? "").Trim().Length > 0;
    }
}
