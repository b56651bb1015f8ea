/*
 * Carries the stock recalculation filters: an optional date range, code lists for branch, group,
 * product and subgroup, and the mode and type selectors. Helper predicates turn the selectors into
 * yes-or-no checks.
 */
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Dtos
{
    public class FiltrosRecalcularEstoqueEnvioDto
    {
        #region [-----------------------------PROPRIEDADES-----------------------------]

        public DateTime? DataFim { get; set; }

        public DateTime? DataInicio { get; set; }

        /// <summary>
        /// The lists start empty so that the Any() checks in the SQL builder and the validator work
        /// on a fresh instance. Assigning null would make those checks throw.
        /// </summary>
        public IEnumerable<int> ListaCodigoFilial { get; set; }
            = new List<int>();

        public IEnumerable<int> ListaCodigoGrupo { get; set; }
            = new List<int>();

        public IEnumerable<int> ListaCodigoProduto { get; set; }
            = new List<int>();

        public IEnumerable<int> ListaCodigoSubGrupo { get; set; }
            = new List<int>();

        public EModoRecalculo ModoRecalculo { get; set; }

        public ETipoRecalculo TipoRecalculo { get; set; }

        #endregion [-----------------------------PROPRIEDADES-----------------------------]

        #region [-----------------------------METODOS-----------------------------]

        public bool RecalcularTudo()
        {
            return ModoRecalculo == EModoRecalculo.Tudo;
        }

        public bool RecalcularTudoOuCusto()
        {
            // Tudo counts as both a cost and a stock recalculation, so each partial predicate also
            // returns true for it.
            return ModoRecalculo == EModoRecalculo.Tudo || ModoRecalculo == EModoRecalculo.Custo;
        }

        public bool RecalcularTudoOuEstoque()
        {
            return ModoRecalculo == EModoRecalculo.Tudo || ModoRecalculo == EModoRecalculo.Estoque;
        }

        public bool RecalculoGeral()
        {
            return TipoRecalculo == ETipoRecalculo.Geral;
        }

        #endregion [-----------------------------METODOS-----------------------------]
    }
}
