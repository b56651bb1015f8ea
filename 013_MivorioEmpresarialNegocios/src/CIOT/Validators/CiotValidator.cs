/*
 * Declares the FluentValidation rules that a CiotDto must pass: identification, the contracted,
 * contracting and recipient parties, contingency, trip dates, origin and destination location,
 * cargo, freight and distance, protocol, cancellation and closing. The constructor registers every
 * rule once, and each Validate call on an instance runs them in the order they were added. The
 * value of NumeroTipoLocalizacao decides which location fields are checked. Optional values, such
 * as the cancellation and closing dates, the trip count and the CME code, are checked only when
 * they hold a value.
 */
using FluentValidation;
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;

namespace Mivorio.Empresarial.Negocios.CIOT.Validators;

public class CiotValidator : AbstractValidator<CiotDto>
{
    /// <summary>
    /// Values of NumeroTipoLocalizacao that switch on the location rules. Any other number switches
    /// on none of them, so no location field is checked.
    /// </summary>
    private const int TIPO_LOCALIZACAO_MUNICIPIO = 0;
    private const int TIPO_LOCALIZACAO_CEP = 1;
    private const int TIPO_LOCALIZACAO_LATLONG = 2;

    /// <summary>
    /// Accepts only 8 or 9 digits with no separators: "12345678" passes, while "1234-5678" and
    /// "1234567" fail.
    /// </summary>
    private const string PADRAO_RNTRC = @"^\d{8,9}$";
    /// <summary>
    /// Needs an optional minus sign, a whole part from 0 to 90 with no leading zero, a dot and
    /// exactly six decimals. "-23.550520" passes, but "-23.55" and "-23,550520" fail.
    /// </summary>
    private const string PADRAO_LATITUDE = @"^-?(?:[0-9]|[1-8][0-9]|90)\.[0-9]{6}$";
    /// <summary>
    /// Same layout as the latitude pattern, with the whole part ranging from 0 to 180. For example,
    /// "-46.633308" passes and "-46.6333" fails.
    /// </summary>
    private const string PADRAO_LONGITUDE = @"^-?(?:[0-9]|[1-9][0-9]|1[0-7][0-9]|180)\.[0-9]{6}$";

    /// <summary>
    /// Upper bound for weight and freight: 8 whole digits and 2 decimals. 99999999.99 passes and
    /// 100000000.00 fails. The number of decimal places is not checked.
    /// </summary>
    private const decimal VALOR_MAXIMO_10V2 = 99999999.99m;
    private const int CODIGO_NATUREZA_CARGA_MAXIMO = 9999;

    /// <summary>
    /// Rules run in the order they are registered, so this call order is also the order of the
    /// error messages.
    /// </summary>
    public CiotValidator()
    {
        ValidarIdentificacao();
        ValidarContratado();
        ValidarContratante();
        ValidarDestinatario();
        ValidarContingencia();
        ValidarDatas();
        ValidarLocalizacao();
        ValidarCargaFreteDistancia();
        ValidarProtocolo();
        ValidarCancelamento();
        ValidarEncerramento();
    }

    /// <summary>
    /// Valid only when the text returned by UtilitarioTexto.RemoverNaoNumericos has exactly 8
    /// characters. If that helper returns null, the ?? turns it into an empty string, so the CEP
    /// fails instead of causing a null dereference.
    /// </summary>
    private static bool IsCepValido(string cep)
    {
        var cepNumerico = UtilitarioTexto.RemoverNaoNumericos(cep) ?? string.Empty;
        return cepNumerico.Length == 8;
    }

    private void ValidarIdentificacao()
    {
        RuleFor(x => x.CodigoFilial)
        .GreaterThan(0)
        .WithMessage("Código da filial é obrigatório.");

        // The default of an enum is its zero value, so a status whose underlying value is 0 is
        // rejected.
        RuleFor(x => x.CodigoStatus)
            .NotEqual(default(EStatusLancamento))
            .WithMessage("Código do status é obrigatório.");


        // Zero is accepted; only negative series codes fail.
        RuleFor(x => x.CodigoSerie)
            .GreaterThanOrEqualTo(0)
            .WithMessage("Código da série é obrigatório.");

        // MaximumLength lets null pass, so this value may be omitted.
        RuleFor(x => x.CodigoOperacaoTransporte)
            .MaximumLength(20)
            .WithMessage("Código da operação de transporte deve ter no máximo 20 caracteres.");
    }

    private void ValidarContratado()
    {
        // NotNull catches a missing value, and GreaterThan then rejects 0 and negative codes.
        RuleFor(x => x.CodigoContratado)
            .NotNull()
            .WithMessage("Contratado é obrigatório.")
            .GreaterThan(0)
            .WithMessage("Código do contratado deve ser maior que zero.");

        // NotEmpty covers null and blank text, because Matches lets null through.
        RuleFor(x => x.DescricaoRntrcContratado)
            .NotEmpty()
            .WithMessage("RNTRC do contratado é obrigatório.")
            .Matches(PADRAO_RNTRC)
            .WithMessage("RNTRC do contratado deve ter 8 ou 9 dígitos.");
    }

