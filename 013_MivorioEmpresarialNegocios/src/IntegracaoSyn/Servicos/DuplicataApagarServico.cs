/*
 * Loads the payable bills of one company and branch issued in the filter's window. Each one is
 * wrapped as a RegistroSyn holding its code, number, series and entity, and is offered to the base
 * class under the "duplicatas-pagar" resource.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.IntegracaoSyn.Entidades;
using Mivorio.IntegracaoSyn.Entidades;

namespace Mivorio.Empresarial.IntegracaoSyn.Servicos
{
    /// <summary>
    /// Sends the payable bills (TBL_FINANCEIRO_TITULOS_APAGAR) issued in the window.
    /// </summary>
    public class DuplicataApagarServico : IntegracaoSynServicoBase
    {
        public DuplicataApagarServico(BancoContexto contexto, DadosErp dadosErp, int codigoFilial, (string identificador, string tabela) identificadorTabela)
            : base(contexto, dadosErp, codigoFilial, identificadorTabela.tabela)
        {
        }

        protected override string Recurso => "duplicatas-pagar";

        protected override IEnumerable<RegistroSyn> BuscarRegistros(FiltrosIntegracao filtros)
        {
            // The window is half-open: records from DataEmissaoInicial up to, but not including,
            // DataEmissaoFinal. ToList runs the query before Select, so RegistroSyn is built in
            // memory.
            return _contexto.TituloPagar
                .Where(x => x.CodigoEmpresa == filtros.CodigoEmpresa && x.CodigoFilial == filtros.CodigoFilial
                            && x.DataEmissao >= filtros.DataEmissaoInicial && x.DataEmissao < filtros.DataEmissaoFinal)
                .ToList()
                .Select(x => new RegistroSyn { Codigo = x.Codigo, NumeroDocumento = x.NumeroDocumento, Serie = x.CodigoSerieNota, Dados = x });
        }
    }
}
