/*
 * Converts loaded invoice, title, customer and agreement data into ApiPE request objects, and
 * converts a webhook payment into a return record. PopularEnviarPedidoBoleto builds the request
 * from private builders for the customer, shipping, items and payments. Each builder receives both
 * the invoice pair and the title pair, and uses whichever side is not null. Amounts are sent as
 * whole hundredths in Int64. No state is kept between calls.
 */
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.IntegracaoApiPE.Entidades.Boleto.Retornos;
using Mivorio.Empresarial.IntegracaoApiPE.Entidades.Boletos;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Integracoes.PequenasEmpresas.MundiPagg
{
    public class IntegracaoMundiPaggServicoBase
    {
        /// <summary>
        /// Fills the return record for one paid installment. The credit date is the current local
        /// time and the paid amount comes from the webhook. Due date, balance and face value come
        /// from the title installment, while code, our-number and installment number come from the
        /// receivable data. Discount, expenses, interest and bank return code are fixed at zero,
        /// all occurrence texts are empty, and the record is marked as located and not grouped.
        /// </summary>
        public DadosFinanceiroBoletosRetorno PopularDadosFinanceiroBoletosRetorno(DadosContasAReceberFaturamento dadosContasAReceberFaturamento, TituloReceberParcela tituloReceberParcela,
            NotaFiscal notaFiscal, Int32 codigoUsuario, WebHookBoletosRetorno webHook, PagamentoParcelaNotaFiscal parcelaNotaFiscal)
       => new DadosFinanceiroBoletosRetorno()
       {
           DataCredito = DateTime.Now,
           DataVencimento = tituloReceberParcela.DataVencimento,
           NumeroDocumento = notaFiscal.NumeroDocumento,
           ValorDesconto = 0,
           ValorDespesas = 0,
           BoletoAgrupado = false,
           Codigo = dadosContasAReceberFaturamento.CodigoContasAReceber,
           CodigoCliente = notaFiscal.CodigoEntidade,
           CodigoNotaFaturamento = notaFiscal.Codigo,
           CodigoRetornoBanco = 0,
           CodigoUsuario = codigoUsuario,
           IdentificacaoTitulo = "",
           Localizado = true,
           MotivoOcorrencia = "",
           MotivoOcorrenciaCinco = "",
           MotivoOcorrenciaQuatro = "",
           MotivoOcorrenciaTres = "",
           MotivoOcorrenciaUm = "",
           NossoNumero = dadosContasAReceberFaturamento.NossoNumero.ToString(),
           NumeroParcela = dadosContasAReceberFaturamento.NumeroParcela,
           ValorJuro = 0,
           ValorPago = webHook.ValorPago,
           ValorParcelaOriginalTiuloAgrupado = dadosContasAReceberFaturamento.ValorParcela,
           ValorSaldo = tituloReceberParcela.ValorSaldo,
           ValorTitulo = tituloReceberParcela.Valor
       };


        /// <summary>
        /// Callers pass either notaFiscalParcela with notaFiscal or tituloReceberParcela with
        /// tituloReceber. The token travels inside the request object.
        /// </summary>
        protected EnviarPedidoBoleto PopularEnviarPedidoBoleto(PagamentoParcelaNotaFiscal notaFiscalParcela, NotaFiscal notaFiscal, Entities.Financeiro.Convenio convenio, Entidade cliente, Cidade cidade, string tokenMundiPagg, long nossoNumero, string numeroBanco, TituloReceberParcela tituloReceberParcela, TituloReceber tituloReceber)
            => new EnviarPedidoBoleto()
            {
                Cliente = PopularCliente(cliente, cidade),
                Envio = PopularEnvio(notaFiscalParcela, cliente, cidade, tituloReceberParcela),
                Itens = PopularItensPedido(notaFiscal, notaFiscalParcela, tituloReceber, tituloReceberParcela),
                Pagamentos = PopularPagamentos(notaFiscalParcela, notaFiscal, convenio, nossoNumero, numeroBanco, tituloReceber, tituloReceberParcela),
                TokenMundiPagg = tokenMundiPagg
            };

        /// <summary>
        /// This builder chooses its source by checking tituloReceberParcela, while the item and
        /// slip builders check tituloReceber, so both title arguments have to be null or set
        /// together. The amount is multiplied by 100 and rounded, so 12.34 becomes 1234.
        /// </summary>
        private IntegracaoApiPE.Entidades.Boletos.Envio PopularEnvio(PagamentoParcelaNotaFiscal notaFiscalParcela, Entidade cliente, Cidade cidade, TituloReceberParcela tituloReceberParcela)
            => new IntegracaoApiPE.Entidades.Boletos.Envio()
            {
                Descricao = cliente.NomeFantasia,
                Endereco = PopularEnderecoCliente(cliente, cidade),
                NomeRecebedor = cliente.Nome,
                QuantidadeEnvio = Convert.ToInt64(Math.Round(((tituloReceberParcela == null) ? notaFiscalParcela.Valor : tituloReceberParcela.Valor) * 100)),
                TelefoneRecebedor = cliente.Telefone
            };

        private List<IntegracaoApiPE.Entidades.Boletos.Item> PopularItensPedido(NotaFiscal notaFiscal, PagamentoParcelaNotaFiscal pagamentoParcelaNotaFiscal, TituloReceber tituloAReceber, TituloReceberParcela tituloReceberParcela)
            => new List<IntegracaoApiPE.Entidades.Boletos.Item>
            {
                new IntegracaoApiPE.Entidades.Boletos.Item()
                {
                    // The description names the source and the installment, so invoice code 57,
                    // installment 2, gives "Nota Fiscal : 57 Parcela : 2". There is a single item
                    // with quantity 1, and its amount is the installment value in hundredths.
                    Descricao = (tituloAReceber == null)
                        ? string.Format("Nota Fiscal : {0} Parcela : {1}", notaFiscal.Codigo, pagamentoParcelaNotaFiscal.NumeroParcela)
                        : string.Format("Titulo A Rceber : {0} Parcela : {1}", tituloAReceber.Codigo, tituloReceberParcela.NumeroParcela),
                    Quantidade = 1,
                    Resultado = Convert.ToInt64(Math.Round(((tituloAReceber == null) ? pagamentoParcelaNotaFiscal.Valor : tituloReceberParcela.Valor) * 100)),
                }
            };

        /// <summary>
        /// The customer and the shipping each get their own address object, built from the same
        /// customer and city.
        /// </summary>
        private IntegracaoApiPE.Entidades.Boletos.Cliente PopularCliente(Entidade cliente, Cidade cidade)
            => new IntegracaoApiPE.Entidades.Boletos.Cliente()
            {
                Email = cliente.Email,
                Endereco = PopularEnderecoCliente(cliente, cidade),
                Nome = cliente.Nome
            };

        /// <summary>
        /// The country is fixed as BR. State and city name come from the city record, and street,
        /// complement and postal code come from the customer.
        /// </summary>
        private IntegracaoApiPE.Entidades.Boletos.Endereco PopularEnderecoCliente(Entidade cliente, Cidade cidade)
            => new IntegracaoApiPE.Entidades.Boletos.Endereco()
            {
                Cidade = cidade.Descricao,
                CEP = cliente.CEP,
                Estado = cidade.UF,
                Pais = "BR",
                Localizacao = cliente.DescricaoComplemento,
                Rua = cliente.Endereco
            };

        /// <summary>
        /// A single payment entry wraps the slip, so every request carries one slip for its one
        /// installment.
        /// </summary>
        private List<IntegracaoApiPE.Entidades.Boletos.Pagamento> PopularPagamentos(PagamentoParcelaNotaFiscal notaFiscalParcela, NotaFiscal notaFiscal, Entities.Financeiro.Convenio convenio, long nossoNumero, string numeroBanco, TituloReceber tituloAReceber, TituloReceberParcela tituloReceberParcela)
            => new List<IntegracaoApiPE.Entidades.Boletos.Pagamento>
            {
                new IntegracaoApiPE.Entidades.Boletos.Pagamento()
                {
                    Boleto = PopularBoleto(notaFiscalParcela, notaFiscal, convenio, nossoNumero, numeroBanco,tituloAReceber, tituloReceberParcela)
                }
            };

        /// <summary>
        /// Due date and document number follow the chosen source. The slip type is fixed as DM, and
        /// our-number is sent as decimal text, so 1050 becomes "1050".
        /// </summary>
        private IntegracaoApiPE.Entidades.Boletos.Boleto PopularBoleto(PagamentoParcelaNotaFiscal notaFiscalParcela, NotaFiscal notaFiscal, Entities.Financeiro.Convenio convenio, long nossoNumero, string numeroBanco, TituloReceber tituloReceber, TituloReceberParcela tituloReceberParcela)
            => new IntegracaoApiPE.Entidades.Boletos.Boleto()
            {
                DataVencimento = (tituloReceber == null) ? notaFiscalParcela.DataVencimento : tituloReceberParcela.DataVencimento,
                NumeroDocumento = (tituloReceber == null) ? notaFiscal.NumeroDocumento : tituloReceber.NumeroDocumento,
                Instrucoes = convenio.Instrucoes,
                Tipo = "DM",
                NossoNumero = nossoNumero.ToString(),
                Banco = numeroBanco
            };
    }
}
