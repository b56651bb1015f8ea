/*
 * Tests the CIOT payment validator: which bank and payment code fields each payment type requires,
 * and the check on the credited party's CNPJ/CPF. A valid base payment is built per case and then
 * changed, and the resulting error messages are compared in order.
 */
using System.Linq;
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Mivorio.Empresarial.Negocios.CIOT.Validators;
using Mivorio.Empresarial.Utilitarios.Enums.CIOT;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    public class CiotPagamentosValidatorTestes
    {
        /// <summary>
        /// The base uses a CPF with a valid check digit and the type Outros, which on its own
        /// passes validation.
        /// </summary>
        private static CiotPagamentosDto Pagamento(ETipoPagamento tipo) => new CiotPagamentosDto
        {
            CodigoCiot = 1,
            CodigoItem = 1,
            CodigoCreditado = 5,
            CnpjCpfCreditado = "529.982.247-25",
            NumeroTipoPagamento = tipo,
            IndicadorPagamento = EIndicadorPagamento.AVista
        };

        /// <summary>
        /// Only the messages are kept, in the order the validator raised them, so the assertions
        /// compare that order as well.
        /// </summary>
        private static string[] Mensagens(CiotPagamentosDto dto) => new CiotPagamentosValidator().Validate(dto).Errors.Select(e => e.ErrorMessage).ToArray();

        [Fact]
        public void ContaCorrenteExigeBancoAgenciaContaECodigoECartaoSoOCodigo()
        {
            var conta = Pagamento(ETipoPagamento.ContaCorrente);
            // A bank code of 0 counts as missing, just like an empty agency or account.
            conta.CodigoBanco = 0;
            // Agency and account use the validator's default empty-field text. The accent in the
            // field name is normalised so the expected text matches either way.
            Assert.Equal(new[]
            {
                "O código do banco deve ser informado para o tipo de pagamento selecionado.",
                "'Numero Agencia' must not be empty.",
                "'Numero Conta' must not be empty.",
                "O código de pagamento deve ser informado para o tipo de pagamento selecionado."
            }, Mensagens(conta).Select(m => m.Replace("Número", "Numero")).ToArray());

            conta.CodigoBanco = 1; conta.NumeroAgencia = 1234; conta.NumeroConta = 98765; conta.CodigoPagamento = "PAG-1";
            Assert.Empty(Mensagens(conta));

            // A prepaid card needs only the payment code; no bank fields are required.
            Assert.Equal(new[] { "O código de pagamento deve ser informado para o tipo de pagamento selecionado." }, Mensagens(Pagamento(ETipoPagamento.IPCartaoPrePago)));
            Assert.Empty(Mensagens(Pagamento(ETipoPagamento.Outros)));
        }

        [Fact]
        public void CpfDoCreditadoComMascaraInvalidoERecusado()
        {
            var dto = Pagamento(ETipoPagamento.Outros);
            // Only the last check digit changes, from 25 to 26, which makes the masked CPF
            // invalid.
            dto.CnpjCpfCreditado = "529.982.247-26";
            Assert.Equal(new[] { "O CNPJ/CPF do creditado informado é inválido." }, Mensagens(dto));
        }
    }
}
