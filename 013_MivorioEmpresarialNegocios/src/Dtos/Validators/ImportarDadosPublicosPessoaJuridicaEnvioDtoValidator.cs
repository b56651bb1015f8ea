/*
 * Rejects a request to import public company data when its import type is Nenhum or its JSON
 * payload has nothing to import.
 */
using FluentValidation;
using nMivorio.Utils;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Negocios.Faturamento.Enums;

namespace Mivorio.Empresarial.Negocios.Dtos.Validators;

public class ImportarDadosPublicosPessoaJuridicaEnvioDtoValidator : AbstractValidator<ImportarDadosPublicosPessoaJuridicaEnvioDto>
{
    public ImportarDadosPublicosPessoaJuridicaEnvioDtoValidator()
    {
        ValidarTipoImportacao();

        ValidarDadosImportacao();
    }

    private void ValidarTipoImportacao()
    {
        RuleFor(x => x.TipoImportacao)
            .NotEqual(EReceitaGovImportacaoCnpj.Nenhum)
            .WithMessage("O tipo de configuração para importação é inválido!");
    }

    private void ValidarDadosImportacao()
    {
        // The lambda is true when the payload is null, is the literal text "null", or is blank
        // after RemoverCaracteresEspeciais, and Equal(false) turns that into an error. The lambda
        // is a computed expression, not a plain property access, so Configure reports the error
        // under JsonDadosImportacao.
        RuleFor(x =>
                string.IsNullOrWhiteSpace((x.JsonDadosImportacao ?? "").RemoverCaracteresEspeciais()) || x.JsonDadosImportacao == "null")
            .Configure(y => y.PropertyName = nameof(ImportarDadosPublicosPessoaJuridicaEnvioDto.JsonDadosImportacao))
            .Equal(false)
            .WithMessage("Não há dados a serem importados!");
    }
}
