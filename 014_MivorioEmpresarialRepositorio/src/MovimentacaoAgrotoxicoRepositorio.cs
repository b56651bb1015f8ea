/*
 * Builds the list of movement records for an integration export from a filter.
 * ObterMovimentacoesIntegracao is the entry point. ObterConsultaMovimentacoes tests the filter's
 * operation-type codes and movement origins with the Is* predicates, adds one launch query per
 * matching branch, concatenates them and projects the result. AplicarFiltroLancamento then narrows
 * the rows by date range and launch codes. Last, AplicarFiltroTransmissao branches on whether the
 * integration is a cancellation or a send, and the caller materializes the final query with
 * ToList.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio.Classes;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Enums.Integracoes;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio
{
    public partial class MovimentacaoAgrotoxicoRepositorio : AbstractRepositorio<MaterialAgrotoxico>, IMovimentacaoAgrotoxicoRepositorio, IAutoInjecao
    {
        #region Propriedades

        private static readonly int[] _tiposDevolucaoEntrada = { 1, 2, 5, 6 };
        private static readonly int[] _tiposDevolucaoSaida = { 3, 4 };

        /// <summary>
        /// These are the operation-type codes compared against filtro.TiposOperacoes. One code can
        /// enable several launch queries: "TR" satisfies both IsComprasTransferenciasEntrada and
        /// IsTransferenciasSaida, "DE" both devolution predicates, and "VE" both IsVendas and
        /// IsVendasUso.
        /// </summary>
        private const string _tipoOperacaoCompra = "CO";
        private const string _tipoOperacaoDevolucao = "DE";
        private const string _tipoOperacaoTransferencia = "TR";
        private const string _tipoOperacaoVenda = "VE";
        private const string _tipoOperacaoAcerto = "AC";
        private const string _tipoOperacaoUso = "US";

        private const string _operacaoEntrada = "E";
        private const string _operacaoSaida = "S";
        private const int _codigoOperacaoEntrada = 1;
        private const int _codigoOperacaoSaida = 2;
        private const int _codigoOrigemDadosOutrasNotas = 15;

        #endregion

        #region Construtor

        public MovimentacaoAgrotoxicoRepositorio(BancoContexto contexto) : base(contexto) { }

        #endregion

        #region Métodos

        /// <summary>
        /// When both TiposOperacoes and OrigensMovimentacoes are empty, no query is built at all
        /// and an empty list is returned.
        /// </summary>
        public List<ObterMovimentacaoAgrotoxicoIntegracao> ObterMovimentacoesIntegracao(ObterMovimentacoesAgrotoxicoIntegracaoFiltro filtro)
        {
            // AplicarFiltroLancamento passes a null query through unchanged, and the ?. / ?? pair
            // turns a null final query into an empty list instead of throwing.
            return !filtro.TiposOperacoes.Any() && !filtro.OrigensMovimentacoes.Any()
                ? new List<ObterMovimentacaoAgrotoxicoIntegracao>()
                : AplicarFiltroTransmissao(filtro, AplicarFiltroLancamento(filtro, ObterConsultaMovimentacoes(filtro)))?.ToList()
                ?? new List<ObterMovimentacaoAgrotoxicoIntegracao>();
        }

        private IQueryable<ObterMovimentacaoAgrotoxicoIntegracao> ObterConsultaMovimentacoes(ObterMovimentacoesAgrotoxicoIntegracaoFiltro filtro)
        {
            // Each selected branch below adds one query of launch rows. If no predicate matches,
            // this list stays empty.
            var queryables = new List<IQueryable<ObterMovimentacoesAgrotoxicoIntegracaoLancamento>>();

            if (IsComprasTransferenciasEntrada(filtro.TiposOperacoes, filtro.OrigensMovimentacoes))
            {
                queryables.Add(ObterLancamentosComprasTransferenciasEntrada(filtro));
            }

            if (IsDevolucoesSaida(filtro.TiposOperacoes, filtro.OrigensMovimentacoes))
            {
                queryables.Add(ObterLancamentosDevolucoesSaida(filtro));
            }

            if (IsVendas(filtro.TiposOperacoes, filtro.OrigensMovimentacoes))
            {
                queryables.Add(ObterLancamentosVendas(filtro));
            }

            if (IsTransferenciasSaida(filtro.TiposOperacoes, filtro.OrigensMovimentacoes))
            {
                queryables.Add(ObterLancamentosTransferenciasSaida(filtro));
            }

            if (IsDevolucoesEntrada(filtro.TiposOperacoes, filtro.OrigensMovimentacoes))
            {
                queryables.Add(ObterLancamentosDevolucoesEntrada(filtro));
            }

            if (IsAcertos(filtro.TiposOperacoes, filtro.OrigensMovimentacoes))
            {
                queryables.Add(ObterLancamentosAcertos(filtro));
            }

            if (IsVendasUso(filtro.TiposOperacoes, filtro.OrigensMovimentacoes))
            {
                queryables.Add(ObterLancamentosVendasUso(filtro));
            }

            // Folds the queries with Concat, seeded by the first one. For three queries A, B and C
            // this gives A.Concat(B).Concat(C); a single query passes through unchanged; with
            // none, the seed and result are null. Concat keeps duplicates, so a launch reached by
            // two branches can appear twice.
            var querie = queryables.Skip(1).Aggregate(queryables.FirstOrDefault(), (atual, proxima) => atual.Concat(proxima));

            // Projects the combined launch rows into the integration shape, passing the logged-in
            // user's code along.
            return ObterMovimentacoesAgrotoxicos(querie, filtro.CodigoUsuarioLogado);
        }

        private IQueryable<ObterMovimentacaoAgrotoxicoIntegracao> AplicarFiltroLancamento(ObterMovimentacoesAgrotoxicoIntegracaoFiltro filtro, IQueryable<ObterMovimentacaoAgrotoxicoIntegracao> consulta)
        {
            // Returns null for a null query so that the caller's null-conditional chain ends in an
            // empty list.
            if (consulta == null) return null;

            // A null DataInicio or DataFim leaves that bound open, and an empty CodigosLancamentos
            // list leaves launch codes unrestricted. DataFim covers its whole day: if DataFim is
            // 15:30 on day D, the bound becomes midnight starting D+1, so an operation at 23:59 on
            // D still matches.
            return consulta.Where(x =>
                (filtro.DataInicio == null || x.DataOperacao >= filtro.DataInicio.Value.Date) &&
                (filtro.DataFim == null || x.DataOperacao < filtro.DataFim.Value.Date.AddDays(1)) &&
                (!filtro.CodigosLancamentos.Any() || filtro.CodigosLancamentos.Contains(x.CodigoLancamento))); 
        }

        private IQueryable<ObterMovimentacaoAgrotoxicoIntegracao> AplicarFiltroTransmissao(ObterMovimentacoesAgrotoxicoIntegracaoFiltro filtro, IQueryable<ObterMovimentacaoAgrotoxicoIntegracao> consulta)
        {
            // Cancellation requests go to the cancellation filter. Every other TipoIntegracao
            // value uses the send filter.
            return filtro.TipoIntegracao == CidascTipoExportacao.Cancelar
                ? AplicarFiltroTransmissaoCancelamento(filtro, consulta)
                : AplicarFiltroTransmissaoEnvio(filtro, consulta);
        }

        /// <summary>
        /// Each Is* predicate is true when either a matching operation-type code or a matching
        /// origin is present. The two filter lists therefore widen the selection; they do not
        /// intersect.
        /// </summary>
        private bool IsComprasTransferenciasEntrada(List<string> tiposOperacoes, List<EOrigemMovimentacaoAgrotoxicoIntegracao> origensMovimentacoes)
        {
            return tiposOperacoes.Any(x => new[] { _tipoOperacaoCompra, _tipoOperacaoTransferencia }.Contains(x))
                || origensMovimentacoes.Any(x => x == EOrigemMovimentacaoAgrotoxicoIntegracao.Compras || x == EOrigemMovimentacaoAgrotoxicoIntegracao.TransferenciasEntrada);
        }

        /// <summary>
        /// The code "DE" selects both this query and IsDevolucoesEntrada. Only the origin value
        /// tells the two directions apart.
        /// </summary>
        private bool IsDevolucoesSaida(List<string> tiposOperacoes, List<EOrigemMovimentacaoAgrotoxicoIntegracao> origensMovimentacoes)
        {
            return tiposOperacoes.Any(x => x == _tipoOperacaoDevolucao)
                || origensMovimentacoes.Any(x => x == EOrigemMovimentacaoAgrotoxicoIntegracao.DevolucoesSaida);
        }

        private bool IsVendas(List<string> tiposOperacoes, List<EOrigemMovimentacaoAgrotoxicoIntegracao> origensMovimentacoes)
        {
            return tiposOperacoes.Any(x => x == _tipoOperacaoVenda)
                || origensMovimentacoes.Any(x => x == EOrigemMovimentacaoAgrotoxicoIntegracao.Vendas);
        }

        private bool IsTransferenciasSaida(List<string> tiposOperacoes, List<EOrigemMovimentacaoAgrotoxicoIntegracao> origensMovimentacoes)
        {
            return tiposOperacoes.Any(x => x == _tipoOperacaoTransferencia)
                || origensMovimentacoes.Any(x => x == EOrigemMovimentacaoAgrotoxicoIntegracao.TransferenciasSaida);
        }

        private bool IsDevolucoesEntrada(List<string> tiposOperacoes, List<EOrigemMovimentacaoAgrotoxicoIntegracao> origensMovimentacoes)
        {
            return tiposOperacoes.Any(x => x == _tipoOperacaoDevolucao)
                || origensMovimentacoes.Any(x => x == EOrigemMovimentacaoAgrotoxicoIntegracao.DevolucoesEntrada);
        }

        /// <summary>
        /// Either acerto origin, entry or exit, selects the same single acerto query.
        /// </summary>
        private bool IsAcertos(List<string> tiposOperacoes, List<EOrigemMovimentacaoAgrotoxicoIntegracao> origensMovimentacoes)
        {
            return tiposOperacoes.Any(x => x == _tipoOperacaoAcerto)
                || origensMovimentacoes.Any(x => x == EOrigemMovimentacaoAgrotoxicoIntegracao.AcertoEntrada || x == EOrigemMovimentacaoAgrotoxicoIntegracao.AcertoSaida);
        }

        /// <summary>
        /// This matches "VE" or "US", so a filter for sales pulls both ordinary sales and
        /// sales-for-use launches.
        /// </summary>
        private bool IsVendasUso(List<string> tiposOperacoes, List<EOrigemMovimentacaoAgrotoxicoIntegracao> origensMovimentacoes)
        {
            return tiposOperacoes.Any(x => new[] { _tipoOperacaoVenda, _tipoOperacaoUso }.Contains(x))
                || origensMovimentacoes.Any(x => x == EOrigemMovimentacaoAgrotoxicoIntegracao.VendasUso);
        }

        #endregion
    }
}
