/*
 * Reports invoiced orders back to PluggTo. AtualizarPedido stores the configuration and an API
 * client in static fields, then loads the invoiced orders. For each order it builds an Invoice
 * from the linked nota fiscal or other note and the shipping record, and sends it with
 * UpdateOrderInvoice. On success it pushes the cancelled status when needed, integrates the
 * invoice XML and stamps DataBaixa. The Retornar helpers fill single invoice fields and check the
 * nota fiscal before the other notes. All helpers read the static fields, so they work only after
 * DefinirPropriedades has run.
 */
using IntegradorPluggTo;
using IntegradorPluggTo.Entities.Order;
using IntegradorPluggTo.Enums;
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile.Enumeradores;
using Mivorio.Empresarial.BD.Tabelas.Pluggto;
using Mivorio.Empresarial.Negocios.Integracoes.Pluggto.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Integracoes.Pluggto.Integracoes
{
    public partial class AtualizacaoPedidoServico
    {
        /// <summary>
        /// Replaced at the start of each AtualizarPedido call and read by every helper below.
        /// </summary>
        private static DadosConfiguracoesPluggto _configuracao;
        private static IntegrationPluggTo _requisicaoApi;

        public static void AtualizarPedido(DadosConfiguracoesPluggto configuracao)
        {
            try
            {
                DefinirPropriedades(configuracao);

                _configuracao.GerarArquivoLog("Buscando pedidos com faturamento...");

                // ToList materializes the orders once, so the logged count matches the loop.
                var listaPedidoBaixado = BuscarListaPedidoFaturado().ToList();

                _configuracao.GerarArquivoLog($"({listaPedidoBaixado.Count}) Pedidos encontrados...");
                var contadorAux = 1;

                foreach (var item in listaPedidoBaixado)
                {
                    _configuracao.GerarArquivoLog($"({contadorAux}) Enviado informações de rastreio e faturamento, pedido código: {item.CodigoPedidoEmpresarial}...");

                    try
                    {
                        // The order is addressed by its PluggTo code; the invoice carries the
                        // status and one shipment built from the local order.
                        var resultado = _requisicaoApi.UpdateOrderInvoice(GerarInvoice(item), item.CodigoPedidoPluggTo);

                        // Only a reply with no failure and a value counts as success; otherwise
                        // nothing more happens for this order and DataBaixa stays unchanged.
                        if (resultado.ExistingFailure == false && resultado.ExistingValue)
                        {
                            // An order counts as cancelled when the first linked other note or the
                            // first nota fiscal has status Cancelado; only then is the status
                            // integration called, before the XML step.
                            if ((item.AssociationOutrasNotas.Count > 0 && item.AssociationOutrasNotas.First().Status == Utilitarios.Enums.Faturamento.EStatusLancamento.Cancelado)
                                || (item.AssociationNotaFiscal.Count > 0 && item.AssociationNotaFiscal.First().Status == Utilitarios.Enums.Faturamento.EStatusLancamento.Cancelado))
                            {
                                IntegracaoPedidoStatusService.IntegrarProdutoStatus(_configuracao, item.CodigoPedidoPluggTo);
                            }

                            IntegracaoPedidoXmlServico.IntegrarXmlFaturamento(_configuracao, item);
                            // Stamping runs last, so an exception from the status or XML step
                            // leaves the order unstamped.
                            AtualizarLogPedido(item);
                        }
                    }
                    catch (ExceptionBaixaPedido ex)
                    {
                        // Only ExceptionBaixaPedido is caught per order: it is logged and the loop
                        // moves on. Any other exception leaves the loop for the outer handler, so
                        // the remaining orders are skipped in that run.
                        _configuracao.InserirLogErro("AtualizarPedido I: " + ex.Message, TipoServicoIntegracao.PedidoMercosCadastrado);
                        _configuracao.GerarArquivoLog("Erro na atualização, mensagem de erro: " + ex.Message);
                    }

                    // Counts every attempted order, including failed ones, so log numbering
                    // follows list position.
                    contadorAux++;
                }
            }
            catch (Exception ex)
            {
                _configuracao.InserirLogErro("AtualizarPedido II: " + ex.Message, TipoServicoIntegracao.PedidoMercosCadastrado);
            }
        }

        private static void DefinirPropriedades(DadosConfiguracoesPluggto configuracao)
        {
            _configuracao = configuracao;
            _requisicaoApi = new IntegrationPluggTo(configuracao);
        }

        /// <summary>
        /// Prefers the nota fiscal's ChaveEletronica, then the other note's NumeroChaveNfe; an
        /// order with neither sends an empty key.
        /// </summary>
        private static string RetornarChaveNota(PedidoBaixadoMercos pedidoBaixado)
        {            
            if (pedidoBaixado.AssociationNotaFiscal.Count > 0)
                return pedidoBaixado.AssociationNotaFiscal.FirstOrDefault().ChaveEletronica;   
            else if (pedidoBaixado.AssociationOutrasNotas.Count > 0)
                return pedidoBaixado.AssociationOutrasNotas.FirstOrDefault().NumeroChaveNfe;
            
            return string.Empty;
        }

        private static string RetornarDocumentoNota(PedidoBaixadoMercos pedidoBaixado)
        {
            if (pedidoBaixado.AssociationNotaFiscal.Count > 0)
                return pedidoBaixado.AssociationNotaFiscal.FirstOrDefault().NumeroDocumento;
            else if (pedidoBaixado.AssociationOutrasNotas.Count > 0)
                return pedidoBaixado.AssociationOutrasNotas.FirstOrDefault().NumeroDocumento;

            return string.Empty;
        }

        private static string RetornarSerieNota(PedidoBaixadoMercos pedidoBaixado)
        {
            if (pedidoBaixado.AssociationNotaFiscal.Count > 0)
                return pedidoBaixado.AssociationNotaFiscal.FirstOrDefault().CodigoSerie.ToString();
            else if (pedidoBaixado.AssociationOutrasNotas.Count > 0)
                return pedidoBaixado.AssociationOutrasNotas.FirstOrDefault().CodigoSerie.ToString();

            return string.Empty;
        }

        private static DateTime RetornarDataCriacaoNota(PedidoBaixadoMercos pedidoBaixado)
        {
            if (pedidoBaixado.AssociationNotaFiscal.Count > 0)
                return pedidoBaixado.AssociationNotaFiscal.FirstOrDefault().DataCadastro;
            else if (pedidoBaixado.AssociationOutrasNotas.Count > 0)
                return pedidoBaixado.AssociationOutrasNotas.FirstOrDefault().DataCadastro;

            // Without any note, the date falls back to the time the invoice is built.
            return DateTime.Now;
        }

        private static string RetornarListaCfopNota(PedidoBaixadoMercos pedidoBaixado)
        {
            var listaCfop = new List<string>();

            if (pedidoBaixado.AssociationNotaFiscal.Count > 0)
            {
                // Reloads the first linked nota fiscal by Codigo with its items fetched through
                // LoadWith, then collects every item's CFOP description.
                var notaFiscal = BuscarListaNotaFiscal(x => x.Codigo == pedidoBaixado.AssociationNotaFiscal.First().Codigo).FirstOrDefault();

                notaFiscal.NotasFiscaisItens.ForEach(x =>
                {
                    listaCfop.Add(x.DescricaoCfop);
                });
            }
            else if (pedidoBaixado.AssociationOutrasNotas.Count > 0)
            {
                var outraNota = BuscarListaOutraNota(x => x.Codigo == pedidoBaixado.AssociationOutrasNotas.First().Codigo).FirstOrDefault();

                outraNota.OutrasNotasItens.ForEach(x =>
                {
                    listaCfop.Add(x.DescricaoCfop);
                });
            }

            // Descriptions are joined in item order without removing repeats: items A, B and A
            // give "A, B, A". No items give an empty string, since Aggregate without a seed would
            // throw on an empty list.
            return listaCfop.Count > 0 ? listaCfop.Aggregate((x, y) => x + ", " + y) : string.Empty;
        }

        private static void AtualizarLogPedido(PedidoBaixadoMercos pedidoBaixado)
        {
            _configuracao.GerarArquivoLog("- Enviado informações de rastreio e nota para PluggTo!");

            // DataBaixa records when the order was reported; Atualizar writes the order row back
            // through the shared context.
            pedidoBaixado.DataBaixa = DateTime.Now;

            _configuracao.Contexto.Atualizar(pedidoBaixado);
        }

        private static EStatusOrder ValidarStatusCorretoInvoice(PedidoBaixadoMercos pedidoBaixado)
        {
            // Returns NotaEmitida when the order has no note at all, or when its shipping record
            // names a FormaEnvio; otherwise it returns NotaFaturarComPrecoFinal. Example: one nota
            // fiscal and no shipping record gives NotaFaturarComPrecoFinal; the same order with
            // FormaEnvio set gives NotaEmitida.
            if ((pedidoBaixado.AssociationNotaFiscal.Count <= 0 && pedidoBaixado.AssociationOutrasNotas.Count <= 0)
                || (pedidoBaixado.AssociationPedidoEcommerceEnvio != null && !string.IsNullOrEmpty(pedidoBaixado.AssociationPedidoEcommerceEnvio.FormaEnvio)))
            {
                return EStatusOrder.NotaEmitida;
            }
            return EStatusOrder.NotaFaturarComPrecoFinal;
        }

        private static DateTime? ValidarEstimateDeliveryDate(PedidoBaixadoMercos pedidoBaixado)
        {
            if (pedidoBaixado.AssociationPedidoEcommerceEnvio != null)
            {
                // The estimate counts from the moment the invoice is built, not from the note
                // date: PrazoDias 5 gives now plus five days.
                return DateTime.Now.AddDays(pedidoBaixado.AssociationPedidoEcommerceEnvio.PrazoDias);
            }

            return null;
        }

        private static IQueryable<NotaFiscal> BuscarListaNotaFiscal(System.Linq.Expressions.Expression<Func<NotaFiscal, bool>> predicate)
        {
            return _configuracao.Contexto.BuscarTodosRegistros(predicate).LoadWith(x => x.NotasFiscaisItens);
        }

        private static IQueryable<OutrasNotasEmitidas> BuscarListaOutraNota(System.Linq.Expressions.Expression<Func<OutrasNotasEmitidas, bool>> predicate)
        {
            return _configuracao.Contexto.BuscarTodosRegistros(predicate).LoadWith(x => x.OutrasNotasItens);
        }

        /// <summary>
        /// Each invoice carries exactly one shipment.
        /// </summary>
        private static Invoice GerarInvoice(PedidoBaixadoMercos pedidoBaixado)
        {
            return new Invoice
            {
                Status = ValidarStatusCorretoInvoice(pedidoBaixado),
                Shipments = new List<ShipmentInvoice>() { GerarShipmentInvoice(pedidoBaixado) }
            };
        }

        private static ShipmentInvoice GerarShipmentInvoice(PedidoBaixadoMercos pedidoBaixado)
        {
            // Shipping fields are null when the order has no shipping record, while Id falls back
            // to an empty string; NfeLink is always sent as null.
            return new ShipmentInvoice
            {
                ShippingCompany = pedidoBaixado.AssociationPedidoEcommerceEnvio?.FormaEnvio ?? null,
                ShippingMethod = pedidoBaixado.AssociationPedidoEcommerceEnvio?.DescricaoMetodo ?? null,
                TrackUrl = pedidoBaixado.AssociationPedidoEcommerceEnvio?.DescricaoUrlRastreio ?? null,
                TrackCode = pedidoBaixado.AssociationPedidoEcommerceEnvio?.ObjetoRastreamento ?? null,
                EstimateDeliveryDate = ValidarEstimateDeliveryDate(pedidoBaixado),
                DateShipped = DateTime.Now,
                NfeKey = RetornarChaveNota(pedidoBaixado),
                NfeLink = null,
                NfeNumber = RetornarDocumentoNota(pedidoBaixado),
                NfeSerie = RetornarSerieNota(pedidoBaixado),
                NfeDate = RetornarDataCriacaoNota(pedidoBaixado),
                Cfops = RetornarListaCfopNota(pedidoBaixado),
                Id = pedidoBaixado.AssociationPedidoEcommerceEnvio?.CodigoRastreioIdPluggTo ?? string.Empty
            };
        }
    }
}
