/*
 * Sends one payment-slip order through ApiPE for each installment of an invoice or of a receivable
 * title, and saves incoming webhook payments as return records. Both send methods load the
 * customer, agreement, city and bank number once, build each request with the base class's
 * PopularEnviarPedidoBoleto, send it, and then write the returned slip id and link onto the
 * matching receivable. WebHookContasAReceber works the other way round: it fetches webhook replies
 * for the agreement's bank, maps them to installments and titles, and saves one record per
 * installment. The token decrypted in the constructor goes into every request.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.IntegracaoApiPE.Api;
using Mivorio.Empresarial.IntegracaoApiPE.Entidades.Boleto.Retornos;
using Mivorio.Empresarial.IntegracaoApiPE.Entidades.Boletos.Retornos;
using Mivorio.Empresarial.Repositorio.Cadastros;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Financeiro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Integracoes.PequenasEmpresas.MundiPagg
{
    public class IntegracaoMundiPaggServico : IntegracaoMundiPaggServicoBase
    {
        /// <summary>
        /// Used only to stamp the user on the return records saved by WebHookContasAReceber.
        /// </summary>
        private readonly Int32 _codigoUsuario;
        private readonly String _tokenAcesso;

        private readonly ApiPE _apiPE;
        private readonly FaturamentoRepositorio _faturamentoRepositorio;
        private readonly FinanceiroRepositorio _financeiroRepositorio;
        private readonly EntidadeRepositorio _entidadeRepositorio;

        /// <summary>
        /// All three repositories share the one repositorioBase. The company and branch codes are
        /// used only to read the billing configuration, whose key is decrypted into the token, and
        /// are not kept afterwards.
        /// </summary>
        public IntegracaoMundiPaggServico(Int32 codigoEmpresa, Int32 codigoFilial, Int32 codigoUsuario, IRepositorioBase repositorioBase)
        {
            _codigoUsuario = codigoUsuario;

            _financeiroRepositorio = new FinanceiroRepositorio(repositorioBase);
            _faturamentoRepositorio = new FaturamentoRepositorio(repositorioBase);
            _entidadeRepositorio = new EntidadeRepositorio(repositorioBase);

            _tokenAcesso = new Bibliotecas.Criptografias.CriptografiaServico().Decifra(_faturamentoRepositorio.ObterConfiguracoesNotasFaturamento(codigoEmpresa, codigoFilial).CodigoChaveStone);

            _apiPE = new ApiPE();
        }

        /// <summary>
        /// Writes the slip id and link from the reply onto the receivable row identified by its
        /// code and installment number.
        /// </summary>
        private void TratarRetornoBoleto(RetornoBoleto retornoBoleto, Int32 codigoContasAReceber, Int32 numeroParcela)
            => _faturamentoRepositorio.AtualizarContasAReceberFaturamento(codigoContasAReceber, retornoBoleto.IdBoleto, retornoBoleto.LinkBoleto, numeroParcela);

        /// <summary>
        /// Invoice path: codigoLancamento is an invoice launch code, and each of its installments
        /// is sent as a separate request. An invoice with three installments therefore makes three
        /// API calls and returns three replies, in installment order.
        /// </summary>
        public List<RetornoBoleto> EnvioPedidoPagamento(Int32 codigoLancamento, Int32 codigoConvenio)
        {
            var retornoBoletos = new List<RetornoBoleto>();

            var notaFiscal = _faturamentoRepositorio.ObterNotaFiscal(codigoLancamento);
            var cliente = _entidadeRepositorio.ObterEntidade(notaFiscal.CodigoEntidade);
            var convenio = _financeiroRepositorio.ObterConvenio(codigoConvenio.ToString());
            var cidade = _financeiroRepositorio.ObterEntidade<Entities.Entidades.Cidade>(cliente.CodigoCidade);
            var numeroBanco = _financeiroRepositorio.ObterNumeroBanco(codigoConvenio);

            foreach (var notaFiscalParcela in _faturamentoRepositorio.RetornarParcelasNotaFiscal(codigoLancamento))
            {
                var dadosContasAReceberFaturamento = _faturamentoRepositorio.ObterDadosContasAReceberFaturamento(codigoLancamento, notaFiscalParcela.NumeroParcela);

                // An installment with no receivable data ends the loop. Earlier installments stay
                // sent and linked, and later ones are never tried.
                if (dadosContasAReceberFaturamento == null)
                    return retornoBoletos;

                // Invoice mode passes the invoice and its installment and leaves both title
                // arguments null. The base class then takes value, due date and document number
                // from the invoice.
                var enviarPedidoBoleto = PopularEnviarPedidoBoleto(notaFiscalParcela, notaFiscal, convenio, cliente, cidade, _tokenAcesso, dadosContasAReceberFaturamento.NossoNumero, numeroBanco, null, null);
                var retornoBoleto = _apiPE.EnviarPedidoBoleto(enviarPedidoBoleto);

                TratarRetornoBoleto(retornoBoleto, dadosContasAReceberFaturamento.CodigoContasAReceber, notaFiscalParcela.NumeroParcela);

                retornoBoletos.Add(retornoBoleto);
            }

            return retornoBoletos;
        }

        /// <summary>
        /// Title path: this follows the same flow as EnvioPedidoPagamento, except that
        /// codigoLancamento is a receivable title code. The title takes the invoice's place when
        /// loading the customer, and receivable data is read with ObterDadosContasAReceber.
        /// </summary>
        public List<RetornoBoleto> EnvioPedidoPagamentoContasAReceber(Int32 codigoLancamento, Int32 codigoConvenio)
        {
            var retornoBoletos = new List<RetornoBoleto>();

            var notaFiscal = _financeiroRepositorio.ObterEntidade<TituloReceber>(codigoLancamento);
            var cliente = _entidadeRepositorio.ObterEntidade(notaFiscal.CodigoEntidade);
            var convenio = _financeiroRepositorio.ObterConvenio(codigoConvenio.ToString());
            var cidade = _financeiroRepositorio.ObterEntidade<Entities.Entidades.Cidade>(cliente.CodigoCidade);
            var numeroBanco = _financeiroRepositorio.ObterNumeroBanco(codigoConvenio);

            foreach (var tituloReceberParcela in _financeiroRepositorio.ObterParcelasTituloReceber(codigoLancamento))
            {
                // As in the invoice path, the first installment with no receivable data ends the
                // loop and only the replies sent so far are returned.
                var dadosContasAReceberFaturamento = _faturamentoRepositorio.ObterDadosContasAReceber(codigoLancamento, tituloReceberParcela.NumeroParcela);

                if (dadosContasAReceberFaturamento == null)
                    return retornoBoletos;

                // Title mode leaves both invoice arguments null and passes the title and its
                // installment, so value, due date and document number come from them.
                var enviarPedidoBoleto = PopularEnviarPedidoBoleto(null, null, convenio, cliente, cidade, _tokenAcesso, dadosContasAReceberFaturamento.NossoNumero, numeroBanco, tituloReceberParcela, notaFiscal);
                var retornoBoleto = _apiPE.EnviarPedidoBoleto(enviarPedidoBoleto);

                TratarRetornoBoleto(retornoBoleto, dadosContasAReceberFaturamento.CodigoContasAReceber, tituloReceberParcela.NumeroParcela);

                retornoBoletos.Add(retornoBoleto);
            }

            return retornoBoletos;
        }

        public void WebHookContasAReceber(Int32 codigoConvenio)
        {
            // Webhook replies are looked up by the agreement's bank number, not by the agreement
            // code.
            var webhooks = _apiPE.BuscarWebHook(_financeiroRepositorio.ObterNumeroBanco(codigoConvenio));

            // All webhook slip codes go into a single lookup for installment records. The titles
            // are then loaded in one batch from those records' title codes, so the loop below runs
            // no title query of its own.
            var codigoBoletos = _financeiroRepositorio.ObterTitulosAReceberParcelaIds(webhooks.Select(b => b.CodigoBoleto).ToList());

            var titulosReceber = _financeiroRepositorio.ObterTitulosAReceber(codigoBoletos.Select(x => x.CodigoTituloReceber).ToList());

            // Each installment's title is found again by code and its invoice code is used. A
            // missing invoice code becomes 0 through GetValueOrDefault; a title issued without an
            // invoice gives the record its own document number and customer instead.
            codigoBoletos.ForEach(parcela =>
            {
                var tituloReceber = titulosReceber.Find(x => x.Codigo == parcela.CodigoTituloReceber);
                // The webhook is matched by comparing its slip code with the installment's
                // PedidoMundipaggId as text. The invoice installment payment is read through a
                // text filter on launch code and installment number, and that launch code is 0
                // when the title has no invoice.
                _financeiroRepositorio.CadastrarEntidade(PopularDadosFinanceiroBoletosRetorno(
                    _faturamentoRepositorio.ObterDadosContasAReceber(parcela.CodigoTituloReceber, parcela.NumeroParcela),
                    parcela,
                    _faturamentoRepositorio.ObterNotaFiscal(tituloReceber.CodigoNotaFaturamento.GetValueOrDefault())
                        ?? new Entities.Faturamento.NotaFiscal.NotaFiscal { NumeroDocumento = tituloReceber.NumeroDocumento, CodigoEntidade = tituloReceber.CodigoEntidade },
                    this._codigoUsuario,
                    webhooks.Find(x => x.CodigoBoleto == parcela.PedidoMundipaggId?.ToString()),
                    _financeiroRepositorio.ObterEntidade<Entities.Faturamento.NotaFiscal.PagamentoParcelaNotaFiscal>(string.Format("CD_LANCAMENTO = {0} AND NR_PARCELA = {1}", tituloReceber.CodigoNotaFaturamento.GetValueOrDefault(), parcela.NumeroParcela))));
            });
        }
    }
}
