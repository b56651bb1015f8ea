/*
 * Collects every tax figure of one NFCom item as flat nullable properties, grouped by tax: ICMS
 * with its FCP and state shares, then PIS, COFINS, FUST, FUNTTEL, the retained amounts, and
 * finally IBS and CBS. A nullable field stays null when it is not set, which lets callers tell an
 * omitted figure from a zero one. The two situation-code fields are strings and likewise stay null
 * until they are set.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFCom
{
   public class NFComItemImpostos
    {
        /// <summary>
        /// The ICMS group keeps its own situation code, base, rate, reduction and FCP fields, apart
        /// from the destination and emission state shares that follow.
        /// </summary>
        public string CodigoSituacaoTributariaICMS { get; set; }
        public decimal? ValorBaseCalculoICMS { get; set; }
        public decimal? ValorICMS { get; set; }
        public decimal? AliquotaICMS { get; set; }
        public decimal? AliquotaReducaoICMS { get; set; }
        public decimal? ValorFCP { get; set; }
        public decimal? AliquotaFCP { get; set; }
        public decimal? ValorBaseCalculoICMSUfDestino { get; set; }
        public decimal? ValorFCPUfDestino { get; set; }
        public decimal? ValorICMSUfDestino { get; set; }
        public decimal? ValorICMSUfEmissao { get; set; }
        public decimal? ValorBaseCalculoPIS { get; set; }
        public decimal? ValorPIS { get; set; }
        public decimal? AliquotaPIS { get; set; }
        public decimal? ValorBaseCalculoCOFINS { get; set; }
        public decimal? ValorCOFINS { get; set; }
        public decimal? AliquotaCOFINS { get; set; }
        public decimal? ValorBaseCalculoFUST { get; set; }
        public decimal? ValorFUST { get; set; }
        public decimal? AliquotaFUST { get; set; }
        public decimal? ValorBaseCalculoFUNTTEL { get; set; }
        public decimal? ValorFUNTTEL { get; set; }
        public decimal? AliquotaFUNTTEL { get; set; }
        /// <summary>
        /// The retained amounts have no base or rate fields here, only values.
        /// </summary>
        public decimal? ValorRetidoPIS { get; set; }
        public decimal? ValorRetidoCOFINS { get; set; }
        public decimal? ValorRetidoCSLL { get; set; }
        public decimal? ValorRetidoIRRF { get; set; }

        /// <summary>
        /// IBS and CBS share one situation code, one classification and one base,
        /// ValorBaseCalculoIBSCBS. The state, municipal and CBS groups below each add their own
        /// rate, deferral, reduction, effective rate and value.
        /// </summary>
        public string CodigoSituacaoTributariaIBSCBS { get; set; }
        public string ClassificacaoTributariaIBSCBS { get; set; }
        public decimal? ValorBaseCalculoIBSCBS { get; set; }
        public decimal? AliquotaIBSEstadual { get; set; }
        public decimal? AliquotaDiferimentoIBSEstadual { get; set; }
        public decimal? ValorDiferimentoIBSEstadual { get; set; }
        public decimal? AliquotaReducaoIBSEstadual { get; set; }
        public decimal? AliquotaEfetivaIBSEstadual { get; set; }
        public decimal? ValorIBSEstadual { get; set; }
        public decimal? AliquotaIBSMunicipal { get; set; }
        public decimal? AliquotaDiferimentoIBSMunicipal { get; set; }
        public decimal? ValorDiferimentoIBSMunicipal { get; set; }
        public decimal? AliquotaReducaoIBSMunicipal { get; set; }
        public decimal? AliquotaEfetivaIBSMunicipal { get; set; }
        public decimal? ValorIBSMunicipal { get; set; }
        public decimal? AliquotaCBS { get; set; }
        public decimal? AliquotaDiferimentoCBS { get; set; }
        public decimal? ValorDiferimentoCBS { get; set; }
        public decimal? AliquotaReducaoCBS { get; set; }
        public decimal? AliquotaEfetivaCBS { get; set; }
        public decimal? ValorCBS { get; set; }
        /// <summary>
        /// The regular-tax rate and value pairs repeat the three IBS/CBS parts as separate fields,
        /// independent of the effective-rate fields above.
        /// </summary>
        public decimal? AliquotaTributoRegularIBSEstadual { get; set; }
        public decimal? ValorTributoRegularIBSEstadual { get; set; }
        public decimal? AliquotaTributoRegularIBSMunicipal { get; set; }
        public decimal? ValorTributoRegularIBSMunicipal { get; set; }
        public decimal? AliquotaTributoRegularCBS { get; set; }
        public decimal? ValorTributoRegularCBS { get; set; }
    }
}
