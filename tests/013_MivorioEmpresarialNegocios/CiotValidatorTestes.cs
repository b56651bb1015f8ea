/*
 * Tests the CIOT validator on a declaration that passes as built and then has one rule broken at a
 * time. The location type decides which origin and destination format is checked: 2 means
 * six-decimal coordinates written with a point, 1 means eight-digit CEPs. Errors are compared in
 * the order the validator returns them.
 */
using System;
using System.Linq;
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Mivorio.Empresarial.Negocios.CIOT.Validators;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    public class CiotValidatorTestes
    {
        /// <summary>
        /// Location type 2 selects coordinates, so the CEP fields are left unset and the dates
        /// follow declaration, start and end in order.
        /// </summary>
        private static CiotDto CiotPorCoordenadas() => new CiotDto
        {
            CodigoFilial = 1,
            CodigoStatus = EStatusLancamento.Processada,
            CodigoContratado = 10,
            DescricaoRntrcContratado = "012345678",
            CodigoContratante = 11,
            DescricaoRntrcContratante = "87654321",
            CodigoDestinatario = 12,
            DataDeclaracao = new DateTime(2026, 3, 1),
            DataInicioViagem = new DateTime(2026, 3, 2),
            DataFimViagem = new DateTime(2026, 3, 4),
            NumeroTipoLocalizacao = 2,
            DescricaoLatOrigem = "-26.915000",
            DescricaoLongOrigem = "-49.066000",
            DescricaoLatDestino = "-27.595378",
            DescricaoLongDestino = "-48.548050",
            ValorDistanciaPercorrida = 150,
            ValorPesoCarga = 1000,
            ValorFrete = 2500
        };

        /// <summary>
        /// The full ordered list of error messages is returned, so any extra error also fails the
        /// assertions.
        /// </summary>
        private static string[] Mensagens(CiotDto dto) => new CiotValidator().Validate(dto).Errors.Select(e => e.ErrorMessage).ToArray();

        [Fact]
        public void DeclaracaoPorCoordenadasPassaEVirgulaNaLatitudeERecusada()
        {
            Assert.Empty(Mensagens(CiotPorCoordenadas()));

            var dto = CiotPorCoordenadas();
            // Replacing only the decimal point with a comma is enough to fail the latitude format.
            dto.DescricaoLatOrigem = "-26,915000";

            Assert.Equal(new[] { "Latitude de origem deve usar ponto e 6 casas decimais. Exemplo: -23.550520" }, Mensagens(dto));
        }

        [Fact]
        public void CepComMenosDeOitoDigitosEFimAntesDoInicioSaoRecusados()
        {
            var dto = CiotPorCoordenadas();
            dto.NumeroTipoLocalizacao = 1;
            // The CEP is punctuated but has eight digits, so it passes; the destination CEP has
            // only seven.
            dto.DescricaoCepOrigem = "89.800-000";
            dto.DescricaoCepDestino = "8801-400";
            // Even one hour before the start is rejected, so the rule compares full date and time,
            // not just the day.
            dto.DataFimViagem = dto.DataInicioViagem.AddHours(-1);

            // The date error comes before the CEP error in the validator's output.
            Assert.Equal(new[] { "Data de fim da viagem não pode ser anterior à data de início da viagem.", "CEP de destino deve ter 8 dígitos." }, Mensagens(dto));
        }

        [Fact]
        public void CancelamentoExigeJustificativaENaoPodeSerAnteriorADeclaracao()
        {
            var dto = CiotPorCoordenadas();
            // Setting only the cancellation date, one day before the declaration with no
            // justification, breaks two rules at once.
            dto.DataCancelamento = dto.DataDeclaracao.AddDays(-1);

            Assert.Equal(new[] { "Justificativa de cancelamento é obrigatória quando há data de cancelamento.", "Data de cancelamento não pode ser anterior à data de declaração." }, Mensagens(dto));
        }
    }
}
