/*
 * Carries an item's IBS and CBS figures as plain decimals in three parallel groups: municipal IBS,
 * state IBS and CBS. Each group has nominal, deferral, effective, reduction and regular rates plus
 * base, tax, deferred and regular amounts. The NFS-e reader fills the base of all three groups
 * from the same value. Nothing is computed here, and unset decimals stay 0.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseFaturamento
{
    public class NfseImportacaoItemIbsCbs
    {
        /// <summary>
        /// Unlike the decimal fields, which default to 0, the two code strings default to null and
        /// stay null when the source has no such element.
        /// </summary>
        public string CodigoCstIbsCbs { get; set; }
        public string CodigoClassificacaoTributariaIbsCbs { get; set; }
        public decimal AliquotaIbsMunicipal { get; set; }
        public decimal AliquotaDiferimentoIbsMunicipal { get; set; }
        public decimal AliquotaEfetivaIbsMunicipal { get; set; }
        public decimal AliquotaReducaoIbsMunicipal { get; set; }
        public decimal AliquotaRegularIbsMunicipal { get; set; }
        public decimal ValorBaseIbsMunicipal { get; set; }
        public decimal ValorIbsMunicipal { get; set; }
        public decimal ValorDiferimentoIbsMunicipal { get; set; }
        public decimal ValorRegularIbsMunicipal { get; set; }
        public decimal AliquotaIbsEstadual { get; set; }
        public decimal AliquotaDiferimentoIbsEstadual { get; set; }
        public decimal AliquotaEfetivaIbsEstadual { get; set; }
        public decimal AliquotaReducaoIbsEstadual { get; set; }
        public decimal AliquotaRegularIbsEstadual { get; set; }
        public decimal ValorBaseIbsEstadual { get; set; }
        public decimal ValorIbsEstadual { get; set; }
        public decimal ValorDiferimentoIbsEstadual { get; set; }
        public decimal ValorRegularIbsEstadual { get; set; }
        public decimal AliquotaCbs { get; set; }
        public decimal AliquotaDiferimentoCbs { get; set; }
        public decimal AliquotaEfetivaCbs { get; set; }
        public decimal AliquotaReducaoCbs { get; set; }
        public decimal AliquotaRegularCbs { get; set; }
        public decimal ValorBaseCbs { get; set; }
        public decimal ValorCbs { get; set; }
        public decimal ValorDiferimentoCbs { get; set; }
        public decimal ValorRegularCbs { get; set; }
    }
}
