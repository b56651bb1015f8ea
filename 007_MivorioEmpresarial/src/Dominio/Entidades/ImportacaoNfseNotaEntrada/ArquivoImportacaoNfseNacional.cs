/*
 * One service invoice row read from an import file in this layout, giving concrete storage to the
 * supplier, document, service and item members that ArquivoImportacaoNfse declares overridable.
 * The constructor creates DadosIbsCbs and DadosRetidos up front, and IsImportarNfse accepts every
 * row.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
	public class ArquivoImportacaoNfseNacional : ArquivoImportacaoNfse
	{
        #region Propriedades
        /// <summary>
        /// Of the three shown layouts, only this one overrides ChaveNfse, so only here does the
        /// invoice key get its own stored value.
        /// </summary>
        public override string ChaveNfse { get; set; }
        public override string BairroFornecedor { get; set; }
        public override string CepFornecedor { get; set; }
        public override string TipoCpfCnpj { get; set; }
        public override string CnpjFornecedor { get; set; }
        public override string ComplementoFornecedor { get; set; }
        public override DateTime DataEmissao { get; set; }
        public override DateTime DataCompetencia { get; set; }
        public override string EmailFornecedor { get; set; }
        public override string EnderecoFornecedor { get; set; }
        public override string NumeroFornecedor { get; set; }
        public override string InscricaoMunicipal { get; set; }
        public override string NomeFornecedor { get; set; }
        public override long NumeroDocumento { get; set; }
        public override string Observacao { get; set; }
        public override string Serie { get; set; }
        public override string Situacao { get; set; }
        public override string CodigoServicoArquivo { get; set; }
        public override DateTime DataEmissaoItem { get; set; }
        public override double ValorUnitario { get; set; }
        public override NfseImportacaoRetidos DadosRetidos { get; set; }
        public override NfseImportacaoItemIbsCbs DadosIbsCbs { get; set; }
        #endregion
        /// <summary>
        /// Auto-properties start null, so these assignments make both nested holders usable right
        /// after construction.
        /// </summary>
        public ArquivoImportacaoNfseNacional()
        {
            DadosIbsCbs = new NfseImportacaoItemIbsCbs();
            DadosRetidos = new NfseImportacaoRetidos();
        }
        /// <summary>
        /// Returns true unconditionally; Situacao is stored but never checked here.
        /// </summary>
        public override bool IsImportarNfse()
        {
            return true;
        }
    }
}
