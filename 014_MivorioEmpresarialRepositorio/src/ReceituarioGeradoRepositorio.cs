/*
 * Lists prescription records (receituários) for integration export by joining them with the
 * authorized invoices of one company and branch. Two parallel queries, one over NotaFiscal and one
 * over OutrasNotasEmitidas, apply the same filters and tag each row with its origin. Their results
 * are concatenated and passed, with the logged-in user's code, to ObterReceituariosNotasFiscais.
 * They are then narrowed by the cancellation or sending filters that TipoIntegracao selects, and
 * nothing runs until ObterReceituariosIntegracao calls ToList.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Filiais;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio.Classes;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using StatusNotaFiscalEntSai = Mivorio.Empresarial.Utilitarios.Enums.Faturamento.EStatusLancamento;

namespace Mivorio.Empresarial.Repositorio
{
    public partial class ReceituarioGeradoRepositorio : AbstractRepositorio<ReceituarioGerado>, IReceituarioGeradoRepositorio
    {
        private const int _diasPermitidosCancelamento = 15;

        public ReceituarioGeradoRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        /// <summary>
        /// Everything before ToList is a composed IQueryable, so the query is executed only here,
        /// once per call.
        /// </summary>
        public List<ObterReceituarioIntegracao> ObterReceituariosIntegracao(ObterReceituariosIntegracaoFiltro filtro) =>
            AplicarFiltroConsultaReceituariosIntegracao(filtro, ObterConsultaNotasFiscais(filtro)).ToList();

        /// <summary>
        /// Concat keeps duplicates, so a receituário matched in both sources yields one row per
        /// source.
        /// </summary>
        private IQueryable<ObterReceituarioIntegracao> ObterConsultaNotasFiscais(ObterReceituariosIntegracaoFiltro filtro) =>
            ObterReceituariosNotasFiscais(ObterLancamentosNotasFaturamento(filtro).Concat(ObterLancamentosNotasEmitidas(filtro)), filtro.CodigoUsuarioLogado);

        private IQueryable<ObterReceituariosIntegracaoNotaFiscal> ObterLancamentosNotasFaturamento(ObterReceituariosIntegracaoFiltro filtro)
        {
            // The note's company and branch are cast to int? so both anonymous key types match,
            // which the join requires. A receituário with a null company or branch finds no
            // partner and drops out. The end bound is the day after DataFim's date, exclusive, so
            // a DataFim at any hour still admits notes issued late that day. A null bound or an
            // empty CodigosLancamento drops that restriction.
            var queryReceituarios =
                from receituario in Tabela
                join nota in Contexto.ObterTabela<NotaFiscal>() on
                    new { receituario.CodigoLancamento, receituario.CodigoEmpresa, receituario.CodigoFilial }
                    equals new { CodigoLancamento = nota.Codigo, CodigoEmpresa = (int?)nota.CodigoEmpresa, CodigoFilial = (int?)nota.CodigoFilial }
                where
                    nota.CodigoEmpresa == filtro.CodigoEmpresa
                    && nota.CodigoFilial == filtro.CodigoFilial
                    && nota.Status == StatusNotaFiscalEntSai.NotaAutorizada
                    && (filtro.DataInicio == null || nota.DataEmissao >= filtro.DataInicio.Value.Date)
                    && (filtro.DataFim == null || nota.DataEmissao < filtro.DataFim.Value.Date.AddDays(1))
                    && (!filtro.CodigosLancamento.Any() || filtro.CodigosLancamento.Contains(nota.Codigo))
                select new ObterReceituariosIntegracaoNotaFiscal
                {
                    // Origem records the source table, since after the Concat both sources share
                    // one shape.
                    CodigoEmpresa = nota.CodigoEmpresa,
                    CodigoFilial = nota.CodigoFilial,
                    CodigoLancamento = nota.Codigo,
                    DataEmissao = nota.DataEmissao,
                    CodigoEntidade = nota.CodigoEntidade,
                    Origem = EOrigemNotaFiscalIntegracaoReceituario.FaturamentoDevolucao,
                    Receituario = receituario
                };

            // Returned unexecuted so the caller can keep composing it.
            return queryReceituarios;
        }

        /// <summary>
        /// Same filters as ObterLancamentosNotasFaturamento, but matched through
        /// CodigoLancamentoOutras, with nota.Codigo cast to int? to fit that key. A receituário
        /// whose CodigoLancamentoOutras is null never appears here.
        /// </summary>
        private IQueryable<ObterReceituariosIntegracaoNotaFiscal> ObterLancamentosNotasEmitidas(ObterReceituariosIntegracaoFiltro filtro)
        {
            var queryReceituarios =
                from receituario in Tabela
                join nota in Contexto.ObterTabela<OutrasNotasEmitidas>() on
                    new { CodigoLancamento = receituario.CodigoLancamentoOutras, receituario.CodigoEmpresa, receituario.CodigoFilial }
                    equals new { CodigoLancamento = (int?)nota.Codigo, CodigoEmpresa = (int?)nota.CodigoEmpresa, CodigoFilial = (int?)nota.CodigoFilial }
                where
                    nota.CodigoEmpresa == filtro.CodigoEmpresa
                    && nota.CodigoFilial == filtro.CodigoFilial
                    && nota.Status == StatusNotaFiscalEntSai.NotaAutorizada
                    && (filtro.DataInicio == null || nota.DataEmissao >= filtro.DataInicio.Value.Date)
                    && (filtro.DataFim == null || nota.DataEmissao < filtro.DataFim.Value.Date.AddDays(1))
                    && (!filtro.CodigosLancamento.Any() || filtro.CodigosLancamento.Contains(nota.Codigo))
                select new ObterReceituariosIntegracaoNotaFiscal
                {
                    CodigoEmpresa = nota.CodigoEmpresa,
                    CodigoFilial = nota.CodigoFilial,
                    CodigoLancamento = nota.Codigo,
                    DataEmissao = nota.DataEmissao,
                    CodigoEntidade = nota.CodigoEntidade,
                    Origem = EOrigemNotaFiscalIntegracaoReceituario.NotaEmitida,
                    Receituario = receituario
                };

            return queryReceituarios;
        }

        /// <summary>
        /// Only CidascTipoExportacao.Cancelamento selects the cancellation filters; every other
        /// value falls through to the sending filters.
        /// </summary>
        private IQueryable<ObterReceituarioIntegracao> AplicarFiltroConsultaReceituariosIntegracao(ObterReceituariosIntegracaoFiltro filtro, IQueryable<ObterReceituarioIntegracao> consulta) =>
            filtro.TipoIntegracao == CidascTipoExportacao.Cancelamento ? AplicarFiltrosIntegracaoCancelamento(filtro, consulta) : AplicarFiltrosIntegracaoEnvio(filtro, consulta);
    }
}
