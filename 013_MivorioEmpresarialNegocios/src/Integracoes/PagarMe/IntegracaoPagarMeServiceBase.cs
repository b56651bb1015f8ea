/*
 * Builds the objects used with the PagarMe boleto integration, in two directions.
 * PopularEnviarPedidoBoleto turns a receivable title, one of its installments, the client, the
 * city and the bank agreement into an order request. That request has the client, a shipment, one
 * item and one payment carrying the boleto. PopularDadosFinanceiroBoletosRetorno goes the other
 * way: it maps a webhook payment notice and the matching installment into the settlement record.
 * The class keeps no state, and each method only reads its arguments to build new objects.
 */
using Mivorio.Empresarial.BoletosPagarMe.Entidades.Boletos;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.IntegracaoApiPE.Entidades.Boleto.Retornos;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Mivorio.Empresarial.Negocios.Integracoes.PagarMe
{
    public class IntegracaoPagarMeServiceBase
    {
        /// <summary>
        /// Takes only the document number, our-number and paid amount from the webhook; discount,
        /// interest and expenses are fixed at zero. The credit date is the local time when this
        /// runs, not a date sent in the webhook.
        /// </summary>
        public DadosFinanceiroBoletosRetorno PopularDadosFinanceiroBoletosRetorno(WebHookBoletosRetorno retorno, TituloReceberParcela parcela, TituloReceber tituloReceber, int codigoUsuario)
        {
            // A null invoice code becomes 0. Because BoletoAgrupado is false, both the title value
            // and the original grouped value are the installment's own Valor, and the saldo is
            // copied as stored.
            return new DadosFinanceiroBoletosRetorno()
            {
                DataCredito = DateTime.Now,
                DataVencimento = parcela.DataVencimento,
                NumeroDocumento = retorno.NumeroDocumento,
                ValorDesconto = decimal.Zero,
                ValorDespesas = decimal.Zero,
                BoletoAgrupado = false,
                Codigo = tituloReceber.Codigo,
                CodigoCliente = tituloReceber.CodigoEntidade,
                CodigoNotaFaturamento = tituloReceber.CodigoNotaFaturamento == null ? 0 : tituloReceber.CodigoNotaFaturamento.GetValueOrDefault(),
                CodigoRetornoBanco = 0,
                CodigoUsuario = codigoUsuario,
                IdentificacaoTitulo = "",
                Localizado = true,
                MotivoOcorrencia = "",
                MotivoOcorrenciaCinco = "",
                MotivoOcorrenciaQuatro = "",
                MotivoOcorrenciaTres = "",
                MotivoOcorrenciaUm = "",
                NossoNumero = retorno.NossoNumero,
                NumeroParcela = parcela.NumeroParcela,
                ValorJuro = decimal.Zero,
                ValorPago = retorno.ValorPago,
                ValorParcelaOriginalTiuloAgrupado = parcela.Valor,
                ValorSaldo = parcela.ValorSaldo,
                ValorTitulo = parcela.Valor
            };
        }

        /// <summary>
        /// ParcelaDescricao joins title code and installment number, so title 15, installment 2
        /// gives "15/2". The secret key is passed through unchanged.
        /// </summary>
        protected EnviarPedidoBoleto PopularEnviarPedidoBoleto(Convenio convenio, Entidade cliente, Cidade cidade, string chaveSecreta, string nossoNumero, string numeroBanco, TituloReceberParcela tituloReceberParcela, TituloReceber tituloReceber)
        {
            return new EnviarPedidoBoleto()
            {
                Cliente = PopularCliente(cliente, cidade),
                Envio = PopularEnvio(cliente, cidade),
                Itens = PopularItensPedido(tituloReceber, tituloReceberParcela),
                Pagamentos = PopularPagamentos(convenio, nossoNumero, numeroBanco, tituloReceber, tituloReceberParcela),
                ParcelaDescricao = $"{tituloReceber.Codigo}/{tituloReceberParcela.NumeroParcela}",
                ChaveSecreta = chaveSecreta
            };
        }

        private ClientePagarMe PopularCliente(Entidade cliente, Cidade cidade)
        {
            return new ClientePagarMe()
            {
                Email = cliente.Email,
                Endereco = PopularEnderecoCliente(cliente, cidade),
                Nome = cliente.Nome
            };
        }

        private Envio PopularEnvio(Entidade cliente, Cidade cidade)
        {
            // Uses the client's trade name as the shipment description and the client's name and
            // phone as recipient, with the same address as the client block.
            return new Envio()
            {
                Descricao = cliente.NomeFantasia,
                Endereco = PopularEnderecoCliente(cliente, cidade),
                NomeDestinatario = cliente.Nome,
                TelefoneDestinatario = cliente.Telefone
            };
        }

        private List<ItemPagarMe> PopularItensPedido(TituloReceber tituloAReceber, TituloReceberParcela tituloReceberParcela)
        {
            // Always a single item of quantity one. The value is sent in cents by formatting with
            // two invariant decimals and dropping the point, so 12.5 becomes "12.50" and then
            // 1250. Amounts above int range make Convert.ToInt32 throw OverflowException.
            return new List<ItemPagarMe>()
            {
                new ItemPagarMe()
                {
                    Descricao = $"Titulo A Receber : {tituloAReceber.Codigo} Parcela : {tituloReceberParcela.NumeroParcela}",
                    Quantidade = 1,
                    Valor = Convert.ToInt32(tituloReceberParcela.Valor.ToString("0.00", CultureInfo.InvariantCulture).Replace(".", ""))
                }
            };
        }

        /// <summary>
        /// Called for both the client and the shipment, so each gets its own address object; the
        /// country is always "BR" and the state comes from the city's UF.
        /// </summary>
        private EnderecoPagarMe PopularEnderecoCliente(Entidade cliente, Cidade cidade)
        {
            return new EnderecoPagarMe()
            {
                Cep = cliente.CEP,
                Rua = cliente.Endereco,
                SiglaPais = "BR",
                Localizacao = cliente.DescricaoComplemento,
                Cidade = cidade.Descricao,
                SiglaEstado = cidade.UF
            };
        }

        private List<PagamentoPagarMe> PopularPagamentos(Convenio convenio, string nossoNumero, string numeroBanco, TituloReceber tituloAReceber, TituloReceberParcela tituloReceberParcela)
        {
            // Always one payment, which carries only the boleto.
            return new List<PagamentoPagarMe>()
            {
                new PagamentoPagarMe()
                {
                    Boleto = PopularBoleto(convenio, nossoNumero, numeroBanco, tituloAReceber, tituloReceberParcela)
                }
            };
        }

        private BoletoPagarMe PopularBoleto(Convenio convenio, string nossoNumero, string numeroBanco, TituloReceber tituloReceber, TituloReceberParcela tituloReceberParcela)
        {
            // The due date comes from the installment and the document number from the parent
            // title; the type is always "DM", and the bank number and our-number are taken as
            // given.
            return new BoletoPagarMe()
            {
                DataVencimento = tituloReceberParcela.DataVencimento,
                NumeroDocumento = tituloReceber.NumeroDocumento,
                Instrucoes = convenio.Instrucoes,
                Tipo = "DM",
                NossoNumero = nossoNumero,
                Banco = numeroBanco
            };
        }
    }
}
