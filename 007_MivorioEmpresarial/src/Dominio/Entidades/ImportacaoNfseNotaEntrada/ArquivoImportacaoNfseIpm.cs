/*
 * One service invoice row read from an import file in this layout, giving concrete storage to the
 * supplier, document, service and item members that ArquivoImportacaoNfse declares overridable.
 * The constructor creates DadosIbsCbs and DadosRetidos up front so their members can be set
 * directly. IsImportarNfse is the only one of the shown layouts that filters rows, using Situacao.
 */
using Mivorio.Empresarial.Enumerador;
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
	public class ArquivoImportacaoNfseIpm : ArquivoImportacaoNfse
	{
        #region Propriedades
        public override long NumeroDocumento { get; set; }
        public override string Serie { get; set; }
        public override DateTime DataEmissao { get; set; }
        public override DateTime DataCompetencia { get; set; }
        public override string Observacao { get; set; }
        public override string CnpjFornecedor { get; set; }
        public override string EnderecoFornecedor { get; set; }
        public override string CodigoServicoArquivo { get; set; }
        public override double ValorUnitario { get; set; }
        public override NfseImportacaoRetidos DadosRetidos { get; set; }
        public override NfseImportacaoItemIbsCbs DadosIbsCbs { get; set; }
        public override string BairroFornecedor { get; set; }
        public override string CepFornecedor { get; set; }
        public override string ComplementoFornecedor { get; set; }
        public override string EmailFornecedor { get; set; }
        public override string NomeFornecedor { get; set; }
        public override string NumeroFornecedor { get; set; }
        public override DateTime DataEmissaoItem { get; set; }
        public override string InscricaoMunicipal { get; set; }
        public override string Situacao { get; set; }
        public override string TipoCpfCnpj { get; set; }
        #endregion
        /// <summary>
        /// Fills both nested holders at construction, so they are never null until something
        /// assigns null to them.
        /// </summary>
        public ArquivoImportacaoNfseIpm()
        {
            DadosIbsCbs = new NfseImportacaoItemIbsCbs();
            DadosRetidos = new NfseImportacaoRetidos();
        }
        public override bool IsImportarNfse()
        {
            // Ordinal, case-sensitive check: Situacao equal to "C" or "S" gives false; null or any
            // other value, including lower-case "c", gives true.
            return this.Situacao != "C" && this.Situacao != "S";
        }
    }
}
