/*
 * Validates one invoice entry of a SIGA pesticide movement request. CodigoLancamento must be
 * greater than zero. The entry must carry either at least one integration origin other than
 * Nenhum, or an item code together with an operation description, but not both. Both messages
 * begin with the entry's CodigoLancamento.
 */
using FluentValidation;
using Mivorio.Empresarial.Utilitarios.Enums.Integracoes;
using System.Collections.Generic;
using System.Linq;
namespace Mivorio.Empresarial.Negocios.Dtos.Validators;

public class MovimentacaoAgrotoxicoSigaEnvioNotaFiscalDtoValidator : AbstractValidator<MovimentacaoAgrotoxicoSigaEnvioNotaFiscalDto>
{

    #region Construtores

    public MovimentacaoAgrotoxicoSigaEnvioNotaFiscalDtoValidator()
    {
        ValidarCodigoLancamento();

        ValidarReferencia();
    }

    #endregion

    #region Métodos

    private void ValidarCodigoLancamento()
    {
        RuleFor(x => x.CodigoLancamento).GreaterThan(0).WithMessage(y => $"Nota Fiscal {y.CodigoLancamento}: O código do lançamento deve ser maior que zero!");
    }

    private void ValidarReferencia()
    {
        RuleFor(x => x).Must
        (
            y => 
            { 
                var temOrigem = IsOrigensValidas(y.OrigensIntegracao);

                // Exclusive or: origins alone pass, and CodigoItem 5 with a TipoOperacaoDescricao
                // and no origins passes. Both present fails, and neither fails, for example
                // CodigoItem 0 with no origins.
                return temOrigem ^ (y.CodigoItem > 0 && !string.IsNullOrWhiteSpace(y.TipoOperacaoDescricao));
            }
        ).WithMessage
        (
            z => 
            { 
                return $"Nota Fiscal {z.CodigoLancamento}: " + "O Código do Item e o Tipo de Operação, ou só a(s) Origem(ns) da Integração devem ser informados!";
            }
        );
    }

    private bool IsOrigensValidas(List<EOrigemMovimentacaoAgrotoxicoIntegracao> origensIntegracao)
    {
        // A null list counts as empty, and a list that holds only Nenhum counts as having no
        // origin.
        return (origensIntegracao ?? new List<EOrigemMovimentacaoAgrotoxicoIntegracao>()).Any(x => x != EOrigemMovimentacaoAgrotoxicoIntegracao.Nenhum);
    }

    #endregion
}
