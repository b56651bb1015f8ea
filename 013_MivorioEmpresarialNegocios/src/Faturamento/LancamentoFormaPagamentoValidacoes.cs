/*
 * Checks whether an entry's payment method may be used, and works out the discount and instalment
 * settings that go with it. The constructor loads three lists once: the methods allowed for the
 * branch, the methods authorised for the entity, and the per-product authorisations for the entry.
 * The individual checks then read those cached lists. ValidarFormaPagamentoLancamento runs the
 * whole chain on a result object and writes the discount and recalculation flags back onto it.
 * Each check either returns true or throws ValidarFormaPagamentoExcecao with a message meant for
 * the user.
 */
using Mivorio.Core.Mapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.DBO.Tables.Financeiro;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Parametros;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Negocios.Faturamento.Utilitarios;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Utilitarios;

namespace Mivorio.Empresarial.Negocios.Faturamento
{
    public class LancamentoFormaPagamentoValidacoes
    {
        private readonly FinanceiroRepositorio _repositorioFinanceiro;
        private readonly Repositorio.Usuarios.UsuarioRepositorio _repositorioUsuario;
        private readonly FaturamentoRepositorio _repositorioFaturamento;
        private readonly List<Entities.FormaPagamento> _formasPagamentoPermitidasFilial;
        private readonly List<Entities.FormaPagamento> _formasPagamentoAutorizadasEntidade;
        private readonly List<DadosProdutosFormaPagamentoAutorizada> _formasPagamentoAutorizadasItens;

        /// <summary>
        /// The branch-list query also takes the system-wide ValidarClientesFilial setting, which is
        /// read once for each instance.
        /// </summary>
        public LancamentoFormaPagamentoValidacoes(IRepositorioBase repositorioBase, OrigemPagamento origem, ILancamento lancamento)
        {
            _repositorioFinanceiro = new FinanceiroRepositorio(repositorioBase);
            _repositorioUsuario = new Repositorio.Usuarios.UsuarioRepositorio(repositorioBase);
            _repositorioFaturamento = new FaturamentoRepositorio(repositorioBase);
            _formasPagamentoPermitidasFilial = _repositorioFinanceiro.ObterFormasPagamentoFilialPermitidas(lancamento.CodigoFilial, new Repositorio.Padroes.PadroesRepositorio(repositorioBase).ObterConfiguracoesPadraoSistema().ValidarClientesFilial);
            _formasPagamentoAutorizadasEntidade = _repositorioFinanceiro.ObterFormaPagamentoAutorizadaEntidade(lancamento.CodigoEntidade);
            _formasPagamentoAutorizadasItens = _repositorioFaturamento.ObterProdutosFormaPagamentoAutorizada(origem, lancamento.Codigo);
        }

        /// <summary>
        /// Adds the services value only when the entry also implements ILancamentoCompleto; for
        /// example, materials of 80 and services of 20 give 100, while a plain entry gives just 80.
        /// </summary>
        private decimal CalcularValorAtualLancamento(RetornoValidacaoFormaPagamento validarFormaPagamento)
        {
            var valorAtualLancamento = validarFormaPagamento.Lancamento.ValorMateriais;

            if (validarFormaPagamento.Lancamento is ILancamentoCompleto)
            {
                valorAtualLancamento = valorAtualLancamento + (validarFormaPagamento.Lancamento as ILancamentoCompleto).ValorServicos;
            }

            return valorAtualLancamento;
        }

        /// <summary>
        /// Order matters here: FormaPagamento must be loaded first, because ValidarValorMinimo and
        /// ValidarDescontoSugerido dereference it. The first failing check throws, so the later
        /// fields stay unset. The user lookup for item discount runs only when the method's
        /// discount code is above 1, because &amp;&amp; short-circuits.
        /// </summary>
        public RetornoValidacaoFormaPagamento ValidarFormaPagamentoLancamento(RetornoValidacaoFormaPagamento validarFormaPagamento)
        {
            validarFormaPagamento.FormaPagamento = _repositorioFaturamento.ObterFormaPagamento(validarFormaPagamento.Lancamento.CodigoFormaPagamento);
            if (validarFormaPagamento.FormaPagamento == null) throw new ValidarFormaPagamentoExcecao("Forma de pagamento não encontrada!");
            ValidarFiliaisFormaPagamento(validarFormaPagamento.FormaPagamento.Codigo);
            ValidarFormaPagamentoAutorizada(validarFormaPagamento.FormaPagamento.Codigo);
            ValidarValorMinimo(validarFormaPagamento);
            validarFormaPagamento.Lancamento.ValorDesconto = ValidarDescontoSugerido(validarFormaPagamento);
            validarFormaPagamento.UtilizaDescontoFormaPagamento = VerificarDescontoFormaPagamento(validarFormaPagamento.FormaPagamento.Codigo);
            ValidarFormasPagamentoAutorizadasItens(validarFormaPagamento.FormaPagamento.Codigo);
            validarFormaPagamento.HabilitarDescontoItem = validarFormaPagamento.UtilizaDescontoFormaPagamento > 1 && _repositorioUsuario.ObterUsuario(validarFormaPagamento.CodigoUsuarioLogado).PermitirDescontoItem;
            validarFormaPagamento.RecalcularParcelas = ValidarConfiguracaoFinanceiroRecalcularParcelas(validarFormaPagamento.FormaPagamento.Codigo, validarFormaPagamento.Lancamento.CodigoEmpresa, validarFormaPagamento.Lancamento.CodigoFilial);
            
            return validarFormaPagamento;
        }

