/*
 * Validates the payment method chosen for a billing entry against branch, entity and per-item
 * authorizations and a minimum sale value for discounts, then fills in the suggested discount, the
 * discount flags and the parcel recalculation flag on the result object. The constructor loads the
 * allowed and authorized lists once for one entry, and every later check reads those lists instead
 * of querying again. A failed check throws ValidarFormaPagamentoExcecao rather than returning
 * false. ValidarFormaPagamentoLancamento runs the full chain in a fixed order, while
 * ValidarFormaPagamento runs only the three list checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Parametros;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Repositorio.Padroes;
using Mivorio.Empresarial.Repositorio.Usuarios;

namespace Mivorio.Empresarial.Negocios.Faturamento {
    public class LancamentoFormaPagamentoValidacoesServico {
        private readonly FinanceiroRepositorio _repositorioFinanceiro;
        private readonly UsuarioRepositorio _repositorioUsuario;
        private readonly FaturamentoRepositorio _repositorioFaturamento;
        private readonly List<FormaPagamento> _formasPagamentoPermitidasFilial;
        private readonly List<FormaPagamento> _formasPagamentoAutorizadasEntidade;
        private readonly List<DadosProdutosFormaPagamentoAutorizada> _formasPagamentoAutorizadasItens;
        
        /// <summary>
        /// Origins Apontamento and AprovacaoApontamento skip loading item authorizations, which
        /// leaves _formasPagamentoAutorizadasItens null; ValidarFormasPagamentoAutorizadasItens
        /// then has nothing to check. The branch list also depends on the system default flag
        /// ValidarClientesFilial.
        /// </summary>
        public LancamentoFormaPagamentoValidacoesServico(IRepositorioBase repositorioBase, OrigemPagamento origem, ILancamento lancamento) {
            _repositorioFinanceiro = new FinanceiroRepositorio(repositorioBase);
            _repositorioUsuario = new UsuarioRepositorio(repositorioBase);
            _repositorioFaturamento = new FaturamentoRepositorio(repositorioBase);
            var padrao = new PadroesRepositorio(repositorioBase).ObterConfiguracoesPadraoSistema();
            
            _formasPagamentoPermitidasFilial = _repositorioFinanceiro.ObterFormasPagamentoFilialPermitidas(lancamento.CodigoFilial, padrao.ValidarClientesFilial);
            _formasPagamentoAutorizadasEntidade = _repositorioFinanceiro.ObterFormaPagamentoAutorizadaEntidade(lancamento.CodigoEntidade);
            switch (origem) {
                case OrigemPagamento.Apontamento:
                case OrigemPagamento.AprovacaoApontamento:
                    break;
                default:
                    _formasPagamentoAutorizadasItens = _repositorioFaturamento.ObterProdutosFormaPagamentoAutorizada(origem, lancamento.Codigo);
                    break;
            }
        }

        /// <summary>
        /// Adds services to materials only for entries that implement ILancamentoCompleto. For
        /// example, 100 in materials plus 50 in services gives 150, while a plain entry gives just
        /// 100.
        /// </summary>
        private decimal CalcularValorAtualLancamento(RetornoValidacaoFormaPagamento validarFormaPagamento) {
            decimal valorMateriais = validarFormaPagamento.Lancamento.ValorMateriais;
            
            if (validarFormaPagamento.Lancamento is ILancamentoCompleto) {
                valorMateriais += (validarFormaPagamento.Lancamento as ILancamentoCompleto).ValorServicos;
            }
            return valorMateriais;
        }

        public RetornoValidacaoFormaPagamento ValidarFormaPagamentoLancamento(RetornoValidacaoFormaPagamento validarFormaPagamento) {
            // The chain stops with an exception before any list check if the code finds no payment
            // method or finds one not flagged SomenteVenda.
            validarFormaPagamento.FormaPagamento = _repositorioFaturamento.ObterFormaPagamento(validarFormaPagamento.Lancamento.CodigoFormaPagamento);
            
            if (validarFormaPagamento.FormaPagamento == null) {
                throw new ValidarFormaPagamentoExcecao("Forma de pagamento não encontrada!");
            }
            
            if (!validarFormaPagamento.FormaPagamento.SomenteVenda) {
                throw new ValidarFormaPagamentoExcecao("Não existe forma de pagamento com o código informado");
            }
            
            ValidarFiliaisFormaPagamento(validarFormaPagamento.FormaPagamento.Codigo);
            ValidarFormaPagamentoAutorizada(validarFormaPagamento.FormaPagamento.Codigo);
            // The minimum-value check runs before the suggested discount replaces ValorDesconto,
            // so it tests the discount the entry arrived with.
            ValidarValorMinimo(validarFormaPagamento);
            validarFormaPagamento.Lancamento.ValorDesconto = ValidarDescontoSugerido(validarFormaPagamento);
            validarFormaPagamento.UtilizaDescontoFormaPagamento = VerificarDescontoFormaPagamento(validarFormaPagamento.FormaPagamento.Codigo);
            ValidarFormasPagamentoAutorizadasItens(validarFormaPagamento.FormaPagamento.Codigo);
            // Item discounts are enabled only when the repository's discount indicator is greater
            // than 1 and the logged-in user has PermitirDescontoItem. When the indicator is 1 or
            // less, short-circuiting skips the user lookup.
            validarFormaPagamento.HabilitarDescontoItem = validarFormaPagamento.UtilizaDescontoFormaPagamento > 1 && _repositorioUsuario.ObterUsuario(validarFormaPagamento.CodigoUsuarioLogado).PermitirDescontoItem;
            validarFormaPagamento.RecalcularParcelas = ValidarConfiguracaoFinanceiroRecalcularParcelas(validarFormaPagamento.FormaPagamento.Codigo, validarFormaPagamento.Lancamento.CodigoEmpresa, validarFormaPagamento.Lancamento.CodigoFilial);
            return validarFormaPagamento;
        }

        public bool ValidarFormaPagamento(int codigoFormaPagamento) {
            return ValidarFiliaisFormaPagamento(codigoFormaPagamento)
                && ValidarFormaPagamentoAutorizada(codigoFormaPagamento)
                && ValidarFormasPagamentoAutorizadasItens(codigoFormaPagamento);
        }

        public bool ValidarFiliaisFormaPagamento(int codigoFormaPagamento) {
            // An empty list means the branch has no restriction and any code passes; otherwise the
            // code must appear in the list.
            if (_formasPagamentoPermitidasFilial.Count > 0 && !_formasPagamentoPermitidasFilial.Any(x => x.Codigo == codigoFormaPagamento)) {
                throw new ValidarFormaPagamentoExcecao("Não existe forma de pagamento com o código informado");
            }
            return true;
        }

        public bool ValidarFormaPagamentoAutorizada(int codigoFormaPagamento) {
            // This follows the branch rule: an entity with no authorized methods accepts every
            // code.
            if (_formasPagamentoAutorizadasEntidade.Count > 0 && !_formasPagamentoAutorizadasEntidade.Any(x => x.Codigo == codigoFormaPagamento)) {
                throw new ValidarFormaPagamentoExcecao("Forma de Pagamento não Autorizada para a Entidade Atual!");
            }
            return true;
        }

        public bool ValidarValorMinimo(RetornoValidacaoFormaPagamento validarFormaPagamento) {
            // The check applies only when a discount exists and the entry total is positive. For
            // example, a total of 150, a discount of 30 and a minimum of 150 give 120, which is
            // below 150, so it throws. The message shows both values formatted with N.
            if (validarFormaPagamento.Lancamento.ValorDesconto > decimal.Zero && CalcularValorAtualLancamento(validarFormaPagamento) > decimal.Zero) {
                if ((CalcularValorAtualLancamento(validarFormaPagamento) - validarFormaPagamento.Lancamento.ValorDesconto) < validarFormaPagamento.FormaPagamento.ValorMinimoVendaPermiteDesconto) {
                    throw new ValidarFormaPagamentoExcecao($"Desconto não permitido, valor de venda inferior ao mínimo permitido. Total Produtos/Serviços: {string.Format("{0:N}", CalcularValorAtualLancamento(validarFormaPagamento) - validarFormaPagamento.Lancamento.ValorDesconto)}. Mínimo permitido: {string.Format("{0:N}", validarFormaPagamento.FormaPagamento.ValorMinimoVendaPermiteDesconto)}");
                }
            }
            return true;
        }

        public decimal ValidarDescontoSugerido(RetornoValidacaoFormaPagamento validarFormaPagamento) {
            // A positive suggested percentage replaces any existing discount with that share of
            // Valor; for example, 5 percent of 200 gives 10. Otherwise the current ValorDesconto
            // is returned unchanged.
            if (validarFormaPagamento.FormaPagamento.PercentualDescontoSugerido > decimal.Zero)
                return validarFormaPagamento.Lancamento.Valor * (validarFormaPagamento.FormaPagamento.PercentualDescontoSugerido / 100M);
            return validarFormaPagamento.Lancamento.ValorDesconto;
        }
        public int VerificarDescontoFormaPagamento(int codigoFormaPagamento) {
            return _repositorioFinanceiro.ObterFormaPagamentoPossuiDesconto(codigoFormaPagamento);
        }

        public bool ValidarFormasPagamentoAutorizadasItens(int codigoFormaPagamento) {
            var produtosNaoAutorizados = new StringBuilder();
            // Builds distinct (material code, description) pairs from the loaded rows and keeps
            // each material that has no row pairing it with this payment code. For example, rows
            // (10, form 3), (10, form 5) and (20, form 5) checked against form 3 list only
            // material 20. A null list yields no pairs, so the check passes.
            foreach (var x in _formasPagamentoAutorizadasItens?.Select(x => new Tuple<int, string>(x.CodigoMaterial, x.DescricaoMaterial)).Distinct().Where(x => !(_formasPagamentoAutorizadasItens.FindAll(y => y.CodigoFormaPagamento == codigoFormaPagamento && y.CodigoMaterial == x.Item1).Any())) ?? Enumerable.Empty<Tuple<int, string>>()) {
                produtosNaoAutorizados.AppendLine("");
                produtosNaoAutorizados.AppendLine($"Produto:{x.Item1} - {x.Item2}");
            }
            if (produtosNaoAutorizados.Length > 0) {
                throw new ValidarFormaPagamentoExcecao($"Forma de pagamento não autorizada para materiais na lista:{produtosNaoAutorizados.ToString()}");
            }
            return true;
        }

        public bool ValidarConfiguracaoFinanceiroRecalcularParcelas(int codigoFormaPagamento, int codigoEmpresa, int codigoFilial) {
            bool verificarParcelas = _repositorioFaturamento.ObterFormaPagamento(codigoFormaPagamento).VerificarParcelas;
            int codigoMetodoRecalcularParcelas = _repositorioFinanceiro.ObterConfiguracao(codigoEmpresa, codigoFilial).CodigoMetodoRecalculoParcelas;
            // Method code 1 always recalculates. Method code 2 recalculates only when the payment
            // method has VerificarParcelas set, and any other code never does.
            return
                ((codigoMetodoRecalcularParcelas == 1) || ((codigoMetodoRecalcularParcelas == 2) && (verificarParcelas)));
        }
    }
}
