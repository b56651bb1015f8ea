/*
 * Loads accounting entries for the Syn integration. It keeps rows of the filter's company and
 * branch whose origin is in the given list and whose DataLancamento lies from DataEmissaoInicial
 * up to, but not including, DataEmissaoFinal. The base class then sends each one to
 * lancamentos-contabeis.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using Mivorio.Empresarial.IntegracaoSyn.Entidades;
using Mivorio.IntegracaoSyn.Entidades;

namespace Mivorio.Empresarial.IntegracaoSyn.Servicos
{
    /// <summary>
    /// Sends the accounting entries (TBL_CONTABIL_LANCAMENTOS_CTB) of the given origins posted in the window.
    /// </summary>
    public class LancamentoContabilServico : IntegracaoSynServicoBase
    {
        /// <summary>
        /// Origins to keep; an empty list matches no entry, so a run with it sends nothing.
        /// </summary>
        private readonly List<OrigemContabilizacao> _origens;

        public LancamentoContabilServico(BancoContexto contexto, DadosErp dadosErp, int codigoFilial, List<OrigemContabilizacao> origens)
            : base(contexto, dadosErp, codigoFilial, "TBL_CONTABIL_LANCAMENTOS_CTB")
        {
            _origens = origens;
        }

        protected override string Recurso => "lancamentos-contabeis";

        protected override IEnumerable<RegistroSyn> BuscarRegistros(FiltrosIntegracao filtros)
        {
            // Among these services only this one fills Origem, which the base writes to the log's
            // CodigoOrigem; the date compared is DataLancamento, not an emission date.
            return _contexto.LancamentoContabil
                .Where(x => x.CodigoEmpresa == filtros.CodigoEmpresa && x.CodigoFilial == filtros.CodigoFilial && _origens.Contains(x.Origem)
                            && x.DataLancamento >= filtros.DataEmissaoInicial && x.DataLancamento < filtros.DataEmissaoFinal)
                .ToList()
                .Select(x => new RegistroSyn { Codigo = x.Codigo, NumeroDocumento = x.NumeroDocumento, Serie = x.CodigoSerieNota, Origem = x.Origem, Dados = x });
        }
    }
}