        /// <summary>
        /// Each check throws on failure, so this either returns true or passes up the first
        /// exception; the minimum-value and discount steps are not run.
        /// </summary>
        public bool ValidarFormaPagamento(int codigoFormaPagamento)
        {
            return ValidarFiliaisFormaPagamento(codigoFormaPagamento) && ValidarFormaPagamentoAutorizada(codigoFormaPagamento) && ValidarFormasPagamentoAutorizadasItens(codigoFormaPagamento);
        }

        public bool ValidarFiliaisFormaPagamento(int codigoFormaPagamento)
        {
            // An empty branch list imposes no restriction; otherwise the code must appear in the
            // list.
            if (_formasPagamentoPermitidasFilial.Count > 0 && !_formasPagamentoPermitidasFilial.Any(x => x.Codigo == codigoFormaPagamento))
                throw new ValidarFormaPagamentoExcecao("Não existe forma de pagamento com o código informado");
            return true;
        }

        public bool ValidarFormaPagamentoAutorizada(int codigoFormaPagamento)
        {
            
            // Same rule as the branch check: if the entity has no authorised methods, any method
            // passes.
            if (_formasPagamentoAutorizadasEntidade.Count > 0 && !_formasPagamentoAutorizadasEntidade.Any(x => x.Codigo == codigoFormaPagamento))
                throw new ValidarFormaPagamentoExcecao("Forma de Pagamento não Autorizada para a Entidade Atual!");

            return true;
        }

        public bool ValidarValorMinimo(RetornoValidacaoFormaPagamento validarFormaPagamento)
        {

            // Entries worth zero or less skip this check. For example, a total of 50 against a
            // minimum of 100 throws, and the message shows both amounts in N format.
            if (CalcularValorAtualLancamento(validarFormaPagamento) > decimal.Zero && CalcularValorAtualLancamento(validarFormaPagamento) < validarFormaPagamento.FormaPagamento.ValorMinimoVendaPermiteDesconto)
                throw new ValidarFormaPagamentoExcecao("Desconto não permitido, valor de venda inferior ao mínimo permitido. Total Produtos/Serviços: " + String.Format("{0:N}", CalcularValorAtualLancamento(validarFormaPagamento)) + ". Mínimo permitido: " + String.Format("{0:N}", validarFormaPagamento.FormaPagamento.ValorMinimoVendaPermiteDesconto));

            return true;

        }

        /// <summary>
        /// With a suggested percentage of 10 and an entry Valor of 200, this returns 20; with a
        /// percentage of zero or less, the entry's existing discount is kept unchanged.
        /// </summary>
        public decimal ValidarDescontoSugerido(RetornoValidacaoFormaPagamento validarFormaPagamento) => validarFormaPagamento.FormaPagamento.PercentualDescontoSugerido > decimal.Zero ? ((ILancamentoBase)validarFormaPagamento.Lancamento).Valor  * (validarFormaPagamento.FormaPagamento.PercentualDescontoSugerido / 100) : validarFormaPagamento.Lancamento.ValorDesconto;

        

        public int VerificarDescontoFormaPagamento(int codigoFormaPagamento)
        {
            return _repositorioFinanceiro.ObterFormaPagamentoPossuiDesconto(codigoFormaPagamento);

        }

        public bool ValidarFormasPagamentoAutorizadasItens(int codigoFormaPagamento)
        {
            var materiais = new StringBuilder();
            // Builds distinct (material code, description) pairs and keeps the pairs for which no
            // row links that material to the requested method. For example, rows (A, method 1),
            // (A, method 2) and (B, method 2), checked for method 1, leave only B. Tuple equality
            // is by value, so repeated rows for one material are listed once.
            var materiaisDistinct = _formasPagamentoAutorizadasItens?.Select(x => new Tuple<int, string>(x.CodigoMaterial, x.DescricaoMaterial)).Distinct().Where(x => !_formasPagamentoAutorizadasItens.FindAll(y => y.CodigoFormaPagamento == codigoFormaPagamento && y.CodigoMaterial == x.Item1).Any());
            
            foreach (var item in materiaisDistinct)
            {
                // Each product that is not authorised goes on its own line after a blank line, so
                // the exception message lists them under its heading.
                materiais.AppendLine("");
                materiais.AppendLine($"Produto:{item.Item1} - {item.Item2}");
            }
            // If nothing was appended, every product allows the method and the check passes.
            if (materiais.Length > 0)
            {
                throw new ValidarFormaPagamentoExcecao("Forma de pagamento não autorizada para materiais na lista:" + materiais.ToString());
            }
            return true;
        }
        public bool ValidarConfiguracaoFinanceiroRecalcularParcelas(int codigoFormaPagamento, int codigoEmpresa, int codigoFilial)
        {
            var verificarParcelas = _repositorioFaturamento.ObterFormaPagamento(codigoFormaPagamento).VerificarParcelas;
            var metodoRecalculo = _repositorioFinanceiro.ObterConfiguracao(codigoEmpresa, codigoFilial).CodigoMetodoRecalculoParcelas;
            // Method code 1 always recalculates; code 2 recalculates only when the payment method
            // has VerificarParcelas set; any other code does not recalculate.
            return metodoRecalculo == 1 ||
                (metodoRecalculo == 2 && verificarParcelas);
        }
    }
}
