/*
 * Groups the IBS/CBS data of one imported item into a general pair of codes and three parallel
 * blocks (municipal, state and federal), each holding the same nine rates and amounts. The class
 * only stores values and computes none from another, so keeping a rate, its base and its amount
 * consistent is up to whoever fills it.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
    public class NfseImportacaoItemIbsCbs
    {
        /// <summary>
        /// The empty constructor leaves every decimal at 0 and both code strings null, which is the
        /// state both importer records hold until something writes into them.
        /// </summary>
        public NfseImportacaoItemIbsCbs()
        {

        }

        #region Campos Gerais
        public string CodigoCstIbsCbs { get; set; }
        public string CodigoClassificacaoTributariaIbsCbs { get; set; }
        #endregion

        #region Municipio
        /// <summary>
        /// These blocks use decimal, unlike the double money fields of the importer records, so
        /// copying a value from one to the other needs an explicit conversion.
        /// </summary>
        public decimal AliquotaIbsMunicipal { get; set; }
        public decimal AliquotaDiferimentoIbsMunicipal { get; set; }
        public decimal AliquotaEfetivaIbsMunicipal { get; set; }
        public decimal AliquotaReducaoIbsMunicipal { get; set; }
        public decimal AliquotaRegularIbsMunicipal { get; set; }
        public decimal ValorBaseIbsMunicipal { get; set; }
        public decimal ValorIbsMunicipal { get; set; }
        public decimal ValorDiferimentoIbsMunicipal { get; set; }
        public decimal ValorRegularIbsMunicipal { get; set; }
        #endregion

        #region Estado
        public decimal AliquotaIbsEstadual { get; set; }
        public decimal AliquotaDiferimentoIbsEstadual { get; set; }
        public decimal AliquotaEfetivaIbsEstadual { get; set; }
        public decimal AliquotaReducaoIbsEstadual { get; set; }
        public decimal AliquotaRegularIbsEstadual { get; set; }
        public decimal ValorBaseIbsEstadual { get; set; }
        public decimal ValorIbsEstadual { get; set; }
        public decimal ValorDiferimentoIbsEstadual { get; set; }
        public decimal ValorRegularIbsEstadual { get; set; }
        #endregion

        #region Federal
        public decimal AliquotaCbs { get; set; }
        public decimal AliquotaDiferimentoCbs { get; set; }
        public decimal AliquotaEfetivaCbs { get; set; }
        public decimal AliquotaReducaoCbs { get; set; }
        public decimal AliquotaRegularCbs { get; set; }
        public decimal ValorBaseCbs { get; set; }
        public decimal ValorCbs { get; set; }
        public decimal ValorDiferimentoCbs { get; set; }
        public decimal ValorRegularCbs { get; set; }
        #endregion
    }
}
