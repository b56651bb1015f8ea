/*
 * Turns the items of a PluggTo order into PedidoItem rows for an existing Pedido. GerarItensPedido
 * stores the order and pedido in fields, deletes the pedido's current items, then matches each
 * order item to a Material through its ecommerce SKU and inserts a built PedidoItem.
 * GerarItemPedido and ValidarUnidade read _pedido and _materialEmpresarial, so they only work
 * after those fields are set for the current item. Items with an unknown SKU or a failing insert
 * are logged and skipped without stopping the loop.
 */
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile.Enumeradores;
using Mivorio.Empresarial.BD.Tabelas.Pluggto;
using System;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Integracoes.Pluggto.Integracoes
{
    public class IntegracaoPedidoItemServico
    {
        private IntegradorPluggTo.Entities.Order.Order _order;
        /// <summary>
        /// Each call to GerarItensPedido overwrites these fields, and _materialEmpresarial changes
        /// on every loop pass.
        /// </summary>
        private Pedido _pedido;
        private readonly DadosConfiguracoesPluggto _configuracao;
        private Material _materialEmpresarial;

        public IntegracaoPedidoItemServico(DadosConfiguracoesPluggto configuracoes) => _configuracao = configuracoes;

        public void GerarItensPedido(IntegradorPluggTo.Entities.Order.Order order, Pedido pedido)
        {
            DefinirConfiguracoes(order, pedido);
            _configuracao.GerarArquivoLog($"({order.Items.Count}) Itens encontrados...");

            // Removing the existing items first means running again for the same pedido replaces
            // its items instead of adding duplicates.
            LimparItensPedido(pedido.Codigo);

            // Only a successful insert advances posicao, so skipped items leave no gap: if the
            // first SKU is unknown and the second matches, the second gets CodigoItem 1.
            int posicao = 1;
            foreach (var item in order.Items)
            {
                try
                {
                    _configuracao.GerarArquivoLog($"- {posicao} Inserindo item...");
                    // If several materials share the SKU, the first row returned is used.
                    _materialEmpresarial = BuscarMaterialPorSku(item.Sku).FirstOrDefault();

                    if (_materialEmpresarial == null)
                    {
                        _configuracao.GerarArquivoLog("Item não encontrado no sistema empresarial, código: " + item.Sku + "...");

                        continue;
                    }

                    _configuracao.Contexto.Inserir(GerarItemPedido(posicao, item, _materialEmpresarial.Codigo));

                    posicao++;
                }
                catch (Exception ex)
                {
                    // The error goes to both the database log and the file log; the next item
                    // reuses the same posicao.
                    _configuracao.InserirLogErro("GerarItensPedido: " + ex.Message, TipoServicoIntegracao.EnvioPluggto);
                    _configuracao.GerarArquivoLog("Erro na baixa de item, mensagem de erro: " + ex.Message);
                }
            }
        }

        private void DefinirConfiguracoes(IntegradorPluggTo.Entities.Order.Order order, Pedido pedido)
        {
            _order = order;
            _pedido = pedido;
            _materialEmpresarial = null;
        }

        /// <summary>
        /// Returns the abbreviation of the unit whose Codigo equals the current material's
        /// CodigoUnidade, or an empty string when none matches.
        /// </summary>
        private string ValidarUnidade() => BuscarListaMaterialUnidade().Where(x => x.Codigo == _materialEmpresarial.CodigoUnidade).FirstOrDefault()?.Abreviatura ?? string.Empty;

        private void LimparItensPedido(int codigoPedido) => BuscarListaItemPedido(codigoPedido).ToList().ForEach(x => _configuracao.Contexto.Deletar(x));

        /// <summary>
        /// Pairs each material with its ecommerce records by CodigoMaterial and keeps those whose
        /// DescricaoSku equals the given SKU exactly.
        /// </summary>
        private IQueryable<Material> BuscarMaterialPorSku(string sku) =>
            from material in _configuracao.Contexto.Materiais.DefaultIfEmpty()
            from ecommerce in _configuracao.Contexto.MateriaisEcommerce.Where(x => x.CodigoMaterial == material.Codigo)
            where ecommerce.DescricaoSku.Equals(sku)
            select material;

        private IQueryable<MaterialUnidade> BuscarListaMaterialUnidade() => _configuracao.Contexto.BuscarTodosRegistros<MaterialUnidade>();

        private IQueryable<PedidoItem> BuscarListaItemPedido(int codigoPedido) => _configuracao.Contexto.BuscarTodosRegistros<PedidoItem>(x => x.CodigoPedido == codigoPedido);

        /// <summary>
        /// The discount percentage is Discount × 100 / Price, so Price 50 and Discount 5 give 10; a
        /// price of zero or less gives 0 rather than dividing. ValorTotal is Quantity × Price
        /// rounded to 7 places, e.g. 3 × 19.9 = 59.7.
        /// </summary>
        private PedidoItem GerarItemPedido(int posicao, IntegradorPluggTo.Entities.Order.Item item, int codigoMaterial)
        {
            return new PedidoItem
            {
                CodigoItem = posicao,
                CodigoMaterial = codigoMaterial,
                DescricaoUnidade = ValidarUnidade(),
                CodigoPedido = _pedido.Codigo,
                CodigoUsuario = _configuracao.CodigoUsuario,
                CodigoUsuarioAtualizou = _configuracao.CodigoUsuario,
                CodigoVendedor = (int)_pedido.CodigoVendedor,
                DataAtualizacao = DateTime.Now,
                DataCadastro = DateTime.Now,
                DescricaoMaterial = _materialEmpresarial.Descricao,

                PercentualDesconto = Convert.ToDecimal(item.Price) > 0 ? (Convert.ToDecimal(item.Discount) * 100) / Convert.ToDecimal(item.Price) : 0,
                ValorDesconto = Convert.ToDecimal(item.Discount),
                ValorDescontoItem = Convert.ToDecimal(item.Discount),
                ValorQuantidade = Convert.ToDecimal(item.Quantity),
                ValorTotal = Math.Round(item.Quantity * Convert.ToDecimal(item.Price), 7),
                ValorTotalLiquido = Math.Round(item.Quantity * Convert.ToDecimal(item.Price), 7),
                ValorUnitario = Convert.ToDecimal(item.Price),
                ValorUnitarioLiquido = Convert.ToDecimal(item.Price)
            };
        }
    }
}
