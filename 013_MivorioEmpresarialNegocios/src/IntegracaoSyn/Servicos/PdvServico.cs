/*
 * Reads the point-of-sale receipts of the filter's company and branch issued in the window, for
 * the base class to post to the pdv resource.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.IntegracaoSyn.Entidades;
using Mivorio.IntegracaoSyn.Entidades;

namespace Mivorio.Empresarial.IntegracaoSyn.Servicos
{
    /// <summary>
    /// Sends the point-of-sale receipts (TBL_PDV) of the window.
    /// </summary>
    public class PdvServico : IntegracaoSynServicoBase
    {
        /// <summary>
        /// Only the tabela element of the tuple reaches the base class.
        /// </summary>
        public PdvServico(BancoContexto contexto, DadosErp dadosErp, int codigoFilial, (string identificador, string tabela) identificadorTabela)
            : base(contexto, dadosErp, codigoFilial, identificadorTabela.tabela)
        {
        }

        protected override string Recurso => "pdv";

        protected override IEnumerable<RegistroSyn> BuscarRegistros(FiltrosIntegracao filtros)
        {
            // The key is CodigoPdv, which the base compares with the log's CodigoLancamento to
            // skip receipts already sent; number and series feed the screen's range and series
            // filter.
            return _contexto.LancamentoPdv
                .Where(x => x.CodigoEmpresa == filtros.CodigoEmpresa && x.CodigoFilial == filtros.CodigoFilial
                            && x.DataEmissao >= filtros.DataEmissaoInicial && x.DataEmissao < filtros.DataEmissaoFinal)
                .ToList()
                .Select(x => new RegistroSyn { Codigo = x.CodigoPdv, NumeroDocumento = x.NumeroDocumento, Serie = x.CodigoSerieNota, Dados = x });
        }
    }
}
