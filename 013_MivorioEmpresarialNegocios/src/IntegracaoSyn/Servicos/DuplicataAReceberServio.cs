/*
 * Loads the receivable bills of one company and branch issued in the filter's window. Each one is
 * wrapped as a RegistroSyn holding its code, number and entity, and is offered to the base class
 * under the "duplicatas-receber" resource.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.IntegracaoSyn.Entidades;
using Mivorio.IntegracaoSyn.Entidades;

namespace Mivorio.Empresarial.IntegracaoSyn.Servicos
{
    /// <summary>
    /// Sends the receivable bills (TBL_FINANCEIRO_TITULOS_ARECEBER) issued in the window.
    /// </summary>
    public class DuplicataAReceberServio : IntegracaoSynServicoBase
    {
        public DuplicataAReceberServio(BancoContexto contexto, DadosErp dadosErp, int codigoFilial, (string identificador, string tabela) identificadorTabela)
            : base(contexto, dadosErp, codigoFilial, identificadorTabela.tabela)
        {
        }

        protected override string Recurso => "duplicatas-receber";

        protected override IEnumerable<RegistroSyn> BuscarRegistros(FiltrosIntegracao filtros)
        {
            // The window is half-open, with DataEmissaoFinal excluded. ToList runs the query first
            // so RegistroSyn is built in memory. Serie is not set here and keeps its default.
            return _contexto.DuplicatasParcelasAReceber
                .Where(x => x.CodigoEmpresa == filtros.CodigoEmpresa && x.CodigoFilial == filtros.CodigoFilial
                            && x.DataEmissao >= filtros.DataEmissaoInicial && x.DataEmissao < filtros.DataEmissaoFinal)
                .ToList()
                .Select(x => new RegistroSyn { Codigo = x.Codigo, NumeroDocumento = x.NumeroDocumento, Dados = x });
        }
    }
}
