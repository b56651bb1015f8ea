/*
 * Picks the company's entities that have the account for the chosen side and hands them to the
 * base class, which posts each to plano-contas.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Entities.Contabilidade.Enumeradores;
using Mivorio.Empresarial.IntegracaoSyn.Entidades;
using Mivorio.IntegracaoSyn.Entidades;

namespace Mivorio.Empresarial.IntegracaoSyn.Servicos
{
    /// <summary>
    /// Sends the accounting accounts of the company's persons (TBL_ENTIDADES_CONTA_CONTABEIS): the customer account for Pessoa, the supplier account for Fornecedor.
    /// </summary>
    public class PlanoContaServico : IntegracaoSynServicoBase
    {
        /// <summary>
        /// Pessoa selects entities with a customer account; any other value selects those with a
        /// supplier account.
        /// </summary>
        private readonly TipoIntegracaoSynPlanoConta _tipo;

        public PlanoContaServico(BancoContexto contexto, DadosErp dadosErp, int codigoFilial, TipoIntegracaoSynPlanoConta tipo, (string identificador, string tabela) identificadorTabela)
            : base(contexto, dadosErp, codigoFilial, identificadorTabela.tabela)
        {
            _tipo = tipo;
        }

        protected override string Recurso => "plano-contas";

        protected override IEnumerable<RegistroSyn> BuscarRegistros(FiltrosIntegracao filtros)
        {
            // Filters by company only, with no branch or date. These rows have no number or
            // series, so a series in the filter drops them all, while the number range never
            // applies.
            return _contexto.ContaContabilEntidade
                .Where(x => x.CodigoEmpresa == filtros.CodigoEmpresa
                            && (_tipo == TipoIntegracaoSynPlanoConta.Pessoa ? x.CodigoContaContabilCliente != null : x.CodigoContaContabilFornecedor != null))
                .ToList()
                .Select(x => new RegistroSyn { Codigo = x.Codigo, Dados = x });
        }
    }
}
