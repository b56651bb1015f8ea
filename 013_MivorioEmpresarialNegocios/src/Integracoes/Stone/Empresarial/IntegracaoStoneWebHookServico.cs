/*
 * Fetches a Stone payment's card details through a webhook lookup, writes them back to a stored
 * payment record, and can also mark the Stone order as paid. The constructor loads the company and
 * branch billing configuration and deciphers its Stone key into an access token that later calls
 * share. The public entry points find a Stone payment id, either from a PDV launch's payment forms
 * or from a billing payment code. They hand it to AtualizarWebHook, which runs the webhook
 * request, chooses the PDV or billing update, and then closes the order when asked.
 */
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Repositorio.PDV;
using System;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.IntegracaoStone.Api;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using System.Linq;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using Mivorio.Empresarial.Entities.Financeiro.Cartoes;

namespace Mivorio.Empresarial.Negocios.Integracoes.Stone.Empresarial
{
    public class IntegracaoStoneWebHookServico
    {
        private readonly FaturamentoRepositorio _faturamentoRepositorio;
        private readonly PdvRepositorio _pdvRepositorio;
        private readonly ApiStone _apiStone;
        private readonly string _tokenAcesso;
        private readonly FaturamentoConfiguracao _faturamentoConfiguracao;
        private readonly CriptografiaServico _criptografiaServico;

        public IntegracaoStoneWebHookServico(int codigoEmpresa, int codigoFilial, IRepositorioBase repositorioBase)
        {
            _faturamentoRepositorio = new FaturamentoRepositorio(repositorioBase);
            _pdvRepositorio = new PdvRepositorio(repositorioBase);
            _criptografiaServico = new CriptografiaServico();
            _faturamentoConfiguracao = _faturamentoRepositorio.ObterConfiguracoesNotasFaturamento(codigoEmpresa, codigoFilial);
            // A missing or empty key leaves the token null, and that null is what FechamentoPedido
            // receives when statusPaid is set.
            _tokenAcesso = string.IsNullOrEmpty(_faturamentoConfiguracao.CodigoChaveStone) || _faturamentoConfiguracao.CodigoChaveStone == null ? null : _criptografiaServico.Decifra(_faturamentoConfiguracao.CodigoChaveStone);
            _apiStone = new ApiStone();
        }

        public bool AtualizarWebHookStonePdv(int codigoLancamento, bool statusPaid = false)
        {
            // Picks the last payment form of the launch that has a Stone id; with none, the method
            // returns false and no request is made.
            var codigoPagamento = _pdvRepositorio.BuscaMultiplasFormasPagamento(codigoLancamento).LastOrDefault(x => x.CodigoIdPagamentoStone != null);
            return codigoPagamento != null && AtualizarWebHook(codigoPagamento.CodigoIdPagamentoStone, statusPaid, true);
        }

        public void ExlcuirMultiplasFormasPagamento(int codigoLancamento)
        {
            // Targets the same record AtualizarWebHookStonePdv would use, the last payment form
            // with a Stone id; when none exists, null is passed to ExcluirEntidade.
            _pdvRepositorio.ExcluirEntidade(_pdvRepositorio.BuscaMultiplasFormasPagamento(codigoLancamento).LastOrDefault(x => x.CodigoIdPagamentoStone != null));
        }

        public void AtualizarWebHookStoneEmpresarial(int codigoPagamento, bool statusPaid = false)
        {
            var codigoWebHookStone = _faturamentoRepositorio.BuscarCodigoWebHookStone(codigoPagamento);
            // A missing or empty webhook code skips the update silently, since this path returns
            // no result.
            if (!string.IsNullOrEmpty(codigoWebHookStone))
            {
                AtualizarWebHook(codigoWebHookStone, statusPaid);
            }
        }

        private bool AtualizarWebHook(string codigoStone, bool statusPaid, bool pagamentoPdv = false)
        {
            var resultado = false;
            try
            {
                IntegracaoWebHookStone.Entidades.WebHookResponse webHookResponse = null;
                webHookResponse = new IntegracaoWebHookStone.Api.ApiBaseWebHook(codigoStone, pagamentoPdv).ExecutarRequisicao();
                // A null response or one without Data yields false and skips both the record
                // update and the order closing.
                if (webHookResponse != null && webHookResponse.Data != null)
                {
                    if (pagamentoPdv)
                    {
                        AtualizarPagamentoCartaoPdv(webHookResponse, codigoStone);
                    }
                    else
                    {
                        AtualizarPagamentoCartao(webHookResponse, codigoStone);
                    }
                    if (statusPaid)
                    {
                        // The order is closed only after the local record update has returned, so
                        // an exception there stops it from being marked paid.
                        _apiStone.FechamentoPedido(_tokenAcesso, codigoStone, new { status = "paid" });
                    }
                    resultado = true;
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept, so callers lose the original exception type and stack
                // trace.
                throw new Exception(ex.Message);
            }
            return resultado;
        }

        private void AtualizarPagamentoCartaoPdv(IntegracaoWebHookStone.Entidades.WebHookResponse webHookResponse, string codigoIdPagamentoStone) //ATUALIZA A FORMA DE PAGAMENTO PARA PDV ("AUXILIAR EMPRESARIAL")
        {
            // Any AccountFundingSource other than exactly "Credit" is stored as debit, and a null
            // InstallmentQuantity becomes "1" and then 1 installment.
            _faturamentoRepositorio.AtualizarPagamentoCartaoPdv(new PagamentoCartaoNotaFiscal()
            {
                Bandeira = webHookResponse.Data.Metadata.SchemeName,
                TipoCartao = webHookResponse.Data.Metadata.AccountFundingSource == "Credit" ? TipoCartao.Credito : TipoCartao.Debito,
                Nsu = webHookResponse.Data.Metadata.AuthorizationCode,
                NumeroParcelas = Convert.ToInt32(webHookResponse.Data.Metadata.InstallmentQuantity ?? "1"),
                CodigoIdPagamentoStone = codigoIdPagamentoStone
            });
        }

        private void AtualizarPagamentoCartao(IntegracaoWebHookStone.Entidades.WebHookResponse webHookResponse, string codigoIdPagamentoStone)
        {
            // Unlike the PDV variant, this also copies the authorization code into NsuHost and
            // uses the non-PDV repository update.
            _faturamentoRepositorio.AtualizarPagamentoCartao(new PagamentoCartaoNotaFiscal()
            {
                Bandeira = webHookResponse.Data.Metadata.SchemeName,
                TipoCartao = webHookResponse.Data.Metadata.AccountFundingSource == "Credit" ? TipoCartao.Credito : TipoCartao.Debito,
                Nsu = webHookResponse.Data.Metadata.AuthorizationCode,
                NsuHost = webHookResponse.Data.Metadata.AuthorizationCode,
                NumeroParcelas = Convert.ToInt32(webHookResponse.Data.Metadata.InstallmentQuantity ?? "1"),
                CodigoIdPagamentoStone = codigoIdPagamentoStone
            });
        }
    }
}
