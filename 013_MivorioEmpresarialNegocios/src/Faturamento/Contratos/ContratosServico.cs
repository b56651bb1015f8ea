/*
 * Provides one service over BuscaContratoServico for contract data. Most methods pass their
 * arguments straight through, while a few compute values from the returned rows. The two total
 * methods multiply each line's value and quantity by the number of calendar months it covers.
 * RecalcularValorContratoCabecalho rebuilds a contract header's value from a chosen mix of
 * repository totals, and AtualizarDataFimCabecalhoContrato can only push the header's end date
 * later. Both header methods load the header, change it and write it back through the same
 * repository object.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Contratos;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Faturamento.Contratos
{
    public class ContratosServico
    {
        private readonly BuscaContratoServico _contratoServicoBusca;

        public ContratosServico(BancoContextoBase contexto)
        {
            _contratoServicoBusca = new BuscaContratoServico(contexto);
        }

        public decimal BuscarValorTotalContratoValoresFixos(int codigoContrato, int codigoServico)
        {
            // Each fixed line adds (months from start to end + 1) * Valor * Quantidade. For
            // example, March to May at 100.00 with quantity 2 gives 3 * 100.00 * 2 = 600.00. Only
            // the year and month of both dates enter the count. No lines sum to 0.
            return (from x in _contratoServicoBusca.BuscarValorTotalFixo(codigoContrato, codigoServico)
                    select ((x.DataFim.Year - x.DataInicio.Year) * 12 + x.DataFim.Month - x.DataInicio.Month + 1) * x.Valor * x.Quantidade).Sum(x => x);
        }

        /// <summary>
        /// Uses the same month count as the fixed total. Across a year end, November to February
        /// gives 1 * 12 + 2 - 11 + 1 = 4 months.
        /// </summary>
        public decimal BuscarValorTotalContratoValoresVariaveis(int codigoContrato, int codigoServico)
        {
            return (from x in _contratoServicoBusca.BuscarValorTotalVariavel(codigoContrato, codigoServico)
                    select ((x.DataFim.Year - x.DataInicio.Year) * 12 + x.DataFim.Month - x.DataInicio.Month + 1) * x.Valor * x.Quantidade).Sum(x => x);
        }

        public List<int> BuscarCodigosServicosContratados(int codigoContrato)
        {
            return (from x in _contratoServicoBusca.BuscarTodosServicosContratados(codigoContrato)
                    select x.CodigoServico).ToList();

        }

        /// <summary>
        /// Tests only for a null result, so an empty result still gives true.
        /// </summary>
        public bool BuscaServicosContratados(int codigoContrato)
        {
            return _contratoServicoBusca.BuscarTodosServicosContratados(codigoContrato) != null;
        }

        public decimal BuscarTotalPorContrato(int codigoContrato, int codigoServico)
        {
            return _contratoServicoBusca.BuscarTotalServicosContratados(codigoContrato, codigoServico);
        }

        public bool PossuiContrato(int codigoContrato)
        {
            return _contratoServicoBusca.BuscarContrato(codigoContrato) != null;
        }
        /// <summary>
        /// Busca um Serviço no contrato, entidade de material
        /// </summary>
        public Material BuscarServicoContratado(int codigoServico, int codigoContrato)
        {
            // When no contracted service matches, code 0 is passed to the material lookup in place
            // of a missing code.
            var servicoContratado = _contratoServicoBusca.BuscaServicoContratadoPorCodigoServico(codigoServico, codigoContrato);
            return _contratoServicoBusca.BuscaServicoPorCodigo(servicoContratado?.CodigoServico ?? 0);
        }


        public List<ServicoContratado> BuscarServicosContrato(int codigoContrato)
        {
            return _contratoServicoBusca.BuscarContratos(codigoContrato);
        }


        public ServicoContratado BuscarContratoPorServico(int codigoContrato, int codigoServico)
        {
            return _contratoServicoBusca.BuscarContratoPorServico(codigoContrato, codigoServico);
        }

        public ServicoContratado BuscarServicoContratadoPorCodigo(int codigo, int codigoContrato)
        {
            return _contratoServicoBusca.BuscaServicoContratadoPorCodigo(codigo, codigoContrato);
        }

        public decimal BuscarSaldoTotalContrato(int codigoContrato, int codigoServico)
        {
            return _contratoServicoBusca.BuscarSaldoTotalContratoNota(codigoContrato, codigoServico);
        }

        /// <summary>
        /// Starts the header value at zero and adds totals by mode. Mode 0 adds the general fixed,
        /// variable and contracted totals. Modes 1, 2 and 3 add the per-configuration contracted,
        /// fixed or variable total, and mode 4 adds all three per-configuration totals. Any other
        /// mode saves the header with value 0. Example: mode 4 with per-configuration totals of
        /// 100, 200 and 50 gives 350.
        /// </summary>
        public void RecalcularValorContratoCabecalho(int codigoContrato, int modoRecalculo)
        {
            var contratoGestao = _contratoServicoBusca.BuscarContratoGestao(codigoContrato);
            contratoGestao.ValorContrato = 0;

            if (modoRecalculo == 0)
            {
                contratoGestao.ValorContrato += _contratoServicoBusca.BuscarTotalServicosFixosPorContrato(contratoGestao.Codigo);
                contratoGestao.ValorContrato += _contratoServicoBusca.BuscarTotalServicosVariaveisPorContrato(contratoGestao.Codigo);
                contratoGestao.ValorContrato += _contratoServicoBusca.BuscarTotalServicosContratadosPorContrato(contratoGestao.Codigo);
            }

            if (modoRecalculo == 1 || modoRecalculo == 4)
                contratoGestao.ValorContrato += _contratoServicoBusca.BuscarTotalServicosContratadosPorContratoPorConfiguracao(contratoGestao.Codigo);

            if (modoRecalculo == 2 || modoRecalculo == 4)
                contratoGestao.ValorContrato += _contratoServicoBusca.BuscarTotalServicosFixosPorContratoPorConfiguracao(contratoGestao.Codigo);

            if (modoRecalculo == 3 || modoRecalculo == 4)
                contratoGestao.ValorContrato += _contratoServicoBusca.BuscarTotalServicosVariaveisPorContratoPorConfiguracao(contratoGestao.Codigo);

            _contratoServicoBusca.AtualizarContratoCabecalho(contratoGestao);
        }

        public List<ServicoContratado> BuscarServicosContratados(int codigoContrato)
        {
            return _contratoServicoBusca.BuscarServicosContrato(codigoContrato);
        }

        /// <summary>
        /// The end date only moves forward. A later service end date replaces it and is saved,
        /// while an equal or earlier one leaves the header untouched and skips the save.
        /// </summary>
        public void AtualizarDataFimCabecalhoContrato(System.DateTime dataFimServicoContrato, int codigoContrato)
        {
            var cabecalhoContrato = _contratoServicoBusca.BuscarContratoGestao(codigoContrato);

            if (cabecalhoContrato.DataFim < dataFimServicoContrato)
            {
                cabecalhoContrato.DataFim = dataFimServicoContrato;
                _contratoServicoBusca.AtualizarContratoCabecalho(cabecalhoContrato);
            }
        }
    }
}