    private void ValidarContratante()
    {
        RuleFor(x => x.CodigoContratante)
            .NotNull()
            .WithMessage("Contratante é obrigatório.")
            .GreaterThan(0)
            .WithMessage("Código do contratante deve ser maior que zero.");

        RuleFor(x => x.DescricaoRntrcContratante)
            .NotEmpty()
            .WithMessage("RNTRC do contratante é obrigatório.")
            .Matches(PADRAO_RNTRC)
            .WithMessage("RNTRC do contratante deve ter 8 ou 9 dígitos.");
    }

    private void ValidarDestinatario()
    {
        RuleFor(x => x.CodigoDestinatario)
            .NotNull()
            .WithMessage("Destinatário é obrigatório.")
            .GreaterThan(0)
            .WithMessage("Código do destinatário deve ser maior que zero.");
    }

    private void ValidarContingencia()
    {
        // This is required only while BoolContingencia is true. The length limit below applies in
        // every case.
        RuleFor(x => x.DescricaoJustificativaContingencia)
            .NotEmpty()
            .When(x => x.BoolContingencia)
            .WithMessage("Justificativa de contingência é obrigatória quando a operação está em contingência.");

        RuleFor(x => x.DescricaoJustificativaContingencia)
            .MaximumLength(255)
            .WithMessage("Justificativa de contingência deve ter no máximo 255 caracteres.");
    }

    private void ValidarDatas()
    {
        // NotEmpty also rejects the default value of the date type, not just null.
        RuleFor(x => x.DataDeclaracao)
            .NotEmpty()
            .WithMessage("Data de declaração é obrigatória.");

        RuleFor(x => x.DataInicioViagem)
            .NotEmpty()
            .WithMessage("Data de início da viagem é obrigatória.");

        // Equal start and end dates are accepted, so a trip that starts and ends on the same day
        // is valid.
        RuleFor(x => x.DataFimViagem)
            .NotEmpty()
            .WithMessage("Data de fim da viagem é obrigatória.")
            .GreaterThanOrEqualTo(x => x.DataInicioViagem)
            .WithMessage("Data de fim da viagem não pode ser anterior à data de início da viagem.");
    }

    private void ValidarLocalizacao()
    {
        // Municipality codes are required only when the location type is 0.
        RuleFor(x => x.CodigoMunicipioOrigem)
            .NotNull()
            .When(x => x.NumeroTipoLocalizacao == TIPO_LOCALIZACAO_MUNICIPIO)
            .WithMessage("Município de origem é obrigatório quando o tipo de localização é por município.");

        RuleFor(x => x.CodigoMunicipioDestino)
            .NotNull()
            .When(x => x.NumeroTipoLocalizacao == TIPO_LOCALIZACAO_MUNICIPIO)
            .WithMessage("Município de destino é obrigatório quando o tipo de localização é por município.");

        RuleFor(x => x.DescricaoCepOrigem)
            .NotEmpty()
            .When(x => x.NumeroTipoLocalizacao == TIPO_LOCALIZACAO_CEP)
            .WithMessage("CEP de origem é obrigatório quando o tipo de localização é por CEP.");

        RuleFor(x => x.DescricaoCepDestino)
            .NotEmpty()
            .When(x => x.NumeroTipoLocalizacao == TIPO_LOCALIZACAO_CEP)
            .WithMessage("CEP de destino é obrigatório quando o tipo de localização é por CEP.");

        // This check runs only for type 1, in addition to the NotEmpty rules above.
        RuleFor(x => x.DescricaoCepOrigem)
            .Must(IsCepValido)
            .When(x => x.NumeroTipoLocalizacao == TIPO_LOCALIZACAO_CEP)
            .WithMessage("CEP de origem deve ter 8 dígitos.");

        RuleFor(x => x.DescricaoCepDestino)
            .Must(IsCepValido)
            .When(x => x.NumeroTipoLocalizacao == TIPO_LOCALIZACAO_CEP)
            .WithMessage("CEP de destino deve ter 8 dígitos.");

        // For type 2, all four coordinates must be present. The Matches rules below let null pass,
        // so presence depends on these NotEmpty checks.
        RuleFor(x => x.DescricaoLatOrigem)
            .NotEmpty()
            .When(x => x.NumeroTipoLocalizacao == TIPO_LOCALIZACAO_LATLONG)
            .WithMessage("Latitude Origem é obrigatório quando o tipo de localização é por Latitude.");

        RuleFor(x => x.DescricaoLongOrigem)
            .NotEmpty()
            .When(x => x.NumeroTipoLocalizacao == TIPO_LOCALIZACAO_LATLONG)
            .WithMessage("Longitude Origem é obrigatório quando o tipo de localização é por Latitude.");

        RuleFor(x => x.DescricaoLatDestino)
            .NotEmpty()
            .When(x => x.NumeroTipoLocalizacao == TIPO_LOCALIZACAO_LATLONG)
            .WithMessage("Latitude Destino é obrigatório quando o tipo de localização é por Latitude.");

        RuleFor(x => x.DescricaoLongDestino)
            .NotEmpty()
            .When(x => x.NumeroTipoLocalizacao == TIPO_LOCALIZACAO_LATLONG)
            .WithMessage("Longitude Destino é obrigatório quando o tipo de localização é por Latitude.");

        RuleFor(x => x.DescricaoLatOrigem)
            .Matches(PADRAO_LATITUDE)
            .When(x => x.NumeroTipoLocalizacao == TIPO_LOCALIZACAO_LATLONG)
            .WithMessage("Latitude de origem deve usar ponto e 6 casas decimais. Exemplo: -23.550520");

        RuleFor(x => x.DescricaoLongOrigem)
            .Matches(PADRAO_LONGITUDE)
            .When(x => x.NumeroTipoLocalizacao == TIPO_LOCALIZACAO_LATLONG)
            .WithMessage("Longitude de origem deve usar ponto e 6 casas decimais. Exemplo: -46.633308");

        RuleFor(x => x.DescricaoLatDestino)
            .Matches(PADRAO_LATITUDE)
            .When(x => x.NumeroTipoLocalizacao == TIPO_LOCALIZACAO_LATLONG)
            .WithMessage("Latitude de destino deve usar ponto e 6 casas decimais. Exemplo: -23.550520");

        RuleFor(x => x.DescricaoLongDestino)
            .Matches(PADRAO_LONGITUDE)
            .When(x => x.NumeroTipoLocalizacao == TIPO_LOCALIZACAO_LATLONG)
            .WithMessage("Longitude de destino deve usar ponto e 6 casas decimais. Exemplo: -46.633308");
    }

