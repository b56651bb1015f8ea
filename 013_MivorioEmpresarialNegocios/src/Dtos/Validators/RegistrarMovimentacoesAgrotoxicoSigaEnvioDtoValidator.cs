/*
 * Rules for a SIGA movement registration request. CodigoEmpresa and CodigoFilial must be above
 * zero and CodigoUsuarioLogado must be at least zero. Each NotasFiscais entry is checked by the
 * same per-note validator that the cancellation request uses.
 */
using FluentValidation;
namespace Mivorio.Empresarial.Negocios.Dtos.Validators;



public class RegistrarMovimentacoesAgrotoxicoSigaEnvioDtoValidator : AbstractValidator<RegistrarMovimentacoesAgrotoxicoSigaEnvioDto>
{

    #region Construtores

    public RegistrarMovimentacoesAgrotoxicoSigaEnvioDtoValidator()
    {
        ValidarCodigoEmpresa();

        ValidarCodigoFilial();

        ValidarCodigoUsuarioLogado();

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

    private void ValidarCodigoUsuarioLogado()
    {
        // GreaterThan(-1) lets zero pass, unlike the company and branch codes; a value of -1 or
        // lower fails.
        RuleFor(x => x.CodigoUsuarioLogado).GreaterThan(-1).WithMessage("O codigo do usuário logado deve ser maior ou igual a zero!");
    }

    private void ValidarNotasFiscais()
    {
        RuleForEach(x => x.NotasFiscais).SetValidator(new MovimentacaoAgrotoxicoSigaEnvioNotaFiscalDtoValidator());
    }
    #endregion
}
