/*
 * Sends one product's per-branch stock point to PluggTo: its price, available quantity and current
 * promotional price for the configured branch. IntegrarProdutoPlace builds the StockPoint through
 * GerarStockPoint, which parses the product's External value as the local material code and runs
 * three database lookups through the Buscar helpers. It then posts the stock point with the
 * product SKU and branch code. A failure response is logged unless its first notification reports
 * no changes, and exceptions go to the error table and the log file. The configuration and API
 * client are injected and kept for the lifetime of the instance.
 */
using IntegradorPluggTo.Contracts.NotificatrionHandle;
using Mivorio.Empresarial.BD.Tabelas.Logs;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile.Enumeradores;
using System.Linq;
using System;
using IntegradorPluggTo.Entities.Product;
using IntegradorPluggTo.Entities.Place;
using System.Collections.Generic;
using Newtonsoft.Json;
using IntegradorPluggTo;

namespace Mivorio.Empresarial.Negocios.Integracoes.Pluggto.Integracoes
{
    public class IntegracaoProdutoPlaceService
    {
        private readonly Mivorio.Empresarial.BD.Tabelas.Pluggto.DadosConfiguracoesPluggto _configuracao;
        private readonly IntegradorPluggTo.IntegrationPluggTo _requisicaoApi;
        public IntegracaoProdutoPlaceService(Mivorio.Empresarial.BD.Tabelas.Pluggto.DadosConfiguracoesPluggto configuracoes, IntegrationPluggTo integrationPluggTo)
        {
            _configuracao = configuracoes;
            _requisicaoApi = integrationPluggTo;
        }

        public void IntegrarProdutoPlace(ProductResponse productResponse)
        {
            try
            {
                _configuracao.GerarArquivoLog("- Integrando controle por filial...");
                INotificationHandle stockIntegratorResponse = _requisicaoApi.StockIntegrator(GerarStockPoint(productResponse.Product), productResponse.Product.Sku, _configuracao.CodigoFilial.ToString());

                // Only failures that carry no value are logged. A first notification containing
                // "Changes not found in the document" is treated as a non-error.
                if (stockIntegratorResponse.ExistingFailure && stockIntegratorResponse.ExistingValue == false && !stockIntegratorResponse.Notifications.First().Value.Contains("Changes not found in the document"))
                {
                    _configuracao.GerarArquivoLog(string.Format("- Ocorreu algum erro ao enviar controle por filial: {0} |  | {1}", stockIntegratorResponse.Notifications, stockIntegratorResponse.Value));
                }
            }
            catch (System.Exception ex)
            {
                _configuracao.InserirLogErro(ex.Message, TipoServicoIntegracao.PluggToProduto);
                _configuracao.GerarArquivoLog("Erro em integrar controle por filial, mensagem de erro: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the sale price of the first material row with this code, or 0 when no row
        /// matches.
        /// </summary>
        private double BuscarValidarPreco(int codigoProduto)
        {
            Material materialPreco = BuscarMaterial(codigoProduto).FirstOrDefault();

            return Convert.ToDouble(materialPreco?.ValorVenda ?? 0);
        }
        /// <summary>
        /// Returns the available stock of the first row for this branch and company, or 0 when
        /// there is none. Convert.ToInt32 on a decimal rounds to the nearest even number, so 2.5
        /// becomes 2 and 3.7 becomes 4.
        /// </summary>
        private int BuscarValidarEstoque(int codigoProduto)
        {
            Mivorio.Empresarial.BD.Tabelas.Estoque.MaterialEstoque materialEstoque = BuscarEstoque(codigoProduto).FirstOrDefault();

            return Convert.ToInt32(materialEstoque?.NumeroEstoqueDisponivel ?? decimal.Zero);
        }
        /// <summary>
        /// Scans promotions in query order and returns the price of the first whose start and end
        /// dates both bracket the current time, with both bounds inclusive. For example, a
        /// promotion that ended yesterday is skipped. Returns 0 when none is active.
        /// </summary>
        private double BuscarValidarPromocao(int codigoProduto)
        {
            List<MaterialPromocao> materialPromocaoList = BuscarPromocao(codigoProduto).ToList();

            if (materialPromocaoList != null && materialPromocaoList.Count > 0)
            {
                foreach (MaterialPromocao materialPromocao in materialPromocaoList)
                {
                    if (materialPromocao.DataInicio <= DateTime.Now && materialPromocao.DataFim >= DateTime.Now)
                    {
                        return Convert.ToDouble(materialPromocao.ValorPromocional);
                    }
                }
            }

            return 0;
        }
        /// <summary>
        /// Material is filtered by code only, while stock and promotions below are also restricted
        /// to the configured branch and company.
        /// </summary>
        private IQueryable<Material> BuscarMaterial(int codigoProduto)
        {
            return _configuracao.Contexto.BuscarTodosRegistros<Material>(x => x.Codigo == codigoProduto);
        }
        private IQueryable<Mivorio.Empresarial.BD.Tabelas.Estoque.MaterialEstoque> BuscarEstoque(int codigoProduto)
        {
            return _configuracao.Contexto.BuscarTodosRegistros<Mivorio.Empresarial.BD.Tabelas.Estoque.MaterialEstoque>(x => x.CodigoMaterial == codigoProduto && x.CodigoFilial == _configuracao.CodigoFilial && x.CodigoEmpresa == _configuracao.CodigoEmpresa);
        }

        private IQueryable<Mivorio.Empresarial.BD.Tabelas.Estoque.MaterialPromocao> BuscarPromocao(int codigoProduto)
        {
            return _configuracao.Contexto.BuscarTodosRegistros<Mivorio.Empresarial.BD.Tabelas.Estoque.MaterialPromocao>(x => x.CodigoMaterial == codigoProduto && x.CodigoFilial == _configuracao.CodigoFilial && x.CodigoEmpresa == _configuracao.CodigoEmpresa);
        }
        /// <summary>
        /// External must parse as an integer, or Convert.ToInt32 throws and IntegrarProdutoPlace
        /// catches the exception. It is converted separately for each of the three lookups.
        /// HandlingTime is always sent as 0.
        /// </summary>
        private StockPoint GerarStockPoint(ReturnProduct produto)
        {
            return new StockPoint
            {
                BranchCode = _configuracao.CodigoFilial.ToString(),
                HandlingTime = 0,
                Price = BuscarValidarPreco(Convert.ToInt32(produto.External)),
                Quantity = BuscarValidarEstoque(Convert.ToInt32(produto.External)),
                Sku = produto.Sku,
                SpecialPrice = BuscarValidarPromocao(Convert.ToInt32(produto.External))
            };
        }
    }
}
