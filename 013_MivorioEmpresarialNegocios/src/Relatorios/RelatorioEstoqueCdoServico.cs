/*
 * Builds a monthly rice stock report in three blocks and stores month-end balances. Calcular is
 * the entry point: it keeps the previous balance in a field, works out each block from repository
 * totals and that balance, then saves both the incoming previous balance and a new balance made
 * from the three block results, dated the first day of the requested month. Most block totals are
 * turned into sacks by dividing by 50 or 60 kilos. The final adjusted balance subtracts block 2
 * from block 1.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Cereais.Enumeradores;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Relatorios;
using Mivorio.Empresarial.Repositorio.Relatorios;
using Mivorio.Empresarial.Repositorio;
using System.Collections.Generic;
using System;

namespace Mivorio.Empresarial.Negocios.Relatorios
{
    public class RelatorioEstoqueCdoServico
    {
        private readonly RelatorioEstoqueCdoRepositorio _repositorio;
        /// <summary>
        /// Set only by Calcular and read by every block calculation, so no block can run before
        /// Calcular assigns it; a null previous balance fails in the first block.
        /// </summary>
        private SaldoAnteriorCdo _saldoAnterior;
        private readonly int _ano;
        private readonly int _mes;
        /// <summary>
        /// Holds the result of the latest Calcular call; a second call on the same instance
        /// replaces it.
        /// </summary>
        private DadosEstoqueCdo _dadosCalculados;

        private const string _ncmArrozCasca = "10061092";
        private const string _ncmArrozQuebrado = "10064000";
        private const int _kilosSaca = 50;
        private const int _kilosSacaBenificada = 60;

        public RelatorioEstoqueCdoServico(IRepositorioBase repositorioBase, int ano, int mes, List<int> codigosProdutos = null, List<int> codigosSubgrupos = null)
        {
            // The repository receives month before year, unlike this constructor, and fixes the
            // period and product or subgroup filters for every query this instance makes.
            _repositorio = new RelatorioEstoqueCdoRepositorio(repositorioBase, mes, ano, codigosProdutos, codigosSubgrupos);
            _mes = mes;
            _ano = ano;
        }

        private List<string> RetornarNcmsArrozBeneficiados()
        {
            return new List<string>()
            {
                "10063021",
                "10063011",
                "10063011",
            };
        }

        /// <summary>
        /// Each call builds a fresh list, so adding the broken-rice code here never builds up
        /// across calls.
        /// </summary>
        private List<string> RetornarNcmsArrozBeneficiadoEQuebrado()
        {
            var ncmsLista = RetornarNcmsArrozBeneficiados();

            ncmsLista.Add(_ncmArrozQuebrado);

            return ncmsLista;
        }

        /// <summary>
        /// Block 1 tracks own paddy rice: the previous own balance plus month and imported entries,
        /// minus what went to processing and what was sold in the state or to other states.
        /// </summary>
        private DadosBloco1EstoqueCdo CalcularDadosBloco1()
        {
            var dadosCalculados = new DadosBloco1EstoqueCdo
            {
                SaldoEntradasMes = _repositorio.RetornarValorSaldoEntradas(TipoDestinoMovimentacao.Entradas, _ncmArrozCasca),
                SaldoEntradasImportados = _repositorio.RetornarValorSaldoEntradas(TipoDestinoMovimentacao.Importacao, _ncmArrozCasca),
                SaldoAnterior = _saldoAnterior.ValorSaldoArrozCascaProprio,
                SaldoSaidasBeneficiado = _repositorio.RetornarValorSaldoSaidas(TipoDestinoMovimentacao.TransferenciaParaBeneficiamento, RetornarNcmsArrozBeneficiadoEQuebrado(), unidadeConversao: false) / _saldoAnterior.ValorIndiceGrao / _kilosSaca,
                SaldoVendaCascaEstado = _repositorio.RetornarValorSaldoSaidas(TipoDestinoMovimentacao.VendasEstaduais, _ncmArrozCasca, somarRemessa: true) / _kilosSaca,
                SaldoVendaCascaInterestadual = _repositorio.RetornarValorSaldoSaidas(TipoDestinoMovimentacao.VendasInterestaduais, _ncmArrozCasca, somarRemessa: true) / _kilosSaca,
                SaldoDevolucoesVendas = _repositorio.RetornarValorSaldoDevolucoes(new List<string> { _ncmArrozCasca }, somarDevolucaoRemessa: true) / _kilosSaca,
            };

            // For example, previous 500, entries 80 and 20, and outflows 60, 30 and 10 give a
            // stock of 500 + 100 - 100 = 500.
            dadosCalculados.SaldoEstoque = dadosCalculados.SaldoAnterior + (dadosCalculados.SaldoEntradasMes + dadosCalculados.SaldoEntradasImportados)
                - (dadosCalculados.SaldoSaidasBeneficiado + dadosCalculados.SaldoVendaCascaEstado + dadosCalculados.SaldoVendaCascaInterestadual);

            return dadosCalculados;
        }

        private DadosBloco2EstoqueCdo CalcularDadosBloco2()
        {
            var dadosCalculados = new DadosBloco2EstoqueCdo
            {
                SaldoEntradasMes = _repositorio.RetornarValorSaldoTickets(TipoOperacao.ComprasRecebimento, _ncmArrozCasca),
                SaldoAnterior = _saldoAnterior.ValorSaldoArrozCascaTerceiro,
                SaldoTransferidoProprio = _repositorio.RetornarValorSaldoEntradas(TipoDestinoMovimentacao.TransferenciaParaBeneficiamento, _ncmArrozCasca),
                SaldoDevolvido = _repositorio.RetornarValorSaldoTickets(TipoOperacao.Devolucao, _ncmArrozCasca),
                SaldoDiversosTransferencia = _repositorio.RetornarSaldoTransferenciaEntreProdutores(_ncmArrozCasca)
            };

            // For example, previous 100, received 40, transferred 30, returned 5 and moved between
            // producers 5 give 100 + 40 - 40 = 100.
            dadosCalculados.SaldoEstoque = dadosCalculados.SaldoAnterior + dadosCalculados.SaldoEntradasMes - (dadosCalculados.SaldoTransferidoProprio
                + dadosCalculados.SaldoDevolvido + dadosCalculados.SaldoDiversosTransferencia);

            return dadosCalculados;
        }

        /// <summary>
        /// Block 3 tracks processed rice, with production taken from the same processing transfers
        /// as block 1 but divided by 60 kilos instead of 50 and the grain index.
        /// </summary>
        private DadosBloco3EstoqueCdo CalcularDadosBloco3()
        {
            var dadosCalculados = new DadosBloco3EstoqueCdo
            {
                SaldoAnterior = _saldoAnterior.ValorSaldoArrozBeneficiado,
                SaldoProducao = _repositorio.RetornarValorSaldoSaidas(TipoDestinoMovimentacao.TransferenciaParaBeneficiamento, RetornarNcmsArrozBeneficiadoEQuebrado(),  
                unidadeConversao: false) / _kilosSacaBenificada,
                SaldoComprasEstado = _repositorio.RetornarValorSaldoEntradas(TipoDestinoMovimentacao.VendasEstaduais,
                RetornarNcmsArrozBeneficiados(), _kilosSacaBenificada),
                SaldoImportacoes = _repositorio.RetornarValorSaldoEntradas(TipoDestinoMovimentacao.Importacao, RetornarNcmsArrozBeneficiados(), _kilosSacaBenificada),
                SaldoDevolucaoVenda = _repositorio.RetornarValorSaldoDevolucoes(RetornarNcmsArrozBeneficiadoEQuebrado(), _kilosSacaBenificada, true),
                SaldoVendasEstaduais = _repositorio.RetornarValorSaldoSaidas(TipoDestinoMovimentacao.VendasEstaduais, 
                RetornarNcmsArrozBeneficiadoEQuebrado(), unidadeConversao: false) / _kilosSacaBenificada,
                SaldoVendasInterestaduais = _repositorio.RetornarValorSaldoSaidas(TipoDestinoMovimentacao.VendasInterestaduais, 
                RetornarNcmsArrozBeneficiadoEQuebrado(), unidadeConversao: false) / _kilosSacaBenificada
            };

            // The previous balance plus production, purchases and imports, minus sale returns and
            // state and interstate sales, gives the processed stock.
            dadosCalculados.SaldoEstoque = dadosCalculados.SaldoAnterior + (dadosCalculados.SaldoProducao + dadosCalculados.SaldoComprasEstado
                + dadosCalculados.SaldoImportacoes) - (dadosCalculados.SaldoDevolucaoVenda + dadosCalculados.SaldoVendasEstaduais + dadosCalculados.SaldoVendasInterestaduais);

            return dadosCalculados;
        }

        /// <summary>
        /// Stores one balance per month and year: if one already exists for the month of
        /// saldo.Data, its Codigo is copied so the update targets that record instead of adding a
        /// second one.
        /// </summary>
        private void GravarSaldo(SaldoAnteriorCdo saldo)
        {
            var saldoGravado = _repositorio.BuscarSaldo(saldo.Data.Month, saldo.Data.Year);

            if(saldoGravado != null)
            {
                saldo.Codigo = saldoGravado.Codigo;
                _repositorio.AtualizarEntidade(saldo);

                return;
            }

            _repositorio.CadastrarEntidade(saldo);
        }

        /// <summary>
        /// Must run after CalcularDados, since it reads the three block stocks from
        /// _dadosCalculados.
        /// </summary>
        private SaldoAnteriorCdo RetornarSaldoDadosEstoque()
        {
            return new SaldoAnteriorCdo
            {
                ValorSaldoArrozCascaProprio = _dadosCalculados.DadosBloco1.SaldoEstoque,
                ValorSaldoArrozCascaTerceiro = _dadosCalculados.DadosBloco2.SaldoEstoque,
                ValorSaldoArrozBeneficiado = _dadosCalculados.DadosBloco3.SaldoEstoque,
                Data = new DateTime(_ano, _mes, 1)
            };
        }

        private void CalcularDados()
        {
            _dadosCalculados = new DadosEstoqueCdo
            {
                DadosBloco1 = CalcularDadosBloco1(),
                DadosBloco2 = CalcularDadosBloco2(),
                DadosBloco3 = CalcularDadosBloco3()
            };

            // For example, a block 1 stock of 500 and a block 2 stock of 120 give an adjusted
            // stock of 380.
            _dadosCalculados.SaldoEstoqueAjustado = _dadosCalculados.DadosBloco1.SaldoEstoque - _dadosCalculados.DadosBloco2.SaldoEstoque;
        }

        public DadosEstoqueCdo Calcular(SaldoAnteriorCdo saldoAnterior)
        {
            // This must come before CalcularDados, because all three blocks read the previous
            // balance from this field.
            _saldoAnterior = saldoAnterior;
            CalcularDados();
            // The previous balance is saved under its own month and year, so the record for that
            // earlier period is added or updated first.
            GravarSaldo(saldoAnterior);
            // The new balance, dated the first day of the report month, becomes the record that
            // later runs can load as their previous balance.
            GravarSaldo(RetornarSaldoDadosEstoque());

            return _dadosCalculados;
        }
    }
}
