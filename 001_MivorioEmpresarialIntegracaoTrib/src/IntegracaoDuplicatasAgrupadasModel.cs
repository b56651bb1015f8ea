/*
 * Extends the duplicates integration model with two lookup tables keyed by grouped-duplicate
 * origin: a numeric payment-method code and a display description. The constructor passes every
 * argument unchanged to the base class, so all integration setup happens there.
 */
using Mivorio.Empresarial.Repositorio;
using System.Collections.Generic;

namespace Mivorio.Empresarial.IntegracaoTributario
{
    public class IntegracaoDuplicatasAgrupadasModel : IntegracaoDuplicatasModel
    {
        /// <summary>
        /// Has no entry for AgrupadaLancamentos, unlike the descriptions below. Indexing this
        /// dictionary with that origin throws KeyNotFoundException, so code reaching it must check
        /// with ContainsKey or TryGetValue.
        /// </summary>
        protected Dictionary<OrigemDuplicata, int> _codigosformasPagamento = new Dictionary<OrigemDuplicata, int>() 
        {
            { OrigemDuplicata.AgrupadaCredito , 3 },
            { OrigemDuplicata.AgrupadaDebito, 4 },
            { OrigemDuplicata.AgrupadaAlimentacao, 10 },
            { OrigemDuplicata.AgrupadaRefeicao, 11 },
            { OrigemDuplicata.AgrupadaPresente, 12 },
            { OrigemDuplicata.AgrupadaCombustivel, 13 }
        };

        /// <summary>
        /// Covers seven origins, one more than the codes above; AgrupadaLancamentos is described as
        /// "sem duplicata".
        /// </summary>
        protected Dictionary<OrigemDuplicata, string> _descricoesFormasPagamento = new Dictionary<OrigemDuplicata, string>()
        {
            { OrigemDuplicata.AgrupadaLancamentos, "sem duplicata" },
            { OrigemDuplicata.AgrupadaCredito, "Cartão de Crédito" },
            { OrigemDuplicata.AgrupadaDebito, "Cartão de Debito" },
            { OrigemDuplicata.AgrupadaAlimentacao, "Vale Alimentação" },
            { OrigemDuplicata.AgrupadaRefeicao, "Vale Refeição" },
            { OrigemDuplicata.AgrupadaPresente, "Vale Presente" },
            { OrigemDuplicata.AgrupadaCombustivel, "Vale Combustivel" }
        };

        public IntegracaoDuplicatasAgrupadasModel(int codigoEmpresa, int codigoFilial, int codigoUsuario, string codigoSessao, TipoIntegracao tipoIntegracao, int? codigoConexao = null)
            : base(codigoEmpresa, codigoFilial, codigoUsuario, codigoSessao, tipoIntegracao, codigoConexao)
        {
        }
    }
}
