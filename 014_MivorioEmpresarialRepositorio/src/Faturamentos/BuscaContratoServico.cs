/*
 * Reads billing-contract data from the injected context: contract headers (ContratosGestoes),
 * contracted service lines (ServicosContratados), fixed and variable value rows, and materials
 * flagged as services. The only shared state is the context in _contexto, so the class works only
 * as long as that context is usable. Single lookups return the first match or null, and list
 * lookups run their query at once with ToList. The contract totals sum value columns, sometimes
 * multiplied by quantity, and keep only rows whose DataFim falls between today and the header's
 * own DataFim. One method writes, passing a changed header to the context's Atualizar.
 */
using System;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Contratos;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Mivorio.Empresarial.Repositorio.Faturamentos
{
    

    public class BuscaContratoServico
    {
        /// <summary>
        /// Set only in the constructor, and every query and the one update go through it.
        /// </summary>
        public readonly BancoContextoBase _contexto;
        public BuscaContratoServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        /// <summary>
        /// Matches the header's Codigo, not a service line, and returns null when no header has
        /// that code.
        /// </summary>
        public ContratoGestao BuscarContratoGestao(int codigoContrato)
        {
            return (from contrato in _contexto.ContratosGestoes
                where contrato.Codigo == codigoContrato
                select contrato).FirstOrDefault();
        }

        /// <summary>
        /// Matches the catalogue service code (CodigoServico) within one contract;
        /// BuscarContratoPorServico runs the same filter with its arguments in the opposite order.
        /// </summary>
        public ServicoContratado BuscaServicoContratadoPorCodigoServico(int codigoServico, int codigoContrato)
        {
            return (from servicosContratados in _contexto.ServicosContratados
                where servicosContratados.CodigoServico == codigoServico && servicosContratados.CodigoContrato == codigoContrato
                select servicosContratados).FirstOrDefault();

        }

        /// <summary>
        /// Matches the line's own Codigo, and also requires CodigoContrato, so a line code from
        /// another contract returns null.
        /// </summary>
        public ServicoContratado BuscaServicoContratadoPorCodigo(int codigo, int codigoContrato)
        {
            return (from servicosContratados in _contexto.ServicosContratados
                where servicosContratados.Codigo == codigo && servicosContratados.CodigoContrato == codigoContrato
                select servicosContratados).FirstOrDefault();
        }

        /// <summary>
        /// Looks in Materiais and keeps only rows flagged both Servico and Ativo, so an inactive
        /// service or a plain material with that code gives null.
        /// </summary>
        public Material BuscaServicoPorCodigo(int codigoServico)
        {
            return (from servico in _contexto.Materiais where servico.Codigo == codigoServico 
                                                              && servico.Servico
                                                              && servico.Ativo
                    select servico).FirstOrDefault();

        }

        public List<ServicoContratado> BuscarTodosServicosContratados(int codigoContrato)
        {

               return (from b in _contexto.ServicosContratados where b.CodigoContrato == codigoContrato select b).ToList();
        }

        /// <summary>
        /// Returns a service line rather than a header: it loads every line of the contract through
        /// BuscarContratos and keeps the first in memory, or null when the list is empty.
        /// </summary>
        public ServicoContratado BuscarContrato(int codigoContrato)
        {
            return BuscarContratos(codigoContrato).FirstOrDefault();
        }

        public List<ServicoContratado> BuscarContratos(int codigoContrato)
        {
            return (from contratos in _contexto.ServicosContratados where contratos.CodigoContrato == codigoContrato select contratos).ToList();
        }

        public ServicoContratado BuscarContratoPorServico(int codigoContrato, int codigoServico)
        {
            return
                (from contratos in _contexto.ServicosContratados where contratos.CodigoContrato == codigoContrato && contratos.CodigoServico == codigoServico select contratos).FirstOrDefault();
        }

        /// <summary>
        /// Returns the matching rows themselves; summing them is left to the caller.
        /// </summary>
        public List<ContratoValorFixo> BuscarValorTotalFixo(int codigoContrato, int codigoServico)
        {
            return (from contratosFixos in _contexto.ContratoValoresFixos
                    where contratosFixos.CodigoContrato == codigoContrato 
                        && contratosFixos.CodigoServico == codigoServico
                    select contratosFixos).ToList();
        }

        public List<ContratoValorVariavel> BuscarValorTotalVariavel(int codigoContrato, int codigoServico)
        {
            return (from contratosFixos in _contexto.ContratoValoresVariaveis 
                    where contratosFixos.CodigoContrato == codigoContrato
                    && contratosFixos.CodigoServico == codigoServico
                    select contratosFixos).ToList();

        }

        //Busca a Soma total de Servicos Contratados
        public decimal BuscarTotalServicosContratados(int codigoContrato, int codigoServico)
        {
            // Sums ValorServico over every line of the service in the contract, with no date
            // filter and no quantity factor.
            return
                (from contratos in _contexto.ServicosContratados where contratos.CodigoContrato == codigoContrato && contratos.CodigoServico == codigoServico select contratos.ValorServico).Sum();

        }

        //busca a Soma total de todos os Servicos Contratados
        public decimal BuscarTotalServicosContratadosPorContrato(int codigoContrato)
        {
            // The join brings in the header's DataFim. A line counts only when its DataFim is
            // today or later (DateTime.Now.Date, local midnight taken at call time) and no later
            // than the contract's end. A line that ended yesterday is dropped, and one ending on
            // the same day as the contract is kept. Its ValorServico is added once, whatever its
            // quantity.
            return (from contratosServicosContratados in _contexto.ServicosContratados join contrato in _contexto.ContratosGestoes on contratosServicosContratados.CodigoContrato equals contrato.Codigo where contratosServicosContratados.CodigoContrato == codigoContrato && contratosServicosContratados.DataFim >= DateTime.Now.Date && contratosServicosContratados.DataFim <= contrato.DataFim select contratosServicosContratados.ValorServico).Sum();
        }

        /// <summary>
        /// Uses the same date window as the service-line total, summing Valor from the variable
        /// rows.
        /// </summary>
        public decimal BuscarTotalServicosVariaveisPorContrato(int codigoContrato)
        {
            return (from contratoValoresVariaveis in _contexto.ContratoValoresVariaveis join contrato in _contexto.ContratosGestoes on contratoValoresVariaveis.CodigoContrato equals contrato.Codigo where contratoValoresVariaveis.CodigoContrato == codigoContrato && contratoValoresVariaveis.DataFim >= DateTime.Now.Date && contratoValoresVariaveis.DataFim <= contrato.DataFim select contratoValoresVariaveis.Valor).Sum();
        }

        /// <summary>
        /// Uses the same date window, summing Valor from the fixed rows without the quantity
        /// factor.
        /// </summary>
        public decimal BuscarTotalServicosFixosPorContrato(int codigoContrato)
        {
            return (from contratoValoresFixos in _contexto.ContratoValoresFixos join contrato in _contexto.ContratosGestoes on contratoValoresFixos.CodigoContrato equals contrato.Codigo where contratoValoresFixos.CodigoContrato == codigoContrato && contratoValoresFixos.DataFim >= DateTime.Now.Date && contratoValoresFixos.DataFim <= contrato.DataFim select contratoValoresFixos.Valor).Sum();
        }

        /// <summary>
        /// Uses the same window as BuscarTotalServicosContratadosPorContrato, but each line adds
        /// price times quantity. For example, ValorServico 50 with ValorQuantidade 3 adds 150.
        /// </summary>
        public decimal BuscarTotalServicosContratadosPorContratoPorConfiguracao(int codigoContrato)
        {
            return (from contratosServicosContratados in _contexto.ServicosContratados join contrato in _contexto.ContratosGestoes on contratosServicosContratados.CodigoContrato equals contrato.Codigo where contratosServicosContratados.CodigoContrato == codigoContrato && contratosServicosContratados.DataFim >= DateTime.Now.Date && contratosServicosContratados.DataFim <= contrato.DataFim select contratosServicosContratados.ValorServico * contratosServicosContratados.ValorQuantidade).Sum();
        }

        /// <summary>
        /// Works like BuscarTotalServicosFixosPorContrato with each row weighted by Quantidade.
        /// Valor 20 with Quantidade 4 adds 80.
        /// </summary>
        public decimal BuscarTotalServicosFixosPorContratoPorConfiguracao(int codigoContrato)
        {
            return (from contratoValoresFixos in _contexto.ContratoValoresFixos join contrato in _contexto.ContratosGestoes on contratoValoresFixos.CodigoContrato equals contrato.Codigo where contratoValoresFixos.CodigoContrato == codigoContrato && contratoValoresFixos.DataFim >= DateTime.Now.Date && contratoValoresFixos.DataFim <= contrato.DataFim select contratoValoresFixos.Valor * contratoValoresFixos.Quantidade).Sum();
        }

        /// <summary>
        /// Gives the quantity-weighted counterpart of BuscarTotalServicosVariaveisPorContrato over
        /// the same date window.
        /// </summary>
        public decimal BuscarTotalServicosVariaveisPorContratoPorConfiguracao(int codigoContrato)
        {
            return (from contratoValoresVariaveis in _contexto.ContratoValoresVariaveis join contrato in _contexto.ContratosGestoes on contratoValoresVariaveis.CodigoContrato equals contrato.Codigo where contratoValoresVariaveis.CodigoContrato == codigoContrato && contratoValoresVariaveis.DataFim >= DateTime.Now.Date && contratoValoresVariaveis.DataFim <= contrato.DataFim select contratoValoresVariaveis.Valor * contratoValoresVariaveis.Quantidade).Sum();
        }

        /// <summary>
        /// Soma dos saldos (VL_SALDO) das linhas do serviço no contrato.
        /// </summary>
        public decimal BuscarSaldoTotalContratoNota(int codigoContrato, int codigoServico)
        {
            // Casting each saldo to decimal? and applying ?? 0 makes a null sum come back as 0
            // instead of null.
            return
                (from contratos in _contexto.ServicosContratados where contratos.CodigoContrato == codigoContrato && contratos.CodigoServico == codigoServico select (decimal?)contratos.ValorSaldo).Sum() ?? 0;
        }

        /// <summary>
        /// Hands the header to the context's Atualizar and does nothing else here.
        /// </summary>
        public void AtualizarContratoCabecalho(ContratoGestao contrato)
        {
            _contexto.Atualizar(contrato);
        }


        /// <summary>
        /// Builds new ServicoContratado objects instead of returning the loaded rows, copying the
        /// listed columns and leaving the others at their defaults.
        /// </summary>
        public List<ServicoContratado> BuscarServicosContrato(int codigoContrato)
        {
            return (from contratos in _contexto.ServicosContratados
                    where contratos.CodigoContrato == codigoContrato
                    select new ServicoContratado()
                    {
                        // Fills DescricaoServico with a lookup in Materiais by CodigoServico.
                        // Unlike BuscaServicoPorCodigo, it ignores the Servico and Ativo flags,
                        // and it is null when no material matches.
                        Codigo = contratos.Codigo,
                        CodigoContrato = contratos.CodigoContrato,
                        CodigoServico = contratos.CodigoServico,
                        CodigoVendedor = contratos.CodigoVendedor,
                        ValorQuantidade = contratos.ValorQuantidade,
                        ValorServico = contratos.ValorServico,
                        DescricaoObservacao = contratos.DescricaoObservacao,
                        DataLancamento = contratos.DataLancamento,
                        DescricaoServico = (from servico in _contexto.Materiais where servico.Codigo == contratos.CodigoServico select servico.Descricao).FirstOrDefault(),
                        DataInicio = contratos.DataInicio,
                        DataFim = contratos.DataFim
                    }).ToList();
        }
    }
}
