/*
 * Recalculates sale prices and discounts for order items using the payment method's sale index,
 * and answers related invoicing queries: the import observation text for transfer notes, grouped
 * invoice items, and the serial-number check for weapon purchases. The unit price comes from an
 * active promotional price when one is above zero, otherwise from the material's base price. That
 * price is then passed through the index rules before each item is saved. All repositories are
 * built over the same IRepositorioBase passed to the constructor.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Empresa.Enum;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.NotaCompra;
using Mivorio.Empresarial.Entities.Faturamento.Outras_Notas;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Repositorio.Empresa;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Faturamentos.NotaCompra;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Repositorio.Materiais;
using System;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Negocios.Faturamento
{
    public class ItemLancamentoServico
    {
        private readonly FinanceiroRepositorio _repositorioFinanceiro;
        private readonly FaturamentoRepositorio _repositorioFaturamento;
        private readonly MaterialRepositorio _repositorioMaterial;
        private readonly EmpresaRepositorio _repositorioEmpresa;
        private readonly NotaCompraRepositorio _entradaRepositorio;

        public ItemLancamentoServico(IRepositorioBase repositorioBase)
        {
            _repositorioFinanceiro = new FinanceiroRepositorio(repositorioBase);
            _repositorioFaturamento = new FaturamentoRepositorio(repositorioBase);
            _repositorioMaterial = new MaterialRepositorio(repositorioBase);
            _repositorioEmpresa = new EmpresaRepositorio(repositorioBase);
            _entradaRepositorio = new NotaCompraRepositorio(repositorioBase);
        }

        private decimal CalcularValorVenda(decimal valorVenda, FormaPagamento formaPagamento)
        {
            return valorVenda + (valorVenda * (formaPagamento.PercentualIndiceVenda / 100));
        }

        /// <summary>
        /// Indexes above zero only raise the price, and the discount fields are left unset on the
        /// returned object. Otherwise the index becomes an extra discount: with an index of -5,
        /// price 100, discount 2 and percentage 1, the discount is (100 × -0.05) × -1 + 2 = 7 and
        /// the percentage is 5 + 1 = 6.
        /// </summary>
        private RetornoValoresIndice CalcularIndiceDesconto(decimal valorVenda, decimal valorDesconto, decimal porcentagemDesconto, FormaPagamento formaPagamento)
        {
            var retorno = new RetornoValoresIndice();

            if (formaPagamento.PercentualIndiceVenda > 0)
            {
                retorno.ValorVenda = CalcularValorVenda(valorVenda, formaPagamento);

                return retorno;
            }

            var valorDescontoIndice = (valorVenda * (formaPagamento.PercentualIndiceVenda / 100)) * -1;
            retorno.ValorDesconto = valorDescontoIndice + valorDesconto;

            var percentualDesconto = (formaPagamento.PercentualIndiceVenda * -1) + porcentagemDesconto;
            retorno.PercentualDesconto = percentualDesconto;

            return retorno;
        }

        private decimal RetornaValorPromocional(long codigoMaterial, DateTime data, int codigoFormaPagamento)
        {
            return _repositorioMaterial.ObterValorMaterialPromocionalAtivoFormaPagamento(codigoMaterial, data, codigoFormaPagamento);
        }

        /// <summary>
        /// Carteira "2" selects ValorVendaDois; any other value, including null, uses ValorVenda.
        /// </summary>
        private decimal RetornoValorMaterial(long codigoMaterial, String codigoCarteira)
        {
            var materialMestre = _repositorioMaterial.BuscarMaterial(codigoMaterial);
            return codigoCarteira == "2" ? materialMestre.ValorVendaDois : materialMestre.ValorVenda;
        }

        /// <summary>
        /// A promotional value of zero or less means there is no usable promotion, so the
        /// material's base price is used instead.
        /// </summary>
        private decimal RetornoValorUnitario(long codigoMaterial, String codigoCarteira, DateTime data, int codigoFormaPagamento)
        {
            var valor = RetornaValorPromocional(codigoMaterial, data, codigoFormaPagamento);
            return valor > 0 ? valor : RetornoValorMaterial(codigoMaterial, codigoCarteira);
        }

        /// <summary>
        /// A zero index returns the inputs unchanged. Multiplicativo raises the price and keeps the
        /// discounts; any other method applies a negative index through the discount fields and a
        /// positive one to the price, keeping the discounts.
        /// </summary>
        public RetornoValoresIndice CalcularIndiceValor(decimal valorVenda, decimal valorDesconto, decimal porcentagemDesconto, int codigoFormaPagamento)
        {
            var formaPagamento = _repositorioFinanceiro.ObterFormaPagamento(codigoFormaPagamento);
            if (formaPagamento.PercentualIndiceVenda != 0)
            {
                var retornoIndice = new RetornoValoresIndice();

                // This method applies the index straight to the price whatever its sign, so -5% on
                // 100 gives 95 and the discounts are kept.
                if (formaPagamento.MetodoIndiceVenda == Entities.Financeiro.Enumeradores.MetodoIndiceVenda.CalcularValorUnitario)
                {
                    retornoIndice.ValorVenda = CalcularValorVenda(valorVenda, formaPagamento);
                    retornoIndice.ValorDesconto = valorDesconto;

                    retornoIndice.PercentualDesconto = porcentagemDesconto;
                }
                else
                {
                    // CalcularIndiceDesconto fills only the fields for its own sign, so the branch
                    // below restores the fields it left out.
                    retornoIndice = CalcularIndiceDesconto(valorVenda, valorDesconto, porcentagemDesconto, formaPagamento);
                    if (formaPagamento.PercentualIndiceVenda > 0)
                    {
                        retornoIndice.ValorDesconto = valorDesconto;
                        retornoIndice.PercentualDesconto = porcentagemDesconto;
                    }
                    else
                    {
                        // For a negative index the sale price stays as given, since the index is
                        // carried by the discount fields.
                        retornoIndice.ValorVenda = valorVenda;
                    }
                }

                return retornoIndice;
            }
            else
            {
                return new RetornoValoresIndice
                {
                    ValorVenda = valorVenda,
                    ValorDesconto = valorDesconto,
                    PercentualDesconto = porcentagemDesconto
                };
            }
        }

        /// <summary>
        /// Items are read through BuscarTabelaPrecoItens using the order code as text, and each one
        /// is repriced and saved on its own.
        /// </summary>
        public void CalcularIndicePedido(int codigoPedido, string carteira, int codigoFormaPagamento)
        {
            var itensPedido = _repositorioFaturamento.BuscarTabelaPrecoItens(codigoPedido.ToString()).ToList();
            foreach (var itemPedido in itensPedido)
            {
                // Prices are taken as of the current time, so an active promotion can change the
                // result from one run to the next.
                var retornoValores = CalcularIndiceValor(RetornoValorUnitario(itemPedido.CodigoMaterial, carteira, DateTime.Now, codigoFormaPagamento), itemPedido.ValorDesconto, itemPedido.PercentualDesconto, codigoFormaPagamento);

                itemPedido.ValorUnitario = retornoValores.ValorVenda;
                itemPedido.ValorDesconto = retornoValores.ValorDesconto;
                itemPedido.PercentualDesconto = retornoValores.PercentualDesconto;
                // The total is the quantity times the indexed unit price, less the absolute
                // discount; for quantity 3, unit 110 and discount 7 it is 323.
                itemPedido.ValorTotal = (itemPedido.Quantidade * itemPedido.ValorUnitario) - itemPedido.ValorDesconto;
                _repositorioFaturamento.AtualizarItemPedido(itemPedido);
            }
        }

        public String RetornarObservacaoLojaFrancaOutrasNotas(Int32 codigoFilial, Int32 codigoEmpresa, Int32 codigoMaterial, Int32 codigoLote, Int32 codigoLancamento)
        {
            var empresa = _repositorioEmpresa.ObterEmpresa(codigoEmpresa);
            var apresentarObservacao = _repositorioFaturamento.RetornarDocumentoTransferencia(codigoLancamento);

            // Text is built only when the company's branch is AutoPecasAcessorios and the launch
            // is flagged as a transfer document; in every other case an empty string comes back.
            if (empresa.RamoAtividade != RamoAtividade.AutoPecasAcessorios || !apresentarObservacao)
            {
                return "";
            }

            DadosDiNotasEmitidas dadosDi = _repositorioFaturamento.RetornarInformacoesObservacaoItemOutrasNotas(codigoFilial, codigoEmpresa, codigoMaterial, codigoLote);
            Int32 quantidade = _repositorioFaturamento.BuscarQuantidadeLote(codigoFilial, codigoEmpresa, codigoMaterial, codigoLote);
            // This is the quantity of the material on this note, which is subtracted from the lot
            // quantity to give the remaining balance.
            Int32 quantidadeItemNota = _repositorioFaturamento.BuscarQuantidadeItensOutrasNotas(codigoLancamento,codigoMaterial);

            if (dadosDi == null)
                return String.Empty;

            StringBuilder observacao = new StringBuilder();
            observacao.AppendLine("DI: " + dadosDi.DocumentoDI);
            observacao.AppendLine(String.Format("Data DI: {0:dd/MM/yyyy}", dadosDi.DataRegistroDI));
            observacao.AppendLine(String.Format("Adição: {0}", dadosDi.Adicao));
            observacao.AppendLine(String.Format("Lote: {0}", codigoLote));
            observacao.AppendLine(String.Format("Data Suspensão: {0:dd/MM/yyyy}", dadosDi.DataVencimento));
            // Append is used here instead of AppendLine, so the text has no trailing line break;
            // with a lot of 50 and 12 on the note, the balance is 38.
            observacao.Append(String.Format("Saldo Restante: {0}", (quantidade - quantidadeItemNota)));

            return observacao.ToString();
        }

        public DadosItensFaturamentoAgrupado ObterItemFaturamentoAgrupado(Int32 codigoLancamento, Boolean gerarOutrasNotas)
        {
            // When the flag is set, grouped items come from the issued other-notes source;
            // otherwise they come from regular invoicing.
            if (gerarOutrasNotas)
                return _repositorioFaturamento.ObterItensNotasEmitidasAgrupado(codigoLancamento);

            return _repositorioFaturamento.ObterItensFaturamentoAgrupado(codigoLancamento);
        }

        public Boolean ValidaProdutoArmamentoNumeroSerie(Int32 codigoLancamento)
        {
            // The filter runs lazily, so each purchase item triggers one material lookup during
            // the loop, and only items whose material is controlled as Arma are checked.
            var itensNotaCompra = _repositorioFaturamento.ObterComprasItens(codigoLancamento).Where(x => _repositorioMaterial.BuscarMaterial(x.CodigoMaterial).ControleArmamento == TipoControleArmamento.Arma);

            foreach (NotaCompraItem itemNotaCompra in itensNotaCompra)
            {
                var produtoArmamento = _entradaRepositorio.ObterNotaFiscalEntradaItensNumeroSerie(itemNotaCompra.CodigoLancamento, Convert.ToInt32(itemNotaCompra.CodigoMaterial), itemNotaCompra.CodigoItem);

                // A weapon item fails if it has no serial-number records or if any record has an
                // empty description; the first failure returns false at once. With no weapon items
                // at all, the method returns true.
                if (produtoArmamento == null || produtoArmamento.ToList().Count == 0 || produtoArmamento.Any(x => String.IsNullOrEmpty(x.DescricaoNumeroSerie)))
                    return false;
            }

            return true;
        }
    }
}
