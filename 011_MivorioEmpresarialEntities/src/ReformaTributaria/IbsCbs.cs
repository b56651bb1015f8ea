/*
 * Holds one set of IBS, CBS and selective-tax figures as plain settable properties, with no
 * mapping attributes and no logic, so every value is whatever the caller assigns. Bases, rates and
 * values are separate numbers. Nothing here derives ValorCbs from AliquotaCbs and a base, or keeps
 * the effective, reduction, deferral and regular variants consistent, so code that fills one must
 * fill the related ones itself.
 */
using Mivorio.Empresarial.Entities.Contabilidade;

namespace Mivorio.Empresarial.Entities.ReformaTributaria
{
    public class IbsCbs
    {
        public Cme Natureza { get; set; }
        /// <summary>
        /// The explicit null matches the default for a reference type, so code reading this must
        /// handle a missing classification.
        /// </summary>
        public ClassificacaoTributaria ClassificacaoTributaria { get; set; } = null;
        public string CodigoCstIbsCbs { get; set; }
        public string CodigoClassificacaoTributariaIbsCbs { get; set; }
        public decimal ValorBaseIbsMunicipal { get; set; }
        public decimal AliquotaIbsMunicipal { get; set; }
        public decimal ValorIbsMunicipal { get; set; }
        /// <summary>
        /// Only municipal and state IBS have their own base properties; CBS and the selective tax
        /// have no base here besides this one.
        /// </summary>
        public decimal ValorBaseImpostosReformaTributaria { get; set; }
        public decimal AliquotaCbs { get; set; }
        public decimal ValorCbs { get; set; }
        public decimal AliquotaImpostoSeletivo { get; set; }
        public decimal ValorImpostoSeletivo { get; set; }
        public decimal ValorBaseIbsEstadual { get; set; }
        public decimal AliquotaIbsEstadual { get; set; }
        public decimal ValorIbsEstadual { get; set; }
        public decimal AliquotaEfetivaCbs { get; set; }
        public decimal AliquotaEfetivaIbsEstadual { get; set; }
        public decimal AliquotaEfetivaIbsMunicipal { get; set; }
        public decimal AliquotaReducaoIbsEstadual { get; set; }
        public decimal AliquotaReducaoIbsMunicipal { get; set; }
        public decimal AliquotaReducaoCbs { get; set; }

        public decimal AliquotaDiferimentoIbsMunicipal { get; set; }
        public decimal ValorDiferimentoIbsMunicipal { get; set; }
        public decimal AliquotaDiferimentoIbsEstadual { get; set; }
        public decimal ValorDiferimentoIbsEstadual { get; set; }
        public decimal AliquotaDiferimentoCBS { get; set; }
        public decimal ValorDiferimentoCBS { get; set; }

        public decimal AliquotaIbsMunicipalRegular { get; set; }
        public decimal ValorIbsMunicipalRegular { get; set; }
        public decimal AliquotaIbsEstadualRegular { get; set; }
        public decimal ValorIbsEstadualRegular { get; set; }
        public decimal AliquotaCbsRegular { get; set; }
        public decimal ValorCbsRegular { get; set; }
        public bool IndicadorDoacao { get; set; }
        public decimal ValorEstornoIbs { get; set; }
        public decimal ValorEstornoCbs { get; set; }

    }
}
