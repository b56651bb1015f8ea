/*
 * Checks a CIOT payment record with FluentValidation. The constructor registers rule groups for
 * the CIOT and item codes, the credited party and its CNPJ/CPF, and the payment type. It then adds
 * fields whose need depends on that type or on the payment indicator. Small static predicates on
 * the DTO decide which conditional rules run: the payment type alone chooses between bank data, a
 * payment code and Pix fields, and the indicator alone controls the installment fields.
 */
using FluentValidation;
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Mivorio.Empresarial.Servico;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Enums.CIOT;

namespace Mivorio.Empresarial.Negocios.CIOT.Validators
{
    public class CiotPagamentosValidator : AbstractValidator<CiotPagamentosDto>
    {
        /// <summary>
        /// Rules run in the order they are registered here, so their failures appear in the
        /// validation result in this same order.
        /// </summary>
        public CiotPagamentosValidator()
        {
            ValidarDadosCiot();
            ValidarCreditado();
            ValidarTipoPagamento();
            ValidarDadosBancarios();
            ValidarCodigoPagamento();
            ValidarPix();
            ValidarIndicadorPagamentoEParcela();
        }

        private void ValidarDadosCiot()
        {
            // Zero or negative codes count as not informed.
            RuleFor(x => x.CodigoCiot)
                .GreaterThan(0)
                .WithMessage("O código do CIOT deve ser informado.");

            RuleFor(x => x.CodigoItem)
                .GreaterThan(0)
                .WithMessage("O código do item deve ser informado.");
        }

        private void ValidarCreditado()
        {
            RuleFor(x => x.CodigoCreditado)
                .GreaterThan(0)
                .WithMessage("O código do creditado deve ser informado.");

            // The When condition applies to both validators before it, so for null or blank input
            // neither runs, and SerCnpjOuCpfValido only receives text with some non-space content.
            RuleFor(x => x.CnpjCpfCreditado)
                .NotEmpty()
                .WithMessage("O CNPJ/CPF do creditado deve ser informado.")
                .Must(SerCnpjOuCpfValido)
                .When(x => !string.IsNullOrWhiteSpace(x.CnpjCpfCreditado))
                .WithMessage("O CNPJ/CPF do creditado informado é inválido.");
        }

        private void ValidarTipoPagamento()
        {
            // IsInEnum also rejects numbers cast to the enum that match no declared member.
            RuleFor(x => x.NumeroTipoPagamento)
                .IsInEnum()
                .WithMessage("O tipo de pagamento informado é inválido.");
        }

        private void ValidarDadosBancarios()
        {
            // These three rules run only for the account types listed in ExigeDadosBancarios; for
            // Pix, prepaid card or any other type, bank, agency and account are not checked.
            RuleFor(x => x.CodigoBanco)
                .NotNull()
                .GreaterThan(0)
                .WithMessage("O código do banco deve ser informado para o tipo de pagamento selecionado.")
                .When(ExigeDadosBancarios);

            RuleFor(x => x.NumeroAgencia)
                .NotNull()
                .GreaterThan(0)
                .WithMessage("O número da agência deve ser informado para o tipo de pagamento selecionado.")
                .When(ExigeDadosBancarios);

            RuleFor(x => x.NumeroConta)
                .NotNull()
                .GreaterThan(0)
                .WithMessage("O número da conta deve ser informado para o tipo de pagamento selecionado.")
                .When(ExigeDadosBancarios);
        }

        private void ValidarCodigoPagamento()
        {
            // ExigeCodigoPagamento includes every account type as well, so a checking-account
            // payment needs both bank data and this code; the 50-character limit is checked only
            // under the same condition.
            RuleFor(x => x.CodigoPagamento)
                .NotEmpty()
                .WithMessage("O código de pagamento deve ser informado para o tipo de pagamento selecionado.")
                .MaximumLength(50)
                .WithMessage("O código de pagamento deve ter no máximo 50 caracteres.")
                .When(ExigeCodigoPagamento);
        }

        private void ValidarPix()
        {
            // Only the Pix type brings in these two fields; for other types they are not checked.
            RuleFor(x => x.ChavePix)
                .NotEmpty()
                .WithMessage("A chave Pix deve ser informada quando o tipo de pagamento for Pix.")
                .When(EhTipoPagamentoPix);

            RuleFor(x => x.IndicadorPagamentoPix)
                .NotEmpty()
                .WithMessage("O identificador Pix deve ser informado quando o tipo de pagamento for Pix.")
                .MaximumLength(50)
                .WithMessage("O identificador Pix deve ter no máximo 50 caracteres.")
                .When(EhTipoPagamentoPix);
        }

        private void ValidarIndicadorPagamentoEParcela()
        {
            RuleFor(x => x.IndicadorPagamento)
                .IsInEnum()
                .WithMessage("O indicador de pagamento informado é inválido.");

            // Installment number, due date and value are required only for the term indicator; for
            // any other indicator they go unchecked. A value of 0.00 fails the GreaterThan check.
            RuleFor(x => x.NumeroParcela)
                .NotNull()
                .GreaterThan(0)
                .WithMessage("O número da parcela deve ser informado quando o pagamento for a prazo.")
                .When(EhPagamentoAPrazo);

            RuleFor(x => x.DataVencimentoParcela)
                .NotNull()
                .WithMessage("A data de vencimento da parcela deve ser informada quando o pagamento for a prazo.")
                .When(EhPagamentoAPrazo);

            RuleFor(x => x.ValorParcela)
                .NotNull()
                .GreaterThan(0m)
                .WithMessage("O valor da parcela deve ser informado quando o pagamento for a prazo.")
                .When(EhPagamentoAPrazo);
        }

        private static bool ExigeDadosBancarios(CiotPagamentosDto dto)
        {
            // IPCartaoPrePago is left out here but included in ExigeCodigoPagamento. A prepaid
            // card payment needs a payment code but no bank, agency or account.
            return dto.NumeroTipoPagamento == ETipoPagamento.ContaCorrente ||
                   dto.NumeroTipoPagamento == ETipoPagamento.ContaPoupanca ||
                   dto.NumeroTipoPagamento == ETipoPagamento.ContaPagamento;
        }

        private static bool ExigeCodigoPagamento(CiotPagamentosDto dto)
        {
            // Calling ExigeDadosBancarios keeps every type that needs bank data also needing a
            // payment code.
            return ExigeDadosBancarios(dto) ||
                   dto.NumeroTipoPagamento == ETipoPagamento.IPCartaoPrePago;
        }

        private static bool EhTipoPagamentoPix(CiotPagamentosDto dto)
        {
            return dto.NumeroTipoPagamento == ETipoPagamento.Pix;
        }

        private static bool EhPagamentoAPrazo(CiotPagamentosDto dto)
        {
            return dto.IndicadorPagamento == EIndicadorPagamento.APrazo;
        }

        private static bool SerCnpjOuCpfValido(string valor)
        {
            // Blank text yields invalid if the method is called outside the rule's When condition.
            if (string.IsNullOrWhiteSpace(valor))
            {
                return false;
            }

            // Formatting is stripped first, so "12.345.678/0001-90" becomes 14 digits and goes to
            // the CNPJ check, while "123.456.789-09" becomes 11 digits and goes to the CPF check.
            var documento = UtilitarioTexto.RemoverNaoNumericos(valor);

            // Any digit count other than 14, such as 11 or 13, is judged by the CPF check.
            return documento.Length == 14
                ? UtilitarioTexto.CnpjValido(documento)
                : UtilitarioTexto.CPFValido(documento);
        }
    }
}
