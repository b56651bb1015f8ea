using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.IntegracaoSyn.Entidades;
using Mivorio.IntegracaoSyn.Entidades;

namespace Mivorio.Empresarial.IntegracaoSyn.Servicos
{
    /// <summary>
    /// Sends the stock positions of the branch (TBL_MATERIAIS_ESTOQUE): a balance, not dated, so the window does not narrow it.
    /// </summary>
    public class InventarioServico : IntegracaoSynServicoBase
    {
        public InventarioServico(BancoContexto contexto, DadosErp dadosErp, int codigoFilial)
            : base(contexto, dadosErp, codigoFilial, "TBL_MATERIAIS_ESTOQUE")
        {
        }

        protected override string Recurso => "inventario";

        protected override IEnumerable<RegistroSyn> BuscarRegistros(FiltrosIntegracao filtros)
        {
            return _contexto.MateriaisEstoque
                .Where(x => x.CodigoEmpresa == filtros.CodigoEmpresa && x.CodigoFilial == filtros.CodigoFilial)
                .ToList()
                .Select(x => new RegistroSyn { Codigo = x.CodigoId, Dados = x });
        }
    }
}
