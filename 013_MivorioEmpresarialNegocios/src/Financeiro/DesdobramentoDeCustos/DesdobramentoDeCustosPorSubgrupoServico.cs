using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Filiais;
using Mivorio.Empresarial.Dominio.Excecoes;
using Mivorio.Empresarial.Entities.Financeiro;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Financeiro.DesdobramentoDeCustos
{
    /// <summary>
    /// Base for the per-origin queries that split an instalment by product subgroup; obtain
    /// instances through Criar so the origin code picks the right table.
    /// </summary>
    internal abstract class DesdobramentoDeCustosPorSubgrupoServico
    {
        protected BancoContexto _bancoContexto;

        public DesdobramentoDeCustosPorSubgrupoServico()
        {
            // The context is resolved from the Ninject kernel here, so every subclass gets it
            // before its own constructor body runs.
            this._bancoContexto = IoC.Kernel.Get<BancoContexto>();
        }

        /// <summary>
        /// Método para criação de uma instacia de serviço para modularizar a forma de obtenção dos dados do
        /// desdobramento do controle de custo, que pode ser por gasto ou por venda
        /// </summary>
        /// <param name="codigoLancamento"></param>
        /// <param name="codigoParcela"></param>
        /// <param name="origemDesdobramento"></param>
        /// <returns></returns>
        public static DesdobramentoDeCustosPorSubgrupoServico Criar(int codigoLancamento, int codigoParcela, int origemDesdobramento)
        {
            // Origin 10 reads payable instalments (purchases) and 11 reads receivable instalments
            // (sales); any other value throws ContabilizacaoException.
            switch (origemDesdobramento)
            {
                // Tabela de Títulos a Pagar -> Entrada/Compra
                case 10:
                    return new DesdobramentoDeCustosPorSubgrupoTituloAPagar(codigoLancamento, codigoParcela);
                // Tabela de Títulos a Receber -> Faturamento/Venda
                case 11:
                    return new DesdobramentoDeCustosPorSubgrupoTituloAReceber(codigoLancamento, codigoParcela);
                default:
                    throw new ContabilizacaoException("Classe para realizar desdobramento de custo por subgrupo não implementada!");
            }
        }

        /// <summary>
        /// Método que retorna os campos necessários para gerar os lançamentos do desdobramento de custo
        /// </summary>
        /// <param name="operacaoAReceber">True para operações de venda e False para operações de compra</param>
        /// <returns></returns>
        public List<DadosDesdobramentoCustoPorSubgrupo> GeraDadosDesdobradosSubgrupo(bool operacaoAReceber)
        {
            // The flag picks which subgroup columns are read, sale or purchase, and is independent
            // of the origin table chosen in Criar.
            return ObterDesdobramentoOrigem(operacaoAReceber);
        }

        /// <summary>
        /// Método que busca os itens do faturamento/venda ou entrada/compra para montagem do desdobramento do
        /// controle de custo
        /// </summary>
        /// <param name="operacaoAReceber"></param>
        /// <returns></returns>
        protected abstract List<DadosDesdobramentoCustoPorSubgrupo> ObterDesdobramentoOrigem(bool operacaoAReceber);
    }
}
