/*
 * Holds one imported service-invoice record for the Belo Horizonte layout as plain overridable
 * properties, with no per-field layout attributes, unlike the Paulistana V4 record. The
 * constructor fills the two nested groups so callers can write into them at once, and
 * IsImportarNfse accepts every record.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
using System;

    public class ArquivoImportacaoNfseBeloHorizonte : ArquivoImportacaoNfse
    {
        public override string BairroFornecedor
        {
            get;set;
        }

        public override string CepFornecedor
        {
            get;set;
        }

        public override string TipoCpfCnpj
        {
            get;set;
        }

        public override string CnpjFornecedor
        {
            get;
            set;
        }

        public override string ComplementoFornecedor
        {
            get;
            set;
        }

        public override DateTime DataEmissao
        {
            get;set;
        }

        public override DateTime DataCompetencia
        {
            get;set;
        }

        public override string EmailFornecedor
        {
            get;
            set;
        }

        public override string EnderecoFornecedor
        {
            get;
            set;
        }

        public override string NumeroFornecedor
        {
            get;set;
        }

        public override string InscricaoMunicipal
        {
            get;set;
        }

        public override string NomeFornecedor
        {
            get;set;
        }

        public override long NumeroDocumento
        {
            get;set;
        }

        public override string Observacao
        {
            get;set;
        }

        public override string Serie
        {
            get;set;
        }

        public override string Situacao
        {
            get;set;
        }

        public override string CodigoServicoArquivo
        {
            get;
            set;
        }

        public override DateTime DataEmissaoItem
        {
            get;set;
        }

        public override double ValorUnitario
        {
            get;set;
        }

        public override NfseImportacaoRetidos DadosRetidos { get ; set; }

        public override NfseImportacaoItemIbsCbs DadosIbsCbs { get ; set ; }

        /// <summary>
        /// Both nested objects are created here, so DadosIbsCbs and DadosRetidos are non-null on a
        /// fresh instance; the setters do no checks, so a caller that later assigns null to either
        /// gets null back.
        /// </summary>
        public ArquivoImportacaoNfseBeloHorizonte()
        {
            DadosIbsCbs = new NfseImportacaoItemIbsCbs();
            DadosRetidos = new NfseImportacaoRetidos();
        }

        /// <summary>
        /// Returns true regardless of Situacao or any other field, so the situation filter that the
        /// Paulistana V4 record applies has no effect on this layout.
        /// </summary>
        public override bool IsImportarNfse()
        {
            return true;
        }
	}
}
