/*
 * Validates an NBS material record. The constructor registers only the NBS number and description
 * rules, so those two are what a Validate call checks. Each of the other methods adds one more
 * rule to this validator when it is called, and most of them pair an error code with the message.
 */
using FluentValidation;
using nMivorio.Tools;
using Mivorio.Empresarial.Negocios.Dtos;
using System;

namespace Mivorio.Empresarial.Negocios.Dtos.Validators;

public class MaterialNbsDtoValidator : AbstractValidator<MaterialNbsDto>
{
    public MaterialNbsDtoValidator()
    {
        ValidarNumeroNbs();

        ValidarDescricaoNbs();
    }

    private void ValidarNumeroNbs()
    {
        // NumeroNbs is converted with ToInt before the comparison, so the rule tests that integer.
        // Configure keeps NumeroNbs as the reported property name instead of the computed
        // expression.
        RuleFor(x => x.NumeroNbs.ToInt())
            .Configure(y => y.PropertyName = nameof(MaterialNbsDto.NumeroNbs))
            .GreaterThan(0)
            .WithErrorCode("txt_Nbs")
            .WithMessage("O número NBS deve ser maior do que 0!");
    }

    private void ValidarDescricaoNbs()
    {
        // A null description is treated as empty and fails the 3-character minimum. The maximum is
        // 1500 characters. Both messages show "descrição NBS" from WithName in place of
        // {PropertyName}, and {TotalLength} shows the length given: for "ab" it reports 2.
        RuleFor(x => x.DescricaoNbs ?? "")
            .Configure(y => y.PropertyName = nameof(MaterialNbsDto.DescricaoNbs))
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
        // Null or whitespace-only text fails here. The length rules below are gated by
        // IsTextoValido, so a blank value gets only this message and no length error as well.
        RuleFor(x => string.IsNullOrWhiteSpace(x.DescricaoAliquota))
            .Configure(y => y.PropertyName = nameof(MaterialNbsDto.DescricaoAliquota))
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

        // Together with the rule above, non-blank text must be 3 to 10 characters long, counting
        // any surrounding spaces. For example, "12%" passes, "1" fails the minimum and
        // "12345678901" fails the maximum.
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

    public void ValidarDataCadastro()
    {
        When(x => x.Codigo == 0, () =>
        {
            // DateTime.Now is read when this rule is registered, so the cutoff is fixed at two
            // minutes before that moment. The rule applies only to records whose Codigo is 0.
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

    public void ValidarDataAtualizacao()
    {
        RuleFor(x => x.DataAtualizacao)
            .GreaterThan(DateTime.Now.AddMinutes(-2))
            .WithMessage("Informe a data de atualização!");
    }

    /// <summary>
    /// True when the text has at least one non-whitespace character. Null counts as empty.
    /// </summary>
    private bool IsTextoValido(string valorEntrada)
    {
        return (valorEntrada ?? "").Trim().Length > 0;
    }
}
