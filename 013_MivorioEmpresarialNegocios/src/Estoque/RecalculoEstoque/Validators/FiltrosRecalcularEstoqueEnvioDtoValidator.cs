/*
 * Validates recalculation filters with FluentValidation, registering four rules in the
 * constructor. The two date rules make the start and end dates mutually required, and the period
 * rule compares them only when both exist. The filter rule demands at least one restriction unless
 * the recalculation is general.
 */
using FluentValidation;
using System.Linq;

using Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Dtos;

namespace Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Validators
{
    internal class FiltrosRecalcularEstoqueEnvioDtoValidator : AbstractValidator<FiltrosRecalcularEstoqueEnvioDto>
    {
        public FiltrosRecalcularEstoqueEnvioDtoValidator()
        {
            ValidarDataInicioObrigatoria();
            ValidarDataFimObrigatoria();
            ValidarPeriodo();
            ValidarFiltroObrigatorio();
        }

        private void ValidarDataFimObrigatoria()
        {
            RuleFor(x => x.DataFim)
                .NotNull().When(x => x.DataInicio.HasValue)
                .WithErrorCode("txt_DtEmissao_Final")
                .WithMessage("Informe a data final.");
        }

        private static bool TemAlgumFiltro(FiltrosRecalcularEstoqueEnvioDto filtros)
        {
            // An end date on its own does not count as a filter, but that case already fails the
            // start-date requirement.
            return filtros.ListaCodigoProduto.Any()
                || filtros.ListaCodigoSubGrupo.Any()
                || filtros.ListaCodigoGrupo.Any()
                || filtros.ListaCodigoFilial.Any()
                || filtros.DataInicio.HasValue;
        }

        private void ValidarFiltroObrigatorio()
        {
            // The rule is attached to ListaCodigoProduto only so the error is reported under that
            // field. The predicate ignores the property value and checks the whole DTO.
            RuleFor(x => x.ListaCodigoProduto)
                .Must((filtros, _) => TemAlgumFiltro(filtros))
                .When(x => !x.RecalculoGeral())
                .WithErrorCode("txt_Produto")
                .WithMessage("Informe ao menos um filtro para o recálculo do estoque.");
        }

        private void ValidarDataInicioObrigatoria()
        {
            RuleFor(x => x.DataInicio)
                .NotNull().When(x => x.DataFim.HasValue)
                .WithErrorCode("txt_DtEmissao_Inicial")
                .WithMessage("Informe a data inicial.");
        }

        private void ValidarPeriodo()
        {
            RuleFor(x => x.DataFim)
                .GreaterThanOrEqualTo(x => x.DataInicio.Value)
                .When(x => x.DataInicio.HasValue && x.DataFim.HasValue)
                .WithErrorCode("txt_DtEmissao_Final")
                .WithMessage("A data final não pode ser menor que a data inicial.");
        }
    }
}