    private void ValidarCargaFreteDistancia()
    {
        // Zero and negative distances both fail.
        RuleFor(x => x.ValorDistanciaPercorrida)
            .GreaterThan(0)
            .WithMessage("Distância percorrida deve ser maior que zero.");

        // Both validators are guarded by the When that follows them, so a null CME produces no
        // error. A value must lie between 1 and 9999 inclusive: 0 and 10000 fail.
        RuleFor(x => x.CodigoCme)
            .NotNull()
            .WithMessage("CME é obrigatório.")
            .InclusiveBetween(1, CODIGO_NATUREZA_CARGA_MAXIMO)
            .WithMessage("CME deve ter no máximo 4 dígitos.")
            .When(x => x.CodigoCme.HasValue);

        // Weight must be strictly positive and no greater than 99999999.99.
        RuleFor(x => x.ValorPesoCarga)
            .GreaterThan(0)
            .WithMessage("Peso da carga deve ser maior que zero.")
            .LessThanOrEqualTo(VALOR_MAXIMO_10V2)
            .WithMessage("Peso da carga excede o limite de 8 dígitos inteiros.");

        // Unlike weight, a freight value of zero is accepted.
        RuleFor(x => x.ValorFrete)
            .GreaterThanOrEqualTo(0)
            .WithMessage("Valor do frete não pode ser negativo.")
            .LessThanOrEqualTo(VALOR_MAXIMO_10V2)
            .WithMessage("Valor do frete excede o limite de 8 dígitos inteiros.");

        // A null count is skipped, while 0 or a negative count fails.
        RuleFor(x => x.NumeroQuantidadeViagens)
            .GreaterThan(0)
            .When(x => x.NumeroQuantidadeViagens.HasValue)
            .WithMessage("Quantidade de viagens, quando informada, deve ser maior que zero.");
    }

    private void ValidarProtocolo()
    {
        // A missing protocol passes; only text longer than 50 characters fails.
        RuleFor(x => x.CodigoProtocolo)
            .MaximumLength(50)
            .WithMessage("Código do protocolo deve ter no máximo 50 caracteres.");
    }

    private void ValidarCancelamento()
    {
        // Setting DataCancelamento makes the justification required. When there is no cancellation
        // date, only the 500-character limit applies.
        RuleFor(x => x.DescricaoJustificativaCancelamento)
            .NotEmpty()
            .When(x => x.DataCancelamento.HasValue)
            .WithMessage("Justificativa de cancelamento é obrigatória quando há data de cancelamento.");

        RuleFor(x => x.DescricaoJustificativaCancelamento)
            .MaximumLength(500)
            .WithMessage("Justificativa de cancelamento deve ter no máximo 500 caracteres.");

        // A cancellation on the same day as the declaration is accepted; only earlier dates fail.
        RuleFor(x => x.DataCancelamento)
            .GreaterThanOrEqualTo(x => x.DataDeclaracao)
            .When(x => x.DataCancelamento.HasValue)
            .WithMessage("Data de cancelamento não pode ser anterior à data de declaração.");
    }

    private void ValidarEncerramento()
    {
        // A closing date is checked only when one is set. It may equal the trip start date but may
        // not come before it.
        RuleFor(x => x.DataEncerramento)
            .GreaterThanOrEqualTo(x => x.DataInicioViagem)
            .When(x => x.DataEncerramento.HasValue)
            .WithMessage("Data de encerramento não pode ser anterior à data de início da viagem.");
    }
}
